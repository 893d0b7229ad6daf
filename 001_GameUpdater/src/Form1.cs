/*
 * Runs the updater's main window. It is a borderless, draggable form that starts an update on a
 * BackgroundWorker as soon as it is built, and shows progress by resizing a picture box over a
 * background image. eFTPState moves from IDLE to UPDATING inside DoWork. It then moves to
 * COMPLETED, or back to IDLE when the worker throws. Button clicks, hover images and form closing
 * all branch on that state. Data and image work is delegated to ProgramMgr's managers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using GameUpdater.Properties;

namespace GameUpdater
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Drives what the update/run button shows and does, which buttons act on a click, and
        /// whether the form may close.
        /// </summary>
        public enum eFTPState : int {
            IDLE = 0,
            UPDATING = 1,
            COMPLETED = 2 
        };

        /// <summary>
        /// Written on the worker thread in DoWork and on the UI thread elsewhere. It starts as IDLE
        /// in Init.
        /// </summary>
        private eFTPState FTP_State;
        /// <summary>
        /// Set by Do_Update before the worker starts, and read by DoWork to choose a forced or
        /// normal update.
        /// </summary>
        private bool IsForceUpdate;

        /// <summary>
        /// Full pixel width of the progress image. Progress percentages are scaled against it.
        /// </summary>
        private int m_ProgressBarImgWidth;

        /// <summary>
        /// Created lazily on first use and then reused. The same applies to m_ExitMsgForm.
        /// </summary>
        private ForceUpdate_PopUpForm m_ForceUpdateForm;
        private Exit_PopUpForm m_ExitMsgForm;

        #region 捕捉windows訊息
         const int WMTaskbarRClick = 0x0313;//因為小視窗不會出現工作列圖示(工作列上面那條)，所以右鍵自定義的快捷功能就不可能實現，所以取消這個名稱
         /// <summary>
         /// 0x84 is the Win32 non-client hit-test message. Answering it with 2 (caption) lets the
         /// user drag the borderless window by any point, which Windows would otherwise not allow.
         /// </summary>
         const int WMDrag = 0x84;
               
        protected override void WndProc(ref Message message)
        {
            switch(message.Msg)
            {
                case WMDrag:
                    // Setting the result without calling base.WndProc keeps default hit-testing
                    // from replacing the caption answer.
                    message.Result = (IntPtr)0x02;
                    break;

                // Only shows a message box. Default processing of this message is skipped.
                case WMTaskbarRClick:
                    MessageBox.Show("I see that.");
                    break;

                default :
                    base.WndProc(ref message);
                    break;

            }
        }
        #endregion

        

        /// <summary>
        /// The designer controls must exist before Init, because Init touches them and immediately
        /// starts an update.
        /// </summary>
        public Form1()
        {
            InitializeComponent();

            Init();
        }

        /// <summary>
        /// Wires up the form and then starts a non-forced update right away, so an update is
        /// already running when the window first appears.
        /// </summary>
        private void Init()
        {
            FTP_State = eFTPState.IDLE;

            this.Text = ProgramMgr.FTP_Name;

            if ( MainForm_Webbroswer != null )
                MainForm_Webbroswer.Navigate(ProgramMgr.m_DataMgr.GetBulletinPath()); //01/18 因為網址換了，為了方便直接新增一個小公告頁取代

            InitImage();

            // Setting TopMost to true and restoring the old value raises the window to the front
            // once without leaving it pinned above other windows.
            bool l_Top = TopMost;
            TopMost = true;
            TopMost = l_Top;

            // Handlers are attached here rather than in the designer, and they must be attached
            // before Do_Update calls RunWorkerAsync.
            backgroundWorker1.RunWorkerCompleted += BGWWorker_RunWorkerCompleted;
            backgroundWorker1.ProgressChanged += BGWWorker_ProgressChanged;
            backgroundWorker1.DoWork += BGWWorker_DoWork;
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.WorkerSupportsCancellation = true;

            Do_Update();
        }

        /// <summary>
        /// Replaces the designer images with ones from the image manager and stacks the overlay
        /// controls onto m_BG_IMG.
        /// </summary>
        private void InitImage()
        {
            Icon = ProgramMgr.m_ImgMgr.GetIcon();            

            // The form's own background is cleared, and the picture box m_BG_IMG draws the
            // background image instead.
            BackgroundImage = null;
            m_BG_IMG.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.MAINFORM_BG);
            m_BG_IMG.Visible = true;

            Account_btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.ACCOUNT_BTN_D);
            Official_btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.OFFICIAL_BTN_D);
            UpdateAndRun_btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.UPDATE_BTN_D);
            ForceUpdate_btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.FORCEUPDATE_BTN_D);
            Exit_Btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.EXIT_BTN_D);
            RepairWinDrv_Btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.REPAIRWINDRV_BTN_D);

            ProgressBar_PictureBox.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.PROGRESS_BAR_B);
            // A Transparent back color in WinForms paints the parent's background. Reparenting to
            // m_BG_IMG makes the bar and labels sit over the background image instead of the
            // form's Fuchsia transparency key.
            ProgressBar_PictureBox.Parent = m_BG_IMG;
            ProgressBar_PictureBox.BackColor = Color.Transparent;

            // Locations are set again after reparenting because they are now relative to m_BG_IMG,
            // which sits at (0, -1).
            ProgressBar_PictureBox.Location = new Point( 67, 466 );
            Message_Label.Location = new Point(479, 445);
            Message_Label.Parent = m_BG_IMG;
            Message_Label.BackColor = Color.Transparent;

            FileInfo_Label.Location = new Point(479, 465);
            FileInfo_Label.Parent = m_BG_IMG;
            FileInfo_Label.BackColor = Color.Transparent;

            m_ProgressBarImgWidth = ProgramMgr.m_ImgMgr.GetProgressBarWidth();
        }

        /// <summary>
        /// Disables every button, then runs BGWWorker_DoWork on the worker. RunWorkerAsync throws
        /// if the worker is still busy. The buttons stay disabled until
        /// BGWWorker_RunWorkerCompleted runs.
        /// </summary>
        public void Do_Update( bool iForceUpdate = false )
        {
            IsForceUpdate = iForceUpdate;

            SetAllBtnsStatus(false);
            // Re-enables the whole form, which the exit and forced-update pop-ups disable before
            // they are shown.
            Enabled = true;
            UpdateAndRun_btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.UPDATE_BTN_D);
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Runs off the UI thread. Any exception thrown here reaches BGWWorker_RunWorkerCompleted
        /// as e.Error. If Init returns false, no files are touched, yet the run still ends as
        /// COMPLETED.
        /// </summary>
        private void BGWWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            FTP_State = eFTPState.UPDATING;

            if (ProgramMgr.m_DataMgr.Init(IsForceUpdate))
            {
                // When an update is pending and the game is running, CheckIsGameRunning shows an
                // error and closes the program, and DoWork returns without updating.
                if (ProgramMgr.m_DataMgr.IsUpdate() && CheckIsGameRunning())
                {
                    return;
                }
                // The picture box is passed by ref together with the worker, and the worker
                // reports progress back through BGWWorker_ProgressChanged.
                ProgramMgr.m_DataMgr.DoUpdateAll(backgroundWorker1, ref ProgressBar_PictureBox, !IsForceUpdate);
            }
        }
     
        /// <summary>
        /// Runs on the UI thread. It expects a CurrentState as UserState, and it ignores reports
        /// whose file name is empty.
        /// </summary>
        private void BGWWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.UserState != null)
                {
                    CurrentState l_State = (CurrentState)e.UserState;

                    if (l_State.m_FileName != "")
                    {
                        if (l_State.m_Decompress_FileName != "")
                        {
                            Message_Label.Text = MessageMgr.GetMessage(ShowMessage.DECOMPRESS_FILE) + l_State.m_FileName;
                            FileInfo_Label.Text = string.Format("{0} {1}/{2}", l_State.m_Decompress_FileName, l_State.m_Decompress_CurCount, l_State.m_Decompress_TotalCount);

                            // Multiplying before dividing keeps integer precision. For example,
                            // width 399 at 50% gives 19950 / 100 = 199 pixels, whereas 50 / 100
                            // first would give 0.
                            ProgressBar_PictureBox.Width = m_ProgressBarImgWidth * l_State.m_CurPercent / 100;
                        }
                        else
                        {
                            // Other m_State values leave Message_Label showing its previous text.
                            switch (l_State.m_State)
                            {
                                case ShowMessage.DOWNLOADING_FILE:
                                    Message_Label.Text = MessageMgr.GetMessage(ShowMessage.DOWNLOADING_FILE) + l_State.m_FileName;
                                    break;
                                case ShowMessage.WRITING_FILE:
                                    Message_Label.Text = MessageMgr.GetMessage(ShowMessage.WRITING_FILE) + l_State.m_FileName;
                                    break;
                            }
                            FileInfo_Label.Text = string.Format("{0}  {1} of  {2}", l_State.m_FileName, l_State.m_CurSize, l_State.m_Totalsize );

                            ProgressBar_PictureBox.Width = m_ProgressBarImgWidth * l_State.m_CurPercent / 100;
                            // Pumps pending window messages so the labels and bar repaint between
                            // reports.
                            System.Windows.Forms.Application.DoEvents();
                        }
                    }                    
                }
            }           
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + "\r\n" + "\r\n" + ex.StackTrace);
            }
        }
        private void BGWWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This runs after every worker run, including early returns, and re-enables the
            // buttons. A run that threw goes back to IDLE, where the update button starts it
            // again; any other shows a full bar.
            if (e.Error != null)
            {
                FTP_State = eFTPState.IDLE;
                MessageBox.Show(e.Error.Message);
                SetAllBtnsStatus(true);
                return;
            }
            FTP_State = eFTPState.COMPLETED;
            Message_Label.Text = "";
            FileInfo_Label.Text = MessageMgr.GetMessage(ShowMessage.UPDATE_COMPLETED); 
            // Once COMPLETED is set, the same button launches the game instead of updating.
            UpdateAndRun_btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.RUN_BTN_D);

            // The standard ProgressBar is hidden in the layout. The visible bar is
            // ProgressBar_PictureBox, which is widened to its full image width below.
            if ( ProgressBar.Value != 100 )
            {
                ProgressBar.Value = 100;
            }
            ProgressBar_PictureBox.Width = ProgramMgr.m_ImgMgr.GetProgressBarWidth();

            SetAllBtnsStatus(true);
        }

        //---------------------------------------------------------------
        //button mouse event
        //---------------------------------------------------------------
        private void Btn_MouseLeave(object sender, EventArgs e)
        {
           if ( sender == Exit_Btn )
            {
                Exit_Btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.EXIT_BTN_D);
            }
            else if ( sender == Account_btn )
            {
                Account_btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.ACCOUNT_BTN_D);
            }
            else if ( sender == Official_btn ) 
            {
                Official_btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.OFFICIAL_BTN_D);
            }
            else if (sender == UpdateAndRun_btn)
            {
                if ( FTP_State == eFTPState.COMPLETED )
                {
                    UpdateAndRun_btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.RUN_BTN_D);
                }
                else
                {
                    UpdateAndRun_btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.UPDATE_BTN_D);
                }
            }
            else if (sender == ForceUpdate_btn)
            {
                ForceUpdate_btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.FORCEUPDATE_BTN_D);
            }
            else if (sender == RepairWinDrv_Btn)
            {
                RepairWinDrv_Btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.REPAIRWINDRV_BTN_D);
            }
            FileInfo_Label.Focus(); //03/31 為了不誤觸label灰色反黑現象 
        }

        /// <summary>
        /// The cast assumes the sender is a Button, which holds for every control this handler is
        /// wired to.
        /// </summary>
        private void Btn_MouseEnter(object sender, EventArgs e)
        {
            Button l_Btn = ((Button)sender);
            if (l_Btn == Exit_Btn)
            {
                Exit_Btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.EXIT_BTN_H);
            }
            else if (l_Btn == Account_btn)
            {
                Account_btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.ACCOUNT_BTN_H);
            }
            else if (l_Btn == Official_btn)
            {
                Official_btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.OFFICIAL_BTN_H);
            }
            else if (l_Btn == UpdateAndRun_btn)
            {
                if (FTP_State == eFTPState.COMPLETED)
                {
                    UpdateAndRun_btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.RUN_BTN_H);
                }
                else
                {
                    UpdateAndRun_btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.UPDATE_BTN_H);
                }
            }
            else if (l_Btn == ForceUpdate_btn)
            {
                ForceUpdate_btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.FORCEUPDATE_BTN_H);
            }
            else if (l_Btn == RepairWinDrv_Btn)
            {
                RepairWinDrv_Btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.REPAIRWINDRV_BTN_H);
            }
            // Transparent flat-style hover and press colors stop the button from painting a solid
            // color over its image.
            l_Btn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            l_Btn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            FileInfo_Label.Focus(); //03/31 為了不誤觸label灰色反黑現象 
        }

        /// <summary>
        /// Dispatches on the clicked button. Clicks made while UPDATING do nothing for the
        /// update/run, forced-update and repair buttons.
        /// </summary>
        private void Btn_MouseClick(object sender, EventArgs e)
        {
            if (sender == Exit_Btn)
            {
                if( m_ExitMsgForm == null )
                {
                    m_ExitMsgForm = new Exit_PopUpForm();
                    // The pop-up opens at the main form's top-left corner. Disabling this form
                    // leaves input to the pop-up only.
                    m_ExitMsgForm.Location = this.Location;
                }
                FileInfo_Label.Focus(); //03/31 為了不誤觸label灰色反黑現象 
                Enabled = false;
                m_ExitMsgForm.Show();
            }
            else if(sender == Account_btn)
            {
                // Opens the URL through the shell, which normally uses the default browser.
                Process.Start(ProgramMgr.AccountURL);
            }
            else if (sender == Official_btn)
            {
                Process.Start(ProgramMgr.OfficialURL);
            }
            else if (sender == UpdateAndRun_btn)
            {
                switch (FTP_State)
                {
                    case eFTPState.IDLE:
                        Do_Update();
                        FileInfo_Label.Focus(); //03/31 為了不誤觸label灰色反黑現象 
                        break;
                    case eFTPState.COMPLETED:
                        // Launches the game when it can run. Otherwise it shows an error and
                        // closes the updater.
                        if (ProgramMgr.m_DataMgr.CheckIsCanRunGame())
                        {
                            ProgramMgr.m_DataMgr.RunGame();
                        }
                        else
                        {
                            MessageMgr.ShowMessage(ErrorCode.NO_GAME_EXE);
                            ProgramMgr.Close();
                        }
                        FileInfo_Label.Focus(); //03/31 為了不誤觸label灰色反黑現象 
                        break;
                }
            }
            else if (sender == ForceUpdate_btn)
            {
                // If the game is running, CheckIsGameRunning has already shown an error and closed
                // the program, so nothing more is done.
                if (CheckIsGameRunning())
                {
                    return;
                }

                switch ( FTP_State )
                {
                    case eFTPState.IDLE:
                    case eFTPState.COMPLETED:
                        if( m_ForceUpdateForm == null )
                        {
                            m_ForceUpdateForm = new ForceUpdate_PopUpForm();
                            m_ForceUpdateForm.Location = this.Location;
                        }
                        FileInfo_Label.Focus(); //03/31 為了不誤觸label灰色反黑現象 
                        Enabled = false;
                        m_ForceUpdateForm.Show();
                        Focus();

                        break;
                }
            }
            else if (sender == RepairWinDrv_Btn)
            {
                switch (FTP_State)
                {
                    case eFTPState.UPDATING:
                        FileInfo_Label.Focus(); //03/31 為了不誤觸label灰色反黑現象 
                        break;
                    case eFTPState.COMPLETED:
                        // The repair script is only run once the update is COMPLETED. In IDLE the
                        // click does nothing.
                        string l_RepairWinDrv = ProgramMgr.AppPath + @"\System\RepairWinDrv.bat";
                        if (File.Exists(l_RepairWinDrv))
                        {
                            Process.Start(l_RepairWinDrv);
                        }
                        else
                        {
                            MessageMgr.ShowMessage(ErrorCode.NO_FILE, l_RepairWinDrv);
                        }

                        FileInfo_Label.Focus(); //03/31 為了不誤觸label灰色反黑現象 
                        break;
                }                
            }

            FileInfo_Label.Focus(); //03/31 為了不誤觸label灰色反黑現象 
        }

        /// <summary>
        /// Sets all six buttons at once. Do_Update turns them off and BGWWorker_RunWorkerCompleted
        /// turns them back on.
        /// </summary>
        private void SetAllBtnsStatus(bool iIsOnOff)
        {
            ForceUpdate_btn.Enabled = iIsOnOff;
            Exit_Btn.Enabled = iIsOnOff;

            UpdateAndRun_btn.Enabled = iIsOnOff;
            Account_btn.Enabled = iIsOnOff;
            Official_btn.Enabled = iIsOnOff;
            RepairWinDrv_Btn.Enabled = iIsOnOff;
        }

        /// <summary>
        /// Builds the process name from the game path by stripping leading backslashes and the
        /// extension, so "\Game.exe" becomes "Game". When that process is found, it shows an error,
        /// closes the program and returns true.
        /// </summary>
        public bool CheckIsGameRunning()
        {
            if (ProgramMgr.IsApplicationAlreadyRunning(System.IO.Path.GetFileNameWithoutExtension(DataMgr.GetGameFilePath().TrimStart('\\')), true))
            {
                MessageMgr.ShowMessage(ErrorCode.GAME_ALREADY_RUNNING);
                ProgramMgr.Close();
                return true;
            }

            return false;
        }

        //--
        //每次表單closing都會觸發
        //--
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing is refused while the worker is updating. Otherwise the close goes ahead and
            // ProgramMgr.Close runs after the base handling.
            if ( FTP_State == eFTPState.UPDATING )
            {
                e.Cancel = true;
                return;
            }
            base.OnFormClosing(e);

            ProgramMgr.Close();
        }

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
