/*
 * Shows a download splash with a progress bar, runs the download on a BackgroundWorker, and then
 * starts the game updater exe. The constructor builds the bar and starts the worker, and the Shown
 * event then enters MainRunTimer, which pumps messages while a WinForms timer steps the bar.
 * Worker progress reports set the bar width from a percentage. If DoUpdateFtpAll returns false,
 * m_IsTimerLoadAnime hands the bar to the timer animation. On completion the updater is started at
 * once, unless the animation is active; in that case UpdateLoadBar starts it once the bar passes
 * full and the state is COMPLETED.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace FTPUpdater
{
    public partial class FTP_Form : Form
    {
        /// <summary>
        /// IDLE is the starting value, UPDATING is set at the start of DoWork on the worker thread,
        /// and COMPLETED is set in RunWorkerCompleted.
        /// </summary>
        public enum eFTPState
        {
            IDLE,
            UPDATING,
            COMPLETED,
        }
        /// <summary>
        /// Full bar width in pixels, also used by the designer's picture box. From x = 13 the bar
        /// ends at 282, inside the 295-pixel client width.
        /// </summary>
        const int m_LoadBarWidth = 269;
        const int m_LoadBarHeight = 9;
        const int m_TimerInterval = 1;
        /// <summary>
        /// Pixels added to m_alarmCounter on each animation tick.
        /// </summary>
        const int m_LoadSpd = 10;
        /// <summary>
        /// These statics are shared by the UI thread, the timer handler and the worker thread,
        /// which writes m_FTP_State and m_IsTimerLoadAnime.
        /// </summary>
        private static eFTPState m_FTP_State = eFTPState.IDLE;
        /// <summary>
        /// InitLoadBar replaces this placeholder with the control it adds to the form, so only that
        /// later instance is drawn.
        /// </summary>
        private static PictureBox m_LoadBarImg = new PictureBox();
        private static Timer m_LoadBarAnimeTimer = new Timer();
        /// <summary>
        /// Set to true by DoWork when DoUpdateFtpAll returns false; from then on the timer drives
        /// the bar.
        /// </summary>
        private static bool m_IsTimerLoadAnime = false;
        /// <summary>
        /// Current animated width; it also serves as the step position passed to UpdateLoadBar.
        /// </summary>
        private static int m_alarmCounter = 0;
        /// <summary>
        /// Ends the DoEvents loop in MainRunTimer once it is true.
        /// </summary>
        private static bool m_exitFlag = false;

        ///////////////////////////////////////////////////////////////////////////////////////////////////////
        // Static Functions
        ///////////////////////////////////////////////////////////////////////////////////////////////////////
        public FTP_Form()
        {
            InitializeComponent();
            // Init needs the designer controls to exist, and it starts the worker, so the download
            // begins before the form is shown.
            Init();
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////////////
        // Private Functions And Private .Att 
        ///////////////////////////////////////////////////////////////////////////////////////////////////////
        void FTP_Form_Show(object sender, EventArgs e)
        {
            // MainRunTimer does not return until m_exitFlag is set, so the form stays responsive
            // only through its DoEvents loop.
            MainRunTimer();
        }

        void Init()
        {
            Text = ProgramMgr.FTP_Name;
            Icon = ProgramMgr.m_ImgMgr.GetIcon();

            // GetImg returns null after showing an error box when the file is missing, which
            // leaves the form without a background.
            BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.FTPFORM_BG);

            // The bar must exist before the worker starts, because progress reports resize
            // m_LoadBarImg.
            InitLoadBar();
            StartConnectAndDownload();
        }

        void InitLoadBar()
        {
            PictureBox _progressBarImg = new PictureBox();
            _progressBarImg.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.PROGRESS_BAR_A);
            _progressBarImg.Location = new System.Drawing.Point(13, 191);
            // The bar starts 1 pixel wide and hidden; UpdateLoadBar shows it and sets the width.
            _progressBarImg.Size = new System.Drawing.Size(1, m_LoadBarHeight);
            _progressBarImg.BackColor = System.Drawing.Color.Transparent;
            _progressBarImg.Visible = false;
            m_LoadBarImg = _progressBarImg;
            Controls.Add(_progressBarImg);
        }

        void StartConnectAndDownload()
        {
            // On failure, ProgramMgr.Close ends the process through Environment.Exit, so the
            // worker below is never started.
            if (!ProgramMgr.m_DataMgr.TryConnectISP())
            {
                MessageMgr.ShowMessage(ErrorCode.CANT_CONNECT_ISP_URL);
                ProgramMgr.Close();
            }

            // The handlers are attached here rather than in the designer; each BackgroundWorker
            // raises ProgressChanged and RunWorkerCompleted on the UI thread.
            backgroundWorker1.DoWork += BGWWorkerFTP_DoWork;
            backgroundWorker1.ProgressChanged += BGWWorkerFTP_ProgressChanged;
            backgroundWorker1.RunWorkerCompleted += BGWWorkerFTP_RunWorkerCompleted;
            //设置ProgressBar可以支持进度报告事件。
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.WorkerSupportsCancellation = true;
            //开始执行在 BackgroundWorker1 中定义的后台工作模型。
            backgroundWorker1.RunWorkerAsync();
        }

        private static void RunGameUpdater()
        {
            // AppPath comes from AppDomain.BaseDirectory, which ends with a separator, so plain
            // concatenation gives a full path.
            string _updaterPath = (ProgramMgr.AppPath + ProgramMgr.GameUpdater_FileName);
            if (File.Exists(_updaterPath))
            {
                // RunProcess passes ProgramMgr.Arguments and, by default, exits this process after
                // the start.
                ProgramMgr.RunProcess(_updaterPath);
                Application.Exit();
            }
            else
            {
                MessageMgr.ShowMessage(ErrorCode.NO_FILE, _updaterPath);
                ProgramMgr.Close();
            }
        }

        /// <summary>
        /// If CurVal is at most TargetVal, only the width changes. For example, (50, 100, 134) sets
        /// the width to 134. A larger CurVal sets the full width of 269 and, once COMPLETED, starts
        /// the updater.
        /// </summary>
        private static void UpdateLoadBar(int CurVal, int TargetVal, int UpdateVal)
        {
            if (!m_LoadBarImg.Visible)
            {
                m_LoadBarImg.Visible = true;
            }
            if (CurVal <= TargetVal)
            {
                m_LoadBarImg.Width = UpdateVal;
                return;
            }
            m_LoadBarImg.Width = m_LoadBarWidth;
            if (m_FTP_State == eFTPState.COMPLETED)
            {
                RunGameUpdater();
            }
        }

        /// <summary>
        /// While the animation is inactive, the handler returns without stopping the timer, so
        /// ticks keep arriving. Once active, each tick stops the timer, widens the bar and
        /// re-enables the timer.
        /// </summary>
        private static void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            SetDebugLbText("TEP01");
            if (!m_IsTimerLoadAnime)
            {
                return;
            }

            SetDebugLbText("TEP02");
            m_LoadBarAnimeTimer.Stop();
            if (m_alarmCounter <= (m_LoadBarWidth + m_alarmCounter))
            {
                SetDebugLbText("TEP03: AC="+m_alarmCounter+" ,Lbw="+m_LoadBarWidth);
                if (m_LoadBarImg != null)
                {
                    SetDebugLbText("TEP04");
                    UpdateLoadBar(m_alarmCounter, m_LoadBarWidth, m_alarmCounter);
                    // Steps run 0, 10, …, 260, 270. At 270, CurVal passes 269 and UpdateLoadBar
                    // switches to the full-bar branch.
                    m_alarmCounter += m_LoadSpd;
                    m_LoadBarAnimeTimer.Enabled = true;
                }
            }
            else
            {
                SetDebugLbText("TEP05 Exit");
                m_exitFlag = true;
            }
        }

        /// <summary>
        /// Tick is subscribed on every call, so a second call would double the handler.
        /// </summary>
        public static int MainRunTimer()
        {
            SetDebugLbText("MRT01");
            m_LoadBarAnimeTimer.Tick += new EventHandler(TimerEventProcessor);
            m_LoadBarAnimeTimer.Interval = m_TimerInterval;
            m_LoadBarAnimeTimer.Start();
            while (!m_exitFlag)
            {
                SetDebugLbText("MRT02 RUN!!!");
                Application.DoEvents();
            }
            return 0;
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////////////
        // Background Worker
        ///////////////////////////////////////////////////////////////////////////////////////////////////////
        private void BGWWorkerFTP_DoWork(object sender, DoWorkEventArgs e)
        {
            m_FTP_State = eFTPState.UPDATING;
            ProgramMgr.m_DataMgr.InitFtpDownload();
            // The worker is passed in so DoUpdateFtpAll can report progress through it.
            if (!ProgramMgr.m_DataMgr.DoUpdateFtpAll(backgroundWorker1))
            {
                m_IsTimerLoadAnime = true;
            }
        }

        private void BGWWorkerFTP_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState must be a CurrentState, or the cast throws. For example, 50% gives 50 *
            // 269 / 100 = 134 pixels with integer division.
            CurrentState _tmpStatus = (CurrentState)e.UserState;
            UpdateLoadBar(_tmpStatus.m_CurPercent, 100, ((_tmpStatus.m_CurPercent * m_LoadBarWidth) / 100));
        }

        private void BGWWorkerFTP_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This runs on the UI thread after DoWork. A worker that threw shows its error and
            // ends the launcher, as a failed download does. Otherwise COMPLETED is set first so
            // that the animation path can launch the updater when the bar passes full.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                ProgramMgr.Close();
                return;
            }
            m_FTP_State = eFTPState.COMPLETED;
            if (!m_IsTimerLoadAnime)
            {
                RunGameUpdater();
            }
        }

        /// <summary>
        /// The body is empty, so every trace call has no effect.
        /// </summary>
        private static void SetDebugLbText(string iStr = "")
        {
        }
    }
}
