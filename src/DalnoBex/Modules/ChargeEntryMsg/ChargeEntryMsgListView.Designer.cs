namespace DalnoBex.Modules.ChargeEntryMsg
{
    partial class ChargeEntryMsgListView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.ShowInactiveCtl = new System.Windows.Forms.CheckBox();
            this.ExportCtl = new System.Windows.Forms.Button();
            this.ImportCtl = new System.Windows.Forms.Button();
            this.MoveDnCtl = new System.Windows.Forms.Button();
            this.MoveUpCtl = new System.Windows.Forms.Button();
            this.DelCtl = new System.Windows.Forms.Button();
            this.EditCtl = new System.Windows.Forms.Button();
            this.NewCtl = new System.Windows.Forms.Button();
            this.SaveCtl = new System.Windows.Forms.Button();
            this.CloseCtl = new System.Windows.Forms.Button();
            this.RuleListCtl = new System.Windows.Forms.ListView();
            this.MessageCol = new System.Windows.Forms.ColumnHeader();
            this.InsCodesCol = new System.Windows.Forms.ColumnHeader();
            this.InsCatsCol = new System.Windows.Forms.ColumnHeader();
            this.FacsCol = new System.Windows.Forms.ColumnHeader();
            this.LocsCol = new System.Windows.Forms.ColumnHeader();
            this.InsPrioCol = new System.Windows.Forms.ColumnHeader();
            this.HdrProvsCol = new System.Windows.Forms.ColumnHeader();
            this.DetProvsCol = new System.Windows.Forms.ColumnHeader();
            this.DiagCodesCol = new System.Windows.Forms.ColumnHeader();
            this.TranCodesCol = new System.Windows.Forms.ColumnHeader();
            this.ModsCol = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // ShowInactiveCtl
            // 
            this.ShowInactiveCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ShowInactiveCtl.AutoSize = true;
            this.ShowInactiveCtl.Location = new System.Drawing.Point(13, 431);
            this.ShowInactiveCtl.Name = "ShowInactiveCtl";
            this.ShowInactiveCtl.Size = new System.Drawing.Size(94, 17);
            this.ShowInactiveCtl.TabIndex = 10;
            this.ShowInactiveCtl.Text = "Show Inactive";
            this.ShowInactiveCtl.UseVisualStyleBackColor = true;
            // 
            // ExportCtl
            // 
            this.ExportCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ExportCtl.Location = new System.Drawing.Point(618, 427);
            this.ExportCtl.Name = "ExportCtl";
            this.ExportCtl.Size = new System.Drawing.Size(75, 23);
            this.ExportCtl.TabIndex = 9;
            this.ExportCtl.Text = "&Export...";
            this.ExportCtl.UseVisualStyleBackColor = true;
            // 
            // ImportCtl
            // 
            this.ImportCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ImportCtl.Location = new System.Drawing.Point(537, 427);
            this.ImportCtl.Name = "ImportCtl";
            this.ImportCtl.Size = new System.Drawing.Size(75, 23);
            this.ImportCtl.TabIndex = 8;
            this.ImportCtl.Text = "&Import...";
            this.ImportCtl.UseVisualStyleBackColor = true;
            // 
            // MoveDnCtl
            // 
            this.MoveDnCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.MoveDnCtl.Location = new System.Drawing.Point(446, 427);
            this.MoveDnCtl.Name = "MoveDnCtl";
            this.MoveDnCtl.Size = new System.Drawing.Size(75, 23);
            this.MoveDnCtl.TabIndex = 7;
            this.MoveDnCtl.Text = "Move &Down";
            this.MoveDnCtl.UseVisualStyleBackColor = true;
            // 
            // MoveUpCtl
            // 
            this.MoveUpCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.MoveUpCtl.Location = new System.Drawing.Point(365, 427);
            this.MoveUpCtl.Name = "MoveUpCtl";
            this.MoveUpCtl.Size = new System.Drawing.Size(75, 23);
            this.MoveUpCtl.TabIndex = 6;
            this.MoveUpCtl.Text = "Move &Up";
            this.MoveUpCtl.UseVisualStyleBackColor = true;
            // 
            // DelCtl
            // 
            this.DelCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DelCtl.Location = new System.Drawing.Point(274, 427);
            this.DelCtl.Name = "DelCtl";
            this.DelCtl.Size = new System.Drawing.Size(75, 23);
            this.DelCtl.TabIndex = 5;
            this.DelCtl.Text = "Delete";
            this.DelCtl.UseVisualStyleBackColor = true;
            // 
            // EditCtl
            // 
            this.EditCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.EditCtl.Location = new System.Drawing.Point(192, 427);
            this.EditCtl.Name = "EditCtl";
            this.EditCtl.Size = new System.Drawing.Size(75, 23);
            this.EditCtl.TabIndex = 4;
            this.EditCtl.Text = "Edit...";
            this.EditCtl.UseVisualStyleBackColor = true;
            // 
            // NewCtl
            // 
            this.NewCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.NewCtl.Location = new System.Drawing.Point(110, 427);
            this.NewCtl.Name = "NewCtl";
            this.NewCtl.Size = new System.Drawing.Size(75, 23);
            this.NewCtl.TabIndex = 3;
            this.NewCtl.Text = "New...";
            this.NewCtl.UseVisualStyleBackColor = true;
            // 
            // SaveCtl
            // 
            this.SaveCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveCtl.Location = new System.Drawing.Point(711, 427);
            this.SaveCtl.Name = "SaveCtl";
            this.SaveCtl.Size = new System.Drawing.Size(75, 23);
            this.SaveCtl.TabIndex = 2;
            this.SaveCtl.Text = "&Save";
            this.SaveCtl.UseVisualStyleBackColor = true;
            // 
            // CloseCtl
            // 
            this.CloseCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseCtl.Location = new System.Drawing.Point(792, 427);
            this.CloseCtl.Name = "CloseCtl";
            this.CloseCtl.Size = new System.Drawing.Size(75, 23);
            this.CloseCtl.TabIndex = 1;
            this.CloseCtl.Text = "Close";
            this.CloseCtl.UseVisualStyleBackColor = true;
            // 
            // RuleListCtl
            // 
            this.RuleListCtl.AllowColumnReorder = true;
            this.RuleListCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RuleListCtl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.MessageCol,
            this.InsCodesCol,
            this.InsCatsCol,
            this.FacsCol,
            this.LocsCol,
            this.InsPrioCol,
            this.HdrProvsCol,
            this.DetProvsCol,
            this.DiagCodesCol,
            this.TranCodesCol,
            this.ModsCol});
            this.RuleListCtl.FullRowSelect = true;
            this.RuleListCtl.GridLines = true;
            this.RuleListCtl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.RuleListCtl.HideSelection = false;
            this.RuleListCtl.Location = new System.Drawing.Point(13, 13);
            this.RuleListCtl.MultiSelect = false;
            this.RuleListCtl.Name = "RuleListCtl";
            this.RuleListCtl.Size = new System.Drawing.Size(859, 399);
            this.RuleListCtl.TabIndex = 0;
            this.RuleListCtl.UseCompatibleStateImageBehavior = false;
            this.RuleListCtl.View = System.Windows.Forms.View.Details;
            // 
            // MessageCol
            // 
            this.MessageCol.Tag = "MessageCol";
            this.MessageCol.Text = "Message";
            this.MessageCol.Width = 63;
            // 
            // InsCodesCol
            // 
            this.InsCodesCol.Tag = "InsCodesCol";
            this.InsCodesCol.Text = "Insurance Code";
            this.InsCodesCol.Width = 97;
            // 
            // InsCatsCol
            // 
            this.InsCatsCol.Tag = "InsCatsCol";
            this.InsCatsCol.Text = "Insurance Cat.";
            this.InsCatsCol.Width = 89;
            // 
            // FacsCol
            // 
            this.FacsCol.Tag = "FacsCol";
            this.FacsCol.Text = "Facility";
            this.FacsCol.Width = 50;
            // 
            // LocsCol
            // 
            this.LocsCol.Tag = "LocsCol";
            this.LocsCol.Text = "Location";
            this.LocsCol.Width = 64;
            // 
            // InsPrioCol
            // 
            this.InsPrioCol.Tag = "InsPrioCol";
            this.InsPrioCol.Text = "Ins. Priority";
            this.InsPrioCol.Width = 74;
            // 
            // HdrProvsCol
            // 
            this.HdrProvsCol.Tag = "HdrProvsCol";
            this.HdrProvsCol.Text = "Billing Provider";
            this.HdrProvsCol.Width = 90;
            // 
            // DetProvsCol
            // 
            this.DetProvsCol.Tag = "DetProvsCol";
            this.DetProvsCol.Text = "Rendering Provider";
            this.DetProvsCol.Width = 116;
            // 
            // DiagCodesCol
            // 
            this.DiagCodesCol.Tag = "DiagCodesCol";
            this.DiagCodesCol.Text = "Diagnosis Code";
            this.DiagCodesCol.Width = 92;
            // 
            // TranCodesCol
            // 
            this.TranCodesCol.Tag = "TranCodesCol";
            this.TranCodesCol.Text = "Transaction Code";
            this.TranCodesCol.Width = 103;
            // 
            // ModsCol
            // 
            this.ModsCol.Tag = "ModsCol";
            this.ModsCol.Text = "Modifier";
            this.ModsCol.Width = 64;
            // 
            // ChargeEntryMsgListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 462);
            this.Controls.Add(this.ShowInactiveCtl);
            this.Controls.Add(this.ExportCtl);
            this.Controls.Add(this.ImportCtl);
            this.Controls.Add(this.MoveDnCtl);
            this.Controls.Add(this.MoveUpCtl);
            this.Controls.Add(this.DelCtl);
            this.Controls.Add(this.EditCtl);
            this.Controls.Add(this.NewCtl);
            this.Controls.Add(this.SaveCtl);
            this.Controls.Add(this.CloseCtl);
            this.Controls.Add(this.RuleListCtl);
            this.MinimumSize = new System.Drawing.Size(900, 300);
            this.Name = "ChargeEntryMsgListView";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Charge Entry Messages";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView RuleListCtl;
        private System.Windows.Forms.ColumnHeader MessageCol;
        private System.Windows.Forms.ColumnHeader InsCodesCol;
        private System.Windows.Forms.ColumnHeader InsCatsCol;
        private System.Windows.Forms.ColumnHeader FacsCol;
        private System.Windows.Forms.ColumnHeader LocsCol;
        private System.Windows.Forms.ColumnHeader InsPrioCol;
        private System.Windows.Forms.ColumnHeader HdrProvsCol;
        private System.Windows.Forms.ColumnHeader DetProvsCol;
        private System.Windows.Forms.ColumnHeader DiagCodesCol;
        private System.Windows.Forms.ColumnHeader TranCodesCol;
        private System.Windows.Forms.ColumnHeader ModsCol;
        private System.Windows.Forms.Button CloseCtl;
        private System.Windows.Forms.Button SaveCtl;
        private System.Windows.Forms.Button NewCtl;
        private System.Windows.Forms.Button EditCtl;
        private System.Windows.Forms.Button DelCtl;
        private System.Windows.Forms.Button MoveUpCtl;
        private System.Windows.Forms.Button MoveDnCtl;
        private System.Windows.Forms.Button ImportCtl;
        private System.Windows.Forms.Button ExportCtl;
        private System.Windows.Forms.CheckBox ShowInactiveCtl;
    }
}
