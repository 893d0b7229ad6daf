namespace GameUpdater
{
    partial class ForceUpdate_PopUpForm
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
            if (disposing && (components != null))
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
            this.Message_Label = new System.Windows.Forms.Label();
            this.Confirm_Btn = new System.Windows.Forms.Button();
            this.Cancel_Btn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Message_Label
            // 
            this.Message_Label.BackColor = System.Drawing.Color.Transparent;
            this.Message_Label.ForeColor = System.Drawing.Color.White;
            this.Message_Label.Location = new System.Drawing.Point(271, 200);
            this.Message_Label.Name = "Message_Label";
            this.Message_Label.Size = new System.Drawing.Size(400, 80);
            this.Message_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Confirm_Btn
            // 
            this.Confirm_Btn.FlatAppearance.BorderSize = 0;
            this.Confirm_Btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Confirm_Btn.Location = new System.Drawing.Point(341, 300);
            this.Confirm_Btn.Name = "Confirm_Btn";
            this.Confirm_Btn.Size = new System.Drawing.Size(120, 40);
            this.Confirm_Btn.TabStop = false;
            this.Confirm_Btn.Click += new System.EventHandler(this.Btn_MouseClick);
            this.Confirm_Btn.MouseEnter += new System.EventHandler(this.Btn_MouseEnter);
            this.Confirm_Btn.MouseLeave += new System.EventHandler(this.Btn_MouseLeave);
            // 
            // Cancel_Btn
            // 
            this.Cancel_Btn.FlatAppearance.BorderSize = 0;
            this.Cancel_Btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Cancel_Btn.Location = new System.Drawing.Point(481, 300);
            this.Cancel_Btn.Name = "Cancel_Btn";
            this.Cancel_Btn.Size = new System.Drawing.Size(120, 40);
            this.Cancel_Btn.TabStop = false;
            this.Cancel_Btn.Click += new System.EventHandler(this.Btn_MouseClick);
            this.Cancel_Btn.MouseEnter += new System.EventHandler(this.Btn_MouseEnter);
            this.Cancel_Btn.MouseLeave += new System.EventHandler(this.Btn_MouseLeave);
            // 
            // ForceUpdate_PopUpForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Fuchsia;
            this.ClientSize = new System.Drawing.Size(942, 549);
            this.Controls.Add(this.Cancel_Btn);
            this.Controls.Add(this.Confirm_Btn);
            this.Controls.Add(this.Message_Label);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ForceUpdate_PopUpForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TransparencyKey = System.Drawing.Color.Fuchsia;
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label Message_Label;
        private System.Windows.Forms.Button Confirm_Btn;
        private System.Windows.Forms.Button Cancel_Btn;
    }
}
