namespace GameUpdater
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.MainForm_Webbroswer = new System.Windows.Forms.WebBrowser();
            this.Account_btn = new System.Windows.Forms.Button();
            this.Official_btn = new System.Windows.Forms.Button();
            this.UpdateAndRun_btn = new System.Windows.Forms.Button();
            this.ForceUpdate_btn = new System.Windows.Forms.Button();
            this.Exit_Btn = new System.Windows.Forms.Button();
            this.Message_Label = new System.Windows.Forms.Label();
            this.FileInfo_Label = new System.Windows.Forms.Label();
            this.ProgressBar = new System.Windows.Forms.ProgressBar();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.ProgressBar_PictureBox = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_BG_IMG = new System.Windows.Forms.PictureBox();
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.RepairWinDrv_Btn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar_PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_BG_IMG)).BeginInit();
            this.SuspendLayout();
            // 
            // MainForm_Webbroswer
            // 
            this.MainForm_Webbroswer.Location = new System.Drawing.Point(84, 245);
            this.MainForm_Webbroswer.MinimumSize = new System.Drawing.Size(20, 20);
            this.MainForm_Webbroswer.Name = "MainForm_Webbroswer";
            this.MainForm_Webbroswer.ScrollBarsEnabled = false;
            this.MainForm_Webbroswer.Size = new System.Drawing.Size(365, 215);
            this.MainForm_Webbroswer.TabIndex = 1;
            // 
            // Account_btn
            // 
            this.Account_btn.BackgroundImage = global::GameUpdater.Properties.Resources.ftp_but_D_03b;
            this.Account_btn.FlatAppearance.BorderSize = 0;
            this.Account_btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Account_btn.Location = new System.Drawing.Point(58, 484);
            this.Account_btn.Name = "Account_btn";
            this.Account_btn.Size = new System.Drawing.Size(120, 40);
            this.Account_btn.TabIndex = 6;
            this.Account_btn.TabStop = false;
            this.Account_btn.UseVisualStyleBackColor = true;
            this.Account_btn.Click += new System.EventHandler(this.Btn_MouseClick);
            this.Account_btn.MouseEnter += new System.EventHandler(this.Btn_MouseEnter);
            this.Account_btn.MouseLeave += new System.EventHandler(this.Btn_MouseLeave);
            // 
            // Official_btn
            // 
            this.Official_btn.BackgroundImage = global::GameUpdater.Properties.Resources.ftp_but_D_04b;
            this.Official_btn.FlatAppearance.BorderSize = 0;
            this.Official_btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Official_btn.Location = new System.Drawing.Point(192, 484);
            this.Official_btn.Name = "Official_btn";
            this.Official_btn.Size = new System.Drawing.Size(120, 40);
            this.Official_btn.TabIndex = 5;
            this.Official_btn.TabStop = false;
            this.Official_btn.UseVisualStyleBackColor = true;
            this.Official_btn.Click += new System.EventHandler(this.Btn_MouseClick);
            this.Official_btn.MouseEnter += new System.EventHandler(this.Btn_MouseEnter);
            this.Official_btn.MouseLeave += new System.EventHandler(this.Btn_MouseLeave);
            // 
            // UpdateAndRun_btn
            // 
            this.UpdateAndRun_btn.BackgroundImage = global::GameUpdater.Properties.Resources.ftp_but_D_05b;
            this.UpdateAndRun_btn.FlatAppearance.BorderSize = 0;
            this.UpdateAndRun_btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.UpdateAndRun_btn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.UpdateAndRun_btn.Location = new System.Drawing.Point(323, 484);
            this.UpdateAndRun_btn.Name = "UpdateAndRun_btn";
            this.UpdateAndRun_btn.Size = new System.Drawing.Size(120, 40);
            this.UpdateAndRun_btn.TabIndex = 4;
            this.UpdateAndRun_btn.TabStop = false;
            this.UpdateAndRun_btn.UseVisualStyleBackColor = true;
            this.UpdateAndRun_btn.Click += new System.EventHandler(this.Btn_MouseClick);
            this.UpdateAndRun_btn.MouseEnter += new System.EventHandler(this.Btn_MouseEnter);
            this.UpdateAndRun_btn.MouseLeave += new System.EventHandler(this.Btn_MouseLeave);
            // 
            // ForceUpdate_btn
            // 
            this.ForceUpdate_btn.BackgroundImage = global::GameUpdater.Properties.Resources.ftp_but_D_06b;
            this.ForceUpdate_btn.FlatAppearance.BorderSize = 0;
            this.ForceUpdate_btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ForceUpdate_btn.Location = new System.Drawing.Point(457, 484);
            this.ForceUpdate_btn.Name = "ForceUpdate_btn";
            this.ForceUpdate_btn.Size = new System.Drawing.Size(120, 40);
            this.ForceUpdate_btn.TabIndex = 3;
            this.ForceUpdate_btn.TabStop = false;
            this.ForceUpdate_btn.UseVisualStyleBackColor = true;
            this.ForceUpdate_btn.Click += new System.EventHandler(this.Btn_MouseClick);
            this.ForceUpdate_btn.MouseEnter += new System.EventHandler(this.Btn_MouseEnter);
            this.ForceUpdate_btn.MouseLeave += new System.EventHandler(this.Btn_MouseLeave);
            // 
            // Exit_Btn
            // 
            this.Exit_Btn.BackgroundImage = global::GameUpdater.Properties.Resources.ftp_but_D_08b;
            this.Exit_Btn.FlatAppearance.BorderSize = 0;
            this.Exit_Btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Exit_Btn.Location = new System.Drawing.Point(710, 485);
            this.Exit_Btn.Name = "Exit_Btn";
            this.Exit_Btn.Size = new System.Drawing.Size(120, 40);
            this.Exit_Btn.TabIndex = 2;
            this.Exit_Btn.TabStop = false;
            this.Exit_Btn.UseVisualStyleBackColor = true;
            this.Exit_Btn.Click += new System.EventHandler(this.Btn_MouseClick);
            this.Exit_Btn.MouseEnter += new System.EventHandler(this.Btn_MouseEnter);
            this.Exit_Btn.MouseLeave += new System.EventHandler(this.Btn_MouseLeave);
            // 
            // Message_Label
            // 
            this.Message_Label.AutoSize = true;
            this.Message_Label.BackColor = System.Drawing.Color.Transparent;
            this.Message_Label.Font = new System.Drawing.Font("微軟正黑體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Message_Label.ForeColor = System.Drawing.Color.White;
            this.Message_Label.Location = new System.Drawing.Point(479, 445);
            this.Message_Label.Name = "Message_Label";
            this.Message_Label.Size = new System.Drawing.Size(10, 15);
            this.Message_Label.TabIndex = 7;
            this.Message_Label.Text = ".";
            this.Message_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FileInfo_Label
            // 
            this.FileInfo_Label.AutoSize = true;
            this.FileInfo_Label.BackColor = System.Drawing.Color.Transparent;
            this.FileInfo_Label.Font = new System.Drawing.Font("微軟正黑體", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FileInfo_Label.ForeColor = System.Drawing.Color.White;
            this.FileInfo_Label.Location = new System.Drawing.Point(479, 465);
            this.FileInfo_Label.Name = "FileInfo_Label";
            this.FileInfo_Label.Size = new System.Drawing.Size(10, 15);
            this.FileInfo_Label.TabIndex = 8;
            this.FileInfo_Label.Text = ".";
            this.FileInfo_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ProgressBar
            // 
            this.ProgressBar.Location = new System.Drawing.Point(66, 466);
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new System.Drawing.Size(399, 15);
            this.ProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.ProgressBar.TabIndex = 9;
            this.ProgressBar.Visible = false;
            // 
            // ProgressBar_PictureBox
            // 
            this.ProgressBar_PictureBox.Location = new System.Drawing.Point(67, 466);
            this.ProgressBar_PictureBox.Name = "ProgressBar_PictureBox";
            this.ProgressBar_PictureBox.Size = new System.Drawing.Size(399, 15);
            this.ProgressBar_PictureBox.TabIndex = 10;
            this.ProgressBar_PictureBox.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(942, 549);
            this.pictureBox1.TabIndex = 11;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // m_BG_IMG
            // 
            this.m_BG_IMG.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_BG_IMG.Location = new System.Drawing.Point(0, -1);
            this.m_BG_IMG.Name = "m_BG_IMG";
            this.m_BG_IMG.Size = new System.Drawing.Size(942, 550);
            this.m_BG_IMG.TabIndex = 12;
            this.m_BG_IMG.TabStop = false;
            this.m_BG_IMG.Visible = false;
            this.m_BG_IMG.WaitOnLoad = true;
            // 
            // RepairWinDrv_Btn
            // 
            this.RepairWinDrv_Btn.BackgroundImage = global::GameUpdater.Properties.Resources.ftp_but_D_08b;
            this.RepairWinDrv_Btn.FlatAppearance.BorderSize = 0;
            this.RepairWinDrv_Btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RepairWinDrv_Btn.Location = new System.Drawing.Point(585, 485);
            this.RepairWinDrv_Btn.Name = "RepairWinDrv_Btn";
            this.RepairWinDrv_Btn.Size = new System.Drawing.Size(120, 40);
            this.RepairWinDrv_Btn.TabIndex = 13;
            this.RepairWinDrv_Btn.TabStop = false;
            this.RepairWinDrv_Btn.UseVisualStyleBackColor = true;
            this.RepairWinDrv_Btn.Click += new System.EventHandler(this.Btn_MouseClick);
            this.RepairWinDrv_Btn.MouseEnter += new System.EventHandler(this.Btn_MouseEnter);
            this.RepairWinDrv_Btn.MouseLeave += new System.EventHandler(this.Btn_MouseLeave);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Fuchsia;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(942, 549);
            this.Controls.Add(this.RepairWinDrv_Btn);
            this.Controls.Add(this.ProgressBar);
            this.Controls.Add(this.ProgressBar_PictureBox);
            this.Controls.Add(this.FileInfo_Label);
            this.Controls.Add(this.Message_Label);
            this.Controls.Add(this.Account_btn);
            this.Controls.Add(this.Official_btn);
            this.Controls.Add(this.UpdateAndRun_btn);
            this.Controls.Add(this.ForceUpdate_btn);
            this.Controls.Add(this.Exit_Btn);
            this.Controls.Add(this.MainForm_Webbroswer);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.m_BG_IMG);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(942, 549);
            this.Name = "Form1";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.TransparencyKey = System.Drawing.Color.Fuchsia;
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar_PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_BG_IMG)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.WebBrowser MainForm_Webbroswer;
        private System.Windows.Forms.Button Exit_Btn;
        private System.Windows.Forms.Button ForceUpdate_btn;
        private System.Windows.Forms.Button UpdateAndRun_btn;
        private System.Windows.Forms.Button Official_btn;
        private System.Windows.Forms.Button Account_btn;
        private System.Windows.Forms.Label Message_Label;
        private System.Windows.Forms.Label FileInfo_Label;
        private System.Windows.Forms.ProgressBar ProgressBar;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.PictureBox ProgressBar_PictureBox;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox m_BG_IMG;
        private System.ComponentModel.BackgroundWorker backgroundWorker2;
        private System.Windows.Forms.Button RepairWinDrv_Btn;
    }
}
