using System.Drawing;
using System.Windows.Forms;

namespace DalnoBex.Modules.ARTool2
{
    partial class FilterDlgView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button CancelCtl;
        private Button OkCtl;
        private Button DeleteCtl;
        private Button SaveAsCtl;
        private ComboBox FilterNameCtl;
        private Label FilterNameLbl;
        private TableLayoutPanel RightPanel;
        private TableLayoutPanel LeftPanel;
        private Label AgeByLbl;
        private FlowLayoutPanel AgeByPanel;
        private RadioButton InsuranceAging;
        private RadioButton PatientAging;
        private Label StartLevelLbl;
        private ComboBox StartLevel;
        private Label StartBucketLbl;
        private ComboBox StartBucket;
        private Label InsurancesLbl;
        private TextBox Insurances;
        private CheckBox InsurancesInclude;
        private Label InsuranceCatsLbl;
        private TextBox InsuranceCats;
        private CheckBox InsuranceCatsInclude;
        private Label InsuranceTypeLbl;
        private ComboBox InsuranceType;
        private CheckBox InsuranceTypeInclude;
        private Label InsPrioLbl;
        private FlowLayoutPanel InsPrioPanel;
        private CheckBox InsPrioPrimary;
        private CheckBox InsPrioSecondary;
        private CheckBox InsPrioTertiary;
        private Label ChartNosLbl;
        private TextBox ChartNos;
        private CheckBox ChartNosInclude;
        private Label PatCodesLbl;
        private TextBox PatCodes;
        private CheckBox PatCodesInclude;
        private Label PatTypesLbl;
        private TextBox PatTypes;
        private CheckBox PatTypesInclude;
        private Label PatHoldCodesLbl;
        private TextBox PatHoldCodes;
        private CheckBox PatHoldCodesInclude;
        private Label PatArStatusesLbl;
        private TextBox PatArStatuses;
        private CheckBox PatArStatusesInclude;
        private Label BalanceFromLbl;
        private TextBox BalanceFrom;
        private Label BalanceToLbl;
        private TextBox BalanceTo;
        private Label BillStatusCodesLbl;
        private TextBox BillStatusCodes;
        private CheckBox BillStatusCodesInclude;
        private Label BillArStatusesLbl;
        private TextBox BillArStatuses;
        private CheckBox BillArStatusesInclude;
        private Label SvcDateFromLbl;
        private DateTimePicker SvcDateFrom;
        private Label SvcDateToLbl;
        private DateTimePicker SvcDateTo;
        private Label BillCreatedFromLbl;
        private DateTimePicker BillCreatedFrom;
        private Label BillCreatedToLbl;
        private DateTimePicker BillCreatedTo;
        private Label LastPrintedFromLbl;
        private DateTimePicker LastPrintedFrom;
        private Label LastPrintedToLbl;
        private DateTimePicker LastPrintedTo;
        private Label TranCodesLbl;
        private TextBox TranCodes;
        private CheckBox TranCodesInclude;
        private Label DiagCodesLbl;
        private TextBox DiagCodes;
        private CheckBox DiagCodesInclude;
        private Label LocationsLbl;
        private TextBox Locations;
        private CheckBox LocationsInclude;
        private Label FacilitiesLbl;
        private TextBox Facilities;
        private CheckBox FacilitiesInclude;
        private Label ProvidersLbl;
        private TextBox Providers;
        private CheckBox ProvidersInclude;
        private Label AssignStatusLbl;
        private FlowLayoutPanel AssignStatusPanel;
        private RadioButton AssignStatusAll;
        private RadioButton AssignStatusAssigned;
        private RadioButton AssignStatusUnassigned;
        private Label AssignedTosLbl;
        private TextBox AssignedTos;
        private CheckBox AssignedTosInclude;
        private Label TasksLbl;
        private TextBox Tasks;
        private CheckBox TasksInclude;
        private Label TaskDueFromLbl;
        private DateTimePicker TaskDueFrom;
        private Label TaskDueToLbl;
        private DateTimePicker TaskDueTo;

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
            this.CancelCtl = new Button();
            this.OkCtl = new Button();
            this.DeleteCtl = new Button();
            this.SaveAsCtl = new Button();
            this.FilterNameCtl = new ComboBox();
            this.FilterNameLbl = new Label();
            this.RightPanel = new TableLayoutPanel();
            this.LeftPanel = new TableLayoutPanel();
            this.AgeByLbl = new Label();
            this.AgeByPanel = new FlowLayoutPanel();
            this.InsuranceAging = new RadioButton();
            this.PatientAging = new RadioButton();
            this.StartLevelLbl = new Label();
            this.StartLevel = new ComboBox();
            this.StartBucketLbl = new Label();
            this.StartBucket = new ComboBox();
            this.InsurancesLbl = new Label();
            this.Insurances = new TextBox();
            this.InsurancesInclude = new CheckBox();
            this.InsuranceCatsLbl = new Label();
            this.InsuranceCats = new TextBox();
            this.InsuranceCatsInclude = new CheckBox();
            this.InsuranceTypeLbl = new Label();
            this.InsuranceType = new ComboBox();
            this.InsuranceTypeInclude = new CheckBox();
            this.InsPrioLbl = new Label();
            this.InsPrioPanel = new FlowLayoutPanel();
            this.InsPrioPrimary = new CheckBox();
            this.InsPrioSecondary = new CheckBox();
            this.InsPrioTertiary = new CheckBox();
            this.ChartNosLbl = new Label();
            this.ChartNos = new TextBox();
            this.ChartNosInclude = new CheckBox();
            this.PatCodesLbl = new Label();
            this.PatCodes = new TextBox();
            this.PatCodesInclude = new CheckBox();
            this.PatTypesLbl = new Label();
            this.PatTypes = new TextBox();
            this.PatTypesInclude = new CheckBox();
            this.PatHoldCodesLbl = new Label();
            this.PatHoldCodes = new TextBox();
            this.PatHoldCodesInclude = new CheckBox();
            this.PatArStatusesLbl = new Label();
            this.PatArStatuses = new TextBox();
            this.PatArStatusesInclude = new CheckBox();
            this.BalanceFromLbl = new Label();
            this.BalanceFrom = new TextBox();
            this.BalanceToLbl = new Label();
            this.BalanceTo = new TextBox();
            this.BillStatusCodesLbl = new Label();
            this.BillStatusCodes = new TextBox();
            this.BillStatusCodesInclude = new CheckBox();
            this.BillArStatusesLbl = new Label();
            this.BillArStatuses = new TextBox();
            this.BillArStatusesInclude = new CheckBox();
            this.SvcDateFromLbl = new Label();
            this.SvcDateFrom = new DateTimePicker();
            this.SvcDateToLbl = new Label();
            this.SvcDateTo = new DateTimePicker();
            this.BillCreatedFromLbl = new Label();
            this.BillCreatedFrom = new DateTimePicker();
            this.BillCreatedToLbl = new Label();
            this.BillCreatedTo = new DateTimePicker();
            this.LastPrintedFromLbl = new Label();
            this.LastPrintedFrom = new DateTimePicker();
            this.LastPrintedToLbl = new Label();
            this.LastPrintedTo = new DateTimePicker();
            this.TranCodesLbl = new Label();
            this.TranCodes = new TextBox();
            this.TranCodesInclude = new CheckBox();
            this.DiagCodesLbl = new Label();
            this.DiagCodes = new TextBox();
            this.DiagCodesInclude = new CheckBox();
            this.LocationsLbl = new Label();
            this.Locations = new TextBox();
            this.LocationsInclude = new CheckBox();
            this.FacilitiesLbl = new Label();
            this.Facilities = new TextBox();
            this.FacilitiesInclude = new CheckBox();
            this.ProvidersLbl = new Label();
            this.Providers = new TextBox();
            this.ProvidersInclude = new CheckBox();
            this.AssignStatusLbl = new Label();
            this.AssignStatusPanel = new FlowLayoutPanel();
            this.AssignStatusAll = new RadioButton();
            this.AssignStatusAssigned = new RadioButton();
            this.AssignStatusUnassigned = new RadioButton();
            this.AssignedTosLbl = new Label();
            this.AssignedTos = new TextBox();
            this.AssignedTosInclude = new CheckBox();
            this.TasksLbl = new Label();
            this.Tasks = new TextBox();
            this.TasksInclude = new CheckBox();
            this.TaskDueFromLbl = new Label();
            this.TaskDueFrom = new DateTimePicker();
            this.TaskDueToLbl = new Label();
            this.TaskDueTo = new DateTimePicker();
            this.LeftPanel.SuspendLayout();
            this.RightPanel.SuspendLayout();
            this.AgeByPanel.SuspendLayout();
            this.InsPrioPanel.SuspendLayout();
            this.AssignStatusPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // FilterNameLbl
            // 
            this.FilterNameLbl.AutoSize = true;
            this.FilterNameLbl.Location = new Point(12, 15);
            this.FilterNameLbl.Name = "FilterNameLbl";
            this.FilterNameLbl.Text = "Saved filter:";
            this.FilterNameLbl.TabIndex = 0;
            // 
            // FilterNameCtl
            // 
            this.FilterNameCtl.DropDownStyle = ComboBoxStyle.DropDownList;
            this.FilterNameCtl.FormattingEnabled = true;
            this.FilterNameCtl.Location = new Point(90, 12);
            this.FilterNameCtl.Name = "FilterNameCtl";
            this.FilterNameCtl.Size = new Size(250, 21);
            this.FilterNameCtl.TabIndex = 1;
            // 
            // SaveAsCtl
            // 
            this.SaveAsCtl.Location = new Point(350, 11);
            this.SaveAsCtl.Name = "SaveAsCtl";
            this.SaveAsCtl.Size = new Size(75, 23);
            this.SaveAsCtl.TabIndex = 2;
            this.SaveAsCtl.Text = "Save &As...";
            this.SaveAsCtl.UseVisualStyleBackColor = true;
            // 
            // DeleteCtl
            // 
            this.DeleteCtl.Location = new Point(431, 11);
            this.DeleteCtl.Name = "DeleteCtl";
            this.DeleteCtl.Size = new Size(75, 23);
            this.DeleteCtl.TabIndex = 3;
            this.DeleteCtl.Text = "&Delete";
            this.DeleteCtl.UseVisualStyleBackColor = true;
            // 
            // LeftPanel
            // 
            this.LeftPanel.ColumnCount = 5;
            this.LeftPanel.ColumnStyles.Add(new ColumnStyle());
            this.LeftPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.LeftPanel.ColumnStyles.Add(new ColumnStyle());
            this.LeftPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.LeftPanel.ColumnStyles.Add(new ColumnStyle());
            this.LeftPanel.Controls.Add(this.AgeByLbl, 0, 0);
            this.LeftPanel.Controls.Add(this.AgeByPanel, 1, 0);
            this.LeftPanel.Controls.Add(this.StartLevelLbl, 0, 1);
            this.LeftPanel.Controls.Add(this.StartLevel, 1, 1);
            this.LeftPanel.Controls.Add(this.StartBucketLbl, 0, 2);
            this.LeftPanel.Controls.Add(this.StartBucket, 1, 2);
            this.LeftPanel.Controls.Add(this.InsurancesLbl, 0, 3);
            this.LeftPanel.Controls.Add(this.Insurances, 1, 3);
            this.LeftPanel.Controls.Add(this.InsurancesInclude, 4, 3);
            this.LeftPanel.Controls.Add(this.InsuranceCatsLbl, 0, 4);
            this.LeftPanel.Controls.Add(this.InsuranceCats, 1, 4);
            this.LeftPanel.Controls.Add(this.InsuranceCatsInclude, 4, 4);
            this.LeftPanel.Controls.Add(this.InsuranceTypeLbl, 0, 5);
            this.LeftPanel.Controls.Add(this.InsuranceType, 1, 5);
            this.LeftPanel.Controls.Add(this.InsuranceTypeInclude, 4, 5);
            this.LeftPanel.Controls.Add(this.InsPrioLbl, 0, 6);
            this.LeftPanel.Controls.Add(this.InsPrioPanel, 1, 6);
            this.LeftPanel.Controls.Add(this.ChartNosLbl, 0, 7);
            this.LeftPanel.Controls.Add(this.ChartNos, 1, 7);
            this.LeftPanel.Controls.Add(this.ChartNosInclude, 4, 7);
            this.LeftPanel.Controls.Add(this.PatCodesLbl, 0, 8);
            this.LeftPanel.Controls.Add(this.PatCodes, 1, 8);
            this.LeftPanel.Controls.Add(this.PatCodesInclude, 4, 8);
            this.LeftPanel.Controls.Add(this.PatTypesLbl, 0, 9);
            this.LeftPanel.Controls.Add(this.PatTypes, 1, 9);
            this.LeftPanel.Controls.Add(this.PatTypesInclude, 4, 9);
            this.LeftPanel.Controls.Add(this.PatHoldCodesLbl, 0, 10);
            this.LeftPanel.Controls.Add(this.PatHoldCodes, 1, 10);
            this.LeftPanel.Controls.Add(this.PatHoldCodesInclude, 4, 10);
            this.LeftPanel.Controls.Add(this.PatArStatusesLbl, 0, 11);
            this.LeftPanel.Controls.Add(this.PatArStatuses, 1, 11);
            this.LeftPanel.Controls.Add(this.PatArStatusesInclude, 4, 11);
            this.LeftPanel.Controls.Add(this.BalanceFromLbl, 0, 12);
            this.LeftPanel.Controls.Add(this.BalanceFrom, 1, 12);
            this.LeftPanel.Controls.Add(this.BalanceToLbl, 2, 12);
            this.LeftPanel.Controls.Add(this.BalanceTo, 3, 12);
            this.LeftPanel.Location = new Point(12, 44);
            this.LeftPanel.Name = "LeftPanel";
            this.LeftPanel.RowCount = 14;
            this.LeftPanel.Size = new Size(400, 375);
            this.LeftPanel.TabIndex = 4;
            // 
            // RightPanel
            // 
            this.RightPanel.ColumnCount = 5;
            this.RightPanel.ColumnStyles.Add(new ColumnStyle());
            this.RightPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.RightPanel.ColumnStyles.Add(new ColumnStyle());
            this.RightPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.RightPanel.ColumnStyles.Add(new ColumnStyle());
            this.RightPanel.Controls.Add(this.BillStatusCodesLbl, 0, 0);
            this.RightPanel.Controls.Add(this.BillStatusCodes, 1, 0);
            this.RightPanel.Controls.Add(this.BillStatusCodesInclude, 4, 0);
            this.RightPanel.Controls.Add(this.BillArStatusesLbl, 0, 1);
            this.RightPanel.Controls.Add(this.BillArStatuses, 1, 1);
            this.RightPanel.Controls.Add(this.BillArStatusesInclude, 4, 1);
            this.RightPanel.Controls.Add(this.SvcDateFromLbl, 0, 2);
            this.RightPanel.Controls.Add(this.SvcDateFrom, 1, 2);
            this.RightPanel.Controls.Add(this.SvcDateToLbl, 2, 2);
            this.RightPanel.Controls.Add(this.SvcDateTo, 3, 2);
            this.RightPanel.Controls.Add(this.BillCreatedFromLbl, 0, 3);
            this.RightPanel.Controls.Add(this.BillCreatedFrom, 1, 3);
            this.RightPanel.Controls.Add(this.BillCreatedToLbl, 2, 3);
            this.RightPanel.Controls.Add(this.BillCreatedTo, 3, 3);
            this.RightPanel.Controls.Add(this.LastPrintedFromLbl, 0, 4);
            this.RightPanel.Controls.Add(this.LastPrintedFrom, 1, 4);
            this.RightPanel.Controls.Add(this.LastPrintedToLbl, 2, 4);
            this.RightPanel.Controls.Add(this.LastPrintedTo, 3, 4);
            this.RightPanel.Controls.Add(this.TranCodesLbl, 0, 5);
            this.RightPanel.Controls.Add(this.TranCodes, 1, 5);
            this.RightPanel.Controls.Add(this.TranCodesInclude, 4, 5);
            this.RightPanel.Controls.Add(this.DiagCodesLbl, 0, 6);
            this.RightPanel.Controls.Add(this.DiagCodes, 1, 6);
            this.RightPanel.Controls.Add(this.DiagCodesInclude, 4, 6);
            this.RightPanel.Controls.Add(this.LocationsLbl, 0, 7);
            this.RightPanel.Controls.Add(this.Locations, 1, 7);
            this.RightPanel.Controls.Add(this.LocationsInclude, 4, 7);
            this.RightPanel.Controls.Add(this.FacilitiesLbl, 0, 8);
            this.RightPanel.Controls.Add(this.Facilities, 1, 8);
            this.RightPanel.Controls.Add(this.FacilitiesInclude, 4, 8);
            this.RightPanel.Controls.Add(this.ProvidersLbl, 0, 9);
            this.RightPanel.Controls.Add(this.Providers, 1, 9);
            this.RightPanel.Controls.Add(this.ProvidersInclude, 4, 9);
            this.RightPanel.Controls.Add(this.AssignStatusLbl, 0, 10);
            this.RightPanel.Controls.Add(this.AssignStatusPanel, 1, 10);
            this.RightPanel.Controls.Add(this.AssignedTosLbl, 0, 11);
            this.RightPanel.Controls.Add(this.AssignedTos, 1, 11);
            this.RightPanel.Controls.Add(this.AssignedTosInclude, 4, 11);
            this.RightPanel.Controls.Add(this.TasksLbl, 0, 12);
            this.RightPanel.Controls.Add(this.Tasks, 1, 12);
            this.RightPanel.Controls.Add(this.TasksInclude, 4, 12);
            this.RightPanel.Controls.Add(this.TaskDueFromLbl, 0, 13);
            this.RightPanel.Controls.Add(this.TaskDueFrom, 1, 13);
            this.RightPanel.Controls.Add(this.TaskDueToLbl, 2, 13);
            this.RightPanel.Controls.Add(this.TaskDueTo, 3, 13);
            this.RightPanel.Location = new Point(424, 44);
            this.RightPanel.Name = "RightPanel";
            this.RightPanel.RowCount = 15;
            this.RightPanel.Size = new Size(400, 375);
            this.RightPanel.TabIndex = 5;
            // 
            // AgeByLbl
            // 
            this.AgeByLbl.Anchor = AnchorStyles.Right;
            this.AgeByLbl.AutoSize = true;
            this.AgeByLbl.Text = "Age by:";
            this.AgeByLbl.Name = "AgeByLbl";
            this.AgeByLbl.TabIndex = 0;
            // 
            // AgeByPanel
            // 
            this.AgeByPanel.Controls.Add(this.InsuranceAging);
            this.AgeByPanel.Controls.Add(this.PatientAging);
            this.AgeByPanel.Anchor = AnchorStyles.Left;
            this.AgeByPanel.AutoSize = true;
            this.AgeByPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.AgeByPanel.Margin = new Padding(0);
            this.LeftPanel.SetColumnSpan(this.AgeByPanel, 4);
            this.AgeByPanel.Name = "AgeByPanel";
            this.AgeByPanel.TabIndex = 1;
            // 
            // InsuranceAging
            // 
            this.InsuranceAging.AutoSize = true;
            this.InsuranceAging.Text = "Insurance";
            this.InsuranceAging.UseVisualStyleBackColor = true;
            this.InsuranceAging.Name = "InsuranceAging";
            this.InsuranceAging.TabIndex = 0;
            // 
            // PatientAging
            // 
            this.PatientAging.AutoSize = true;
            this.PatientAging.Text = "Patient";
            this.PatientAging.UseVisualStyleBackColor = true;
            this.PatientAging.Name = "PatientAging";
            this.PatientAging.TabIndex = 1;
            // 
            // StartLevelLbl
            // 
            this.StartLevelLbl.Anchor = AnchorStyles.Right;
            this.StartLevelLbl.AutoSize = true;
            this.StartLevelLbl.Text = "Starting level:";
            this.StartLevelLbl.Name = "StartLevelLbl";
            this.StartLevelLbl.TabIndex = 2;
            // 
            // StartLevel
            // 
            this.StartLevel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.StartLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.StartLevel.FormattingEnabled = true;
            this.LeftPanel.SetColumnSpan(this.StartLevel, 3);
            this.StartLevel.Name = "StartLevel";
            this.StartLevel.TabIndex = 3;
            // 
            // StartBucketLbl
            // 
            this.StartBucketLbl.Anchor = AnchorStyles.Right;
            this.StartBucketLbl.AutoSize = true;
            this.StartBucketLbl.Text = "Include aging:";
            this.StartBucketLbl.Name = "StartBucketLbl";
            this.StartBucketLbl.TabIndex = 4;
            // 
            // StartBucket
            // 
            this.StartBucket.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.StartBucket.DropDownStyle = ComboBoxStyle.DropDownList;
            this.StartBucket.FormattingEnabled = true;
            this.LeftPanel.SetColumnSpan(this.StartBucket, 3);
            this.StartBucket.Name = "StartBucket";
            this.StartBucket.TabIndex = 5;
            // 
            // InsurancesLbl
            // 
            this.InsurancesLbl.Anchor = AnchorStyles.Right;
            this.InsurancesLbl.AutoSize = true;
            this.InsurancesLbl.Text = "Insurance:";
            this.InsurancesLbl.Name = "InsurancesLbl";
            this.InsurancesLbl.TabIndex = 6;
            // 
            // Insurances
            // 
            this.Insurances.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.LeftPanel.SetColumnSpan(this.Insurances, 3);
            this.Insurances.Name = "Insurances";
            this.Insurances.TabIndex = 7;
            // 
            // InsurancesInclude
            // 
            this.InsurancesInclude.Anchor = AnchorStyles.Left;
            this.InsurancesInclude.AutoSize = true;
            this.InsurancesInclude.Text = "Include";
            this.InsurancesInclude.UseVisualStyleBackColor = true;
            this.InsurancesInclude.Name = "InsurancesInclude";
            this.InsurancesInclude.TabIndex = 8;
            // 
            // InsuranceCatsLbl
            // 
            this.InsuranceCatsLbl.Anchor = AnchorStyles.Right;
            this.InsuranceCatsLbl.AutoSize = true;
            this.InsuranceCatsLbl.Text = "Insurance category:";
            this.InsuranceCatsLbl.Name = "InsuranceCatsLbl";
            this.InsuranceCatsLbl.TabIndex = 9;
            // 
            // InsuranceCats
            // 
            this.InsuranceCats.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.LeftPanel.SetColumnSpan(this.InsuranceCats, 3);
            this.InsuranceCats.Name = "InsuranceCats";
            this.InsuranceCats.TabIndex = 10;
            // 
            // InsuranceCatsInclude
            // 
            this.InsuranceCatsInclude.Anchor = AnchorStyles.Left;
            this.InsuranceCatsInclude.AutoSize = true;
            this.InsuranceCatsInclude.Text = "Include";
            this.InsuranceCatsInclude.UseVisualStyleBackColor = true;
            this.InsuranceCatsInclude.Name = "InsuranceCatsInclude";
            this.InsuranceCatsInclude.TabIndex = 11;
            // 
            // InsuranceTypeLbl
            // 
            this.InsuranceTypeLbl.Anchor = AnchorStyles.Right;
            this.InsuranceTypeLbl.AutoSize = true;
            this.InsuranceTypeLbl.Text = "Insurance type:";
            this.InsuranceTypeLbl.Name = "InsuranceTypeLbl";
            this.InsuranceTypeLbl.TabIndex = 12;
            // 
            // InsuranceType
            // 
            this.InsuranceType.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.InsuranceType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.InsuranceType.FormattingEnabled = true;
            this.LeftPanel.SetColumnSpan(this.InsuranceType, 3);
            this.InsuranceType.Name = "InsuranceType";
            this.InsuranceType.TabIndex = 13;
            // 
            // InsuranceTypeInclude
            // 
            this.InsuranceTypeInclude.Anchor = AnchorStyles.Left;
            this.InsuranceTypeInclude.AutoSize = true;
            this.InsuranceTypeInclude.Text = "Include";
            this.InsuranceTypeInclude.UseVisualStyleBackColor = true;
            this.InsuranceTypeInclude.Name = "InsuranceTypeInclude";
            this.InsuranceTypeInclude.TabIndex = 14;
            // 
            // InsPrioLbl
            // 
            this.InsPrioLbl.Anchor = AnchorStyles.Right;
            this.InsPrioLbl.AutoSize = true;
            this.InsPrioLbl.Text = "Insurance priority:";
            this.InsPrioLbl.Name = "InsPrioLbl";
            this.InsPrioLbl.TabIndex = 15;
            // 
            // InsPrioPanel
            // 
            this.InsPrioPanel.Controls.Add(this.InsPrioPrimary);
            this.InsPrioPanel.Controls.Add(this.InsPrioSecondary);
            this.InsPrioPanel.Controls.Add(this.InsPrioTertiary);
            this.InsPrioPanel.Anchor = AnchorStyles.Left;
            this.InsPrioPanel.AutoSize = true;
            this.InsPrioPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.InsPrioPanel.Margin = new Padding(0);
            this.LeftPanel.SetColumnSpan(this.InsPrioPanel, 4);
            this.InsPrioPanel.Name = "InsPrioPanel";
            this.InsPrioPanel.TabIndex = 16;
            // 
            // InsPrioPrimary
            // 
            this.InsPrioPrimary.AutoSize = true;
            this.InsPrioPrimary.Text = "Primary";
            this.InsPrioPrimary.UseVisualStyleBackColor = true;
            this.InsPrioPrimary.Name = "InsPrioPrimary";
            this.InsPrioPrimary.TabIndex = 0;
            // 
            // InsPrioSecondary
            // 
            this.InsPrioSecondary.AutoSize = true;
            this.InsPrioSecondary.Text = "Secondary";
            this.InsPrioSecondary.UseVisualStyleBackColor = true;
            this.InsPrioSecondary.Name = "InsPrioSecondary";
            this.InsPrioSecondary.TabIndex = 1;
            // 
            // InsPrioTertiary
            // 
            this.InsPrioTertiary.AutoSize = true;
            this.InsPrioTertiary.Text = "Tertiary";
            this.InsPrioTertiary.UseVisualStyleBackColor = true;
            this.InsPrioTertiary.Name = "InsPrioTertiary";
            this.InsPrioTertiary.TabIndex = 2;
            // 
            // ChartNosLbl
            // 
            this.ChartNosLbl.Anchor = AnchorStyles.Right;
            this.ChartNosLbl.AutoSize = true;
            this.ChartNosLbl.Text = "Patient (chart no.):";
            this.ChartNosLbl.Name = "ChartNosLbl";
            this.ChartNosLbl.TabIndex = 17;
            // 
            // ChartNos
            // 
            this.ChartNos.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.LeftPanel.SetColumnSpan(this.ChartNos, 3);
            this.ChartNos.Name = "ChartNos";
            this.ChartNos.TabIndex = 18;
            // 
            // ChartNosInclude
            // 
            this.ChartNosInclude.Anchor = AnchorStyles.Left;
            this.ChartNosInclude.AutoSize = true;
            this.ChartNosInclude.Text = "Include";
            this.ChartNosInclude.UseVisualStyleBackColor = true;
            this.ChartNosInclude.Name = "ChartNosInclude";
            this.ChartNosInclude.TabIndex = 19;
            // 
            // PatCodesLbl
            // 
            this.PatCodesLbl.Anchor = AnchorStyles.Right;
            this.PatCodesLbl.AutoSize = true;
            this.PatCodesLbl.Text = "Patient code:";
            this.PatCodesLbl.Name = "PatCodesLbl";
            this.PatCodesLbl.TabIndex = 20;
            // 
            // PatCodes
            // 
            this.PatCodes.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.LeftPanel.SetColumnSpan(this.PatCodes, 3);
            this.PatCodes.Name = "PatCodes";
            this.PatCodes.TabIndex = 21;
            // 
            // PatCodesInclude
            // 
            this.PatCodesInclude.Anchor = AnchorStyles.Left;
            this.PatCodesInclude.AutoSize = true;
            this.PatCodesInclude.Text = "Include";
            this.PatCodesInclude.UseVisualStyleBackColor = true;
            this.PatCodesInclude.Name = "PatCodesInclude";
            this.PatCodesInclude.TabIndex = 22;
            // 
            // PatTypesLbl
            // 
            this.PatTypesLbl.Anchor = AnchorStyles.Right;
            this.PatTypesLbl.AutoSize = true;
            this.PatTypesLbl.Text = "Patient type:";
            this.PatTypesLbl.Name = "PatTypesLbl";
            this.PatTypesLbl.TabIndex = 23;
            // 
            // PatTypes
            // 
            this.PatTypes.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.LeftPanel.SetColumnSpan(this.PatTypes, 3);
            this.PatTypes.Name = "PatTypes";
            this.PatTypes.TabIndex = 24;
            // 
            // PatTypesInclude
            // 
            this.PatTypesInclude.Anchor = AnchorStyles.Left;
            this.PatTypesInclude.AutoSize = true;
            this.PatTypesInclude.Text = "Include";
            this.PatTypesInclude.UseVisualStyleBackColor = true;
            this.PatTypesInclude.Name = "PatTypesInclude";
            this.PatTypesInclude.TabIndex = 25;
            // 
            // PatHoldCodesLbl
            // 
            this.PatHoldCodesLbl.Anchor = AnchorStyles.Right;
            this.PatHoldCodesLbl.AutoSize = true;
            this.PatHoldCodesLbl.Text = "Patient hold code:";
            this.PatHoldCodesLbl.Name = "PatHoldCodesLbl";
            this.PatHoldCodesLbl.TabIndex = 26;
            // 
            // PatHoldCodes
            // 
            this.PatHoldCodes.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.LeftPanel.SetColumnSpan(this.PatHoldCodes, 3);
            this.PatHoldCodes.Name = "PatHoldCodes";
            this.PatHoldCodes.TabIndex = 27;
            // 
            // PatHoldCodesInclude
            // 
            this.PatHoldCodesInclude.Anchor = AnchorStyles.Left;
            this.PatHoldCodesInclude.AutoSize = true;
            this.PatHoldCodesInclude.Text = "Include";
            this.PatHoldCodesInclude.UseVisualStyleBackColor = true;
            this.PatHoldCodesInclude.Name = "PatHoldCodesInclude";
            this.PatHoldCodesInclude.TabIndex = 28;
            // 
            // PatArStatusesLbl
            // 
            this.PatArStatusesLbl.Anchor = AnchorStyles.Right;
            this.PatArStatusesLbl.AutoSize = true;
            this.PatArStatusesLbl.Text = "Patient A/R status:";
            this.PatArStatusesLbl.Name = "PatArStatusesLbl";
            this.PatArStatusesLbl.TabIndex = 29;
            // 
            // PatArStatuses
            // 
            this.PatArStatuses.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.LeftPanel.SetColumnSpan(this.PatArStatuses, 3);
            this.PatArStatuses.Name = "PatArStatuses";
            this.PatArStatuses.TabIndex = 30;
            // 
            // PatArStatusesInclude
            // 
            this.PatArStatusesInclude.Anchor = AnchorStyles.Left;
            this.PatArStatusesInclude.AutoSize = true;
            this.PatArStatusesInclude.Text = "Include";
            this.PatArStatusesInclude.UseVisualStyleBackColor = true;
            this.PatArStatusesInclude.Name = "PatArStatusesInclude";
            this.PatArStatusesInclude.TabIndex = 31;
            // 
            // BalanceFromLbl
            // 
            this.BalanceFromLbl.Anchor = AnchorStyles.Right;
            this.BalanceFromLbl.AutoSize = true;
            this.BalanceFromLbl.Text = "Balance:";
            this.BalanceFromLbl.Name = "BalanceFromLbl";
            this.BalanceFromLbl.TabIndex = 32;
            // 
            // BalanceFrom
            // 
            this.BalanceFrom.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.BalanceFrom.Name = "BalanceFrom";
            this.BalanceFrom.TabIndex = 33;
            // 
            // BalanceToLbl
            // 
            this.BalanceToLbl.Anchor = AnchorStyles.None;
            this.BalanceToLbl.AutoSize = true;
            this.BalanceToLbl.Text = "to";
            this.BalanceToLbl.Name = "BalanceToLbl";
            this.BalanceToLbl.TabIndex = 34;
            // 
            // BalanceTo
            // 
            this.BalanceTo.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.BalanceTo.Name = "BalanceTo";
            this.BalanceTo.TabIndex = 35;
            // 
            // BillStatusCodesLbl
            // 
            this.BillStatusCodesLbl.Anchor = AnchorStyles.Right;
            this.BillStatusCodesLbl.AutoSize = true;
            this.BillStatusCodesLbl.Text = "Billing status:";
            this.BillStatusCodesLbl.Name = "BillStatusCodesLbl";
            this.BillStatusCodesLbl.TabIndex = 0;
            // 
            // BillStatusCodes
            // 
            this.BillStatusCodes.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.RightPanel.SetColumnSpan(this.BillStatusCodes, 3);
            this.BillStatusCodes.Name = "BillStatusCodes";
            this.BillStatusCodes.TabIndex = 1;
            // 
            // BillStatusCodesInclude
            // 
            this.BillStatusCodesInclude.Anchor = AnchorStyles.Left;
            this.BillStatusCodesInclude.AutoSize = true;
            this.BillStatusCodesInclude.Text = "Include";
            this.BillStatusCodesInclude.UseVisualStyleBackColor = true;
            this.BillStatusCodesInclude.Name = "BillStatusCodesInclude";
            this.BillStatusCodesInclude.TabIndex = 2;
            // 
            // BillArStatusesLbl
            // 
            this.BillArStatusesLbl.Anchor = AnchorStyles.Right;
            this.BillArStatusesLbl.AutoSize = true;
            this.BillArStatusesLbl.Text = "Billing A/R status:";
            this.BillArStatusesLbl.Name = "BillArStatusesLbl";
            this.BillArStatusesLbl.TabIndex = 3;
            // 
            // BillArStatuses
            // 
            this.BillArStatuses.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.RightPanel.SetColumnSpan(this.BillArStatuses, 3);
            this.BillArStatuses.Name = "BillArStatuses";
            this.BillArStatuses.TabIndex = 4;
            // 
            // BillArStatusesInclude
            // 
            this.BillArStatusesInclude.Anchor = AnchorStyles.Left;
            this.BillArStatusesInclude.AutoSize = true;
            this.BillArStatusesInclude.Text = "Include";
            this.BillArStatusesInclude.UseVisualStyleBackColor = true;
            this.BillArStatusesInclude.Name = "BillArStatusesInclude";
            this.BillArStatusesInclude.TabIndex = 5;
            // 
            // SvcDateFromLbl
            // 
            this.SvcDateFromLbl.Anchor = AnchorStyles.Right;
            this.SvcDateFromLbl.AutoSize = true;
            this.SvcDateFromLbl.Text = "Service date:";
            this.SvcDateFromLbl.Name = "SvcDateFromLbl";
            this.SvcDateFromLbl.TabIndex = 6;
            // 
            // SvcDateFrom
            // 
            this.SvcDateFrom.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.SvcDateFrom.Format = DateTimePickerFormat.Short;
            this.SvcDateFrom.ShowCheckBox = true;
            this.SvcDateFrom.Name = "SvcDateFrom";
            this.SvcDateFrom.TabIndex = 7;
            // 
            // SvcDateToLbl
            // 
            this.SvcDateToLbl.Anchor = AnchorStyles.None;
            this.SvcDateToLbl.AutoSize = true;
            this.SvcDateToLbl.Text = "to";
            this.SvcDateToLbl.Name = "SvcDateToLbl";
            this.SvcDateToLbl.TabIndex = 8;
            // 
            // SvcDateTo
            // 
            this.SvcDateTo.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.SvcDateTo.Format = DateTimePickerFormat.Short;
            this.SvcDateTo.ShowCheckBox = true;
            this.SvcDateTo.Name = "SvcDateTo";
            this.SvcDateTo.TabIndex = 9;
            // 
            // BillCreatedFromLbl
            // 
            this.BillCreatedFromLbl.Anchor = AnchorStyles.Right;
            this.BillCreatedFromLbl.AutoSize = true;
            this.BillCreatedFromLbl.Text = "Billing created:";
            this.BillCreatedFromLbl.Name = "BillCreatedFromLbl";
            this.BillCreatedFromLbl.TabIndex = 10;
            // 
            // BillCreatedFrom
            // 
            this.BillCreatedFrom.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.BillCreatedFrom.Format = DateTimePickerFormat.Short;
            this.BillCreatedFrom.ShowCheckBox = true;
            this.BillCreatedFrom.Name = "BillCreatedFrom";
            this.BillCreatedFrom.TabIndex = 11;
            // 
            // BillCreatedToLbl
            // 
            this.BillCreatedToLbl.Anchor = AnchorStyles.None;
            this.BillCreatedToLbl.AutoSize = true;
            this.BillCreatedToLbl.Text = "to";
            this.BillCreatedToLbl.Name = "BillCreatedToLbl";
            this.BillCreatedToLbl.TabIndex = 12;
            // 
            // BillCreatedTo
            // 
            this.BillCreatedTo.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.BillCreatedTo.Format = DateTimePickerFormat.Short;
            this.BillCreatedTo.ShowCheckBox = true;
            this.BillCreatedTo.Name = "BillCreatedTo";
            this.BillCreatedTo.TabIndex = 13;
            // 
            // LastPrintedFromLbl
            // 
            this.LastPrintedFromLbl.Anchor = AnchorStyles.Right;
            this.LastPrintedFromLbl.AutoSize = true;
            this.LastPrintedFromLbl.Text = "Last billed:";
            this.LastPrintedFromLbl.Name = "LastPrintedFromLbl";
            this.LastPrintedFromLbl.TabIndex = 14;
            // 
            // LastPrintedFrom
            // 
            this.LastPrintedFrom.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.LastPrintedFrom.Format = DateTimePickerFormat.Short;
            this.LastPrintedFrom.ShowCheckBox = true;
            this.LastPrintedFrom.Name = "LastPrintedFrom";
            this.LastPrintedFrom.TabIndex = 15;
            // 
            // LastPrintedToLbl
            // 
            this.LastPrintedToLbl.Anchor = AnchorStyles.None;
            this.LastPrintedToLbl.AutoSize = true;
            this.LastPrintedToLbl.Text = "to";
            this.LastPrintedToLbl.Name = "LastPrintedToLbl";
            this.LastPrintedToLbl.TabIndex = 16;
            // 
            // LastPrintedTo
            // 
            this.LastPrintedTo.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.LastPrintedTo.Format = DateTimePickerFormat.Short;
            this.LastPrintedTo.ShowCheckBox = true;
            this.LastPrintedTo.Name = "LastPrintedTo";
            this.LastPrintedTo.TabIndex = 17;
            // 
            // TranCodesLbl
            // 
            this.TranCodesLbl.Anchor = AnchorStyles.Right;
            this.TranCodesLbl.AutoSize = true;
            this.TranCodesLbl.Text = "Transaction code:";
            this.TranCodesLbl.Name = "TranCodesLbl";
            this.TranCodesLbl.TabIndex = 18;
            // 
            // TranCodes
            // 
            this.TranCodes.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.RightPanel.SetColumnSpan(this.TranCodes, 3);
            this.TranCodes.Name = "TranCodes";
            this.TranCodes.TabIndex = 19;
            // 
            // TranCodesInclude
            // 
            this.TranCodesInclude.Anchor = AnchorStyles.Left;
            this.TranCodesInclude.AutoSize = true;
            this.TranCodesInclude.Text = "Include";
            this.TranCodesInclude.UseVisualStyleBackColor = true;
            this.TranCodesInclude.Name = "TranCodesInclude";
            this.TranCodesInclude.TabIndex = 20;
            // 
            // DiagCodesLbl
            // 
            this.DiagCodesLbl.Anchor = AnchorStyles.Right;
            this.DiagCodesLbl.AutoSize = true;
            this.DiagCodesLbl.Text = "Diagnosis code:";
            this.DiagCodesLbl.Name = "DiagCodesLbl";
            this.DiagCodesLbl.TabIndex = 21;
            // 
            // DiagCodes
            // 
            this.DiagCodes.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.RightPanel.SetColumnSpan(this.DiagCodes, 3);
            this.DiagCodes.Name = "DiagCodes";
            this.DiagCodes.TabIndex = 22;
            // 
            // DiagCodesInclude
            // 
            this.DiagCodesInclude.Anchor = AnchorStyles.Left;
            this.DiagCodesInclude.AutoSize = true;
            this.DiagCodesInclude.Text = "Include";
            this.DiagCodesInclude.UseVisualStyleBackColor = true;
            this.DiagCodesInclude.Name = "DiagCodesInclude";
            this.DiagCodesInclude.TabIndex = 23;
            // 
            // LocationsLbl
            // 
            this.LocationsLbl.Anchor = AnchorStyles.Right;
            this.LocationsLbl.AutoSize = true;
            this.LocationsLbl.Text = "Location:";
            this.LocationsLbl.Name = "LocationsLbl";
            this.LocationsLbl.TabIndex = 24;
            // 
            // Locations
            // 
            this.Locations.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.RightPanel.SetColumnSpan(this.Locations, 3);
            this.Locations.Name = "Locations";
            this.Locations.TabIndex = 25;
            // 
            // LocationsInclude
            // 
            this.LocationsInclude.Anchor = AnchorStyles.Left;
            this.LocationsInclude.AutoSize = true;
            this.LocationsInclude.Text = "Include";
            this.LocationsInclude.UseVisualStyleBackColor = true;
            this.LocationsInclude.Name = "LocationsInclude";
            this.LocationsInclude.TabIndex = 26;
            // 
            // FacilitiesLbl
            // 
            this.FacilitiesLbl.Anchor = AnchorStyles.Right;
            this.FacilitiesLbl.AutoSize = true;
            this.FacilitiesLbl.Text = "Facility:";
            this.FacilitiesLbl.Name = "FacilitiesLbl";
            this.FacilitiesLbl.TabIndex = 27;
            // 
            // Facilities
            // 
            this.Facilities.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.RightPanel.SetColumnSpan(this.Facilities, 3);
            this.Facilities.Name = "Facilities";
            this.Facilities.TabIndex = 28;
            // 
            // FacilitiesInclude
            // 
            this.FacilitiesInclude.Anchor = AnchorStyles.Left;
            this.FacilitiesInclude.AutoSize = true;
            this.FacilitiesInclude.Text = "Include";
            this.FacilitiesInclude.UseVisualStyleBackColor = true;
            this.FacilitiesInclude.Name = "FacilitiesInclude";
            this.FacilitiesInclude.TabIndex = 29;
            // 
            // ProvidersLbl
            // 
            this.ProvidersLbl.Anchor = AnchorStyles.Right;
            this.ProvidersLbl.AutoSize = true;
            this.ProvidersLbl.Text = "Rendering provider:";
            this.ProvidersLbl.Name = "ProvidersLbl";
            this.ProvidersLbl.TabIndex = 30;
            // 
            // Providers
            // 
            this.Providers.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.RightPanel.SetColumnSpan(this.Providers, 3);
            this.Providers.Name = "Providers";
            this.Providers.TabIndex = 31;
            // 
            // ProvidersInclude
            // 
            this.ProvidersInclude.Anchor = AnchorStyles.Left;
            this.ProvidersInclude.AutoSize = true;
            this.ProvidersInclude.Text = "Include";
            this.ProvidersInclude.UseVisualStyleBackColor = true;
            this.ProvidersInclude.Name = "ProvidersInclude";
            this.ProvidersInclude.TabIndex = 32;
            // 
            // AssignStatusLbl
            // 
            this.AssignStatusLbl.Anchor = AnchorStyles.Right;
            this.AssignStatusLbl.AutoSize = true;
            this.AssignStatusLbl.Text = "Assignment status:";
            this.AssignStatusLbl.Name = "AssignStatusLbl";
            this.AssignStatusLbl.TabIndex = 33;
            // 
            // AssignStatusPanel
            // 
            this.AssignStatusPanel.Controls.Add(this.AssignStatusAll);
            this.AssignStatusPanel.Controls.Add(this.AssignStatusAssigned);
            this.AssignStatusPanel.Controls.Add(this.AssignStatusUnassigned);
            this.AssignStatusPanel.Anchor = AnchorStyles.Left;
            this.AssignStatusPanel.AutoSize = true;
            this.AssignStatusPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.AssignStatusPanel.Margin = new Padding(0);
            this.RightPanel.SetColumnSpan(this.AssignStatusPanel, 4);
            this.AssignStatusPanel.Name = "AssignStatusPanel";
            this.AssignStatusPanel.TabIndex = 34;
            // 
            // AssignStatusAll
            // 
            this.AssignStatusAll.AutoSize = true;
            this.AssignStatusAll.Text = "All";
            this.AssignStatusAll.UseVisualStyleBackColor = true;
            this.AssignStatusAll.Name = "AssignStatusAll";
            this.AssignStatusAll.TabIndex = 0;
            // 
            // AssignStatusAssigned
            // 
            this.AssignStatusAssigned.AutoSize = true;
            this.AssignStatusAssigned.Text = "Assigned";
            this.AssignStatusAssigned.UseVisualStyleBackColor = true;
            this.AssignStatusAssigned.Name = "AssignStatusAssigned";
            this.AssignStatusAssigned.TabIndex = 1;
            // 
            // AssignStatusUnassigned
            // 
            this.AssignStatusUnassigned.AutoSize = true;
            this.AssignStatusUnassigned.Text = "Unassigned";
            this.AssignStatusUnassigned.UseVisualStyleBackColor = true;
            this.AssignStatusUnassigned.Name = "AssignStatusUnassigned";
            this.AssignStatusUnassigned.TabIndex = 2;
            // 
            // AssignedTosLbl
            // 
            this.AssignedTosLbl.Anchor = AnchorStyles.Right;
            this.AssignedTosLbl.AutoSize = true;
            this.AssignedTosLbl.Text = "Assigned to:";
            this.AssignedTosLbl.Name = "AssignedTosLbl";
            this.AssignedTosLbl.TabIndex = 35;
            // 
            // AssignedTos
            // 
            this.AssignedTos.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.RightPanel.SetColumnSpan(this.AssignedTos, 3);
            this.AssignedTos.Name = "AssignedTos";
            this.AssignedTos.TabIndex = 36;
            // 
            // AssignedTosInclude
            // 
            this.AssignedTosInclude.Anchor = AnchorStyles.Left;
            this.AssignedTosInclude.AutoSize = true;
            this.AssignedTosInclude.Text = "Include";
            this.AssignedTosInclude.UseVisualStyleBackColor = true;
            this.AssignedTosInclude.Name = "AssignedTosInclude";
            this.AssignedTosInclude.TabIndex = 37;
            // 
            // TasksLbl
            // 
            this.TasksLbl.Anchor = AnchorStyles.Right;
            this.TasksLbl.AutoSize = true;
            this.TasksLbl.Text = "Task:";
            this.TasksLbl.Name = "TasksLbl";
            this.TasksLbl.TabIndex = 38;
            // 
            // Tasks
            // 
            this.Tasks.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.RightPanel.SetColumnSpan(this.Tasks, 3);
            this.Tasks.Name = "Tasks";
            this.Tasks.TabIndex = 39;
            // 
            // TasksInclude
            // 
            this.TasksInclude.Anchor = AnchorStyles.Left;
            this.TasksInclude.AutoSize = true;
            this.TasksInclude.Text = "Include";
            this.TasksInclude.UseVisualStyleBackColor = true;
            this.TasksInclude.Name = "TasksInclude";
            this.TasksInclude.TabIndex = 40;
            // 
            // TaskDueFromLbl
            // 
            this.TaskDueFromLbl.Anchor = AnchorStyles.Right;
            this.TaskDueFromLbl.AutoSize = true;
            this.TaskDueFromLbl.Text = "Task due:";
            this.TaskDueFromLbl.Name = "TaskDueFromLbl";
            this.TaskDueFromLbl.TabIndex = 41;
            // 
            // TaskDueFrom
            // 
            this.TaskDueFrom.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.TaskDueFrom.Format = DateTimePickerFormat.Short;
            this.TaskDueFrom.ShowCheckBox = true;
            this.TaskDueFrom.Name = "TaskDueFrom";
            this.TaskDueFrom.TabIndex = 42;
            // 
            // TaskDueToLbl
            // 
            this.TaskDueToLbl.Anchor = AnchorStyles.None;
            this.TaskDueToLbl.AutoSize = true;
            this.TaskDueToLbl.Text = "to";
            this.TaskDueToLbl.Name = "TaskDueToLbl";
            this.TaskDueToLbl.TabIndex = 43;
            // 
            // TaskDueTo
            // 
            this.TaskDueTo.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.TaskDueTo.Format = DateTimePickerFormat.Short;
            this.TaskDueTo.ShowCheckBox = true;
            this.TaskDueTo.Name = "TaskDueTo";
            this.TaskDueTo.TabIndex = 44;
            // 
            // OkCtl
            // 
            this.OkCtl.Location = new Point(668, 428);
            this.OkCtl.Name = "OkCtl";
            this.OkCtl.Size = new Size(75, 23);
            this.OkCtl.TabIndex = 6;
            this.OkCtl.Text = "&OK";
            this.OkCtl.UseVisualStyleBackColor = true;
            // 
            // CancelCtl
            // 
            this.CancelCtl.DialogResult = DialogResult.Cancel;
            this.CancelCtl.Location = new Point(749, 428);
            this.CancelCtl.Name = "CancelCtl";
            this.CancelCtl.Size = new Size(75, 23);
            this.CancelCtl.TabIndex = 7;
            this.CancelCtl.Text = "Cancel";
            this.CancelCtl.UseVisualStyleBackColor = true;
            // 
            // FilterDlgView
            // 
            this.AcceptButton = this.OkCtl;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.CancelCtl;
            this.ClientSize = new Size(836, 463);
            this.Controls.Add(this.FilterNameLbl);
            this.Controls.Add(this.FilterNameCtl);
            this.Controls.Add(this.SaveAsCtl);
            this.Controls.Add(this.DeleteCtl);
            this.Controls.Add(this.LeftPanel);
            this.Controls.Add(this.RightPanel);
            this.Controls.Add(this.OkCtl);
            this.Controls.Add(this.CancelCtl);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterDlgView";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "A/R Filters";
            this.LeftPanel.ResumeLayout(false);
            this.LeftPanel.PerformLayout();
            this.RightPanel.ResumeLayout(false);
            this.RightPanel.PerformLayout();
            this.AgeByPanel.ResumeLayout(false);
            this.AgeByPanel.PerformLayout();
            this.InsPrioPanel.ResumeLayout(false);
            this.InsPrioPanel.PerformLayout();
            this.AssignStatusPanel.ResumeLayout(false);
            this.AssignStatusPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
