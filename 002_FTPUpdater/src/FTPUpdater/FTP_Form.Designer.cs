using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace FTPUpdater
{
    partial class FTP_Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Img_ProgressBarA_01 = new System.Windows.Forms.PictureBox();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.m_lb_debug = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.Img_ProgressBarA_01)).BeginInit();
            this.SuspendLayout();
            // 
            // Img_ProgressBarA_01
            // 
            this.Img_ProgressBarA_01.BackColor = System.Drawing.Color.Transparent;
            this.Img_ProgressBarA_01.BackgroundImage = global::FTPUpdater.Properties.Resources.bar_01b;
            this.Img_ProgressBarA_01.Enabled = false;
            this.Img_ProgressBarA_01.Location = new System.Drawing.Point(13, 191);
            this.Img_ProgressBarA_01.Name = "Img_ProgressBarA_01";
            this.Img_ProgressBarA_01.Size = new System.Drawing.Size(m_LoadBarWidth, 9);
            this.Img_ProgressBarA_01.TabIndex = 0;
            this.Img_ProgressBarA_01.TabStop = false;
            this.Img_ProgressBarA_01.Visible = false;
            // 
            // m_lb_debug
            // 
            this.m_lb_debug.AutoSize = true;
            this.m_lb_debug.Location = new System.Drawing.Point(0, 0);
            this.m_lb_debug.Name = "m_lb_debug";
            this.m_lb_debug.Size = new System.Drawing.Size(59, 12);
            this.m_lb_debug.TabIndex = 1;
            this.m_lb_debug.Text = "debug label";
            this.m_lb_debug.Visible = false;
            // 
            // FTP_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Fuchsia;
            this.BackgroundImage = global::FTPUpdater.Properties.Resources.logo_01b;
            this.ClientSize = new System.Drawing.Size(295, 205);
            this.Controls.Add(this.m_lb_debug);
            this.Controls.Add(this.Img_ProgressBarA_01);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(295, 205);
            this.Name = "FTP_Form";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FTP_Form";
            this.TransparencyKey = System.Drawing.Color.Fuchsia;
            this.Shown += new System.EventHandler(this.FTP_Form_Show);
            ((System.ComponentModel.ISupportInitialize)(this.Img_ProgressBarA_01)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private PictureBox Img_ProgressBarA_01;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Label m_lb_debug;
    }
}
