/*
 * Shows the presenter's rules in a details ListView, one row per rule, with each list field joined
 * into text. Button clicks are forwarded to the presenter with the selected row index, or -1 when
 * nothing is selected. The presenter drives refreshes through LoadRecs, and stores and restores
 * column order and widths through the JSON layout methods. A row's index equals its rule's index
 * in the presenter's Rules list, which the presenter's index mapping relies on.
 */
using Newtonsoft.Json;
using Welnenix.GUI;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace DalnoBex.Modules.ChargeEntryMsg
{
    public partial class ChargeEntryMsgListView : WfViewBase<ChargeEntryMsgListPresenter>, ChargeEntryMsgListPresenter.IChargeEntryMsgListView
    {
        private const int MaxMessageColWidth = 300;

        /// <summary>
        /// Strikeout font for inactive rows. It is created from the first inactive item's font and
        /// reused for later rows.
        /// </summary>
        private Font _InactiveFont;

        public ChargeEntryMsgListView()
        {
            InitializeComponent();
        }

        internal override void OnPresenterReady()
        {
            // The handlers call into Presenter, so they are attached once it is ready; the list is
            // then filled from the presenter's current Rules.
            base.OnPresenterReady();

            ShowInactiveCtl.Click += (s, a) => { Presenter.OnShowInactive(ShowInactiveCtl.Checked); };
            NewCtl.Click += (s, a) => { Presenter.OnNew(); };
            EditCtl.Click += (s, a) => { Presenter.OnEdit(RuleListCtl.SelectedIndices.Count == 0 ? -1 : RuleListCtl.SelectedIndices[0]); };
            // Activating a row, such as by double-click, takes the same path as the Edit button.
            RuleListCtl.ItemActivate += (s, a) => { EditCtl.PerformClick(); };
            DelCtl.Click += (s, a) => { Presenter.OnDelete(RuleListCtl.SelectedIndices.Count == 0 ? -1 : RuleListCtl.SelectedIndices[0]); };
            MoveUpCtl.Click += (s, a) => { Presenter.OnMoveUp(RuleListCtl.SelectedIndices.Count == 0 ? -1 : RuleListCtl.SelectedIndices[0]); };
            MoveDnCtl.Click += (s, a) => { Presenter.OnMoveDn(RuleListCtl.SelectedIndices.Count == 0 ? -1 : RuleListCtl.SelectedIndices[0]); };
            ImportCtl.Click += (s, a) => { Presenter.OnImport(); };
            ExportCtl.Click += (s, a) => { Presenter.OnExport(); };
            SaveCtl.Click += (s, a) => { Presenter.OnSave(); };
            CloseCtl.Click += (s, a) => { base.Close(); };

            LoadList();
        }


        #region IChargeEntryMsgListView

        void ChargeEntryMsgListPresenter.IChargeEntryMsgListView.LoadRecs(int selIx)
        {
            // Rebuilds all rows. A selIx of -1 or out of range leaves nothing selected.
            LoadList();
            if (selIx >= 0 && selIx < RuleListCtl.Items.Count)
                RuleListCtl.Items[selIx].Selected = true;
        }

        string ChargeEntryMsgListPresenter.IChargeEntryMsgListView.SerializeColumnLayout()
        {
            // Produces a compact JSON array with one object per column, such as
            // {"name":"MessageCol","ix":0,"wid":63}. Entries are keyed by the column Tag rather
            // than by position.
            var data = new JArray();
            for (var i = 0; i < RuleListCtl.Columns.Count; i++)
            {
                var col = new JObject();
                col["name"] = (string)RuleListCtl.Columns[i].Tag;
                col["ix"] = RuleListCtl.Columns[i].DisplayIndex;
                col["wid"] = RuleListCtl.Columns[i].Width;
                data.Add(col);
            }

            return data.ToString(Formatting.None);
        }

        void ChargeEntryMsgListPresenter.IChargeEntryMsgListView.DeserializeColumnLayout(string dataStr)
        {
            // Columns are matched by Tag. Entries that name no existing column are skipped, and
            // columns missing from the data keep their designer layout.
            var data = JArray.Parse(dataStr);
            foreach (var colData in data)
            {
                var colName = (string)colData["name"];
                var listCol = RuleListCtl.Columns.Cast<ColumnHeader>().FirstOrDefault(col => (string)col.Tag == colName);
                if (listCol != null)
                {
                    var ix = (int)colData["ix"];
                    var wid = (int)colData["wid"];
                    listCol.DisplayIndex = ix;
                    listCol.Width = wid;
                }
            }
        }

        #endregion IChargeEntryMsgListView

        void IView.Close()
        {
            base.Close();
        }

        private void SetInactiveFont(ListViewItem lvi)
        {
            if (_InactiveFont == null)
                _InactiveFont = new Font(lvi.Font, lvi.Font.Style | FontStyle.Strikeout);

            lvi.Font = _InactiveFont;
        }

        private string ListToVals(List<string> vals)
        {
            // Joins values with ", "; for example [A, B] gives "A, B", and an empty list gives an
            // empty string.
            var sb = new StringBuilder();
            foreach (var val in vals)
            {
                sb.AppendFormat("{0}{1}", sb.Length == 0 ? "" : ", ", val);
            }

            return sb.ToString();
        }

        private void LoadList()
        {
            using (new ScopeExit(() => { SetBusy(true); }, () => { SetBusy(false); }))
            {
                RuleListCtl.Items.Clear();
                for (var i = 0; i < Presenter.Rules.Count; i++)
                {
                    var rule = Presenter.Rules[i];
                    // This repeats the presenter's filter. Because Rules is already filtered when
                    // inactive rules are hidden, no row is skipped and row i stays Rules[i].
                    if (Presenter.ShowInactive == false && rule.Inactive == true)
                        continue;

                    // Cells are placed by each column's Index, its designer position, not by
                    // DisplayIndex, so columns the user has reordered still receive the right
                    // values.
                    var lvc = new string[RuleListCtl.Columns.Count];
                    lvc[InsCodesCol.Index] = ListToVals(rule.InsCodes);
                    lvc[InsCatsCol.Index] = ListToVals(rule.InsCats);
                    lvc[FacsCol.Index] = ListToVals(rule.Facs);
                    lvc[LocsCol.Index] = ListToVals(rule.Locs);
                    // Priorities 1, 2 and 3 map to names; any other value shows blank.
                    lvc[InsPrioCol.Index] = rule.InsPrio == 1 ? "Primary" : rule.InsPrio == 2 ? "Secondary" : rule.InsPrio == 3 ? "Tertiary" : "";
                    lvc[HdrProvsCol.Index] = ListToVals(rule.HdrProvs);
                    // Paired lists are shown as first | second, with the bar only when both lists
                    // have values. For example, DiagCodes1 [X] and DiagCodes2 [Y, Z] give "X | Y,
                    // Z", while an empty first list gives just "Y, Z".
                    lvc[DiagCodesCol.Index] = ListToVals(rule.DiagCodes1) + (rule.DiagCodes1.Count > 0 && rule.DiagCodes2.Count > 0 ? " | " : "") + ListToVals(rule.DiagCodes2);
                    lvc[TranCodesCol.Index] = ListToVals(rule.TranCodes1) + (rule.TranCodes1.Count > 0 && rule.TranCodes2.Count > 0 ? " | " : "") + ListToVals(rule.TranCodes2);
                    lvc[ModsCol.Index] = ListToVals(rule.Mods1) + (rule.Mods1.Count > 0 && rule.Mods2.Count > 0 ? " | " : "") + ListToVals(rule.Mods2);
                    lvc[DetProvsCol.Index] = ListToVals(rule.DetProvs1) + (rule.DetProvs1.Count > 0 && rule.DetProvs2.Count > 0 ? " | " : "") + ListToVals(rule.DetProvs2);
                    // Each \n in the message becomes a space, so the message shows on one row.
                    lvc[MessageCol.Index] = rule.Message.Replace("\n", " ");
                    RuleListCtl.Items.Add(new ListViewItem(lvc));
                    if (rule.Inactive == true)
                        SetInactiveFont(RuleListCtl.Items[RuleListCtl.Items.Count - 1]);
                }
            }
        }
    }
}
