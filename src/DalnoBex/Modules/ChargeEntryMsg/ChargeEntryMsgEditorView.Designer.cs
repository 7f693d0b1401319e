using System.Drawing;
using System.Windows.Forms;
using Welnenix.Platform.Types;


namespace DalnoBex.Modules.ChargeEntryMsg
{
    partial class ChargeEntryMsgEditorView
    {


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel MainPanel;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Button CancelCtl;
        private Button OkCtl;
        private Label label9;
        private Label label10;
        private TextBox InsCodes;
        private Button InsCodesLookup;
        private Button InsCodesClear;
        private TextBox InsCats;
        private TextBox Facs;
        private TextBox Locs;
        private TextBox HdrProvs;
        private TextBox DiagCodes1;
        private TextBox DetProvs1;
        private TextBox TranCodes1;
        private FlowLayoutPanel flowLayoutPanel1;
        private RadioButton InsPrio0;
        private RadioButton InsPrio1;
        private RadioButton InsPrio2;
        private RadioButton InsPrio3;
        private TextBox Message;
        private Label label11;
        private Button InsCatsLookup;
        private Button FacsLookup;
        private Button LocsLookup;
        private Button HdrProvsLookup;
        private Button DetProvs1Lookup;
        private Button DiagCodes1Lookup;
        private Button TranCodes1Lookup;
        private Button InsCatsClear;
        private Button FacsClear;
        private Button LocsClear;
        private Button HdrProvsClear;
        private Button DetProvs1Clear;
        private Button DiagCodes1Clear;
        private Button TranCodes1Clear;
        private ToolTip toolTip1;
        private CheckBox Inactive;
        private TableLayoutPanel tableLayoutPanel1;
        private TextBox Mods1;
        private Label label12;
        private Button TranCodes2Lookup;
        private Button TranCodes2Clear;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label13;
        private TextBox TranCodes2;
        private TextBox Mods2;
        private Panel panel1;
        private Panel panel2;
        private Label label14;
        private Label label15;
        private Panel panel3;
        private TextBox DetProvs2;
        private TextBox DiagCodes2;
        private Button DetProvs2Lookup;
        private Button DiagCodes2Lookup;
        private Button DetProvs2Clear;
        private Button DiagCodes2Clear;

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
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.CancelCtl = new System.Windows.Forms.Button();
            this.Inactive = new System.Windows.Forms.CheckBox();
            this.MainPanel = new System.Windows.Forms.TableLayoutPanel();
            this.Message = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label10 = new System.Windows.Forms.Label();
            this.TranCodes1 = new System.Windows.Forms.TextBox();
            this.Mods1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.InsCodes = new System.Windows.Forms.TextBox();
            this.InsCodesLookup = new System.Windows.Forms.Button();
            this.InsCodesClear = new System.Windows.Forms.Button();
            this.InsCats = new System.Windows.Forms.TextBox();
            this.Facs = new System.Windows.Forms.TextBox();
            this.Locs = new System.Windows.Forms.TextBox();
            this.HdrProvs = new System.Windows.Forms.TextBox();
            this.DiagCodes1 = new System.Windows.Forms.TextBox();
            this.DetProvs1 = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.InsPrio0 = new System.Windows.Forms.RadioButton();
            this.InsPrio1 = new System.Windows.Forms.RadioButton();
            this.InsPrio2 = new System.Windows.Forms.RadioButton();
            this.InsPrio3 = new System.Windows.Forms.RadioButton();
            this.InsCatsLookup = new System.Windows.Forms.Button();
            this.FacsLookup = new System.Windows.Forms.Button();
            this.LocsLookup = new System.Windows.Forms.Button();
            this.HdrProvsLookup = new System.Windows.Forms.Button();
            this.DetProvs1Lookup = new System.Windows.Forms.Button();
            this.DiagCodes1Lookup = new System.Windows.Forms.Button();
            this.TranCodes1Lookup = new System.Windows.Forms.Button();
            this.InsCatsClear = new System.Windows.Forms.Button();
            this.FacsClear = new System.Windows.Forms.Button();
            this.LocsClear = new System.Windows.Forms.Button();
            this.HdrProvsClear = new System.Windows.Forms.Button();
            this.DetProvs1Clear = new System.Windows.Forms.Button();
            this.DiagCodes1Clear = new System.Windows.Forms.Button();
            this.TranCodes1Clear = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.TranCodes2Lookup = new System.Windows.Forms.Button();
            this.TranCodes2Clear = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label13 = new System.Windows.Forms.Label();
            this.TranCodes2 = new System.Windows.Forms.TextBox();
            this.Mods2 = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.DetProvs2 = new System.Windows.Forms.TextBox();
            this.DiagCodes2 = new System.Windows.Forms.TextBox();
            this.DetProvs2Lookup = new System.Windows.Forms.Button();
            this.DiagCodes2Lookup = new System.Windows.Forms.Button();
            this.DetProvs2Clear = new System.Windows.Forms.Button();
            this.DiagCodes2Clear = new System.Windows.Forms.Button();
            this.OkCtl = new System.Windows.Forms.Button();
            this.MainPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // CancelCtl
            // 
            this.CancelCtl.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.CancelCtl.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelCtl.Location = new System.Drawing.Point(394, 498);
            this.CancelCtl.Name = "CancelCtl";
            this.CancelCtl.Size = new System.Drawing.Size(75, 23);
            this.CancelCtl.TabIndex = 1;
            this.CancelCtl.Text = "Cancel";
            this.CancelCtl.UseVisualStyleBackColor = true;
            // 
            // Inactive
            // 
            this.Inactive.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.Inactive.AutoSize = true;
            this.Inactive.Location = new System.Drawing.Point(13, 498);
            this.Inactive.Name = "Inactive";
            this.Inactive.Size = new System.Drawing.Size(64, 17);
            this.Inactive.TabIndex = 3;
            this.Inactive.Text = "Inactive";
            this.Inactive.UseVisualStyleBackColor = true;
            // 
            // MainPanel
            // 
            this.MainPanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.MainPanel.ColumnCount = 4;
            this.MainPanel.ColumnStyles.Add(new ColumnStyle());
            this.MainPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.MainPanel.ColumnStyles.Add(new ColumnStyle());
            this.MainPanel.ColumnStyles.Add(new ColumnStyle());
            this.MainPanel.Controls.Add(this.tableLayoutPanel1, 1, 9);
            this.MainPanel.Controls.Add(this.Message, 1, 15);
            this.MainPanel.Controls.Add(this.label1, 0, 0);
            this.MainPanel.Controls.Add(this.label2, 0, 1);
            this.MainPanel.Controls.Add(this.label3, 0, 2);
            this.MainPanel.Controls.Add(this.label4, 0, 3);
            this.MainPanel.Controls.Add(this.label5, 0, 4);
            this.MainPanel.Controls.Add(this.label6, 0, 5);
            this.MainPanel.Controls.Add(this.label7, 0, 7);
            this.MainPanel.Controls.Add(this.label8, 0, 8);
            this.MainPanel.Controls.Add(this.InsCodes, 1, 0);
            this.MainPanel.Controls.Add(this.InsCodesLookup, 2, 0);
            this.MainPanel.Controls.Add(this.InsCodesClear, 3, 0);
            this.MainPanel.Controls.Add(this.InsCats, 1, 1);
            this.MainPanel.Controls.Add(this.Facs, 1, 2);
            this.MainPanel.Controls.Add(this.Locs, 1, 3);
            this.MainPanel.Controls.Add(this.HdrProvs, 1, 5);
            this.MainPanel.Controls.Add(this.DiagCodes1, 1, 8);
            this.MainPanel.Controls.Add(this.DetProvs1, 1, 7);
            this.MainPanel.Controls.Add(this.flowLayoutPanel1, 1, 4);
            this.MainPanel.Controls.Add(this.InsCatsLookup, 2, 1);
            this.MainPanel.Controls.Add(this.FacsLookup, 2, 2);
            this.MainPanel.Controls.Add(this.LocsLookup, 2, 3);
            this.MainPanel.Controls.Add(this.HdrProvsLookup, 2, 5);
            this.MainPanel.Controls.Add(this.DetProvs1Lookup, 2, 7);
            this.MainPanel.Controls.Add(this.DiagCodes1Lookup, 2, 8);
            this.MainPanel.Controls.Add(this.TranCodes1Lookup, 2, 9);
            this.MainPanel.Controls.Add(this.InsCatsClear, 3, 1);
            this.MainPanel.Controls.Add(this.FacsClear, 3, 2);
            this.MainPanel.Controls.Add(this.LocsClear, 3, 3);
            this.MainPanel.Controls.Add(this.HdrProvsClear, 3, 5);
            this.MainPanel.Controls.Add(this.DetProvs1Clear, 3, 7);
            this.MainPanel.Controls.Add(this.DiagCodes1Clear, 3, 8);
            this.MainPanel.Controls.Add(this.TranCodes1Clear, 3, 9);
            this.MainPanel.Controls.Add(this.label11, 0, 15);
            this.MainPanel.Controls.Add(this.label9, 0, 9);
            this.MainPanel.Controls.Add(this.label12, 0, 13);
            this.MainPanel.Controls.Add(this.TranCodes2Lookup, 2, 13);
            this.MainPanel.Controls.Add(this.TranCodes2Clear, 3, 13);
            this.MainPanel.Controls.Add(this.tableLayoutPanel2, 1, 13);
            this.MainPanel.Controls.Add(this.panel1, 0, 6);
            this.MainPanel.Controls.Add(this.panel2, 0, 10);
            this.MainPanel.Controls.Add(this.label14, 0, 11);
            this.MainPanel.Controls.Add(this.label15, 0, 12);
            this.MainPanel.Controls.Add(this.panel3, 0, 14);
            this.MainPanel.Controls.Add(this.DetProvs2, 1, 11);
            this.MainPanel.Controls.Add(this.DiagCodes2, 1, 12);
            this.MainPanel.Controls.Add(this.DetProvs2Lookup, 2, 11);
            this.MainPanel.Controls.Add(this.DiagCodes2Lookup, 2, 12);
            this.MainPanel.Controls.Add(this.DetProvs2Clear, 3, 11);
            this.MainPanel.Controls.Add(this.DiagCodes2Clear, 3, 12);
            this.MainPanel.Location = new System.Drawing.Point(13, 13);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.RowCount = 16;
            this.MainPanel.RowStyles.Add(new RowStyle());
            this.MainPanel.RowStyles.Add(new RowStyle());
            this.MainPanel.RowStyles.Add(new RowStyle());
            this.MainPanel.RowStyles.Add(new RowStyle());
            this.MainPanel.RowStyles.Add(new RowStyle());
            this.MainPanel.RowStyles.Add(new RowStyle());
            this.MainPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            this.MainPanel.RowStyles.Add(new RowStyle());
            this.MainPanel.RowStyles.Add(new RowStyle());
            this.MainPanel.RowStyles.Add(new RowStyle());
            this.MainPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            this.MainPanel.RowStyles.Add(new RowStyle());
            this.MainPanel.RowStyles.Add(new RowStyle());
            this.MainPanel.RowStyles.Add(new RowStyle());
            this.MainPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            this.MainPanel.RowStyles.Add(new RowStyle());
            this.MainPanel.Size = new System.Drawing.Size(456, 469);
            this.MainPanel.TabIndex = 0;
            // 
            // Message
            // 
            this.Message.Anchor = ((AnchorStyles)(((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left)
            | AnchorStyles.Right))));
            this.MainPanel.SetColumnSpan(this.Message, 3);
            this.Message.Location = new System.Drawing.Point(108, 375);
            this.Message.MaxLength = 0;
            this.Message.Multiline = true;
            this.Message.Name = "Message";
            this.Message.Size = new System.Drawing.Size(345, 91);
            this.Message.TabIndex = 3;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 75F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.label10, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.TranCodes1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.Mods1, 2, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(105, 243);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(293, 23);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // label10
            // 
            this.label10.Anchor = ((AnchorStyles)(AnchorStyles.Right));
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(185, 6);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(44, 13);
            this.label10.TabIndex = 9;
            this.label10.Text = "Modifier";
            // 
            // TranCodes1
            // 
            this.TranCodes1.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.TranCodes1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TranCodes1.Location = new System.Drawing.Point(3, 3);
            this.TranCodes1.Name = "TranCodes1";
            this.TranCodes1.Size = new System.Drawing.Size(176, 20);
            this.TranCodes1.TabIndex = 10;
            // 
            // Mods1
            // 
            this.Mods1.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.Mods1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.Mods1.Location = new System.Drawing.Point(235, 3);
            this.Mods1.Name = "Mods1";
            this.Mods1.Size = new System.Drawing.Size(55, 20);
            this.Mods1.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.Anchor = ((AnchorStyles)(AnchorStyles.Right));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Insurance Code";
            // 
            // label2
            // 
            this.label2.Anchor = ((AnchorStyles)(AnchorStyles.Right));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(99, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Insurance Category";
            // 
            // label3
            // 
            this.label3.Anchor = ((AnchorStyles)(AnchorStyles.Right));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(63, 66);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(39, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Facility";
            // 
            // label4
            // 
            this.label4.Anchor = ((AnchorStyles)(AnchorStyles.Right));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(54, 95);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Location";
            // 
            // label5
            // 
            this.label5.Anchor = ((AnchorStyles)(AnchorStyles.Right));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 124);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Insurance Priority";
            // 
            // label6
            // 
            this.label6.Anchor = ((AnchorStyles)(AnchorStyles.Right));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(26, 153);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(76, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "Billing Provider";
            // 
            // label7
            // 
            this.label7.Anchor = ((AnchorStyles)(AnchorStyles.Right));
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(4, 190);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(98, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Rendering Provider";
            // 
            // label8
            // 
            this.label8.Anchor = ((AnchorStyles)(AnchorStyles.Right));
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(21, 219);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(81, 13);
            this.label8.TabIndex = 7;
            this.label8.Text = "Diagnosis Code";
            // 
            // InsCodes
            // 
            this.InsCodes.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.InsCodes.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.InsCodes.Location = new System.Drawing.Point(108, 4);
            this.InsCodes.Name = "InsCodes";
            this.InsCodes.Size = new System.Drawing.Size(287, 20);
            this.InsCodes.TabIndex = 10;
            // 
            // InsCodesLookup
            // 
            this.InsCodesLookup.Anchor = AnchorStyles.None;
            this.InsCodesLookup.Image = global::DalnoBex.Properties.Resources.MaskLookup;
            this.InsCodesLookup.Location = new System.Drawing.Point(401, 3);
            this.InsCodesLookup.Name = "InsCodesLookup";
            this.InsCodesLookup.Size = new System.Drawing.Size(23, 23);
            this.InsCodesLookup.TabIndex = 11;
            this.toolTip1.SetToolTip(this.InsCodesLookup, "Lookup");
            this.InsCodesLookup.UseVisualStyleBackColor = true;
            // 
            // InsCodesClear
            // 
            this.InsCodesClear.Location = new System.Drawing.Point(430, 3);
            this.InsCodesClear.Name = "InsCodesClear";
            this.InsCodesClear.Size = new System.Drawing.Size(23, 23);
            this.InsCodesClear.TabIndex = 12;
            this.InsCodesClear.Text = "X";
            this.InsCodesClear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.InsCodesClear, "Clear field");
            this.InsCodesClear.UseVisualStyleBackColor = true;
            // 
            // InsCats
            // 
            this.InsCats.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.InsCats.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.InsCats.Location = new System.Drawing.Point(108, 33);
            this.InsCats.Name = "InsCats";
            this.InsCats.Size = new System.Drawing.Size(287, 20);
            this.InsCats.TabIndex = 10;
            // 
            // Facs
            // 
            this.Facs.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.Facs.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.Facs.Location = new System.Drawing.Point(108, 62);
            this.Facs.Name = "Facs";
            this.Facs.Size = new System.Drawing.Size(287, 20);
            this.Facs.TabIndex = 10;
            // 
            // Locs
            // 
            this.Locs.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.Locs.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.Locs.Location = new System.Drawing.Point(108, 91);
            this.Locs.Name = "Locs";
            this.Locs.Size = new System.Drawing.Size(287, 20);
            this.Locs.TabIndex = 10;
            // 
            // HdrProvs
            // 
            this.HdrProvs.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.HdrProvs.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.HdrProvs.Location = new System.Drawing.Point(108, 149);
            this.HdrProvs.Name = "HdrProvs";
            this.HdrProvs.Size = new System.Drawing.Size(287, 20);
            this.HdrProvs.TabIndex = 10;
            // 
            // DiagCodes1
            // 
            this.DiagCodes1.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.DiagCodes1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.DiagCodes1.Location = new System.Drawing.Point(108, 215);
            this.DiagCodes1.Name = "DiagCodes1";
            this.DiagCodes1.Size = new System.Drawing.Size(287, 20);
            this.DiagCodes1.TabIndex = 10;
            // 
            // DetProvs1
            // 
            this.DetProvs1.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.DetProvs1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.DetProvs1.Location = new System.Drawing.Point(108, 186);
            this.DetProvs1.Name = "DetProvs1";
            this.DetProvs1.Size = new System.Drawing.Size(287, 20);
            this.DetProvs1.TabIndex = 10;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.MainPanel.SetColumnSpan(this.flowLayoutPanel1, 3);
            this.flowLayoutPanel1.Controls.Add(this.InsPrio0);
            this.flowLayoutPanel1.Controls.Add(this.InsPrio1);
            this.flowLayoutPanel1.Controls.Add(this.InsPrio2);
            this.flowLayoutPanel1.Controls.Add(this.InsPrio3);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(108, 119);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(345, 23);
            this.flowLayoutPanel1.TabIndex = 13;
            // 
            // InsPrio0
            // 
            this.InsPrio0.AutoSize = true;
            this.InsPrio0.Location = new System.Drawing.Point(3, 3);
            this.InsPrio0.Name = "InsPrio0";
            this.InsPrio0.Size = new System.Drawing.Size(43, 17);
            this.InsPrio0.TabIndex = 0;
            this.InsPrio0.TabStop = true;
            this.InsPrio0.Text = "Any";
            this.InsPrio0.UseVisualStyleBackColor = true;
            // 
            // InsPrio1
            // 
            this.InsPrio1.AutoSize = true;
            this.InsPrio1.Location = new System.Drawing.Point(52, 3);
            this.InsPrio1.Name = "InsPrio1";
            this.InsPrio1.Size = new System.Drawing.Size(59, 17);
            this.InsPrio1.TabIndex = 1;
            this.InsPrio1.TabStop = true;
            this.InsPrio1.Text = "Primary";
            this.InsPrio1.UseVisualStyleBackColor = true;
            // 
            // InsPrio2
            // 
            this.InsPrio2.AutoSize = true;
            this.InsPrio2.Location = new System.Drawing.Point(117, 3);
            this.InsPrio2.Name = "InsPrio2";
            this.InsPrio2.Size = new System.Drawing.Size(76, 17);
            this.InsPrio2.TabIndex = 2;
            this.InsPrio2.TabStop = true;
            this.InsPrio2.Text = "Secondary";
            this.InsPrio2.UseVisualStyleBackColor = true;
            // 
            // InsPrio3
            // 
            this.InsPrio3.AutoSize = true;
            this.InsPrio3.Location = new System.Drawing.Point(199, 3);
            this.InsPrio3.Name = "InsPrio3";
            this.InsPrio3.Size = new System.Drawing.Size(60, 17);
            this.InsPrio3.TabIndex = 3;
            this.InsPrio3.TabStop = true;
            this.InsPrio3.Text = "Tertiary";
            this.InsPrio3.UseVisualStyleBackColor = true;
            // 
            // InsCatsLookup
            // 
            this.InsCatsLookup.Anchor = AnchorStyles.None;
            this.InsCatsLookup.Image = global::DalnoBex.Properties.Resources.MaskLookup;
            this.InsCatsLookup.Location = new System.Drawing.Point(401, 32);
            this.InsCatsLookup.Name = "InsCatsLookup";
            this.InsCatsLookup.Size = new System.Drawing.Size(23, 23);
            this.InsCatsLookup.TabIndex = 11;
            this.toolTip1.SetToolTip(this.InsCatsLookup, "Lookup");
            this.InsCatsLookup.UseVisualStyleBackColor = true;
            // 
            // FacsLookup
            // 
            this.FacsLookup.Anchor = AnchorStyles.None;
            this.FacsLookup.Image = global::DalnoBex.Properties.Resources.MaskLookup;
            this.FacsLookup.Location = new System.Drawing.Point(401, 61);
            this.FacsLookup.Name = "FacsLookup";
            this.FacsLookup.Size = new System.Drawing.Size(23, 23);
            this.FacsLookup.TabIndex = 11;
            this.toolTip1.SetToolTip(this.FacsLookup, "Lookup");
            this.FacsLookup.UseVisualStyleBackColor = true;
            // 
            // LocsLookup
            // 
            this.LocsLookup.Anchor = AnchorStyles.None;
            this.LocsLookup.Image = global::DalnoBex.Properties.Resources.MaskLookup;
            this.LocsLookup.Location = new System.Drawing.Point(401, 90);
            this.LocsLookup.Name = "LocsLookup";
            this.LocsLookup.Size = new System.Drawing.Size(23, 23);
            this.LocsLookup.TabIndex = 11;
            this.toolTip1.SetToolTip(this.LocsLookup, "Lookup");
            this.LocsLookup.UseVisualStyleBackColor = true;
            // 
            // HdrProvsLookup
            // 
            this.HdrProvsLookup.Anchor = AnchorStyles.None;
            this.HdrProvsLookup.Image = global::DalnoBex.Properties.Resources.MaskLookup;
            this.HdrProvsLookup.Location = new System.Drawing.Point(401, 148);
            this.HdrProvsLookup.Name = "HdrProvsLookup";
            this.HdrProvsLookup.Size = new System.Drawing.Size(23, 23);
            this.HdrProvsLookup.TabIndex = 11;
            this.toolTip1.SetToolTip(this.HdrProvsLookup, "Lookup");
            this.HdrProvsLookup.UseVisualStyleBackColor = true;
            // 
            // DetProvs1Lookup
            // 
            this.DetProvs1Lookup.Anchor = AnchorStyles.None;
            this.DetProvs1Lookup.Image = global::DalnoBex.Properties.Resources.MaskLookup;
            this.DetProvs1Lookup.Location = new System.Drawing.Point(401, 185);
            this.DetProvs1Lookup.Name = "DetProvs1Lookup";
            this.DetProvs1Lookup.Size = new System.Drawing.Size(23, 23);
            this.DetProvs1Lookup.TabIndex = 11;
            this.toolTip1.SetToolTip(this.DetProvs1Lookup, "Lookup");
            this.DetProvs1Lookup.UseVisualStyleBackColor = true;
            // 
            // DiagCodes1Lookup
            // 
            this.DiagCodes1Lookup.Anchor = AnchorStyles.None;
            this.DiagCodes1Lookup.Image = global::DalnoBex.Properties.Resources.MaskLookup;
            this.DiagCodes1Lookup.Location = new System.Drawing.Point(401, 214);
            this.DiagCodes1Lookup.Name = "DiagCodes1Lookup";
            this.DiagCodes1Lookup.Size = new System.Drawing.Size(23, 23);
            this.DiagCodes1Lookup.TabIndex = 11;
            this.toolTip1.SetToolTip(this.DiagCodes1Lookup, "Lookup");
            this.DiagCodes1Lookup.UseVisualStyleBackColor = true;
            // 
            // TranCodes1Lookup
            // 
            this.TranCodes1Lookup.Anchor = AnchorStyles.None;
            this.TranCodes1Lookup.Image = global::DalnoBex.Properties.Resources.MaskLookup;
            this.TranCodes1Lookup.Location = new System.Drawing.Point(401, 243);
            this.TranCodes1Lookup.Name = "TranCodes1Lookup";
            this.TranCodes1Lookup.Size = new System.Drawing.Size(23, 23);
            this.TranCodes1Lookup.TabIndex = 11;
            this.toolTip1.SetToolTip(this.TranCodes1Lookup, "Lookup");
            this.TranCodes1Lookup.UseVisualStyleBackColor = true;
            // 
            // InsCatsClear
            // 
            this.InsCatsClear.Location = new System.Drawing.Point(430, 32);
            this.InsCatsClear.Name = "InsCatsClear";
            this.InsCatsClear.Size = new System.Drawing.Size(23, 23);
            this.InsCatsClear.TabIndex = 12;
            this.InsCatsClear.Text = "X";
            this.InsCatsClear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.InsCatsClear, "Clear field");
            this.InsCatsClear.UseVisualStyleBackColor = true;
            // 
            // FacsClear
            // 
            this.FacsClear.Location = new System.Drawing.Point(430, 61);
            this.FacsClear.Name = "FacsClear";
            this.FacsClear.Size = new System.Drawing.Size(23, 23);
            this.FacsClear.TabIndex = 12;
            this.FacsClear.Text = "X";
            this.FacsClear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.FacsClear, "Clear field");
            this.FacsClear.UseVisualStyleBackColor = true;
            // 
            // LocsClear
            // 
            this.LocsClear.Location = new System.Drawing.Point(430, 90);
            this.LocsClear.Name = "LocsClear";
            this.LocsClear.Size = new System.Drawing.Size(23, 23);
            this.LocsClear.TabIndex = 12;
            this.LocsClear.Text = "X";
            this.LocsClear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.LocsClear, "Clear field");
            this.LocsClear.UseVisualStyleBackColor = true;
            // 
            // HdrProvsClear
            // 
            this.HdrProvsClear.Location = new System.Drawing.Point(430, 148);
            this.HdrProvsClear.Name = "HdrProvsClear";
            this.HdrProvsClear.Size = new System.Drawing.Size(23, 23);
            this.HdrProvsClear.TabIndex = 12;
            this.HdrProvsClear.Text = "X";
            this.HdrProvsClear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.HdrProvsClear, "Clear field");
            this.HdrProvsClear.UseVisualStyleBackColor = true;
            // 
            // DetProvs1Clear
            // 
            this.DetProvs1Clear.Location = new System.Drawing.Point(430, 185);
            this.DetProvs1Clear.Name = "DetProvs1Clear";
            this.DetProvs1Clear.Size = new System.Drawing.Size(23, 23);
            this.DetProvs1Clear.TabIndex = 12;
            this.DetProvs1Clear.Text = "X";
            this.DetProvs1Clear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.DetProvs1Clear, "Clear field");
            this.DetProvs1Clear.UseVisualStyleBackColor = true;
            // 
            // DiagCodes1Clear
            // 
            this.DiagCodes1Clear.Location = new System.Drawing.Point(430, 214);
            this.DiagCodes1Clear.Name = "DiagCodes1Clear";
            this.DiagCodes1Clear.Size = new System.Drawing.Size(23, 23);
            this.DiagCodes1Clear.TabIndex = 12;
            this.DiagCodes1Clear.Text = "X";
            this.DiagCodes1Clear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.DiagCodes1Clear, "Clear field");
            this.DiagCodes1Clear.UseVisualStyleBackColor = true;
            // 
            // TranCodes1Clear
            // 
            this.TranCodes1Clear.Location = new System.Drawing.Point(430, 243);
            this.TranCodes1Clear.Name = "TranCodes1Clear";
            this.TranCodes1Clear.Size = new System.Drawing.Size(23, 23);
            this.TranCodes1Clear.TabIndex = 12;
            this.TranCodes1Clear.Text = "X";
            this.TranCodes1Clear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.TranCodes1Clear, "Clear field");
            this.TranCodes1Clear.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            this.label11.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(28, 375);
            this.label11.Margin = new Padding(3, 3, 3, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(74, 13);
            this.label11.TabIndex = 4;
            this.label11.Text = "Message Text";
            this.label11.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label9
            // 
            this.label9.Anchor = ((AnchorStyles)(AnchorStyles.Right));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(11, 248);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(91, 13);
            this.label9.TabIndex = 8;
            this.label9.Text = "Transaction Code";
            // 
            // label12
            // 
            this.label12.Anchor = ((AnchorStyles)(AnchorStyles.Right));
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(11, 343);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(91, 13);
            this.label12.TabIndex = 8;
            this.label12.Text = "Transaction Code";
            // 
            // TranCodes2Lookup
            // 
            this.TranCodes2Lookup.Anchor = AnchorStyles.None;
            this.TranCodes2Lookup.Image = global::DalnoBex.Properties.Resources.MaskLookup;
            this.TranCodes2Lookup.Location = new System.Drawing.Point(401, 338);
            this.TranCodes2Lookup.Name = "TranCodes2Lookup";
            this.TranCodes2Lookup.Size = new System.Drawing.Size(23, 23);
            this.TranCodes2Lookup.TabIndex = 11;
            this.toolTip1.SetToolTip(this.TranCodes2Lookup, "Lookup");
            this.TranCodes2Lookup.UseVisualStyleBackColor = true;
            // 
            // TranCodes2Clear
            // 
            this.TranCodes2Clear.Location = new System.Drawing.Point(430, 338);
            this.TranCodes2Clear.Name = "TranCodes2Clear";
            this.TranCodes2Clear.Size = new System.Drawing.Size(23, 23);
            this.TranCodes2Clear.TabIndex = 12;
            this.TranCodes2Clear.Text = "X";
            this.TranCodes2Clear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.TranCodes2Clear, "Clear field");
            this.TranCodes2Clear.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 75F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel2.Controls.Add(this.label13, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.TranCodes2, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.Mods2, 2, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(105, 338);
            this.tableLayoutPanel2.Margin = new Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(293, 23);
            this.tableLayoutPanel2.TabIndex = 4;
            // 
            // label13
            // 
            this.label13.Anchor = ((AnchorStyles)(AnchorStyles.Right));
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(185, 6);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(44, 13);
            this.label13.TabIndex = 9;
            this.label13.Text = "Modifier";
            // 
            // TranCodes2
            // 
            this.TranCodes2.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.TranCodes2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TranCodes2.Location = new System.Drawing.Point(3, 3);
            this.TranCodes2.Name = "TranCodes2";
            this.TranCodes2.Size = new System.Drawing.Size(176, 20);
            this.TranCodes2.TabIndex = 10;
            // 
            // Mods2
            // 
            this.Mods2.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.Mods2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.Mods2.Location = new System.Drawing.Point(235, 3);
            this.Mods2.Name = "Mods2";
            this.Mods2.Size = new System.Drawing.Size(55, 20);
            this.Mods2.TabIndex = 10;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.WindowText;
            this.MainPanel.SetColumnSpan(this.panel1, 4);
            this.panel1.Location = new System.Drawing.Point(3, 177);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(450, 2);
            this.panel1.TabIndex = 14;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.SystemColors.WindowText;
            this.MainPanel.SetColumnSpan(this.panel2, 4);
            this.panel2.Location = new System.Drawing.Point(3, 272);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(450, 2);
            this.panel2.TabIndex = 14;
            // 
            // label14
            // 
            this.label14.Anchor = ((AnchorStyles)(AnchorStyles.Right));
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(4, 285);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(98, 13);
            this.label14.TabIndex = 6;
            this.label14.Text = "Rendering Provider";
            // 
            // label15
            // 
            this.label15.Anchor = ((AnchorStyles)(AnchorStyles.Right));
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(21, 314);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(81, 13);
            this.label15.TabIndex = 7;
            this.label15.Text = "Diagnosis Code";
            // 
            // panel3
            // 
            this.panel3.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.SystemColors.WindowText;
            this.MainPanel.SetColumnSpan(this.panel3, 4);
            this.panel3.Location = new System.Drawing.Point(3, 367);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(450, 2);
            this.panel3.TabIndex = 14;
            // 
            // DetProvs2
            // 
            this.DetProvs2.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.DetProvs2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.DetProvs2.Location = new System.Drawing.Point(108, 281);
            this.DetProvs2.Name = "DetProvs2";
            this.DetProvs2.Size = new System.Drawing.Size(287, 20);
            this.DetProvs2.TabIndex = 10;
            // 
            // DiagCodes2
            // 
            this.DiagCodes2.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.DiagCodes2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.DiagCodes2.Location = new System.Drawing.Point(108, 310);
            this.DiagCodes2.Name = "DiagCodes2";
            this.DiagCodes2.Size = new System.Drawing.Size(287, 20);
            this.DiagCodes2.TabIndex = 10;
            // 
            // DetProvs2Lookup
            // 
            this.DetProvs2Lookup.Anchor = AnchorStyles.None;
            this.DetProvs2Lookup.Image = global::DalnoBex.Properties.Resources.MaskLookup;
            this.DetProvs2Lookup.Location = new System.Drawing.Point(401, 280);
            this.DetProvs2Lookup.Name = "DetProvs2Lookup";
            this.DetProvs2Lookup.Size = new System.Drawing.Size(23, 23);
            this.DetProvs2Lookup.TabIndex = 11;
            this.DetProvs2Lookup.UseVisualStyleBackColor = true;
            // 
            // DiagCodes2Lookup
            // 
            this.DiagCodes2Lookup.Anchor = AnchorStyles.None;
            this.DiagCodes2Lookup.Image = global::DalnoBex.Properties.Resources.MaskLookup;
            this.DiagCodes2Lookup.Location = new System.Drawing.Point(401, 309);
            this.DiagCodes2Lookup.Name = "DiagCodes2Lookup";
            this.DiagCodes2Lookup.Size = new System.Drawing.Size(23, 23);
            this.DiagCodes2Lookup.TabIndex = 11;
            this.DiagCodes2Lookup.UseVisualStyleBackColor = true;
            // 
            // DetProvs2Clear
            // 
            this.DetProvs2Clear.Location = new System.Drawing.Point(430, 280);
            this.DetProvs2Clear.Name = "DetProvs2Clear";
            this.DetProvs2Clear.Size = new System.Drawing.Size(23, 23);
            this.DetProvs2Clear.TabIndex = 12;
            this.DetProvs2Clear.Text = "X";
            this.DetProvs2Clear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.DetProvs2Clear.UseVisualStyleBackColor = true;
            // 
            // DiagCodes2Clear
            // 
            this.DiagCodes2Clear.Location = new System.Drawing.Point(430, 309);
            this.DiagCodes2Clear.Name = "DiagCodes2Clear";
            this.DiagCodes2Clear.Size = new System.Drawing.Size(23, 23);
            this.DiagCodes2Clear.TabIndex = 12;
            this.DiagCodes2Clear.Text = "X";
            this.DiagCodes2Clear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.DiagCodes2Clear.UseVisualStyleBackColor = true;
            // 
            // OkCtl
            // 
            this.OkCtl.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.OkCtl.Location = new System.Drawing.Point(313, 498);
            this.OkCtl.Name = "OkCtl";
            this.OkCtl.Size = new System.Drawing.Size(75, 23);
            this.OkCtl.TabIndex = 2;
            this.OkCtl.Text = "&OK";
            this.OkCtl.UseVisualStyleBackColor = true;
            // 
            // ChargeEntryMsgEditorView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.CancelCtl;
            this.ClientSize = new System.Drawing.Size(484, 532);
            this.Controls.Add(this.Inactive);
            this.Controls.Add(this.MainPanel);
            this.Controls.Add(this.OkCtl);
            this.Controls.Add(this.CancelCtl);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 570);
            this.Name = "ChargeEntryMsgEditorView";
            this.SizeGripStyle = SizeGripStyle.Show;
            this.MainPanel.ResumeLayout(false);
            this.MainPanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
