using System.Windows.Forms;

namespace FTPUpdater
{
    partial class SelectISP_Form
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
            this.OK_btn = new System.Windows.Forms.Button();
            this.Listbox = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // OK_btn
            // 
            this.OK_btn.BackgroundImage = global::FTPUpdater.Properties.Resources.ftp_but_D_15b;
            this.OK_btn.FlatAppearance.BorderSize = 0;
            this.OK_btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OK_btn.Location = new System.Drawing.Point(91, 274);
            this.OK_btn.Name = "OK_btn";
            this.OK_btn.Size = new System.Drawing.Size(110, 40);
            this.OK_btn.TabIndex = 1;
            this.OK_btn.TabStop = false;
            this.OK_btn.UseVisualStyleBackColor = true;
            this.OK_btn.Click += new System.EventHandler(this.Btn_MouseClick);
            this.OK_btn.MouseEnter += new System.EventHandler(this.Btn_MouseEnter);
            this.OK_btn.MouseLeave += new System.EventHandler(this.Btn_MouseLeave);
            // 
            // Listbox
            // 
            this.Listbox.BackColor = System.Drawing.SystemColors.Window;
            this.Listbox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Listbox.FormattingEnabled = true;
            this.Listbox.ItemHeight = 12;
            this.Listbox.Location = new System.Drawing.Point(12, 48);
            this.Listbox.Name = "Listbox";
            this.Listbox.Size = new System.Drawing.Size(270, 208);
            this.Listbox.TabIndex = 3;
            this.Listbox.SelectedIndexChanged += new System.EventHandler(this.Listbox_SelectedIndexChanged);
            // 
            // SelectISP_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Fuchsia;
            this.BackgroundImage = global::FTPUpdater.Properties.Resources.isp_bg_01b;
            this.ClientSize = new System.Drawing.Size(294, 385);
            this.Controls.Add(this.Listbox);
            this.Controls.Add(this.OK_btn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(294, 385);
            this.MinimizeBox = false;
            this.Name = "SelectISP_Form";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SelectISP";
            this.TransparencyKey = System.Drawing.Color.Fuchsia;
            this.ResumeLayout(false);

        }

        #endregion
        private Button OK_btn;
        private ListBox Listbox;
    }
}
