/*
 * A borderless confirm box whose background and message come from ProgramMgr's image manager and
 * the second popup text of MessageMgr. Both buttons share one click handler and one pair of hover
 * handlers, which tell them apart by comparing sender with Confirm_Btn. Confirm calls
 * ProgramMgr.Close; after either button the box hides and Form1 is enabled again.
 */
using System;
using System.Windows.Forms;

namespace GameUpdater
{
    /// <summary>
    /// Asks before the program ends. Form1 disables itself before it shows this popup.
    /// </summary>
    public partial class Exit_PopUpForm : Form
    {
        public Exit_PopUpForm()
        {
            InitializeComponent();

            Text = ProgramMgr.FTP_Name;
            BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.EXIT_BG);
            Message_Label.Text = MessageMgr.m_PopUpMessage[1];
            Confirm_Btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.COMFIRM_BTN_D);
            Cancel_Btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.CANCEL_BTN_D);
        }

        private void Btn_MouseClick(object sender, EventArgs e)
        {
            if (sender == Confirm_Btn)
            {
                ProgramMgr.Close();
            }
            Hide();
            // Form1 is found by its form name in Application.OpenForms, so it must still be open
            // under the name Form1.
            Application.OpenForms["Form1"].Enabled = true;
        }

        private void Btn_MouseEnter(object sender, EventArgs e)
        {
            ((Button)sender).BackgroundImage = ProgramMgr.m_ImgMgr.GetImg((sender == Confirm_Btn) ? ImgNo.COMFIRM_BTN_H : ImgNo.CANCEL_BTN_H);
        }

        private void Btn_MouseLeave(object sender, EventArgs e)
        {
            ((Button)sender).BackgroundImage = ProgramMgr.m_ImgMgr.GetImg((sender == Confirm_Btn) ? ImgNo.COMFIRM_BTN_D : ImgNo.CANCEL_BTN_D);
        }
    }
}
