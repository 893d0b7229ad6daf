/*
 * The same layout and hover handling as the exit box, but with the force-update background and the
 * first popup text of MessageMgr. The click handler takes Form1 from Application.OpenForms before
 * it hides the box. It then either starts Do_Update(true) on Confirm or, on Cancel, only enables
 * Form1 again.
 */
using System;
using System.Windows.Forms;

namespace GameUpdater
{
    /// <summary>
    /// Asks before a force update. Form1 disables itself before it shows this popup.
    /// </summary>
    public partial class ForceUpdate_PopUpForm : Form
    {
        public ForceUpdate_PopUpForm()
        {
            InitializeComponent();

            Text = ProgramMgr.FTP_Name;
            BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.FORCEUPDATE_BG);
            Message_Label.Text = MessageMgr.m_PopUpMessage[0];
            Confirm_Btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.COMFIRM_BTN_D);
            Cancel_Btn.BackgroundImage = ProgramMgr.m_ImgMgr.GetImg(ImgNo.CANCEL_BTN_D);
        }

        private void Btn_MouseClick(object sender, EventArgs e)
        {
            Form1 l_MainForm = (Form1)Application.OpenForms["Form1"];
            // Hide comes first, so the box is no longer shown when Do_Update starts.
            Hide();
            if (sender == Confirm_Btn)
            {
                // Do_Update enables Form1 again and downloads every file.
                l_MainForm.Do_Update(true);
            }
            else
            {
                // Cancel only undoes the disabling that Form1 did before it showed this box; no
                // update starts.
                l_MainForm.Enabled = true;
            }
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
