namespace DalnoBex.Modules.ARTool2
{
    partial class MainView
    {
        /// <summary> Required designer variable. </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> Clean up any resources being used. </summary>
        /// <param name="disposing"> True if managed resources should be disposed; otherwise, false. </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> Required method for Designer support - do not modify the contents of this method with the code editor. </summary>
        private void InitializeComponent()
        {
            this.MainLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.FilterGroupBox = new System.Windows.Forms.GroupBox();
            this.GroupingGroupBox = new System.Windows.Forms.GroupBox();
            this.GroupLinkPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.GroupInstructionsPanel = new System.Windows.Forms.TableLayoutPanel();
            this.SkipLevelCtl = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.GroupExportCtl = new System.Windows.Forms.LinkLabel();
            this.GroupListCtl = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.BillInstructionsPanel = new System.Windows.Forms.TableLayoutPanel();
            this.BillSelectAllCtl = new System.Windows.Forms.LinkLabel();
            this.LoadDetailsCtl = new System.Windows.Forms.LinkLabel();
            this.BillExportCtl = new System.Windows.Forms.LinkLabel();
            this.BillResultsCtl = new System.Windows.Forms.ListView();
            this.DetailInstructionsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.ItemSelectAllCtl = new System.Windows.Forms.LinkLabel();
            this.ItemClearAllCtl = new System.Windows.Forms.LinkLabel();
            this.DetailResultsCtl = new System.Windows.Forms.ListView();
            this.BillClearAllCtl = new System.Windows.Forms.LinkLabel();
            this.BillRefreshCtl = new System.Windows.Forms.LinkLabel();
            this.MainLayoutPanel.SuspendLayout();
            this.GroupingGroupBox.SuspendLayout();
            this.GroupInstructionsPanel.SuspendLayout();
            this.BillInstructionsPanel.SuspendLayout();
            this.DetailInstructionsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainLayoutPanel
            // 
            this.MainLayoutPanel.ColumnCount = 1;
            this.MainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.MainLayoutPanel.Controls.Add(this.FilterGroupBox, 0, 0);
            this.MainLayoutPanel.Controls.Add(this.GroupingGroupBox, 0, 1);
            this.MainLayoutPanel.Controls.Add(this.GroupInstructionsPanel, 0, 2);
            this.MainLayoutPanel.Controls.Add(this.GroupListCtl, 0, 3);
            this.MainLayoutPanel.Controls.Add(this.BillResultsCtl, 0, 5);
            this.MainLayoutPanel.Controls.Add(this.DetailInstructionsPanel, 0, 6);
            this.MainLayoutPanel.Controls.Add(this.DetailResultsCtl, 0, 7);
            this.MainLayoutPanel.Controls.Add(this.BillInstructionsPanel, 0, 4);
            this.MainLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.MainLayoutPanel.Name = "MainLayoutPanel";
            this.MainLayoutPanel.RowCount = 8;
            this.MainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MainLayoutPanel.Size = new System.Drawing.Size(820, 547);
            this.MainLayoutPanel.TabIndex = 5;
            // 
            // FilterGroupBox
            // 
            this.FilterGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.FilterGroupBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FilterGroupBox.Location = new System.Drawing.Point(3, 3);
            this.FilterGroupBox.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.FilterGroupBox.MinimumSize = new System.Drawing.Size(50, 10);
            this.FilterGroupBox.Name = "FilterGroupBox";
            this.FilterGroupBox.Padding = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.FilterGroupBox.Size = new System.Drawing.Size(814, 26);
            this.FilterGroupBox.TabIndex = 0;
            this.FilterGroupBox.TabStop = false;
            this.FilterGroupBox.Text = "Selected Filters and Options";
            // 
            // GroupingGroupBox
            // 
            this.GroupingGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.GroupingGroupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.GroupingGroupBox.Controls.Add(this.GroupLinkPanel);
            this.GroupingGroupBox.Location = new System.Drawing.Point(3, 32);
            this.GroupingGroupBox.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.GroupingGroupBox.MinimumSize = new System.Drawing.Size(50, 10);
            this.GroupingGroupBox.Name = "GroupingGroupBox";
            this.GroupingGroupBox.Padding = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.GroupingGroupBox.Size = new System.Drawing.Size(814, 44);
            this.GroupingGroupBox.TabIndex = 9;
            this.GroupingGroupBox.TabStop = false;
            this.GroupingGroupBox.Text = "Selected Groupings";
            // 
            // GroupLinkPanel
            // 
            this.GroupLinkPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.GroupLinkPanel.Location = new System.Drawing.Point(3, 18);
            this.GroupLinkPanel.Name = "GroupLinkPanel";
            this.GroupLinkPanel.Size = new System.Drawing.Size(808, 21);
            this.GroupLinkPanel.TabIndex = 0;
            // 
            // GroupInstructionsPanel
            // 
            this.GroupInstructionsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.GroupInstructionsPanel.AutoSize = true;
            this.GroupInstructionsPanel.ColumnCount = 3;
            this.GroupInstructionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.GroupInstructionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.GroupInstructionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.GroupInstructionsPanel.Controls.Add(this.SkipLevelCtl, 1, 0);
            this.GroupInstructionsPanel.Controls.Add(this.label1, 0, 0);
            this.GroupInstructionsPanel.Controls.Add(this.GroupExportCtl, 2, 0);
            this.GroupInstructionsPanel.Location = new System.Drawing.Point(3, 79);
            this.GroupInstructionsPanel.Name = "GroupInstructionsPanel";
            this.GroupInstructionsPanel.RowCount = 1;
            this.GroupInstructionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.GroupInstructionsPanel.Size = new System.Drawing.Size(814, 13);
            this.GroupInstructionsPanel.TabIndex = 14;
            this.GroupInstructionsPanel.Visible = false;
            // 
            // SkipLevelCtl
            // 
            this.SkipLevelCtl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.SkipLevelCtl.AutoSize = true;
            this.SkipLevelCtl.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.SkipLevelCtl.Location = new System.Drawing.Point(250, 0);
            this.SkipLevelCtl.Margin = new System.Windows.Forms.Padding(0);
            this.SkipLevelCtl.Name = "SkipLevelCtl";
            this.SkipLevelCtl.Size = new System.Drawing.Size(73, 13);
            this.SkipLevelCtl.TabIndex = 1;
            this.SkipLevelCtl.TabStop = true;
            this.SkipLevelCtl.Text = "skip this level.";
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(247, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Double-click a row to drill-down to the next level, or";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label1.UseMnemonic = false;
            // 
            // GroupExportCtl
            // 
            this.GroupExportCtl.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.GroupExportCtl.AutoSize = true;
            this.GroupExportCtl.Location = new System.Drawing.Point(765, 0);
            this.GroupExportCtl.Name = "GroupExportCtl";
            this.GroupExportCtl.Size = new System.Drawing.Size(46, 13);
            this.GroupExportCtl.TabIndex = 2;
            this.GroupExportCtl.TabStop = true;
            this.GroupExportCtl.Text = "Export...";
            // 
            // GroupListCtl
            // 
            this.GroupListCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GroupListCtl.AutoArrange = false;
            this.GroupListCtl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7});
            this.GroupListCtl.FullRowSelect = true;
            this.GroupListCtl.GridLines = true;
            this.GroupListCtl.HideSelection = false;
            this.GroupListCtl.Location = new System.Drawing.Point(3, 98);
            this.GroupListCtl.MultiSelect = false;
            this.GroupListCtl.Name = "GroupListCtl";
            this.GroupListCtl.Size = new System.Drawing.Size(814, 131);
            this.GroupListCtl.TabIndex = 0;
            this.GroupListCtl.UseCompatibleStateImageBehavior = false;
            this.GroupListCtl.View = System.Windows.Forms.View.Details;
            this.GroupListCtl.Visible = false;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Provider";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "0-30";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader2.Width = 100;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "31-60";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader3.Width = 100;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "61-90";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader4.Width = 100;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "90-120";
            this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader5.Width = 100;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = ">120";
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader6.Width = 100;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Balance";
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader7.Width = 100;
            // 
            // BillInstructionsPanel
            // 
            this.BillInstructionsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.BillInstructionsPanel.AutoSize = true;
            this.BillInstructionsPanel.ColumnCount = 5;
            this.BillInstructionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.BillInstructionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.BillInstructionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.BillInstructionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.BillInstructionsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.BillInstructionsPanel.Controls.Add(this.LoadDetailsCtl, 0, 0);
            this.BillInstructionsPanel.Controls.Add(this.BillSelectAllCtl, 1, 0);
            this.BillInstructionsPanel.Controls.Add(this.BillClearAllCtl, 2, 0);
            this.BillInstructionsPanel.Controls.Add(this.BillExportCtl, 4, 0);
            this.BillInstructionsPanel.Controls.Add(this.BillRefreshCtl, 3, 0);
            this.BillInstructionsPanel.Location = new System.Drawing.Point(3, 235);
            this.BillInstructionsPanel.Name = "BillInstructionsPanel";
            this.BillInstructionsPanel.RowCount = 1;
            this.BillInstructionsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.BillInstructionsPanel.Size = new System.Drawing.Size(814, 13);
            this.BillInstructionsPanel.TabIndex = 15;
            this.BillInstructionsPanel.Visible = false;
            // 
            // BillSelectAllCtl
            // 
            this.BillSelectAllCtl.AutoSize = true;
            this.BillSelectAllCtl.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.BillSelectAllCtl.Location = new System.Drawing.Point(180, 0);
            this.BillSelectAllCtl.Name = "BillSelectAllCtl";
            this.BillSelectAllCtl.Size = new System.Drawing.Size(50, 13);
            this.BillSelectAllCtl.TabIndex = 1;
            this.BillSelectAllCtl.TabStop = true;
            this.BillSelectAllCtl.Text = "Select all";
            // 
            // LoadDetailsCtl
            // 
            this.LoadDetailsCtl.AutoSize = true;
            this.LoadDetailsCtl.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.LoadDetailsCtl.Location = new System.Drawing.Point(3, 0);
            this.LoadDetailsCtl.Name = "LoadDetailsCtl";
            this.LoadDetailsCtl.Size = new System.Drawing.Size(171, 13);
            this.LoadDetailsCtl.TabIndex = 0;
            this.LoadDetailsCtl.TabStop = true;
            this.LoadDetailsCtl.Text = "<Show details of selected billings.>";
            // 
            // BillExportCtl
            // 
            this.BillExportCtl.AutoSize = true;
            this.BillExportCtl.Location = new System.Drawing.Point(765, 0);
            this.BillExportCtl.Name = "BillExportCtl";
            this.BillExportCtl.Size = new System.Drawing.Size(46, 13);
            this.BillExportCtl.TabIndex = 3;
            this.BillExportCtl.TabStop = true;
            this.BillExportCtl.Text = "Export...";
            // 
            // BillResultsCtl
            // 
            this.BillResultsCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BillResultsCtl.CheckBoxes = true;
            this.BillResultsCtl.FullRowSelect = true;
            this.BillResultsCtl.GridLines = true;
            this.BillResultsCtl.HideSelection = false;
            this.BillResultsCtl.Location = new System.Drawing.Point(3, 254);
            this.BillResultsCtl.Name = "BillResultsCtl";
            this.BillResultsCtl.Size = new System.Drawing.Size(814, 131);
            this.BillResultsCtl.TabIndex = 1;
            this.BillResultsCtl.UseCompatibleStateImageBehavior = false;
            this.BillResultsCtl.View = System.Windows.Forms.View.Details;
            this.BillResultsCtl.Visible = false;
            // 
            // DetailInstructionsPanel
            // 
            this.DetailInstructionsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.DetailInstructionsPanel.AutoSize = true;
            this.DetailInstructionsPanel.Controls.Add(this.ItemSelectAllCtl);
            this.DetailInstructionsPanel.Controls.Add(this.ItemClearAllCtl);
            this.DetailInstructionsPanel.Location = new System.Drawing.Point(3, 391);
            this.DetailInstructionsPanel.Name = "DetailInstructionsPanel";
            this.DetailInstructionsPanel.Size = new System.Drawing.Size(814, 13);
            this.DetailInstructionsPanel.TabIndex = 13;
            this.DetailInstructionsPanel.Visible = false;
            // 
            // ItemSelectAllCtl
            // 
            this.ItemSelectAllCtl.AutoSize = true;
            this.ItemSelectAllCtl.Location = new System.Drawing.Point(3, 0);
            this.ItemSelectAllCtl.Name = "ItemSelectAllCtl";
            this.ItemSelectAllCtl.Size = new System.Drawing.Size(50, 13);
            this.ItemSelectAllCtl.TabIndex = 0;
            this.ItemSelectAllCtl.TabStop = true;
            this.ItemSelectAllCtl.Text = "Select all";
            // 
            // ItemClearAllCtl
            // 
            this.ItemClearAllCtl.AutoSize = true;
            this.ItemClearAllCtl.Location = new System.Drawing.Point(59, 0);
            this.ItemClearAllCtl.Name = "ItemClearAllCtl";
            this.ItemClearAllCtl.Size = new System.Drawing.Size(44, 13);
            this.ItemClearAllCtl.TabIndex = 1;
            this.ItemClearAllCtl.TabStop = true;
            this.ItemClearAllCtl.Text = "Clear all";
            // 
            // DetailResultsCtl
            // 
            this.DetailResultsCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DetailResultsCtl.CheckBoxes = true;
            this.DetailResultsCtl.FullRowSelect = true;
            this.DetailResultsCtl.GridLines = true;
            this.DetailResultsCtl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.DetailResultsCtl.HideSelection = false;
            this.DetailResultsCtl.Location = new System.Drawing.Point(3, 410);
            this.DetailResultsCtl.MultiSelect = false;
            this.DetailResultsCtl.Name = "DetailResultsCtl";
            this.DetailResultsCtl.Size = new System.Drawing.Size(814, 134);
            this.DetailResultsCtl.TabIndex = 2;
            this.DetailResultsCtl.UseCompatibleStateImageBehavior = false;
            this.DetailResultsCtl.View = System.Windows.Forms.View.Details;
            this.DetailResultsCtl.Visible = false;
            // 
            // BillClearAllCtl
            // 
            this.BillClearAllCtl.AutoSize = true;
            this.BillClearAllCtl.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.BillClearAllCtl.Location = new System.Drawing.Point(236, 0);
            this.BillClearAllCtl.Name = "BillClearAllCtl";
            this.BillClearAllCtl.Size = new System.Drawing.Size(44, 13);
            this.BillClearAllCtl.TabIndex = 2;
            this.BillClearAllCtl.TabStop = true;
            this.BillClearAllCtl.Text = "Clear all";
            // 
            // BillRefreshCtl
            // 
            this.BillRefreshCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BillRefreshCtl.AutoSize = true;
            this.BillRefreshCtl.Location = new System.Drawing.Point(715, 0);
            this.BillRefreshCtl.Name = "BillRefreshCtl";
            this.BillRefreshCtl.Size = new System.Drawing.Size(44, 13);
            this.BillRefreshCtl.TabIndex = 4;
            this.BillRefreshCtl.TabStop = true;
            this.BillRefreshCtl.Text = "Refresh";
            // 
            // MainView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(826, 553);
            this.Controls.Add(this.MainLayoutPanel);
            this.Name = "MainView";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "A/R Tracking";
            this.MainLayoutPanel.ResumeLayout(false);
            this.MainLayoutPanel.PerformLayout();
            this.GroupingGroupBox.ResumeLayout(false);
            this.GroupInstructionsPanel.ResumeLayout(false);
            this.GroupInstructionsPanel.PerformLayout();
            this.BillInstructionsPanel.ResumeLayout(false);
            this.BillInstructionsPanel.PerformLayout();
            this.DetailInstructionsPanel.ResumeLayout(false);
            this.DetailInstructionsPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox FilterGroupBox;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ListView BillResultsCtl;
        private System.Windows.Forms.GroupBox GroupingGroupBox;
        private System.Windows.Forms.FlowLayoutPanel GroupLinkPanel;
        private System.Windows.Forms.ListView GroupListCtl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel SkipLevelCtl;
        private System.Windows.Forms.ListView DetailResultsCtl;
        private System.Windows.Forms.LinkLabel LoadDetailsCtl;
        private System.Windows.Forms.LinkLabel BillSelectAllCtl;
        private System.Windows.Forms.FlowLayoutPanel DetailInstructionsPanel;
        private System.Windows.Forms.LinkLabel ItemSelectAllCtl;
        private System.Windows.Forms.LinkLabel ItemClearAllCtl;
        private System.Windows.Forms.LinkLabel GroupExportCtl;
        private System.Windows.Forms.TableLayoutPanel GroupInstructionsPanel;
        private System.Windows.Forms.TableLayoutPanel BillInstructionsPanel;
        private System.Windows.Forms.LinkLabel BillExportCtl;
        private System.Windows.Forms.TableLayoutPanel MainLayoutPanel;
        private System.Windows.Forms.LinkLabel BillClearAllCtl;
        private System.Windows.Forms.LinkLabel BillRefreshCtl;
    }
}
