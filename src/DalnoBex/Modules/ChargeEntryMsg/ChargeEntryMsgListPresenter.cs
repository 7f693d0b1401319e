/*
 * Runs a single-instance MDI window for editing an ordered list of charge entry message rules. It
 * holds every rule in AllRules and exposes a filtered Rules list for the view to display. Launch
 * takes a screen lock and opens the window. OnViewCreatedAsync restores the column layout, loads
 * the rules on a worker thread and snapshots them as JSON in OrigData. Each user action edits
 * AllRules, rebuilds Rules and asks the view to reload with a rule selected; view row indexes
 * refer to Rules and are mapped back to AllRules by object identity. On close, a fresh JSON
 * snapshot is compared with OrigData to offer saving, and the lock is released after the window
 * has closed.
 */
using System;
using Welnenix.GUI;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace DalnoBex.Modules.ChargeEntryMsg
{
    public class ChargeEntryMsgListPresenter : Presenter
    {
        /// <summary>
        /// Rules currently shown. When ShowInactive is set, this is the same list object as
        /// AllRules; otherwise it is a new list holding only the active rules, in AllRules order.
        /// SetRules rebuilds it after every change to AllRules or ShowInactive.
        /// </summary>
        internal List<ChargeEntryMsgModel.Rule> Rules = null;
        internal bool ShowInactive = false;
        /// <summary>
        /// JSON of AllRules as last loaded or saved. On close it is compared with a fresh
        /// serialization to detect unsaved changes.
        /// </summary>
        private string OrigData = null;

        /// <summary>
        /// The open presenter, or null. Launch uses it to allow only one window, and OnViewClosed
        /// clears it.
        /// </summary>
        private static ChargeEntryMsgListPresenter Instance;

        private List<ChargeEntryMsgModel.Rule> AllRules = null;

        #region Actions

        internal interface IChargeEntryMsgListView : IView
        {
            void LoadRecs(int selIx);
            string SerializeColumnLayout();
            void DeserializeColumnLayout(string data);
        }

        private IChargeEntryMsgListView View
        {
            get { return (IChargeEntryMsgListView)base.View; }
        }

        private ChargeEntryMsgListPresenter() { }

        internal override async Task OnViewCreatedAsync()
        {
            // The column layout is restored before the rules load; a null setting means no layout
            // has been saved yet.
            var colWidths = ChargeEntryMsgModel.LoadUserSetting("ListCols");
            if (colWidths != null)
            {
                View.DeserializeColumnLayout(colWidths);
            }

            // The rules are loaded and OrigData is taken off the UI thread. OrigData is taken
            // right after loading, so an untouched list compares equal on close. The base call
            // runs inside the worker lambda, and its task is awaited through Task.Run.
            await Task.Run(() =>
            {
                AllRules = ChargeEntryMsgModel.LoadRules();
                SetRules();
                OrigData = ChargeEntryMsgModel.ToJson(AllRules, false);

                return base.OnViewCreatedAsync();
            });
        }

        /// <summary>
        /// Returns false when a window is already open (that window gets focus instead). Also
        /// returns false when the screen lock is held elsewhere, in which case the returned holder
        /// name is shown. Otherwise opens the window and returns true.
        /// </summary>
        internal static bool Launch()
        {
            if (Instance != null)
            {
                Instance.View.Focus();
                return false;
            }

            ChargeEntryMsgModel.CheckDb();
            var err = ChargeEntryMsgModel.AcquireScreenLock();
            if (err != null)
            {
                ViewFactory.Inst.ShowError("This feature is currently in use by '{0}'", err);
                return false;
            }

            Instance = new ChargeEntryMsgListPresenter();
            ViewFactory.Inst.ShowMDI(Instance);
            return true;
        }

        public override bool OnViewClosing(ViewFactory.ModalResult res)
        {
            if (Instance == null)
                return false;

            if (base.OnViewClosing(res) == false)
                return false;

            // Yes saves and then closes, No closes and discards the edits, and Cancel keeps the
            // window open. OrigData is updated so that a repeated close request does not prompt
            // again.
            var data = ChargeEntryMsgModel.ToJson(AllRules, false);
            if (data != OrigData)
            {
                var userRes = ViewFactory.Inst.MessageBox("Unsaved Changes", "Save your changes before closing?", ViewFactory.MessageBoxType.YesNoCancel);
                if (userRes == ViewFactory.ModalResult.Yes)
                    Save();
                else if (userRes == ViewFactory.ModalResult.Cancel)
                    return false;

                OrigData = data;
            }

            // The layout is saved only when the close goes ahead.
            ChargeEntryMsgModel.SaveUserSetting("ListCols", View.SerializeColumnLayout());
            return true;
        }

        public override void OnViewClosed()
        {
            base.OnViewClosed();

            // Releasing the lock and clearing Instance after close lets Launch open a new window.
            ChargeEntryMsgModel.UnlockScreenLock();
            Instance = null;
        }

        /// <summary>
        /// Rebuilds Rules and reloads the view. A null rule, or one hidden by the filter, gives
        /// index -1 and leaves no row selected.
        /// </summary>
        private void SetRuleView(ChargeEntryMsgModel.Rule selRule)
        {
            SetRules();
            View.LoadRecs(selRule == null ? -1 : Rules.IndexOf(selRule));
        }

        private void SetRules()
        {
            Rules = ShowInactive ? AllRules : AllRules.Where((rule) => rule.Inactive == false).ToList();
        }

        /// <summary>
        /// Maps a view row to AllRules by object identity. Callers range-check rulesIx first,
        /// because the Rules indexer would throw on a bad index.
        /// </summary>
        private int RulesIxToAllRulesIx(int rulesIx)
        {
            var allRulesIx = AllRules.IndexOf(Rules[rulesIx]);
            if (allRulesIx == -1)
                throw new Exception("ChargeEntryMsgListPresenter:RulesIxToAllRulesIx - rule not found");

            return allRulesIx;
        }

        /// <summary>
        /// Returns -1 when the rule at allRulesIx is filtered out of Rules.
        /// </summary>
        private int AllRulesIxToRulesIx(int allRulesIx)
        {
            return Rules.IndexOf(AllRules[allRulesIx]);
        }

        internal void OnShowInactive(bool showInactive)
        {
            ShowInactive = showInactive;
            SetRuleView(null);
        }

        internal void OnSave()
        {
            // ScopeExit runs its first action on entry and its second when the using block is
            // left, marking the view busy only for the save.
            using (new ScopeExit(() => { View.SetBusy(true); }, () => { View.SetBusy(false); }))
            {
                Save();
            }
        }

        internal void OnNew()
        {
            var rule = new ChargeEntryMsgModel.Rule();
            // The editor returns null when cancelled. Otherwise the new rule is appended to the
            // end of AllRules and selected.
            if ((rule = ChargeEntryMsgEditorPresenter.Launch(rule, true)) == null)
                return;

            AllRules.Add(rule);
            SetRuleView(rule);
        }

        internal void OnEdit(int rulesIx)
        {
            if (rulesIx < 0 || rulesIx >= Rules.Count)
            {
                ViewFactory.Inst.ShowError("Select a record to edit.");
                return;
            }

            var allRulesIx = RulesIxToAllRulesIx(rulesIx);
            var rule = AllRules[allRulesIx];
            if ((rule = ChargeEntryMsgEditorPresenter.Launch(rule, false)) == null)
            {
                return;
            }

            // The rule returned by the editor replaces the entry in place, so the rule keeps its
            // position.
            AllRules[allRulesIx] = rule;
            SetRuleView(rule);
        }

        internal void OnDelete(int rulesIx)
        {
            if (rulesIx < 0 || rulesIx >= Rules.Count)
            {
                ViewFactory.Inst.ShowError("Select a record to delete.");
                return;
            }

            if (ViewFactory.Inst.MessageBox("Confirm", "Delete this record?", ViewFactory.MessageBoxType.OkCancelQuestion) != ViewFactory.ModalResult.OK)
            {
                return;
            }

            var allRulesIx = RulesIxToAllRulesIx(rulesIx);
            AllRules.RemoveAt(allRulesIx);
            // SetRules must run before choosing the selection so the new Rules count decides the
            // neighbour. Example: with three visible rules, deleting row 2 leaves two, so row 1 is
            // selected; deleting the only row gives -1 and no selection.
            SetRules();
            var selRulesIx = rulesIx >= Rules.Count ? rulesIx - 1 : rulesIx;
            SetRuleView(selRulesIx < 0 ? null : Rules[selRulesIx]);
        }

        internal void OnMoveUp(int rulesIx)
        {
            if (rulesIx < 0 || rulesIx >= Rules.Count)
            {
                ViewFactory.Inst.ShowError("Select a record to move.");
                return;
            }

            if (rulesIx == 0)
            {
                return;
            }

            // When inactive rules are hidden, the target steps back over them so the rule moves
            // above the previous visible one. Example: AllRules [A, B inactive, C] shows [A, C];
            // moving C up skips B, stops at index 0 and swaps C with A, giving [C, B, A]. The loop
            // never goes below index 0, whatever that rule's state.
            var allRulesIx = RulesIxToAllRulesIx(rulesIx);
            var allRulesIxUp = allRulesIx - 1;
            if (ShowInactive == false)
            {
                while (allRulesIxUp > 0 && AllRules[allRulesIxUp].Inactive == true)
                    --allRulesIxUp;
            }

            var rule = AllRules[allRulesIx];
            AllRules[allRulesIx] = AllRules[allRulesIxUp];
            AllRules[allRulesIxUp] = rule;
            SetRuleView(AllRules[allRulesIxUp]);
        }

        internal void OnMoveDn(int rulesIx)
        {
            if (rulesIx < 0 || rulesIx >= Rules.Count)
            {
                ViewFactory.Inst.ShowError("Select a record to move.");
                return;
            }

            if (rulesIx == Rules.Count - 1)
            {
                return;
            }

            // Mirrors OnMoveUp: it skips hidden inactive rules going forward but never passes the
            // last index of AllRules.
            var allRulesIx = RulesIxToAllRulesIx(rulesIx);
            var allRulesIxDn = allRulesIx + 1;
            if (ShowInactive == false)
            {
                while (allRulesIxDn < AllRules.Count - 1 && AllRules[allRulesIxDn].Inactive == true)
                    ++allRulesIxDn;
            }

            var rule = AllRules[allRulesIx];
            AllRules[allRulesIx] = AllRules[allRulesIxDn];
            AllRules[allRulesIxDn] = rule;
            SetRuleView(AllRules[allRulesIxDn]);
        }

        internal void OnImport()
        {
            var filename = ViewFactory.Inst.OpenFileDlg("Import Rules",
                "Charge Entry Message Rules files (*.chargerules)|*.chargerules|All files (*.*)|*.*",
                Environment.GetFolderPath(Environment.SpecialFolder.Personal), View);

            if (filename == null)
            {
                return;
            }

            using (new ScopeExit(() => { View.SetBusy(true); }, () => { View.SetBusy(false); }))
            {
                try
                {
                    // The file is read and parsed before anything is added, so a read or parse
                    // failure leaves AllRules unchanged. Imported rules are appended after the
                    // existing ones.
                    var importRules = ChargeEntryMsgModel.FromJson(File.ReadAllText(filename));
                    AllRules.AddRange(importRules);
                    // Selects the first rule of AllRules when inactive rules are shown; otherwise
                    // selects the first active one, or nothing if there is none.
                    SetRuleView(AllRules.Count == 0 ? null : ShowInactive ? AllRules[0] : AllRules.FirstOrDefault((rule) => rule.Inactive == false));
                }
                catch (Exception ex)
                {
                    ViewFactory.Inst.ShowError("Unable to read the specified file.  Make sure it's in the correct format.\r\n\r\n{0}", ex.Message);
                }
            }
        }

        internal void OnExport()
        {
            var filename = ViewFactory.Inst.SaveFileDlg("Export Rules",
                "Charge Entry Message Rules files (*.chargerules)|*.chargerules|All files (*.*)|*.*",
                Environment.GetFolderPath(Environment.SpecialFolder.Personal), true, View);

            if (filename == null)
            {
                return;
            }

            try
            {
                // Exports every rule, including inactive ones. Export passes true to ToJson, while
                // saving and change detection pass false.
                var data = ChargeEntryMsgModel.ToJson(AllRules, true);
                File.WriteAllText(filename, data);
            }
            catch (Exception ex)
            {
                ViewFactory.Inst.ShowException(ex, true);
            }
        }

        private void Save()
        {
            // The snapshot is taken before SaveRules so OrigData matches what was saved. If
            // SaveRules throws, OrigData keeps its earlier value and the changes still count as
            // unsaved.
            var data = ChargeEntryMsgModel.ToJson(AllRules, false);
            ChargeEntryMsgModel.SaveRules(AllRules);
            OrigData = data;
        }

        #endregion Actions
    }
}
