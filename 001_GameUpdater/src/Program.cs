using System;
using System.Windows.Forms;

namespace GameUpdater
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // As in the launcher: every path is built as AppPath plus a relative path.
            ProgramMgr.AppPath = AppDomain.CurrentDomain.BaseDirectory;
            ProgramMgr.m_DataMgr.ReadFtpConfigList();
            Application.Run(new Form1());
        }
    }
}
