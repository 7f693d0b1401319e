/*
 * Runs a modal dialog for entering an A/R status code. The view copies the presenter's `Status`
 * into the text box. A lookup button can replace that text, and OK passes it to the presenter. The
 * presenter trims and uppercases the text and rejects a non-empty code that the billing model does
 * not accept. Otherwise it stores the code in `Status` and closes with OK. A blank entry is
 * accepted and stores an empty string, which the dialog describes as clearing the status.
 */
using System;
using LegacyLaunch = Welnenix.Platform.Types.LegacyLaunch;
using Welnenix.GUI;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LibCLR;
using Welnenix.DataAccessLayer;
using Welnenix.Platform.Types;
using Welnenix.Platform.Types.ARTool2;
using DalnoBex.Properties;

namespace DalnoBex.Modules.ARTool2
{
    public class ChangeCollectionStatusDlgPresenter : Presenter
    {
        #region View logic
        /// <summary>
        /// Seeds the text box when the presenter is ready. It is overwritten only after OK passes
        /// validation, so after Cancel or a rejected code it keeps its earlier value.
        /// </summary>
        public string Status;
        internal void OnOK(string status)
        {
            // Normalizes before validation, so " ab " is checked and stored as "AB".
            status = status.Trim().ToUpper();
            using (new ScopeExit(() => View.SetBusy(true), () => View.SetBusy(false)))
            {
                // An empty code skips validation, so a blank entry always closes with OK and an
                // empty `Status`.
                if (status != "" && !BillingModel.IsValidCollectionStatus(status))
                {
                    ViewFactory.Inst.ShowError("Invalid A/R Status Code");
                    return;
                }
                Status = status;
                View.Close(ViewFactory.ModalResult.OK);
            }
        }
        #endregion
    }

    public class ChangeCollectionStatusDlgView : WfViewBase<ChangeCollectionStatusDlgPresenter>, IView
    {
        #region Constructors
        public ChangeCollectionStatusDlgView()
        {
            InitializeComponent();
        }
        #endregion

        #region Event handlers
        internal override void OnPresenterReady()
        {
            StatusCtl.Text = Presenter.Status;
            LookupCtl.Click += (s, a) =>
            {
                var status = LtCoreInterface.LaunchLegacyLookupDialog(LegacyLaunch.LookupType.CollectionStatus, this, StatusCtl.Text, false);
                // An empty lookup result leaves the typed text as it was.
                if (status != "")
                {
                    StatusCtl.Text = status.Trim();
                }
            };
            OkCtl.Click += (s, a) =>
            {
                StatusCtl.Focus();
                Presenter.OnOK(StatusCtl.Text);
            };
        }
        #endregion

        #region Implementation details
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.OkCtl = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.StatusCtl = new System.Windows.Forms.TextBox();
            this.LookupCtl = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // OkCtl
            // 
            this.OkCtl.Location = new System.Drawing.Point(27, 68);
            this.OkCtl.Name = "OkCtl";
            this.OkCtl.Size = new System.Drawing.Size(75, 23);
            this.OkCtl.TabIndex = 3;
            this.OkCtl.Text = "&OK";
            this.OkCtl.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(129, 68);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 4;
            this.button2.Text = "&Cancel";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.StatusCtl);
            this.flowLayoutPanel1.Controls.Add(this.LookupCtl);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(12, 12);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(203, 23);
            this.flowLayoutPanel1.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 5);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "A/R &Status:";
            // 
            // StatusCtl
            // 
            this.StatusCtl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.StatusCtl.Location = new System.Drawing.Point(63, 1);
            this.StatusCtl.Margin = new System.Windows.Forms.Padding(0);
            this.StatusCtl.Name = "StatusCtl";
            this.StatusCtl.Size = new System.Drawing.Size(116, 20);
            this.StatusCtl.TabIndex = 1;
            // 
            // LookupCtl
            // 
            this.LookupCtl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.LookupCtl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.LookupCtl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.LookupCtl.Image = global::DalnoBex.Properties.Resources.MaskLookup;
            this.LookupCtl.Location = new System.Drawing.Point(180, 0);
            this.LookupCtl.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.LookupCtl.Name = "LookupCtl";
            this.LookupCtl.Size = new System.Drawing.Size(23, 23);
            this.LookupCtl.TabIndex = 2;
            this.LookupCtl.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(35, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(160, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Leave blank to clear A/R Status";
            // 
            // ChangeCollectionStatusDlgView
            // 
            this.AcceptButton = this.OkCtl;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(230, 106);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.OkCtl);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeCollectionStatusDlgView";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Change A/R Status";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The explicit interface member routes the presenter's close request to the form's own
        /// `Close`.
        /// </summary>
        void IView.Close()
        {
            base.Close();
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox StatusCtl;
        private System.Windows.Forms.Button LookupCtl;
        private System.Windows.Forms.Button OkCtl;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label2;
        #endregion
    }
}
