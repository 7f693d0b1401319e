using System.Windows.Forms;

namespace DalnoBex.Modules.PatientExport2
{
    partial class PE2_SaveFilterDlgView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label label1;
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
            this.label1 = new System.Windows.Forms.Label();
            this.NameCtl = new System.Windows.Forms.ComboBox();
            this.OkCtl = new System.Windows.Forms.Button();
            this.CancelCtl = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Filter name";
            // 
            // NameCtl
            // 
            this.NameCtl.Location = new System.Drawing.Point(80, 12);
            this.NameCtl.MaxLength = 50;
            this.NameCtl.Name = "NameCtl";
            this.NameCtl.Size = new System.Drawing.Size(228, 21);
            this.NameCtl.TabIndex = 1;
            // 
            // OkCtl
            // 
            this.OkCtl.Location = new System.Drawing.Point(152, 48);
            this.OkCtl.Name = "OkCtl";
            this.OkCtl.Size = new System.Drawing.Size(75, 23);
            this.OkCtl.TabIndex = 2;
            this.OkCtl.Text = "&OK";
            // 
            // CancelCtl
            // 
            this.CancelCtl.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelCtl.Location = new System.Drawing.Point(233, 48);
            this.CancelCtl.Name = "CancelCtl";
            this.CancelCtl.Size = new System.Drawing.Size(75, 23);
            this.CancelCtl.TabIndex = 3;
            this.CancelCtl.Text = "Cancel";
            // 
            // PE2_SaveFilterDlgView
            // 
            this.AcceptButton = this.OkCtl;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.CancelCtl;
            this.ClientSize = new System.Drawing.Size(320, 83);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.NameCtl);
            this.Controls.Add(this.OkCtl);
            this.Controls.Add(this.CancelCtl);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PE2_SaveFilterDlgView";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Save Filter As";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
