/*
 * Sets up a two-grid screen for moving patient credit and relays every user action to the
 * presenter, which calls back through IMPC_MainView to redraw. The grids hold no data of their
 * own. BindRows gives them callbacks that read the presenter's current row lists on each call, so
 * after the presenter changes rows, a RefreshSrcBillings or RefreshDestBillings invalidate is all
 * that is needed. In the destination grid, only Apply cells can be edited, and their text goes to
 * CommitAmount. Transaction codes and grid layouts are read from Presenter.Settings at setup and
 * written back by UpdateSettings.
 */
using QuaveLia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DalnoBex.Modules.MovePatientCredit
{
    public partial class MPC_MainView : WfViewBase<MPC_MainPresenter>, MPC_MainPresenter.IMPC_MainView
    {
        /// <summary>
        /// "N2" shows two decimals with group separators (1234.5 becomes "1,234.50"), and "d" is
        /// the current culture's short date.
        /// </summary>
        private const string Money = "N2", Date = "d";

        public MPC_MainView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This setup reads Presenter.Settings, Presenter.Model and the row lists, so it runs here
        /// after the base call rather than in the constructor.
        /// </summary>
        internal override void OnPresenterReady()
        {
            base.OnPresenterReady();

            var right = NestedGrid.Column.JustEnum.Right;
            var left = NestedGrid.Column.JustEnum.Left;

            SrcGrid.AddColumn("Billing", "BillingNo", 70, right);
            SrcGrid.AddColumn("Created", "CreateDate", 80, left, Date);
            SrcGrid.AddColumn("Provider", "BillProv", 80);
            SrcGrid.AddColumn("Status", "BillingStatus", 60);
            SrcGrid.AddColumn("Charges", "Charges", 90, right, Money);
            SrcGrid.AddColumn("Balance", "Balance", 90, right, Money);
            SrcGrid.AddNestedColumn("Created", "CreateDate", 80, left, Date);
            SrcGrid.AddNestedColumn("Service Date", "ServiceDate", 80, left, Date);
            SrcGrid.AddNestedColumn("Code", "TranCode", 70);
            SrcGrid.AddNestedColumn("Charge", "Charge", 90, right, Money);
            SrcGrid.AddNestedColumn("Extended", "Extended", 90, right, Money);
            SrcGrid.AddNestedColumn("Provider", "RendProv", 70);
            SrcGrid.AddNestedColumn("Note", "Note", 250);
            // The saved layout is applied only after every column has been added; UpdateSettings
            // stores it back through SerializeLayout.
            SrcGrid.DeserializeLayout(Presenter.Settings.SrcGridLayout);
            BindRows(SrcGrid, () => Presenter.SrcBillRows);

            DestGrid.AddColumn("Billing", "BillingNo", 70, right);
            DestGrid.AddColumn("Created", "CreateDate", 80, left, Date);
            DestGrid.AddColumn("Status", "BillingStatus", 60);
            DestGrid.AddColumn("Charges", "Charges", 90, right, Money);
            DestGrid.AddColumn("Payments", "Payments", 90, right, Money);
            DestGrid.AddColumn("Balance", "Balance", 90, right, Money);
            DestGrid.AddColumn("Apply", "Apply", 90, right, Money);
            DestGrid.AddNestedColumn("Service Date", "ServiceDate", 80, left, Date);
            DestGrid.AddNestedColumn("Code", "TranCode", 70);
            DestGrid.AddNestedColumn("Charges", "Charges", 90, right, Money);
            DestGrid.AddNestedColumn("Payments", "Payments", 90, right, Money);
            DestGrid.AddNestedColumn("Prepay", "Prepay", 90, right, Money);
            DestGrid.AddNestedColumn("Balance", "Balance", 90, right, Money);
            DestGrid.AddNestedColumn("Apply", "Apply", 90, right, Money);
            DestGrid.DeserializeLayout(Presenter.Settings.DestGridLayout);
            BindRows(DestGrid, () => Presenter.DestBillRows);
            // Edits are allowed only where the column's data member is "Apply", both on billing
            // rows and on their nested lines.
            DestGrid.CanEditCell = (ix, col) => col.DataMemberName == "Apply";
            DestGrid.CanEditNestedCell = (ix, nestedIx, col) => col.DataMemberName == "Apply";
            // A billing-level edit passes -1 as the nested index, which tells CommitAmount the
            // amount is for the whole billing and not for one line.
            DestGrid.CommitCell = (ix, col, strVal) => Presenter.CommitAmount(strVal, ix, -1);
            DestGrid.CommitNestedCell = (ix, nestedIx, col, strVal) => Presenter.CommitAmount(strVal, ix, nestedIx);

            // LoadTranCodes returns a pair: Item1 fills the source combo and Item2 the destination
            // combo.
            var codes = Presenter.Model.LoadTranCodes();
            LoadCodes(SrcCodeCtl, codes.Item1, Presenter.Settings.SrcTranCode);
            LoadCodes(DestCodeCtl, codes.Item2, Presenter.Settings.DestTranCode);

            // Enter loads the chart and suppresses the key press. Leaving the box also loads it,
            // so pressing Enter and then tabbing away calls LoadSrcChart twice with the same text.
            SrcChartCtl.KeyDown += (s, a) => { if (a.KeyCode == Keys.Enter) { a.SuppressKeyPress = true; Presenter.LoadSrcChart(SrcChartCtl.Text); } };
            SrcChartCtl.Leave += (s, a) => { Presenter.LoadSrcChart(SrcChartCtl.Text); };
            SrcLookupCtl.Click += (s, a) => { Presenter.OnSrcChartLookup(SrcChartCtl.Text); };
            SrcGrid.SelectionChanged += (s, a) => { Presenter.OnSrcBillingSelected(SrcGrid.SelectedRow); };
            DestChartCtl.KeyDown += (s, a) => { if (a.KeyCode == Keys.Enter) { a.SuppressKeyPress = true; Presenter.LoadDestChart(DestChartCtl.Text); } };
            DestChartCtl.Leave += (s, a) => { Presenter.LoadDestChart(DestChartCtl.Text); };
            DestLookupCtl.Click += (s, a) => { Presenter.OnDestChartLookup(DestChartCtl.Text); };
            // The "as string" casts give null when a combo has no selection, and OnPost receives
            // that null.
            PostCtl.Click += (s, a) => { Presenter.OnPost(SrcCodeCtl.SelectedValue as string, DestCodeCtl.SelectedValue as string); };

            // Invalidate(true) repaints each grid and its child controls, so the newly bound
            // columns and rows are drawn.
            SrcGrid.Invalidate(true);
            DestGrid.Invalidate(true);

            // When the presenter was given a chart number, the source chart loads at once without
            // user input.
            if (!string.IsNullOrEmpty(Presenter.InitialChartNo))
                Presenter.LoadSrcChart(Presenter.InitialChartNo);
        }

        /// <summary>
        /// Every callback calls rows() again instead of holding one list, so the grid always reads
        /// the list the presenter currently exposes. A null Lines counts as zero nested rows.
        /// </summary>
        private static void BindRows<LineType>(NestedGrid grid, Func<IReadOnlyList<MPC_Model.BillRowBase<LineType>>> rows)
        {
            grid.GetRowCount = () => rows().Count;
            grid.GetRow = ix => rows()[ix];
            grid.GetExpanded = ix => rows()[ix].IsExpanded;
            grid.ToggleExpanded = ix => rows()[ix].IsExpanded = !rows()[ix].IsExpanded;
            grid.GetNestedRowCount = ix => rows()[ix].Lines?.Count ?? 0;
            grid.GetNestedRow = (ix, nestedIx) => rows()[ix].Lines[nestedIx];
        }

        /// <summary>
        /// Each item shows "code - description" and keeps the code as its value. For example, key
        /// "PAY" with value "Payment" displays "PAY - Payment". If savedCode is not in the list,
        /// FindIndex returns -1 and the combo is left with no selection.
        /// </summary>
        private static void LoadCodes(ComboBox combo, List<KeyValuePair<string, string>> codes, string savedCode)
        {
            combo.DisplayMember = "Text";
            combo.ValueMember = "Code";
            combo.DataSource = codes.Select(kv => new { Code = kv.Key, Text = kv.Key + " - " + kv.Value }).ToList();
            combo.SelectedIndex = codes.FindIndex(kv => kv.Key == savedCode);
        }

        #region IMPC_MainView

        void MPC_MainPresenter.IMPC_MainView.RefreshSrcBillings()
        {
            SrcGrid.Invalidate(true);
        }

        void MPC_MainPresenter.IMPC_MainView.RefreshDestBillings()
        {
            DestGrid.Invalidate(true);
        }

        void MPC_MainPresenter.IMPC_MainView.DrawTotals()
        {
            CreditCtl.Text = Presenter.TotalCredit.ToString(Money);
            RemainingCtl.Text = Presenter.TotalRemaining.ToString(Money);
        }

        void MPC_MainPresenter.IMPC_MainView.SelectBilling(int ix)
        {
            // If the row is already selected, the presenter is called directly, so it is notified
            // in both branches.
            if (SrcGrid.SelectedRow != ix)
                SrcGrid.SelectedRow = ix;                   // SelectionChanged tells the presenter
            else
                Presenter.OnSrcBillingSelected(ix);
        }

        /// <summary>
        /// These fields are the same ones OnPresenterReady reads, so the next session starts with
        /// these codes and layouts.
        /// </summary>
        void MPC_MainPresenter.IMPC_MainView.UpdateSettings()
        {
            Presenter.Settings.SrcTranCode = SrcCodeCtl.SelectedValue as string;
            Presenter.Settings.DestTranCode = DestCodeCtl.SelectedValue as string;
            Presenter.Settings.SrcGridLayout = SrcGrid.SerializeLayout();
            Presenter.Settings.DestGridLayout = DestGrid.SerializeLayout();
        }

        void MPC_MainPresenter.IMPC_MainView.DrawSrcChart()
        {
            SrcChartCtl.Text = Presenter.SrcChart;
            SrcNameCtl.Text = Presenter.SrcPatName;
        }

        void MPC_MainPresenter.IMPC_MainView.DrawDestChart()
        {
            DestChartCtl.Text = Presenter.DestChart;
            DestNameCtl.Text = Presenter.DestPatName;
        }

        #endregion IMPC_MainView
    }
}
