namespace DalnoBex.Modules.MovePatientCredit
{
    partial class MPC_MainView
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
            this.GridsPanel = new System.Windows.Forms.TableLayoutPanel();
            this.SrcGroup = new System.Windows.Forms.GroupBox();
            this.SrcChartLbl = new System.Windows.Forms.Label();
            this.SrcChartCtl = new System.Windows.Forms.TextBox();
            this.SrcLookupCtl = new System.Windows.Forms.Button();
            this.SrcNameCtl = new System.Windows.Forms.Label();
            this.SrcGrid = new QuaveLia.NestedGrid();
            this.DestGroup = new System.Windows.Forms.GroupBox();
            this.DestChartLbl = new System.Windows.Forms.Label();
            this.DestChartCtl = new System.Windows.Forms.TextBox();
            this.DestLookupCtl = new System.Windows.Forms.Button();
            this.DestNameCtl = new System.Windows.Forms.Label();
            this.DestGrid = new QuaveLia.NestedGrid();
            this.TranCodesGroup = new System.Windows.Forms.GroupBox();
            this.SrcCodeLbl = new System.Windows.Forms.Label();
            this.SrcCodeCtl = new System.Windows.Forms.ComboBox();
            this.DestCodeLbl = new System.Windows.Forms.Label();
            this.DestCodeCtl = new System.Windows.Forms.ComboBox();
            this.TotalsGroup = new System.Windows.Forms.GroupBox();
            this.CreditLbl = new System.Windows.Forms.Label();
            this.CreditCtl = new System.Windows.Forms.Label();
            this.RemainingLbl = new System.Windows.Forms.Label();
            this.RemainingCtl = new System.Windows.Forms.Label();
            this.PostCtl = new System.Windows.Forms.Button();
            this.GridsPanel.SuspendLayout();
            this.SrcGroup.SuspendLayout();
            this.DestGroup.SuspendLayout();
            this.TranCodesGroup.SuspendLayout();
            this.TotalsGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // GridsPanel
            // 
            this.GridsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GridsPanel.ColumnCount = 1;
            this.GridsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.GridsPanel.Controls.Add(this.SrcGroup, 0, 0);
            this.GridsPanel.Controls.Add(this.DestGroup, 0, 1);
            this.GridsPanel.Location = new System.Drawing.Point(9, 9);
            this.GridsPanel.Name = "GridsPanel";
            this.GridsPanel.RowCount = 2;
            this.GridsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.GridsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.GridsPanel.Size = new System.Drawing.Size(882, 530);
            this.GridsPanel.TabIndex = 0;
            // 
            // SrcGroup
            // 
            this.SrcGroup.Controls.Add(this.SrcChartLbl);
            this.SrcGroup.Controls.Add(this.SrcChartCtl);
            this.SrcGroup.Controls.Add(this.SrcLookupCtl);
            this.SrcGroup.Controls.Add(this.SrcNameCtl);
            this.SrcGroup.Controls.Add(this.SrcGrid);
            this.SrcGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SrcGroup.Location = new System.Drawing.Point(3, 3);
            this.SrcGroup.Name = "SrcGroup";
            this.SrcGroup.Size = new System.Drawing.Size(876, 259);
            this.SrcGroup.TabIndex = 0;
            this.SrcGroup.TabStop = false;
            this.SrcGroup.Text = "Move Credit From";
            // 
            // SrcChartLbl
            // 
            this.SrcChartLbl.AutoSize = true;
            this.SrcChartLbl.Location = new System.Drawing.Point(10, 23);
            this.SrcChartLbl.Name = "SrcChartLbl";
            this.SrcChartLbl.Size = new System.Drawing.Size(32, 13);
            this.SrcChartLbl.TabIndex = 0;
            this.SrcChartLbl.Text = "Chart";
            // 
            // SrcChartCtl
            // 
            this.SrcChartCtl.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.SrcChartCtl.Location = new System.Drawing.Point(50, 20);
            this.SrcChartCtl.Name = "SrcChartCtl";
            this.SrcChartCtl.Size = new System.Drawing.Size(100, 20);
            this.SrcChartCtl.TabIndex = 1;
            // 
            // SrcLookupCtl
            // 
            this.SrcLookupCtl.Image = global::DalnoBex.Properties.Resources.MaskLookup;
            this.SrcLookupCtl.Location = new System.Drawing.Point(154, 18);
            this.SrcLookupCtl.Name = "SrcLookupCtl";
            this.SrcLookupCtl.Size = new System.Drawing.Size(23, 23);
            this.SrcLookupCtl.TabIndex = 2;
            this.SrcLookupCtl.UseVisualStyleBackColor = true;
            // 
            // SrcNameCtl
            // 
            this.SrcNameCtl.AutoSize = true;
            this.SrcNameCtl.Location = new System.Drawing.Point(186, 23);
            this.SrcNameCtl.Name = "SrcNameCtl";
            this.SrcNameCtl.Size = new System.Drawing.Size(0, 13);
            this.SrcNameCtl.TabIndex = 3;
            // 
            // SrcGrid
            // 
            this.SrcGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SrcGrid.Location = new System.Drawing.Point(10, 48);
            this.SrcGrid.Name = "SrcGrid";
            this.SrcGrid.SelectMode = QuaveLia.NestedGrid.SelectModeEnum.Row;
            this.SrcGrid.Size = new System.Drawing.Size(856, 201);
            this.SrcGrid.TabIndex = 4;
            // 
            // DestGroup
            // 
            this.DestGroup.Controls.Add(this.DestChartLbl);
            this.DestGroup.Controls.Add(this.DestChartCtl);
            this.DestGroup.Controls.Add(this.DestLookupCtl);
            this.DestGroup.Controls.Add(this.DestNameCtl);
            this.DestGroup.Controls.Add(this.DestGrid);
            this.DestGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DestGroup.Location = new System.Drawing.Point(3, 268);
            this.DestGroup.Name = "DestGroup";
            this.DestGroup.Size = new System.Drawing.Size(876, 259);
            this.DestGroup.TabIndex = 1;
            this.DestGroup.TabStop = false;
            this.DestGroup.Text = "Move Credit To";
            // 
            // DestChartLbl
            // 
            this.DestChartLbl.AutoSize = true;
            this.DestChartLbl.Location = new System.Drawing.Point(10, 23);
            this.DestChartLbl.Name = "DestChartLbl";
            this.DestChartLbl.Size = new System.Drawing.Size(32, 13);
            this.DestChartLbl.TabIndex = 0;
            this.DestChartLbl.Text = "Chart";
            // 
            // DestChartCtl
            // 
            this.DestChartCtl.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.DestChartCtl.Location = new System.Drawing.Point(50, 20);
            this.DestChartCtl.Name = "DestChartCtl";
            this.DestChartCtl.Size = new System.Drawing.Size(100, 20);
            this.DestChartCtl.TabIndex = 1;
            // 
            // DestLookupCtl
            // 
            this.DestLookupCtl.Image = global::DalnoBex.Properties.Resources.MaskLookup;
            this.DestLookupCtl.Location = new System.Drawing.Point(154, 18);
            this.DestLookupCtl.Name = "DestLookupCtl";
            this.DestLookupCtl.Size = new System.Drawing.Size(23, 23);
            this.DestLookupCtl.TabIndex = 2;
            this.DestLookupCtl.UseVisualStyleBackColor = true;
            // 
            // DestNameCtl
            // 
            this.DestNameCtl.AutoSize = true;
            this.DestNameCtl.Location = new System.Drawing.Point(186, 23);
            this.DestNameCtl.Name = "DestNameCtl";
            this.DestNameCtl.Size = new System.Drawing.Size(0, 13);
            this.DestNameCtl.TabIndex = 3;
            // 
            // DestGrid
            // 
            this.DestGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DestGrid.Location = new System.Drawing.Point(10, 48);
            this.DestGrid.Name = "DestGrid";
            this.DestGrid.Size = new System.Drawing.Size(856, 201);
            this.DestGrid.TabIndex = 4;
            // 
            // TranCodesGroup
            // 
            this.TranCodesGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.TranCodesGroup.Controls.Add(this.SrcCodeLbl);
            this.TranCodesGroup.Controls.Add(this.SrcCodeCtl);
            this.TranCodesGroup.Controls.Add(this.DestCodeLbl);
            this.TranCodesGroup.Controls.Add(this.DestCodeCtl);
            this.TranCodesGroup.Location = new System.Drawing.Point(12, 545);
            this.TranCodesGroup.Name = "TranCodesGroup";
            this.TranCodesGroup.Size = new System.Drawing.Size(400, 80);
            this.TranCodesGroup.TabIndex = 1;
            this.TranCodesGroup.TabStop = false;
            this.TranCodesGroup.Text = "Transaction Codes";
            // 
            // SrcCodeLbl
            // 
            this.SrcCodeLbl.AutoSize = true;
            this.SrcCodeLbl.Location = new System.Drawing.Point(10, 23);
            this.SrcCodeLbl.Name = "SrcCodeLbl";
            this.SrcCodeLbl.Size = new System.Drawing.Size(59, 13);
            this.SrcCodeLbl.TabIndex = 0;
            this.SrcCodeLbl.Text = "Move From";
            // 
            // SrcCodeCtl
            // 
            this.SrcCodeCtl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SrcCodeCtl.Location = new System.Drawing.Point(80, 20);
            this.SrcCodeCtl.Name = "SrcCodeCtl";
            this.SrcCodeCtl.Size = new System.Drawing.Size(305, 21);
            this.SrcCodeCtl.TabIndex = 1;
            // 
            // DestCodeLbl
            // 
            this.DestCodeLbl.AutoSize = true;
            this.DestCodeLbl.Location = new System.Drawing.Point(10, 50);
            this.DestCodeLbl.Name = "DestCodeLbl";
            this.DestCodeLbl.Size = new System.Drawing.Size(49, 13);
            this.DestCodeLbl.TabIndex = 2;
            this.DestCodeLbl.Text = "Move To";
            // 
            // DestCodeCtl
            // 
            this.DestCodeCtl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DestCodeCtl.Location = new System.Drawing.Point(80, 47);
            this.DestCodeCtl.Name = "DestCodeCtl";
            this.DestCodeCtl.Size = new System.Drawing.Size(305, 21);
            this.DestCodeCtl.TabIndex = 3;
            // 
            // TotalsGroup
            // 
            this.TotalsGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.TotalsGroup.Controls.Add(this.CreditLbl);
            this.TotalsGroup.Controls.Add(this.CreditCtl);
            this.TotalsGroup.Controls.Add(this.RemainingLbl);
            this.TotalsGroup.Controls.Add(this.RemainingCtl);
            this.TotalsGroup.Location = new System.Drawing.Point(424, 545);
            this.TotalsGroup.Name = "TotalsGroup";
            this.TotalsGroup.Size = new System.Drawing.Size(200, 80);
            this.TotalsGroup.TabIndex = 2;
            this.TotalsGroup.TabStop = false;
            this.TotalsGroup.Text = "Totals";
            // 
            // CreditLbl
            // 
            this.CreditLbl.AutoSize = true;
            this.CreditLbl.Location = new System.Drawing.Point(10, 23);
            this.CreditLbl.Name = "CreditLbl";
            this.CreditLbl.Size = new System.Drawing.Size(34, 13);
            this.CreditLbl.TabIndex = 0;
            this.CreditLbl.Text = "Credit";
            // 
            // CreditCtl
            // 
            this.CreditCtl.Location = new System.Drawing.Point(80, 23);
            this.CreditCtl.Name = "CreditCtl";
            this.CreditCtl.Size = new System.Drawing.Size(105, 13);
            this.CreditCtl.TabIndex = 1;
            this.CreditCtl.Text = "0.00";
            this.CreditCtl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // RemainingLbl
            // 
            this.RemainingLbl.AutoSize = true;
            this.RemainingLbl.Location = new System.Drawing.Point(10, 50);
            this.RemainingLbl.Name = "RemainingLbl";
            this.RemainingLbl.Size = new System.Drawing.Size(57, 13);
            this.RemainingLbl.TabIndex = 2;
            this.RemainingLbl.Text = "Remaining";
            // 
            // RemainingCtl
            // 
            this.RemainingCtl.Location = new System.Drawing.Point(80, 50);
            this.RemainingCtl.Name = "RemainingCtl";
            this.RemainingCtl.Size = new System.Drawing.Size(105, 13);
            this.RemainingCtl.TabIndex = 3;
            this.RemainingCtl.Text = "0.00";
            this.RemainingCtl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PostCtl
            // 
            this.PostCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PostCtl.Location = new System.Drawing.Point(813, 602);
            this.PostCtl.Name = "PostCtl";
            this.PostCtl.Size = new System.Drawing.Size(75, 23);
            this.PostCtl.TabIndex = 3;
            this.PostCtl.Text = "&Post";
            this.PostCtl.UseVisualStyleBackColor = true;
            // 
            // MPC_MainView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 637);
            this.Controls.Add(this.GridsPanel);
            this.Controls.Add(this.TranCodesGroup);
            this.Controls.Add(this.TotalsGroup);
            this.Controls.Add(this.PostCtl);
            this.MinimumSize = new System.Drawing.Size(700, 500);
            this.Name = "MPC_MainView";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Move Patient Credit";
            this.GridsPanel.ResumeLayout(false);
            this.SrcGroup.ResumeLayout(false);
            this.SrcGroup.PerformLayout();
            this.DestGroup.ResumeLayout(false);
            this.DestGroup.PerformLayout();
            this.TranCodesGroup.ResumeLayout(false);
            this.TranCodesGroup.PerformLayout();
            this.TotalsGroup.ResumeLayout(false);
            this.TotalsGroup.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel GridsPanel;
        private System.Windows.Forms.GroupBox SrcGroup;
        private System.Windows.Forms.Label SrcChartLbl;
        private System.Windows.Forms.TextBox SrcChartCtl;
        private System.Windows.Forms.Button SrcLookupCtl;
        private System.Windows.Forms.Label SrcNameCtl;
        private QuaveLia.NestedGrid SrcGrid;
        private System.Windows.Forms.GroupBox DestGroup;
        private System.Windows.Forms.Label DestChartLbl;
        private System.Windows.Forms.TextBox DestChartCtl;
        private System.Windows.Forms.Button DestLookupCtl;
        private System.Windows.Forms.Label DestNameCtl;
        private QuaveLia.NestedGrid DestGrid;
        private System.Windows.Forms.GroupBox TranCodesGroup;
        private System.Windows.Forms.Label SrcCodeLbl;
        private System.Windows.Forms.ComboBox SrcCodeCtl;
        private System.Windows.Forms.Label DestCodeLbl;
        private System.Windows.Forms.ComboBox DestCodeCtl;
        private System.Windows.Forms.GroupBox TotalsGroup;
        private System.Windows.Forms.Label CreditLbl;
        private System.Windows.Forms.Label CreditCtl;
        private System.Windows.Forms.Label RemainingLbl;
        private System.Windows.Forms.Label RemainingCtl;
        private System.Windows.Forms.Button PostCtl;
    }
}
