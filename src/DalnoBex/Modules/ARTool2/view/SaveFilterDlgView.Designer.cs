using System.Drawing;
using System.Windows.Forms;

namespace DalnoBex.Modules.ARTool2
{
    partial class SaveFilterDlgView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label NameLbl;
        private ComboBox NameCtl;
        private Button OkCtl;
        private Button CancelCtl;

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
            this.NameLbl = new Label();
            this.NameCtl = new ComboBox();
            this.OkCtl = new Button();
            this.CancelCtl = new Button();
            this.SuspendLayout();
            // 
            // NameLbl
            // 
            this.NameLbl.AutoSize = true;
            this.NameLbl.Location = new Point(12, 15);
            this.NameLbl.Name = "NameLbl";
            this.NameLbl.TabIndex = 0;
            this.NameLbl.Text = "Filter &name:";
            // 
            // NameCtl
            // 
            this.NameCtl.FormattingEnabled = true;
            this.NameCtl.Location = new Point(80, 12);
            this.NameCtl.Name = "NameCtl";
            this.NameCtl.Size = new Size(220, 21);
            this.NameCtl.TabIndex = 1;
            // 
            // OkCtl
            // 
            this.OkCtl.Location = new Point(144, 48);
            this.OkCtl.Name = "OkCtl";
            this.OkCtl.Size = new Size(75, 23);
            this.OkCtl.TabIndex = 2;
            this.OkCtl.Text = "&OK";
            this.OkCtl.UseVisualStyleBackColor = true;
            // 
            // CancelCtl
            // 
            this.CancelCtl.DialogResult = DialogResult.Cancel;
            this.CancelCtl.Location = new Point(225, 48);
            this.CancelCtl.Name = "CancelCtl";
            this.CancelCtl.Size = new Size(75, 23);
            this.CancelCtl.TabIndex = 3;
            this.CancelCtl.Text = "Cancel";
            this.CancelCtl.UseVisualStyleBackColor = true;
            // 
            // SaveFilterDlgView
            // 
            this.AcceptButton = this.OkCtl;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.CancelCtl;
            this.ClientSize = new Size(312, 83);
            this.Controls.Add(this.NameLbl);
            this.Controls.Add(this.NameCtl);
            this.Controls.Add(this.OkCtl);
            this.Controls.Add(this.CancelCtl);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveFilterDlgView";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Save Filter As";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
