using System.Windows.Forms;

namespace DalnoBex.Modules.PatientExport2
{
    partial class PE2_MainView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private ComboBox SavedFiltersCtl;
        private Button SaveAsCtl;
        private Button DelCtl;
        private GroupBox PatientGrp;
        private CheckBox PatActive;
        private CheckBox PatInactive;
        private CheckBox PatWithEmail;
        private Label label2;
        private ComboBox Sex;
        private Label label3;
        private TextBox AgeFrom;
        private ComboBox AgeFromDuration;
        private Label label4;
        private TextBox AgeTo;
        private ComboBox AgeToDuration;
        private Label label5;
        private TextBox BirthMonthFrom;
        private Label label6;
        private TextBox BirthDayFrom;
        private Label label7;
        private TextBox BirthMonthTo;
        private Label label8;
        private TextBox BirthDayTo;
        private Label label9;
        private Label label10;
        private TextBox PatBalFrom;
        private Label label11;
        private TextBox PatBalTo;
        private GroupBox DatesGrp;
        private Label label12;
        private DateTimePicker RecallDateFrom;
        private Label label13;
        private DateTimePicker RecallDateTo;
        private Label label14;
        private DateTimePicker SvcDateFrom;
        private Label label15;
        private DateTimePicker SvcDateTo;
        private Label label16;
        private DateTimePicker BillCreatedFrom;
        private Label label17;
        private DateTimePicker BillCreatedTo;
        private Label label18;
        private DateTimePicker NewPatDateFrom;
        private Label label19;
        private DateTimePicker NewPatDateTo;
        private Label label20;
        private DateTimePicker LastVisitFrom;
        private Label label21;
        private DateTimePicker LastVisitTo;
        private GroupBox CodesGrp;
        private Label label22;
        private TextBox ChartNos;
        private CheckBox ChartNosInclude;
        private Label label23;
        private TextBox PatientCodes;
        private CheckBox PatientCodesInclude;
        private Label label24;
        private TextBox PatientTypes;
        private CheckBox PatientTypesInclude;
        private Label label25;
        private TextBox RpGuarantors;
        private CheckBox RpGuarantorsInclude;
        private Label label26;
        private TextBox RpPatients;
        private CheckBox RpPatientsInclude;
        private Label label27;
        private TextBox RenderingProvs;
        private CheckBox RenderingProvsInclude;
        private Label label28;
        private TextBox ReferringPhys;
        private CheckBox ReferringPhysInclude;
        private Label label29;
        private TextBox HoldCodes;
        private CheckBox HoldCodesInclude;
        private Label label30;
        private TextBox BillStatusCodes;
        private CheckBox BillStatusCodesInclude;
        private Label label31;
        private TextBox ArStatuses;
        private CheckBox ArStatusesInclude;
        private Label label32;
        private TextBox ArTasks;
        private CheckBox ArTasksInclude;
        private Label label33;
        private TextBox PriInsurances;
        private CheckBox PriInsurancesInclude;
        private Label label34;
        private TextBox SecInsurances;
        private CheckBox SecInsurancesInclude;
        private Label label35;
        private TextBox TerInsurances;
        private CheckBox TerInsurancesInclude;
        private Label label36;
        private TextBox TranCodes;
        private CheckBox TranCodesInclude;
        private Label label37;
        private TextBox DiagCodes;
        private CheckBox DiagCodesInclude;
        private Label label38;
        private TextBox Facilities;
        private CheckBox FacilitiesInclude;
        private Label label39;
        private TextBox Locations;
        private CheckBox LocationsInclude;
        private Button ExportCtl;
        private Button CloseCtl;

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
            this.SavedFiltersCtl = new System.Windows.Forms.ComboBox();
            this.SaveAsCtl = new System.Windows.Forms.Button();
            this.DelCtl = new System.Windows.Forms.Button();
            this.PatientGrp = new System.Windows.Forms.GroupBox();
            this.PatActive = new System.Windows.Forms.CheckBox();
            this.PatInactive = new System.Windows.Forms.CheckBox();
            this.PatWithEmail = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.Sex = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.AgeFrom = new System.Windows.Forms.TextBox();
            this.AgeFromDuration = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.AgeTo = new System.Windows.Forms.TextBox();
            this.AgeToDuration = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.BirthMonthFrom = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.BirthDayFrom = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.BirthMonthTo = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.BirthDayTo = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.PatBalFrom = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.PatBalTo = new System.Windows.Forms.TextBox();
            this.DatesGrp = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.RecallDateFrom = new System.Windows.Forms.DateTimePicker();
            this.label13 = new System.Windows.Forms.Label();
            this.RecallDateTo = new System.Windows.Forms.DateTimePicker();
            this.label14 = new System.Windows.Forms.Label();
            this.SvcDateFrom = new System.Windows.Forms.DateTimePicker();
            this.label15 = new System.Windows.Forms.Label();
            this.SvcDateTo = new System.Windows.Forms.DateTimePicker();
            this.label16 = new System.Windows.Forms.Label();
            this.BillCreatedFrom = new System.Windows.Forms.DateTimePicker();
            this.label17 = new System.Windows.Forms.Label();
            this.BillCreatedTo = new System.Windows.Forms.DateTimePicker();
            this.label18 = new System.Windows.Forms.Label();
            this.NewPatDateFrom = new System.Windows.Forms.DateTimePicker();
            this.label19 = new System.Windows.Forms.Label();
            this.NewPatDateTo = new System.Windows.Forms.DateTimePicker();
            this.label20 = new System.Windows.Forms.Label();
            this.LastVisitFrom = new System.Windows.Forms.DateTimePicker();
            this.label21 = new System.Windows.Forms.Label();
            this.LastVisitTo = new System.Windows.Forms.DateTimePicker();
            this.CodesGrp = new System.Windows.Forms.GroupBox();
            this.label22 = new System.Windows.Forms.Label();
            this.ChartNos = new System.Windows.Forms.TextBox();
            this.ChartNosInclude = new System.Windows.Forms.CheckBox();
            this.label23 = new System.Windows.Forms.Label();
            this.PatientCodes = new System.Windows.Forms.TextBox();
            this.PatientCodesInclude = new System.Windows.Forms.CheckBox();
            this.label24 = new System.Windows.Forms.Label();
            this.PatientTypes = new System.Windows.Forms.TextBox();
            this.PatientTypesInclude = new System.Windows.Forms.CheckBox();
            this.label25 = new System.Windows.Forms.Label();
            this.RpGuarantors = new System.Windows.Forms.TextBox();
            this.RpGuarantorsInclude = new System.Windows.Forms.CheckBox();
            this.label26 = new System.Windows.Forms.Label();
            this.RpPatients = new System.Windows.Forms.TextBox();
            this.RpPatientsInclude = new System.Windows.Forms.CheckBox();
            this.label27 = new System.Windows.Forms.Label();
            this.RenderingProvs = new System.Windows.Forms.TextBox();
            this.RenderingProvsInclude = new System.Windows.Forms.CheckBox();
            this.label28 = new System.Windows.Forms.Label();
            this.ReferringPhys = new System.Windows.Forms.TextBox();
            this.ReferringPhysInclude = new System.Windows.Forms.CheckBox();
            this.label29 = new System.Windows.Forms.Label();
            this.HoldCodes = new System.Windows.Forms.TextBox();
            this.HoldCodesInclude = new System.Windows.Forms.CheckBox();
            this.label30 = new System.Windows.Forms.Label();
            this.BillStatusCodes = new System.Windows.Forms.TextBox();
            this.BillStatusCodesInclude = new System.Windows.Forms.CheckBox();
            this.label31 = new System.Windows.Forms.Label();
            this.ArStatuses = new System.Windows.Forms.TextBox();
            this.ArStatusesInclude = new System.Windows.Forms.CheckBox();
            this.label32 = new System.Windows.Forms.Label();
            this.ArTasks = new System.Windows.Forms.TextBox();
            this.ArTasksInclude = new System.Windows.Forms.CheckBox();
            this.label33 = new System.Windows.Forms.Label();
            this.PriInsurances = new System.Windows.Forms.TextBox();
            this.PriInsurancesInclude = new System.Windows.Forms.CheckBox();
            this.label34 = new System.Windows.Forms.Label();
            this.SecInsurances = new System.Windows.Forms.TextBox();
            this.SecInsurancesInclude = new System.Windows.Forms.CheckBox();
            this.label35 = new System.Windows.Forms.Label();
            this.TerInsurances = new System.Windows.Forms.TextBox();
            this.TerInsurancesInclude = new System.Windows.Forms.CheckBox();
            this.label36 = new System.Windows.Forms.Label();
            this.TranCodes = new System.Windows.Forms.TextBox();
            this.TranCodesInclude = new System.Windows.Forms.CheckBox();
            this.label37 = new System.Windows.Forms.Label();
            this.DiagCodes = new System.Windows.Forms.TextBox();
            this.DiagCodesInclude = new System.Windows.Forms.CheckBox();
            this.label38 = new System.Windows.Forms.Label();
            this.Facilities = new System.Windows.Forms.TextBox();
            this.FacilitiesInclude = new System.Windows.Forms.CheckBox();
            this.label39 = new System.Windows.Forms.Label();
            this.Locations = new System.Windows.Forms.TextBox();
            this.LocationsInclude = new System.Windows.Forms.CheckBox();
            this.ExportCtl = new System.Windows.Forms.Button();
            this.CloseCtl = new System.Windows.Forms.Button();
            this.PatientGrp.SuspendLayout();
            this.DatesGrp.SuspendLayout();
            this.CodesGrp.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Text = "Saved filter";
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            // 
            // SavedFiltersCtl
            // 
            this.SavedFiltersCtl.DropDownStyle = ComboBoxStyle.DropDownList;
            this.SavedFiltersCtl.Location = new System.Drawing.Point(80, 12);
            this.SavedFiltersCtl.Size = new System.Drawing.Size(220, 21);
            this.SavedFiltersCtl.Name = "SavedFiltersCtl";
            this.SavedFiltersCtl.TabIndex = 1;
            // 
            // SaveAsCtl
            // 
            this.SaveAsCtl.Location = new System.Drawing.Point(310, 11);
            this.SaveAsCtl.Size = new System.Drawing.Size(80, 23);
            this.SaveAsCtl.Text = "Save &As...";
            this.SaveAsCtl.Name = "SaveAsCtl";
            this.SaveAsCtl.TabIndex = 2;
            // 
            // DelCtl
            // 
            this.DelCtl.Location = new System.Drawing.Point(396, 11);
            this.DelCtl.Size = new System.Drawing.Size(80, 23);
            this.DelCtl.Text = "&Delete";
            this.DelCtl.Name = "DelCtl";
            this.DelCtl.TabIndex = 3;
            // 
            // PatientGrp
            // 
            this.PatientGrp.Controls.Add(this.PatActive);
            this.PatientGrp.Controls.Add(this.PatInactive);
            this.PatientGrp.Controls.Add(this.PatWithEmail);
            this.PatientGrp.Controls.Add(this.label2);
            this.PatientGrp.Controls.Add(this.Sex);
            this.PatientGrp.Controls.Add(this.label3);
            this.PatientGrp.Controls.Add(this.AgeFrom);
            this.PatientGrp.Controls.Add(this.AgeFromDuration);
            this.PatientGrp.Controls.Add(this.label4);
            this.PatientGrp.Controls.Add(this.AgeTo);
            this.PatientGrp.Controls.Add(this.AgeToDuration);
            this.PatientGrp.Controls.Add(this.label5);
            this.PatientGrp.Controls.Add(this.BirthMonthFrom);
            this.PatientGrp.Controls.Add(this.label6);
            this.PatientGrp.Controls.Add(this.BirthDayFrom);
            this.PatientGrp.Controls.Add(this.label7);
            this.PatientGrp.Controls.Add(this.BirthMonthTo);
            this.PatientGrp.Controls.Add(this.label8);
            this.PatientGrp.Controls.Add(this.BirthDayTo);
            this.PatientGrp.Controls.Add(this.label9);
            this.PatientGrp.Controls.Add(this.label10);
            this.PatientGrp.Controls.Add(this.PatBalFrom);
            this.PatientGrp.Controls.Add(this.label11);
            this.PatientGrp.Controls.Add(this.PatBalTo);
            this.PatientGrp.Location = new System.Drawing.Point(12, 44);
            this.PatientGrp.Size = new System.Drawing.Size(400, 168);
            this.PatientGrp.Text = "Patients";
            this.PatientGrp.Name = "PatientGrp";
            this.PatientGrp.TabIndex = 4;
            // 
            // PatActive
            // 
            this.PatActive.AutoSize = true;
            this.PatActive.Location = new System.Drawing.Point(12, 20);
            this.PatActive.Text = "Active";
            this.PatActive.Name = "PatActive";
            this.PatActive.TabIndex = 0;
            // 
            // PatInactive
            // 
            this.PatInactive.AutoSize = true;
            this.PatInactive.Location = new System.Drawing.Point(90, 20);
            this.PatInactive.Text = "Inactive";
            this.PatInactive.Name = "PatInactive";
            this.PatInactive.TabIndex = 1;
            // 
            // PatWithEmail
            // 
            this.PatWithEmail.AutoSize = true;
            this.PatWithEmail.Location = new System.Drawing.Point(170, 20);
            this.PatWithEmail.Text = "Only with e-mail";
            this.PatWithEmail.Name = "PatWithEmail";
            this.PatWithEmail.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 51);
            this.label2.Text = "Sex";
            this.label2.Name = "label2";
            this.label2.TabIndex = 3;
            // 
            // Sex
            // 
            this.Sex.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Sex.Location = new System.Drawing.Point(95, 48);
            this.Sex.Size = new System.Drawing.Size(100, 21);
            this.Sex.Name = "Sex";
            this.Sex.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 79);
            this.label3.Text = "Age from";
            this.label3.Name = "label3";
            this.label3.TabIndex = 5;
            // 
            // AgeFrom
            // 
            this.AgeFrom.Location = new System.Drawing.Point(95, 76);
            this.AgeFrom.Size = new System.Drawing.Size(35, 20);
            this.AgeFrom.Name = "AgeFrom";
            this.AgeFrom.TabIndex = 6;
            // 
            // AgeFromDuration
            // 
            this.AgeFromDuration.DropDownStyle = ComboBoxStyle.DropDownList;
            this.AgeFromDuration.Location = new System.Drawing.Point(134, 76);
            this.AgeFromDuration.Size = new System.Drawing.Size(65, 21);
            this.AgeFromDuration.Name = "AgeFromDuration";
            this.AgeFromDuration.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(205, 79);
            this.label4.Text = "to";
            this.label4.Name = "label4";
            this.label4.TabIndex = 8;
            // 
            // AgeTo
            // 
            this.AgeTo.Location = new System.Drawing.Point(225, 76);
            this.AgeTo.Size = new System.Drawing.Size(35, 20);
            this.AgeTo.Name = "AgeTo";
            this.AgeTo.TabIndex = 9;
            // 
            // AgeToDuration
            // 
            this.AgeToDuration.DropDownStyle = ComboBoxStyle.DropDownList;
            this.AgeToDuration.Location = new System.Drawing.Point(264, 76);
            this.AgeToDuration.Size = new System.Drawing.Size(65, 21);
            this.AgeToDuration.Name = "AgeToDuration";
            this.AgeToDuration.TabIndex = 10;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 107);
            this.label5.Text = "Birthday from";
            this.label5.Name = "label5";
            this.label5.TabIndex = 11;
            // 
            // BirthMonthFrom
            // 
            this.BirthMonthFrom.Location = new System.Drawing.Point(95, 104);
            this.BirthMonthFrom.Size = new System.Drawing.Size(30, 20);
            this.BirthMonthFrom.Name = "BirthMonthFrom";
            this.BirthMonthFrom.TabIndex = 12;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(127, 107);
            this.label6.Text = "/";
            this.label6.Name = "label6";
            this.label6.TabIndex = 13;
            // 
            // BirthDayFrom
            // 
            this.BirthDayFrom.Location = new System.Drawing.Point(138, 104);
            this.BirthDayFrom.Size = new System.Drawing.Size(30, 20);
            this.BirthDayFrom.Name = "BirthDayFrom";
            this.BirthDayFrom.TabIndex = 14;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(205, 107);
            this.label7.Text = "to";
            this.label7.Name = "label7";
            this.label7.TabIndex = 15;
            // 
            // BirthMonthTo
            // 
            this.BirthMonthTo.Location = new System.Drawing.Point(225, 104);
            this.BirthMonthTo.Size = new System.Drawing.Size(30, 20);
            this.BirthMonthTo.Name = "BirthMonthTo";
            this.BirthMonthTo.TabIndex = 16;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(257, 107);
            this.label8.Text = "/";
            this.label8.Name = "label8";
            this.label8.TabIndex = 17;
            // 
            // BirthDayTo
            // 
            this.BirthDayTo.Location = new System.Drawing.Point(268, 104);
            this.BirthDayTo.Size = new System.Drawing.Size(30, 20);
            this.BirthDayTo.Name = "BirthDayTo";
            this.BirthDayTo.TabIndex = 18;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(305, 107);
            this.label9.Text = "(month / day)";
            this.label9.Name = "label9";
            this.label9.TabIndex = 19;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 135);
            this.label10.Text = "Balance from";
            this.label10.Name = "label10";
            this.label10.TabIndex = 20;
            // 
            // PatBalFrom
            // 
            this.PatBalFrom.Location = new System.Drawing.Point(95, 132);
            this.PatBalFrom.Size = new System.Drawing.Size(80, 20);
            this.PatBalFrom.Name = "PatBalFrom";
            this.PatBalFrom.TabIndex = 21;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(205, 135);
            this.label11.Text = "to";
            this.label11.Name = "label11";
            this.label11.TabIndex = 22;
            // 
            // PatBalTo
            // 
            this.PatBalTo.Location = new System.Drawing.Point(225, 132);
            this.PatBalTo.Size = new System.Drawing.Size(80, 20);
            this.PatBalTo.Name = "PatBalTo";
            this.PatBalTo.TabIndex = 23;
            // 
            // DatesGrp
            // 
            this.DatesGrp.Controls.Add(this.label12);
            this.DatesGrp.Controls.Add(this.RecallDateFrom);
            this.DatesGrp.Controls.Add(this.label13);
            this.DatesGrp.Controls.Add(this.RecallDateTo);
            this.DatesGrp.Controls.Add(this.label14);
            this.DatesGrp.Controls.Add(this.SvcDateFrom);
            this.DatesGrp.Controls.Add(this.label15);
            this.DatesGrp.Controls.Add(this.SvcDateTo);
            this.DatesGrp.Controls.Add(this.label16);
            this.DatesGrp.Controls.Add(this.BillCreatedFrom);
            this.DatesGrp.Controls.Add(this.label17);
            this.DatesGrp.Controls.Add(this.BillCreatedTo);
            this.DatesGrp.Controls.Add(this.label18);
            this.DatesGrp.Controls.Add(this.NewPatDateFrom);
            this.DatesGrp.Controls.Add(this.label19);
            this.DatesGrp.Controls.Add(this.NewPatDateTo);
            this.DatesGrp.Controls.Add(this.label20);
            this.DatesGrp.Controls.Add(this.LastVisitFrom);
            this.DatesGrp.Controls.Add(this.label21);
            this.DatesGrp.Controls.Add(this.LastVisitTo);
            this.DatesGrp.Location = new System.Drawing.Point(420, 44);
            this.DatesGrp.Size = new System.Drawing.Size(408, 168);
            this.DatesGrp.Text = "Dates (tick to use)";
            this.DatesGrp.Name = "DatesGrp";
            this.DatesGrp.TabIndex = 5;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(12, 23);
            this.label12.Text = "Next recall";
            this.label12.Name = "label12";
            this.label12.TabIndex = 0;
            // 
            // RecallDateFrom
            // 
            this.RecallDateFrom.Format = DateTimePickerFormat.Short;
            this.RecallDateFrom.ShowCheckBox = true;
            this.RecallDateFrom.Checked = false;
            this.RecallDateFrom.Location = new System.Drawing.Point(110, 20);
            this.RecallDateFrom.Size = new System.Drawing.Size(120, 20);
            this.RecallDateFrom.Name = "RecallDateFrom";
            this.RecallDateFrom.TabIndex = 1;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(236, 23);
            this.label13.Text = "to";
            this.label13.Name = "label13";
            this.label13.TabIndex = 2;
            // 
            // RecallDateTo
            // 
            this.RecallDateTo.Format = DateTimePickerFormat.Short;
            this.RecallDateTo.ShowCheckBox = true;
            this.RecallDateTo.Checked = false;
            this.RecallDateTo.Location = new System.Drawing.Point(256, 20);
            this.RecallDateTo.Size = new System.Drawing.Size(120, 20);
            this.RecallDateTo.Name = "RecallDateTo";
            this.RecallDateTo.TabIndex = 3;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(12, 51);
            this.label14.Text = "Service date";
            this.label14.Name = "label14";
            this.label14.TabIndex = 4;
            // 
            // SvcDateFrom
            // 
            this.SvcDateFrom.Format = DateTimePickerFormat.Short;
            this.SvcDateFrom.ShowCheckBox = true;
            this.SvcDateFrom.Checked = false;
            this.SvcDateFrom.Location = new System.Drawing.Point(110, 48);
            this.SvcDateFrom.Size = new System.Drawing.Size(120, 20);
            this.SvcDateFrom.Name = "SvcDateFrom";
            this.SvcDateFrom.TabIndex = 5;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(236, 51);
            this.label15.Text = "to";
            this.label15.Name = "label15";
            this.label15.TabIndex = 6;
            // 
            // SvcDateTo
            // 
            this.SvcDateTo.Format = DateTimePickerFormat.Short;
            this.SvcDateTo.ShowCheckBox = true;
            this.SvcDateTo.Checked = false;
            this.SvcDateTo.Location = new System.Drawing.Point(256, 48);
            this.SvcDateTo.Size = new System.Drawing.Size(120, 20);
            this.SvcDateTo.Name = "SvcDateTo";
            this.SvcDateTo.TabIndex = 7;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(12, 79);
            this.label16.Text = "Billing created";
            this.label16.Name = "label16";
            this.label16.TabIndex = 8;
            // 
            // BillCreatedFrom
            // 
            this.BillCreatedFrom.Format = DateTimePickerFormat.Short;
            this.BillCreatedFrom.ShowCheckBox = true;
            this.BillCreatedFrom.Checked = false;
            this.BillCreatedFrom.Location = new System.Drawing.Point(110, 76);
            this.BillCreatedFrom.Size = new System.Drawing.Size(120, 20);
            this.BillCreatedFrom.Name = "BillCreatedFrom";
            this.BillCreatedFrom.TabIndex = 9;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(236, 79);
            this.label17.Text = "to";
            this.label17.Name = "label17";
            this.label17.TabIndex = 10;
            // 
            // BillCreatedTo
            // 
            this.BillCreatedTo.Format = DateTimePickerFormat.Short;
            this.BillCreatedTo.ShowCheckBox = true;
            this.BillCreatedTo.Checked = false;
            this.BillCreatedTo.Location = new System.Drawing.Point(256, 76);
            this.BillCreatedTo.Size = new System.Drawing.Size(120, 20);
            this.BillCreatedTo.Name = "BillCreatedTo";
            this.BillCreatedTo.TabIndex = 11;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(12, 107);
            this.label18.Text = "New patient date";
            this.label18.Name = "label18";
            this.label18.TabIndex = 12;
            // 
            // NewPatDateFrom
            // 
            this.NewPatDateFrom.Format = DateTimePickerFormat.Short;
            this.NewPatDateFrom.ShowCheckBox = true;
            this.NewPatDateFrom.Checked = false;
            this.NewPatDateFrom.Location = new System.Drawing.Point(110, 104);
            this.NewPatDateFrom.Size = new System.Drawing.Size(120, 20);
            this.NewPatDateFrom.Name = "NewPatDateFrom";
            this.NewPatDateFrom.TabIndex = 13;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(236, 107);
            this.label19.Text = "to";
            this.label19.Name = "label19";
            this.label19.TabIndex = 14;
            // 
            // NewPatDateTo
            // 
            this.NewPatDateTo.Format = DateTimePickerFormat.Short;
            this.NewPatDateTo.ShowCheckBox = true;
            this.NewPatDateTo.Checked = false;
            this.NewPatDateTo.Location = new System.Drawing.Point(256, 104);
            this.NewPatDateTo.Size = new System.Drawing.Size(120, 20);
            this.NewPatDateTo.Name = "NewPatDateTo";
            this.NewPatDateTo.TabIndex = 15;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(12, 135);
            this.label20.Text = "Last visit";
            this.label20.Name = "label20";
            this.label20.TabIndex = 16;
            // 
            // LastVisitFrom
            // 
            this.LastVisitFrom.Format = DateTimePickerFormat.Short;
            this.LastVisitFrom.ShowCheckBox = true;
            this.LastVisitFrom.Checked = false;
            this.LastVisitFrom.Location = new System.Drawing.Point(110, 132);
            this.LastVisitFrom.Size = new System.Drawing.Size(120, 20);
            this.LastVisitFrom.Name = "LastVisitFrom";
            this.LastVisitFrom.TabIndex = 17;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(236, 135);
            this.label21.Text = "to";
            this.label21.Name = "label21";
            this.label21.TabIndex = 18;
            // 
            // LastVisitTo
            // 
            this.LastVisitTo.Format = DateTimePickerFormat.Short;
            this.LastVisitTo.ShowCheckBox = true;
            this.LastVisitTo.Checked = false;
            this.LastVisitTo.Location = new System.Drawing.Point(256, 132);
            this.LastVisitTo.Size = new System.Drawing.Size(120, 20);
            this.LastVisitTo.Name = "LastVisitTo";
            this.LastVisitTo.TabIndex = 19;
            // 
            // CodesGrp
            // 
            this.CodesGrp.Controls.Add(this.label22);
            this.CodesGrp.Controls.Add(this.ChartNos);
            this.CodesGrp.Controls.Add(this.ChartNosInclude);
            this.CodesGrp.Controls.Add(this.label23);
            this.CodesGrp.Controls.Add(this.PatientCodes);
            this.CodesGrp.Controls.Add(this.PatientCodesInclude);
            this.CodesGrp.Controls.Add(this.label24);
            this.CodesGrp.Controls.Add(this.PatientTypes);
            this.CodesGrp.Controls.Add(this.PatientTypesInclude);
            this.CodesGrp.Controls.Add(this.label25);
            this.CodesGrp.Controls.Add(this.RpGuarantors);
            this.CodesGrp.Controls.Add(this.RpGuarantorsInclude);
            this.CodesGrp.Controls.Add(this.label26);
            this.CodesGrp.Controls.Add(this.RpPatients);
            this.CodesGrp.Controls.Add(this.RpPatientsInclude);
            this.CodesGrp.Controls.Add(this.label27);
            this.CodesGrp.Controls.Add(this.RenderingProvs);
            this.CodesGrp.Controls.Add(this.RenderingProvsInclude);
            this.CodesGrp.Controls.Add(this.label28);
            this.CodesGrp.Controls.Add(this.ReferringPhys);
            this.CodesGrp.Controls.Add(this.ReferringPhysInclude);
            this.CodesGrp.Controls.Add(this.label29);
            this.CodesGrp.Controls.Add(this.HoldCodes);
            this.CodesGrp.Controls.Add(this.HoldCodesInclude);
            this.CodesGrp.Controls.Add(this.label30);
            this.CodesGrp.Controls.Add(this.BillStatusCodes);
            this.CodesGrp.Controls.Add(this.BillStatusCodesInclude);
            this.CodesGrp.Controls.Add(this.label31);
            this.CodesGrp.Controls.Add(this.ArStatuses);
            this.CodesGrp.Controls.Add(this.ArStatusesInclude);
            this.CodesGrp.Controls.Add(this.label32);
            this.CodesGrp.Controls.Add(this.ArTasks);
            this.CodesGrp.Controls.Add(this.ArTasksInclude);
            this.CodesGrp.Controls.Add(this.label33);
            this.CodesGrp.Controls.Add(this.PriInsurances);
            this.CodesGrp.Controls.Add(this.PriInsurancesInclude);
            this.CodesGrp.Controls.Add(this.label34);
            this.CodesGrp.Controls.Add(this.SecInsurances);
            this.CodesGrp.Controls.Add(this.SecInsurancesInclude);
            this.CodesGrp.Controls.Add(this.label35);
            this.CodesGrp.Controls.Add(this.TerInsurances);
            this.CodesGrp.Controls.Add(this.TerInsurancesInclude);
            this.CodesGrp.Controls.Add(this.label36);
            this.CodesGrp.Controls.Add(this.TranCodes);
            this.CodesGrp.Controls.Add(this.TranCodesInclude);
            this.CodesGrp.Controls.Add(this.label37);
            this.CodesGrp.Controls.Add(this.DiagCodes);
            this.CodesGrp.Controls.Add(this.DiagCodesInclude);
            this.CodesGrp.Controls.Add(this.label38);
            this.CodesGrp.Controls.Add(this.Facilities);
            this.CodesGrp.Controls.Add(this.FacilitiesInclude);
            this.CodesGrp.Controls.Add(this.label39);
            this.CodesGrp.Controls.Add(this.Locations);
            this.CodesGrp.Controls.Add(this.LocationsInclude);
            this.CodesGrp.Location = new System.Drawing.Point(12, 220);
            this.CodesGrp.Size = new System.Drawing.Size(816, 280);
            this.CodesGrp.Text = "Codes (separated by commas)";
            this.CodesGrp.Name = "CodesGrp";
            this.CodesGrp.TabIndex = 6;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(12, 23);
            this.label22.Text = "Chart numbers";
            this.label22.Name = "label22";
            this.label22.TabIndex = 0;
            // 
            // ChartNos
            // 
            this.ChartNos.Location = new System.Drawing.Point(127, 20);
            this.ChartNos.Size = new System.Drawing.Size(200, 20);
            this.ChartNos.Name = "ChartNos";
            this.ChartNos.TabIndex = 1;
            // 
            // ChartNosInclude
            // 
            this.ChartNosInclude.AutoSize = true;
            this.ChartNosInclude.Location = new System.Drawing.Point(334, 21);
            this.ChartNosInclude.Text = "Exclude";
            this.ChartNosInclude.Name = "ChartNosInclude";
            this.ChartNosInclude.TabIndex = 2;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(12, 51);
            this.label23.Text = "Patient codes";
            this.label23.Name = "label23";
            this.label23.TabIndex = 3;
            // 
            // PatientCodes
            // 
            this.PatientCodes.Location = new System.Drawing.Point(127, 48);
            this.PatientCodes.Size = new System.Drawing.Size(200, 20);
            this.PatientCodes.Name = "PatientCodes";
            this.PatientCodes.TabIndex = 4;
            // 
            // PatientCodesInclude
            // 
            this.PatientCodesInclude.AutoSize = true;
            this.PatientCodesInclude.Location = new System.Drawing.Point(334, 49);
            this.PatientCodesInclude.Text = "Exclude";
            this.PatientCodesInclude.Name = "PatientCodesInclude";
            this.PatientCodesInclude.TabIndex = 5;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(12, 79);
            this.label24.Text = "Patient types";
            this.label24.Name = "label24";
            this.label24.TabIndex = 6;
            // 
            // PatientTypes
            // 
            this.PatientTypes.Location = new System.Drawing.Point(127, 76);
            this.PatientTypes.Size = new System.Drawing.Size(200, 20);
            this.PatientTypes.Name = "PatientTypes";
            this.PatientTypes.TabIndex = 7;
            // 
            // PatientTypesInclude
            // 
            this.PatientTypesInclude.AutoSize = true;
            this.PatientTypesInclude.Location = new System.Drawing.Point(334, 77);
            this.PatientTypesInclude.Text = "Exclude";
            this.PatientTypesInclude.Name = "PatientTypesInclude";
            this.PatientTypesInclude.TabIndex = 8;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(12, 107);
            this.label25.Text = "Resp. guarantors";
            this.label25.Name = "label25";
            this.label25.TabIndex = 9;
            // 
            // RpGuarantors
            // 
            this.RpGuarantors.Location = new System.Drawing.Point(127, 104);
            this.RpGuarantors.Size = new System.Drawing.Size(200, 20);
            this.RpGuarantors.Name = "RpGuarantors";
            this.RpGuarantors.TabIndex = 10;
            // 
            // RpGuarantorsInclude
            // 
            this.RpGuarantorsInclude.AutoSize = true;
            this.RpGuarantorsInclude.Location = new System.Drawing.Point(334, 105);
            this.RpGuarantorsInclude.Text = "Exclude";
            this.RpGuarantorsInclude.Name = "RpGuarantorsInclude";
            this.RpGuarantorsInclude.TabIndex = 11;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(12, 135);
            this.label26.Text = "Resp. patients";
            this.label26.Name = "label26";
            this.label26.TabIndex = 12;
            // 
            // RpPatients
            // 
            this.RpPatients.Location = new System.Drawing.Point(127, 132);
            this.RpPatients.Size = new System.Drawing.Size(200, 20);
            this.RpPatients.Name = "RpPatients";
            this.RpPatients.TabIndex = 13;
            // 
            // RpPatientsInclude
            // 
            this.RpPatientsInclude.AutoSize = true;
            this.RpPatientsInclude.Location = new System.Drawing.Point(334, 133);
            this.RpPatientsInclude.Text = "Exclude";
            this.RpPatientsInclude.Name = "RpPatientsInclude";
            this.RpPatientsInclude.TabIndex = 14;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(12, 163);
            this.label27.Text = "Rendering providers";
            this.label27.Name = "label27";
            this.label27.TabIndex = 15;
            // 
            // RenderingProvs
            // 
            this.RenderingProvs.Location = new System.Drawing.Point(127, 160);
            this.RenderingProvs.Size = new System.Drawing.Size(200, 20);
            this.RenderingProvs.Name = "RenderingProvs";
            this.RenderingProvs.TabIndex = 16;
            // 
            // RenderingProvsInclude
            // 
            this.RenderingProvsInclude.AutoSize = true;
            this.RenderingProvsInclude.Location = new System.Drawing.Point(334, 161);
            this.RenderingProvsInclude.Text = "Exclude";
            this.RenderingProvsInclude.Name = "RenderingProvsInclude";
            this.RenderingProvsInclude.TabIndex = 17;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(12, 191);
            this.label28.Text = "Referring physicians";
            this.label28.Name = "label28";
            this.label28.TabIndex = 18;
            // 
            // ReferringPhys
            // 
            this.ReferringPhys.Location = new System.Drawing.Point(127, 188);
            this.ReferringPhys.Size = new System.Drawing.Size(200, 20);
            this.ReferringPhys.Name = "ReferringPhys";
            this.ReferringPhys.TabIndex = 19;
            // 
            // ReferringPhysInclude
            // 
            this.ReferringPhysInclude.AutoSize = true;
            this.ReferringPhysInclude.Location = new System.Drawing.Point(334, 189);
            this.ReferringPhysInclude.Text = "Exclude";
            this.ReferringPhysInclude.Name = "ReferringPhysInclude";
            this.ReferringPhysInclude.TabIndex = 20;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(12, 219);
            this.label29.Text = "Hold codes";
            this.label29.Name = "label29";
            this.label29.TabIndex = 21;
            // 
            // HoldCodes
            // 
            this.HoldCodes.Location = new System.Drawing.Point(127, 216);
            this.HoldCodes.Size = new System.Drawing.Size(200, 20);
            this.HoldCodes.Name = "HoldCodes";
            this.HoldCodes.TabIndex = 22;
            // 
            // HoldCodesInclude
            // 
            this.HoldCodesInclude.AutoSize = true;
            this.HoldCodesInclude.Location = new System.Drawing.Point(334, 217);
            this.HoldCodesInclude.Text = "Exclude";
            this.HoldCodesInclude.Name = "HoldCodesInclude";
            this.HoldCodesInclude.TabIndex = 23;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(12, 247);
            this.label30.Text = "Billing status codes";
            this.label30.Name = "label30";
            this.label30.TabIndex = 24;
            // 
            // BillStatusCodes
            // 
            this.BillStatusCodes.Location = new System.Drawing.Point(127, 244);
            this.BillStatusCodes.Size = new System.Drawing.Size(200, 20);
            this.BillStatusCodes.Name = "BillStatusCodes";
            this.BillStatusCodes.TabIndex = 25;
            // 
            // BillStatusCodesInclude
            // 
            this.BillStatusCodesInclude.AutoSize = true;
            this.BillStatusCodesInclude.Location = new System.Drawing.Point(334, 245);
            this.BillStatusCodesInclude.Text = "Exclude";
            this.BillStatusCodesInclude.Name = "BillStatusCodesInclude";
            this.BillStatusCodesInclude.TabIndex = 26;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(416, 23);
            this.label31.Text = "A/R statuses";
            this.label31.Name = "label31";
            this.label31.TabIndex = 27;
            // 
            // ArStatuses
            // 
            this.ArStatuses.Location = new System.Drawing.Point(531, 20);
            this.ArStatuses.Size = new System.Drawing.Size(200, 20);
            this.ArStatuses.Name = "ArStatuses";
            this.ArStatuses.TabIndex = 28;
            // 
            // ArStatusesInclude
            // 
            this.ArStatusesInclude.AutoSize = true;
            this.ArStatusesInclude.Location = new System.Drawing.Point(738, 21);
            this.ArStatusesInclude.Text = "Exclude";
            this.ArStatusesInclude.Name = "ArStatusesInclude";
            this.ArStatusesInclude.TabIndex = 29;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(416, 51);
            this.label32.Text = "Open A/R tasks";
            this.label32.Name = "label32";
            this.label32.TabIndex = 30;
            // 
            // ArTasks
            // 
            this.ArTasks.Location = new System.Drawing.Point(531, 48);
            this.ArTasks.Size = new System.Drawing.Size(200, 20);
            this.ArTasks.Name = "ArTasks";
            this.ArTasks.TabIndex = 31;
            // 
            // ArTasksInclude
            // 
            this.ArTasksInclude.AutoSize = true;
            this.ArTasksInclude.Location = new System.Drawing.Point(738, 49);
            this.ArTasksInclude.Text = "Exclude";
            this.ArTasksInclude.Name = "ArTasksInclude";
            this.ArTasksInclude.TabIndex = 32;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(416, 79);
            this.label33.Text = "Primary insurances";
            this.label33.Name = "label33";
            this.label33.TabIndex = 33;
            // 
            // PriInsurances
            // 
            this.PriInsurances.Location = new System.Drawing.Point(531, 76);
            this.PriInsurances.Size = new System.Drawing.Size(200, 20);
            this.PriInsurances.Name = "PriInsurances";
            this.PriInsurances.TabIndex = 34;
            // 
            // PriInsurancesInclude
            // 
            this.PriInsurancesInclude.AutoSize = true;
            this.PriInsurancesInclude.Location = new System.Drawing.Point(738, 77);
            this.PriInsurancesInclude.Text = "Exclude";
            this.PriInsurancesInclude.Name = "PriInsurancesInclude";
            this.PriInsurancesInclude.TabIndex = 35;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(416, 107);
            this.label34.Text = "Secondary insurances";
            this.label34.Name = "label34";
            this.label34.TabIndex = 36;
            // 
            // SecInsurances
            // 
            this.SecInsurances.Location = new System.Drawing.Point(531, 104);
            this.SecInsurances.Size = new System.Drawing.Size(200, 20);
            this.SecInsurances.Name = "SecInsurances";
            this.SecInsurances.TabIndex = 37;
            // 
            // SecInsurancesInclude
            // 
            this.SecInsurancesInclude.AutoSize = true;
            this.SecInsurancesInclude.Location = new System.Drawing.Point(738, 105);
            this.SecInsurancesInclude.Text = "Exclude";
            this.SecInsurancesInclude.Name = "SecInsurancesInclude";
            this.SecInsurancesInclude.TabIndex = 38;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(416, 135);
            this.label35.Text = "Tertiary insurances";
            this.label35.Name = "label35";
            this.label35.TabIndex = 39;
            // 
            // TerInsurances
            // 
            this.TerInsurances.Location = new System.Drawing.Point(531, 132);
            this.TerInsurances.Size = new System.Drawing.Size(200, 20);
            this.TerInsurances.Name = "TerInsurances";
            this.TerInsurances.TabIndex = 40;
            // 
            // TerInsurancesInclude
            // 
            this.TerInsurancesInclude.AutoSize = true;
            this.TerInsurancesInclude.Location = new System.Drawing.Point(738, 133);
            this.TerInsurancesInclude.Text = "Exclude";
            this.TerInsurancesInclude.Name = "TerInsurancesInclude";
            this.TerInsurancesInclude.TabIndex = 41;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(416, 163);
            this.label36.Text = "Transaction codes";
            this.label36.Name = "label36";
            this.label36.TabIndex = 42;
            // 
            // TranCodes
            // 
            this.TranCodes.Location = new System.Drawing.Point(531, 160);
            this.TranCodes.Size = new System.Drawing.Size(200, 20);
            this.TranCodes.Name = "TranCodes";
            this.TranCodes.TabIndex = 43;
            // 
            // TranCodesInclude
            // 
            this.TranCodesInclude.AutoSize = true;
            this.TranCodesInclude.Location = new System.Drawing.Point(738, 161);
            this.TranCodesInclude.Text = "Exclude";
            this.TranCodesInclude.Name = "TranCodesInclude";
            this.TranCodesInclude.TabIndex = 44;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(416, 191);
            this.label37.Text = "Diagnosis codes";
            this.label37.Name = "label37";
            this.label37.TabIndex = 45;
            // 
            // DiagCodes
            // 
            this.DiagCodes.Location = new System.Drawing.Point(531, 188);
            this.DiagCodes.Size = new System.Drawing.Size(200, 20);
            this.DiagCodes.Name = "DiagCodes";
            this.DiagCodes.TabIndex = 46;
            // 
            // DiagCodesInclude
            // 
            this.DiagCodesInclude.AutoSize = true;
            this.DiagCodesInclude.Location = new System.Drawing.Point(738, 189);
            this.DiagCodesInclude.Text = "Exclude";
            this.DiagCodesInclude.Name = "DiagCodesInclude";
            this.DiagCodesInclude.TabIndex = 47;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(416, 219);
            this.label38.Text = "Facilities";
            this.label38.Name = "label38";
            this.label38.TabIndex = 48;
            // 
            // Facilities
            // 
            this.Facilities.Location = new System.Drawing.Point(531, 216);
            this.Facilities.Size = new System.Drawing.Size(200, 20);
            this.Facilities.Name = "Facilities";
            this.Facilities.TabIndex = 49;
            // 
            // FacilitiesInclude
            // 
            this.FacilitiesInclude.AutoSize = true;
            this.FacilitiesInclude.Location = new System.Drawing.Point(738, 217);
            this.FacilitiesInclude.Text = "Exclude";
            this.FacilitiesInclude.Name = "FacilitiesInclude";
            this.FacilitiesInclude.TabIndex = 50;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(416, 247);
            this.label39.Text = "Locations";
            this.label39.Name = "label39";
            this.label39.TabIndex = 51;
            // 
            // Locations
            // 
            this.Locations.Location = new System.Drawing.Point(531, 244);
            this.Locations.Size = new System.Drawing.Size(200, 20);
            this.Locations.Name = "Locations";
            this.Locations.TabIndex = 52;
            // 
            // LocationsInclude
            // 
            this.LocationsInclude.AutoSize = true;
            this.LocationsInclude.Location = new System.Drawing.Point(738, 245);
            this.LocationsInclude.Text = "Exclude";
            this.LocationsInclude.Name = "LocationsInclude";
            this.LocationsInclude.TabIndex = 53;
            // 
            // ExportCtl
            // 
            this.ExportCtl.Location = new System.Drawing.Point(662, 508);
            this.ExportCtl.Size = new System.Drawing.Size(80, 23);
            this.ExportCtl.Text = "&Export";
            this.ExportCtl.Name = "ExportCtl";
            this.ExportCtl.TabIndex = 7;
            // 
            // CloseCtl
            // 
            this.CloseCtl.Location = new System.Drawing.Point(748, 508);
            this.CloseCtl.Size = new System.Drawing.Size(80, 23);
            this.CloseCtl.Text = "&Close";
            this.CloseCtl.Name = "CloseCtl";
            this.CloseCtl.TabIndex = 8;
            // 
            // PE2_MainView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(840, 543);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.SavedFiltersCtl);
            this.Controls.Add(this.SaveAsCtl);
            this.Controls.Add(this.DelCtl);
            this.Controls.Add(this.PatientGrp);
            this.Controls.Add(this.DatesGrp);
            this.Controls.Add(this.CodesGrp);
            this.Controls.Add(this.ExportCtl);
            this.Controls.Add(this.CloseCtl);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "PE2_MainView";
            this.Text = "Patient Export";
            this.PatientGrp.ResumeLayout(false);
            this.PatientGrp.PerformLayout();
            this.DatesGrp.ResumeLayout(false);
            this.DatesGrp.PerformLayout();
            this.CodesGrp.ResumeLayout(false);
            this.CodesGrp.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
