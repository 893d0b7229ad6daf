/*
 * Entry point that records the exe folder and loads DLLs. It refuses to start while another copy
 * of this program or the game updater is running, and otherwise runs the ISP selection form.
 */
using FTPUpdater;
using System;
using System.IO;
using System.Windows.Forms;

namespace WLUpdate
{
    static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Must come first, because every image, icon and updater path is built on AppPath.
            ProgramMgr.AppPath = AppDomain.CurrentDomain.BaseDirectory;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            FTPUpdater.LoadResoureDll.RegistDLL("*.dll");
            // The first check uses false because this process counts itself; the second uses true
            // because any running game updater blocks start-up.
            if (ProgramMgr.IsApplicationAlreadyRunning(typeof(Program).Assembly.GetName().Name, false) ||
                ProgramMgr.IsApplicationAlreadyRunning(Path.GetFileNameWithoutExtension(ProgramMgr.GameUpdater_FileName), true))
            {
                MessageMgr.ShowMessage(ErrorCode.FTP_ALREADY_RUNNING);
                ProgramMgr.Close();
                return;
            }
            Application.Run(new SelectISP_Form());
        }
    }
}
