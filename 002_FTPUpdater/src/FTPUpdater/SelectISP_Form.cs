/*
 * Lets the user pick an ISP from a list, saves the choice and opens the download form. Init loads
 * the ISP table from DataMgr and lists the Name column of each row. Every selection change goes to
 * DataMgr.ChangeISP. OK writes the chosen index, hides this form and shows a new FTP_Form at the
 * same place. Closing this form ends the whole process through ProgramMgr.Close.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WLUpdate;

namespace FTPUpdater
{
    public partial class SelectISP_Form : Form
    {
        /// <summary>
        /// Stays null until Init fills it; the OK handler checks this before acting.
        /// </summary>
        private DataTable ISPList;

        protected override void WndProc(ref Message message)
        {
            // Message 0x84 gets the fixed result 0x2 in place of the default handling; every other
            // message goes to the base WndProc.
            if (message.Msg == 0x84)
            {
                message.Result = new IntPtr(0x2);
            }
            else
            {
                base.WndProc(ref message);
            }
        }
        ///////////////////////////////////////////////////////////////////////////////////////////////////////
        // Static Functions
        ///////////////////////////////////////////////////////////////////////////////////////////////////////
        public SelectISP_Form()
        {
            InitializeComponent();
            Init();
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////////////
        // Private Functions And Private .Att 
        ///////////////////////////////////////////////////////////////////////////////////////////////////////
        void Init()
        {
            Text = ProgramMgr.FTP_Name;
            Icon = ProgramMgr.m_ImgMgr.GetIcon();

            BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.ISP_BG);
            // Images loaded from disk replace the designer's embedded resources.
            OK_btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.OK_BTN_D);

            // InitISP must run before GetISPList reads the table.
            ProgramMgr.m_DataMgr.InitISP();
            ISPList = ProgramMgr.m_DataMgr.GetISPList();
            for (int i = 0; i < ISPList.Rows.Count; i++)
            {
                Listbox.Items.Add(ISPList.Rows[i]["Name"]);
            }
            // Selecting index 0 raises SelectedIndexChanged, so ChangeISP(0) runs here. An empty
            // table makes this assignment throw, because index 0 is out of range.
            Listbox.SelectedIndex = 0;
            bool IsTopMost = TopMost;
            // Setting TopMost to true and back raises the window above the others once, then
            // restores the original setting.
            TopMost = true;
            TopMost = IsTopMost;
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////////////
        // UI Events
        ///////////////////////////////////////////////////////////////////////////////////////////////////////
        private void Btn_MouseClick(object sender, System.EventArgs e)
        {
            if (sender == OK_btn)
            {
                if (ISPList != null)
                {
                    ProgramMgr.m_DataMgr.WriteSelectISP2ISP1DAT(Listbox.SelectedIndex);
                    // The form is hidden rather than closed, because OnFormClosing would call
                    // ProgramMgr.Close and end the process.
                    this.Hide();
                    FTP_Form _form = new FTP_Form();
                    _form.Location = Location;
                    _form.Show();
                }
            }
        }

        private void Btn_MouseEnter(object sender, System.EventArgs e)
        {
            if (sender == OK_btn)
            {
                OK_btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.OK_BTN_H);
                this.Listbox.Focus();
            }
        }

        private void Btn_MouseLeave(object sender, System.EventArgs e)
        {
            if (sender == OK_btn)
            {
                OK_btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.OK_BTN_D);
                this.Listbox.Focus();
            }
        }

        private void Listbox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ProgramMgr.m_DataMgr.ChangeISP(Listbox.SelectedIndex);
        }
        
        ///////////////////////////////////////////////////////////////////////////////////////////////////////
        // Other Overrides
        ///////////////////////////////////////////////////////////////////////////////////////////////////////
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // ProgramMgr.Close exits the process, which also ends any FTP_Form opened from here.
            base.OnFormClosing(e);
            ProgramMgr.Close();
        }
    }
}
