/*
 * Shows the presenter's A/R result lists as a drill-down screen made of three stacked list views:
 * the first group level not yet drilled into, a checkable billing list, and a checkable detail
 * list. Filter text appears above them as wrapping links, and each drilled group level appears as
 * a breadcrumb link. User actions are forwarded to the presenter. The presenter calls back into
 * LoadScreen or RefreshList, which rebuild the lists from its ResultList objects. Every list
 * item's Tag holds its row index in ResultList.Values, and checks and selection survive reloads
 * and sorts by being saved as row keys and matched again afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Welnenix.Csla.ModuleEngine;
using Welnenix.GUI;

namespace DalnoBex.Modules.ARTool2
{
    using System.ComponentModel.Design.Serialization;
    using System.Drawing.Text;
    using System.Threading;
    using System.Threading.Tasks;

    public partial class MainView : WfViewBase<MainPresenter>, MainPresenter.IMainView, IView
    {
        /// <summary>
        /// Built in the constructor; FillParentHeight decides which list stretches to the remaining
        /// height, and Layout() reapplies that after each load, sort or resize.
        /// </summary>
        private LayoutConstrainer LayoutConstrainer;
        /// <summary>
        /// Created on first use from the first total row's font, then shared by every later total
        /// row.
        /// </summary>
        private Font _BoldListFont;
        /// <summary>
        /// Row cap passed to SizeHeightToFitItems when details are showing, so the billing list is
        /// at most this many rows tall and the detail list gets the rest.
        /// </summary>
        private const int MaxBillingListItems = 10;
        /// <summary>
        /// Background for every other billing's block of rows in the detail list.
        /// </summary>
        private readonly Color StripeBgColor = Color.FromArgb(255, 255, 200);
        /// <summary>
        /// Grey text for detail rows flagged as subitems.
        /// </summary>
        private readonly Color SubitemFgColor = Color.FromArgb(128, 128, 128);
        /// <summary>
        /// True while lists are being filled or bulk-checked. The ItemChecked handler ignores
        /// changes while it is set, so programmatic checks neither uncheck the total row nor
        /// rewrite the instructions once per item.
        /// </summary>
        private bool Loading = false;

        /// <summary>
        /// One context-menu entry supplied by the presenter. A null Handler makes the entry
        /// disabled. Otherwise the handler receives the result list, the focused row index, the
        /// selected row indices and CoveredBillings, and returns false to mean the action was
        /// canceled.
        /// </summary>
        internal class ContextMenuEnt
        {
            internal string Label;
            internal Func<ResultList, int, int[], List<int>, Task<bool>> Handler;
            internal List<int> CoveredBillings;

            internal ContextMenuEnt(string label, 
                                    Func<ResultList, int, int[], List<int>, Task<bool>> handler, 
                                    List<int> coveredBillings)
            {
                Label = label;
                Handler = handler;
                CoveredBillings = coveredBillings;
            }
        }

        /// <summary>
        /// Full rebuilds columns and resizes them; Sort clears only the items and keeps columns and
        /// widths; Refresh clears only the items but resizes the columns.
        /// </summary>
        private enum LoadReason
        {
            Full,
            Sort,
            Refresh
        }

        /// <summary>
        /// Designer controls must exist before the constrainer is told that the group list and the
        /// detail list fill the layout panel's remaining height.
        /// </summary>
        public MainView() : base()
        {
            InitializeComponent();
            LayoutConstrainer = new LayoutConstrainer(this);
            LayoutConstrainer.FillParentHeight(MainLayoutPanel, GroupListCtl);
            LayoutConstrainer.FillParentHeight(MainLayoutPanel, DetailResultsCtl);
            // The presenter can veto closing: when ViewClosing returns false the close is
            // canceled.
            FormClosing += (s, a) =>
            {
                if (!Presenter.ViewClosing())
                {
                    a.Cancel = true;
                    return;
                }
            };
        }

        /// <summary>
        /// This is Microsoft's idea for dealing with element selectors that are unavailable via the
        /// Designer.  A "SelectedItems" property that simply returns a curated list of this prorperty
        /// would have been nice, assuming the controls were refactored and given hooks to do so.
        /// As it is, this is the best idea.
        /// </summary>
        private int[] GetSelectedResultIndices(ListView ctl)
        {
            // Checkbox lists report their checked items and other lists their selected ones. The
            // result holds Tag values, which are indices into ResultList.Values and not display
            // positions, because the billing list may show only some rows.
            if (ctl.CheckBoxes)
            {
                return ctl.CheckedItems.Cast<ListViewItem>().Select(item => (int)item.Tag).ToArray();
            }
            else
            {
                return ctl.SelectedItems.Cast<ListViewItem>().Select(item => (int)item.Tag).ToArray();
            }
        }

        /// <summary>
        /// Wires every event handler once the presenter exists, since all handlers go through
        /// Presenter. Unless noted, an exception in a handler is shown and then the form is closed.
        /// </summary>
        internal override void OnPresenterReady()
        {
            base.OnPresenterReady();

            /// ************************
            /// "Selected Filters" group
            /// ************************
            FilterGroupBox.Click += (o, a) =>
            {
                // The returned task is not awaited, so the click handler returns at once.
                Presenter.OnSelectFiltersAsync();
            };
            GroupListCtl.ItemActivate += async (s, a) =>
            {
                try
                {
                    int groupIx = ActiveGroupIx();
                    // Activating the total row passes -1, the same as "skip this level". Any other
                    // row passes its display position, which equals its Values index here because
                    // LoadGroups adds every row in order.
                    if(IsTotalRow(Presenter.ResultGroups[groupIx], GroupListCtl, GroupListCtl.SelectedItems[0].Index))
                    {
                        await Presenter.OnGroupActivatedAsync(groupIx, -1);
                    }
                    else
                    {
                        await Presenter.OnGroupActivatedAsync(groupIx, GroupListCtl.SelectedItems[0].Index);
                    }
                }
                catch (Exception e)
                {
                    ViewFactory.Inst.ShowException(e, true);
                    Close();
                }
            };
            GroupListCtl.MouseClick += (s, a) =>
            {
                try
                {
                    // Only right-clicks on a real, non-total row open the menu. Because
                    // MultiSelect is off, at most one selected index is passed along with the
                    // clicked row's Tag.
                    if (a.Button == MouseButtons.Right)
                    {
                        ListViewItem hitListItem = GroupListCtl.GetItemAt(a.X, a.Y);
                        if (hitListItem != null && !IsTotalRow(Presenter.ResultGroups[ActiveGroupIx()],
                                                               GroupListCtl, hitListItem.Index))
                        {
                            // An async void call that is not awaited: this handler returns while
                            // the menu is still open.
                            RunContextMenuAsync(
                                GroupListCtl,
                                Presenter.ResultGroups[ActiveGroupIx()],
                                (int)hitListItem.Tag,
                                GetSelectedResultIndices(GroupListCtl));
                        }
                    }
                }
                catch (Exception e)
                {
                    ViewFactory.Inst.ShowException(e, true);
                    Close();
                }
            };
            GroupListCtl.ColumnClick += (s, args) =>
            {
                try
                {
                    ResultList results = Presenter.ResultGroups[ActiveGroupIx()];
                    // Column Tags hold the FieldDefs index set by AddListColumns, not the visible
                    // position, because hidden fields get no column. For example, with fields
                    // [Hidden, Name, Amount], clicking visible column 1 sorts on field 2.
                    int clickedCol = (int)GroupListCtl.Columns[args.Column].Tag;
                    // When the last row (normally the total row) is selected, the selection stays
                    // on the last row after sorting instead of following a key.
                    bool atBottom = (GroupListCtl.SelectedIndices.Count > 0 && 
                                     GroupListCtl.SelectedIndices[0] == GroupListCtl.Items.Count - 1);
                    // The selected row is remembered by key because its index in Values changes
                    // once the results are sorted.
                    object selectedKey = atBottom || GroupListCtl.SelectedItems.Count == 0 ? null :
                        results.GetKeyForIndex((int)GroupListCtl.SelectedItems[0].Tag);
                    results.Sort(clickedCol);
                    using(new Welnenix.GUI.PaintSuspender(this))
                    {
                        // Sort mode keeps the existing columns and their widths and only rebuilds
                        // the rows from the re-sorted results.
                        LoadGroups(LoadReason.Sort);
                        if(atBottom)
                        {
                            if(GroupListCtl.Items.Count > 0)
                            {
                                GroupListCtl.Items[GroupListCtl.Items.Count - 1].Selected =
                                    GroupListCtl.Items[GroupListCtl.Items.Count - 1].Focused = true;
                                GroupListCtl.EnsureVisible(GroupListCtl.Items.Count - 1);
                            }
                        }
                        else
                        {
                            // The key's new index is used directly as an item position, which
                            // holds because the group list shows every row. A value of -1 means
                            // there is no row to select again.
                            int selectedIx = results.GetIndexForKey(selectedKey);
                            if (selectedIx != -1)
                            {
                                GroupListCtl.Items[selectedIx].Selected = GroupListCtl.Items[selectedIx].Focused = true;
                                GroupListCtl.EnsureVisible(selectedIx);
                            }
                        }
                    }
                }
                catch(Exception e)
                {
                    ViewFactory.Inst.ShowException(e, true);
                    Close();
                }
            };
            SkipLevelCtl.Click += async (s, a) =>
            {
                try
                {
                    // Drills through the current level with -1, as if its total row had been
                    // activated.
                    await Presenter.OnGroupActivatedAsync(ActiveGroupIx(), -1);
                }
                catch (Exception e)
                {
                    ViewFactory.Inst.ShowException(e, true);
                    Close();
                }
            };
            GroupExportCtl.Click += (s, a) =>
            {
                try
                {
                    // Export errors are shown but, unlike the other handlers, leave the form open.
                    Presenter.OnGroupExport(ActiveGroupIx());
                }
                catch (Exception e)
                {
                    ViewFactory.Inst.ShowException(e);
                }
            };

            /// *****************
            /// Billings controls
            /// *****************
            LoadDetailsCtl.Click += (s, a) =>
            {
                try
                {
                    // The same link toggles modes. With no details loaded it loads details for the
                    // checked billings; otherwise it goes back to the billing-only view. This
                    // matches the text that UpdateBillInstructions sets.
                    if (Presenter.DetailResults.Values == null)
                    {
                        Presenter.OnBillingsSelectedAsync(GetSelectedResultIndices(BillResultsCtl));
                    }
                    else
                    {
                        Presenter.OnResetBillings();
                    }
                }
                catch(Exception e)
                {
                    ViewFactory.Inst.ShowException(e, true);
                    Close();
                }
            };
            BillResultsCtl.MouseClick += (s, a) =>
            {
                try
                {
                    if (a.Button == MouseButtons.Right)
                    {
                        ListViewItem hitListItem = BillResultsCtl.GetItemAt(a.X, a.Y);
                        if (hitListItem != null && !IsTotalRow(
                        Presenter.BillingResults, BillResultsCtl, hitListItem.Index))
                        {
                            // Checking the clicked row first makes sure it is part of the checked
                            // set that GetSelectedResultIndices returns for this checkbox list.
                            hitListItem.Checked = true;
                            RunContextMenuAsync(BillResultsCtl, Presenter.BillingResults, 
                                                (int)hitListItem.Tag, 
                                                GetSelectedResultIndices(BillResultsCtl));
                        }
                    }
                }
                catch(Exception e)
                {
                    ViewFactory.Inst.ShowException(e, true);
                    Close();
                }
            };
            BillResultsCtl.ItemActivate += (s, a) =>
            {
                try
                {
                    // Activation toggles the row's check. For the total row, the ItemChecked
                    // handler then clears the check again, and the presenter is not told.
                    BillResultsCtl.SelectedItems[0].Checked = !BillResultsCtl.SelectedItems[0].Checked;
                    if (!IsTotalRow(Presenter.BillingResults, BillResultsCtl, BillResultsCtl.SelectedItems[0].Index))
                    {
                        Presenter.OnBillingActivated((int)BillResultsCtl.SelectedItems[0].Tag);
                    }
                }
                catch (Exception e)
                {
                    ViewFactory.Inst.ShowException(e, true);
                    Close();
                }
            };
            BillResultsCtl.ItemChecked += (s, a) =>
            {
                try
                {
                    // User-driven checks only. The total row can never stay checked, and the link
                    // text is updated with the new count.
                    if(!Loading)
                    {
                        if(a.Item.Checked && IsTotalRow(Presenter.BillingResults, BillResultsCtl, a.Item.Index))
                        {
                            a.Item.Checked = false;
                        }
                        UpdateBillInstructions();
                    }
                }
                catch(Exception e)
                {
                    ViewFactory.Inst.ShowException(e, true);
                    Close();
                }
            };
            BillResultsCtl.ColumnClick += (s, args) =>
            {
                try
                {
                    // Checked rows and the selected row are saved as keys before sorting, because
                    // the item Tags point to Values positions that the sort changes.
                    // LoadBillResults then restores them by key.
                    object[] checkedKeys = GetCheckedKeys(BillResultsCtl, Presenter.BillingResults);
                    bool atBottom = (BillResultsCtl.SelectedIndices.Count > 0 && 
                                     BillResultsCtl.SelectedIndices[0] == BillResultsCtl.Items.Count - 1);
                    object selectedKey = atBottom ? null : GetSelectedKey(BillResultsCtl, Presenter.BillingResults);
                    int clickedCol = (int)BillResultsCtl.Columns[args.Column].Tag;
                    Presenter.BillingResults.Sort(clickedCol);
                    using (new Welnenix.GUI.PaintSuspender(this))
                    {
                        LoadBillResults(LoadReason.Sort, checkedKeys, selectedKey);
                        if(atBottom)
                        {
                            // If the last row was selected before the sort, the last row is
                            // selected again instead of the row that was matched by key.
                            BillResultsCtl.Items[BillResultsCtl.Items.Count - 1].Selected = 
                                BillResultsCtl.Items[BillResultsCtl.Items.Count - 1].Focused = true;
                            BillResultsCtl.EnsureVisible(BillResultsCtl.Items.Count - 1);
                        }
                    }
                    // Reapplied after the rebuild because the row set may affect the list heights
                    // the constrainer sets.
                    LayoutConstrainer.Layout();
                }
                catch(Exception e)
                {
                    ViewFactory.Inst.ShowException(e, true);
                    Close();
                }
            };
            // Bulk check or uncheck with Loading set, so ItemChecked does nothing per item. The
            // total row is then unchecked directly and the instructions are updated once. The
            // previous Loading value is restored rather than false, so a caller that is already
            // loading keeps its flag.
            var BillSelectAll = new Action<bool>(select =>
            {
                bool savedLoading = Loading;
                Loading = true;
                try
                {
                    foreach (ListViewItem lvi in BillResultsCtl.Items)
                    {
                        lvi.Checked = select;
                    }
                    if (BillResultsCtl.Items.Count > 0 && 
                        IsTotalRow(Presenter.BillingResults, BillResultsCtl, BillResultsCtl.Items.Count - 1))
                    {
                        BillResultsCtl.Items[BillResultsCtl.Items.Count - 1].Checked = false;
                    }
                    UpdateBillInstructions();
                }
                catch(Exception e)
                {
                    ViewFactory.Inst.ShowException(e, true);
                    Close();
                }
                finally
                {
                    Loading = savedLoading;
                }
            });
            BillSelectAllCtl.Click += (s, a) => { BillSelectAll(true); };
            BillClearAllCtl.Click += (s, a) => { BillSelectAll(false); };
            BillRefreshCtl.Click += (s, a) =>
            {
                // Not awaited; the refresh finishes later and reaches the screen through the
                // presenter's callbacks.
                Presenter.OnRefreshBillingsAsync();
            };
            BillExportCtl.Click += (s, a) =>
            {
                try
                {
                    Presenter.OnBillingExport();
                }
                catch (Exception e)
                {
                    ViewFactory.Inst.ShowException(e);
                }
            };

            /// ********************
            /// Billing detail list
            /// ********************
            DetailResultsCtl.MouseClick += (s, a) =>
            {
                try
                {
                    if (a.Button == MouseButtons.Right)
                    {
                        ListViewItem hitListItem = DetailResultsCtl.GetItemAt(a.X, a.Y);
                        if (hitListItem != null && !IsTotalRow(Presenter.DetailResults, DetailResultsCtl, hitListItem.Index))
                        {
                            // As in the billing list, the clicked row is checked so it is included
                            // in the indices passed to the menu.
                            hitListItem.Checked = true;
                            RunContextMenuAsync(DetailResultsCtl, Presenter.DetailResults, 
                                                (int)hitListItem.Tag, 
                                                GetSelectedResultIndices(DetailResultsCtl));
                        }
                    }
                }
                catch (Exception e)
                {
                    ViewFactory.Inst.ShowException(e, true);
                    Close();
                }
            };
            DetailResultsCtl.ItemActivate += (s, a) =>
            {
                try
                {
                    // The check is toggled and the presenter is notified for every row. This list
                    // makes no total-row exception.
                    DetailResultsCtl.SelectedItems[0].Checked = !DetailResultsCtl.SelectedItems[0].Checked;
                    Presenter.OnDetailActivated((int)DetailResultsCtl.SelectedItems[0].Tag);
                }
                catch (Exception e)
                {
                    ViewFactory.Inst.ShowException(e, true);
                    Close();
                }
            };
            // Same bulk pattern as BillSelectAll, but with no total-row handling and no
            // instruction update for the detail list.
            var ItemSelectAll = new Action<bool>(select =>
            {
                bool savedLoading = Loading;
                Loading = true;
                try
                {
                    foreach (ListViewItem lvi in DetailResultsCtl.Items)
                    {
                        lvi.Checked = select;
                    }
                }
                catch (Exception e)
                {
                    ViewFactory.Inst.ShowException(e, true);
                    Close();
                }
                finally
                {
                    Loading = savedLoading;
                }
            });
            ItemSelectAllCtl.Click += (s, a) =>
            {
                try
                {
                    ItemSelectAll(true);
                }
                catch (Exception e)
                {
                    ViewFactory.Inst.ShowException(e, true);
                    Close();
                }
            };
            ItemClearAllCtl.Click += (s, a) =>
            {
                try
                {
                    ItemSelectAll(false);
                }
                catch (Exception e)
                {
                    ViewFactory.Inst.ShowException(e, true);
                    Close();
                }
            };

            /// **************
            /// Other behavior
            /// **************
            MainLayoutPanel.SizeChanged += (s, a) =>
             {
                 try
                 {
                     // Filter links are rebuilt because where they wrap depends on the new width.
                     // The panel and the constrainer are then laid out again so the changed filter
                     // box height takes effect.
                     using (new Welnenix.GUI.PaintSuspender(this))
                     {
                         LoadFilters();
                         MainLayoutPanel.PerformLayout();
                         LayoutConstrainer.Layout();
                     }
                 }
                 catch (Exception e)
                 {
                     ViewFactory.Inst.ShowException(e, true);
                     Close();
                 }
             };
        }

        private object[] GetCheckedKeys(ListView ctl, ResultList r)
        {
            // Checked display positions are mapped to Tags and then to keys. For example, checked
            // rows at positions 0 and 2 with Tags 4 and 7 lead to GetKeysForIndices([4, 7]).
            return r.GetKeysForIndices(
                ctl.CheckedIndices.Cast<int>().Select(ctlIx => 
                (int)ctl.Items[ctlIx].Tag).ToArray());
        }

        private object GetSelectedKey(ListView ctl, ResultList r)
        {
            // Key of the first selected row, or null when nothing is selected.
            return ctl.SelectedItems.Count > 0 ? r.GetKeyForIndex((int)ctl.SelectedItems[0].Tag) : null;
        }

        /// <summary>
        /// Runs the context menu
        /// </summary>
        /// <param name="focusedIndex">Zero-based index into <see cref="ResultList.Values"/> 
        /// of the focused item.</param>
        /// <param name="selectedIndices">Zero-based index into <see cref="ResultList.Values"/> 
        /// of the selected items (typically checked items).</param>
        private async void RunContextMenuAsync(ListView ctl, ResultList results, 
                                               int focusedIndex, int[] selectedIndices)
        {
            // Fetches the presenter's entries under a wait cursor and shows the menu. It then
            // waits until a chosen entry's handler has finished and finally selects the focused
            // row again by key, since the handler may have reordered or reloaded the results.
            List<ContextMenuEnt> contextMenu;
            using(new WaitCursor(this))
            {
                contextMenu = Presenter.GetContextMenuItems(results, focusedIndex, selectedIndices);
            }
            if (contextMenu == null || contextMenu.Count == 0)
            {
                return;
            }
            bool canceled = false;
            // Starts with no count, so WaitAsync below is held until a menu item's click handler
            // calls Release.
            SemaphoreSlim sem = new SemaphoreSlim(0, 1);
            var menu = new ContextMenu();
            foreach (var ent in contextMenu)
            {
                var item = menu.MenuItems.Add(ent.Label);
                if (ent.Handler == null)
                {
                    // An entry with no handler is still shown, but greyed out.
                    item.Enabled = false;
                }
                else
                {
                    item.Click += async (sender, a) =>
                    {
                        try
                        {
                            if (!await ent.Handler(results, focusedIndex, selectedIndices, ent.CoveredBillings))
                            {
                                // A handler that returns false means the action was canceled, and
                                // the selection is then left as it is.
                                canceled = true;
                            }
                        }
                        catch (Exception e)
                        {
                            ViewFactory.Inst.ShowException(e, true);
                            Close();
                        }
                        // Released after success, failure or cancel, because the catch does not
                        // rethrow, so the waiting code always continues.
                        sem.Release();
                    };
                }
            }

            // It's VERY IMPORTANT that we save the focused key value and NOT the focused index.
            object focusedKey = results.GetKeyValue(focusedIndex);
            // The menu opens at the mouse pointer, converted to the list's client coordinates.
            menu.Show(ctl, ctl.PointToClient(Cursor.Position));
            await sem.WaitAsync();  // hand back control by returning

            // On cancel, nothing is reselected and focus is not moved.
            if (canceled)
            {
                return;
            }
            // With no key for the focused row there is nothing to find again.
            if (focusedKey != null)
            {
                // Update the focused index to whatever now matches the key value.
                focusedIndex = results.FindKey(focusedKey);
                // FindKey gives the row's current Values index, which is matched against item Tags
                // rather than display positions, because the billing list may be filtered.
                if (focusedIndex != -1)
                {
                    // Make sure the focused control displays it, focused and selected.
                    ListViewItem foundItem = ctl.Items.Cast<ListViewItem>().FirstOrDefault(
                                        item => (int)item.Tag == focusedIndex);
                    if (foundItem != null)
                    {
                        foundItem.Selected = true;
                        foundItem.Focused = true;
                        ctl.EnsureVisible(foundItem.Index);
                    }
                }
                // Focus goes back to the list whether or not the row was found.
                ctl.Focus();
            }
        }

        private bool IsTotalRow(ResultList r, ListView lv, int rowIx)
        {
            // The summary row is the last element of Values, so a display row is the total row
            // when its Tag equals Values.Count - 1. For example, with six values the row tagged 5
            // is the total. The bounds test makes an empty list safe: its last index is -1, and -1
            // < 0 is false.
            return r.HasSummaryRow && rowIx < lv.Items.Count && 
                   (int)lv.Items[rowIx].Tag == r.Values.Count - 1;
        }

        /** <summary>
         *  Loads all data to the screen.  Preserves checked items of billings and details.
         *  </summary>
         */
        public void LoadScreen(object[] checkedBillKeys, object[] checkedDetailKeys)
        {
            // Filters, groups, billings and then details, all under one paint suspension. Billings
            // need DetailResults already in place, since LoadBillResults sizes its list by whether
            // details exist.
            using(new Welnenix.GUI.PaintSuspender(this))
            {
                LoadFilters();
                LoadGroups(LoadReason.Full);
                LoadBillResults(LoadReason.Full, checkedBillKeys, null);
                LoadDetailResults(LoadReason.Full, checkedDetailKeys);
                LayoutConstrainer.Layout();
            }
        }

        public void RefreshList(ResultList r)
        {
            // A change to billings or details reloads both lists, keeping checks by key and the
            // billing selection. Any other list reloads only the group list. Keys are read before
            // the lists are cleared.
            if(r is BillingResultList || r is DetailResultList)
            {
                LoadBillResults(LoadReason.Refresh, GetCheckedKeys(BillResultsCtl, Presenter.BillingResults),
                                GetSelectedKey(BillResultsCtl, Presenter.BillingResults));
                LoadDetailResults(LoadReason.Refresh, GetCheckedKeys(DetailResultsCtl, Presenter.DetailResults));
            }
            else
            {
                LoadGroups(LoadReason.Refresh);
            }
        }

        // interface method
        public IntPtr GetHandle()
        {
            // Window handle of this form, exposed through the view interface.
            return Handle;
        }

        /** <summary>
         * Gets the checked "keys" of billings.
         * </summary>
         */
        public object[] GetCheckedBillingKeys()
        {
            // Null when billings are not loaded, so callers can tell "no list" apart from an empty
            // array meaning nothing is checked.
            return Presenter.BillingResults.Values == null ? null : GetCheckedKeys(BillResultsCtl, Presenter.BillingResults);
        }

        /** <summary>
         * Gets the checked "keys" for detail items.
         * </summary>
         */
        public object[] GetCheckedDetailKeys()
        {
            // Same rule for details: null when no detail results are loaded.
            return Presenter.DetailResults.Values == null ? null : GetCheckedKeys(DetailResultsCtl, Presenter.DetailResults);
        }

        private void SetBoldFont(ListViewItem lvi)
        {
            // Built once from the first total row's font, with bold added to its style.
            if (_BoldListFont == null)
            {
                _BoldListFont = new Font(lvi.Font, lvi.Font.Style | FontStyle.Bold);
            }
            lvi.Font = _BoldListFont;
        }

        private int ActiveGroupIx()
        {
            // The active group is the first one whose next list has no Values. After the last
            // group, the next list is the billing list. For example, if groups 0 and 1 are loaded
            // and group 2 is not, the result is 1. If every list is loaded, the result is -1.
            for (int groupIx = 0; groupIx < Presenter.ResultGroups.Count; ++groupIx)
            {
                var nextList = groupIx < Presenter.ResultGroups.Count - 1 ?
                               Presenter.ResultGroups[groupIx + 1] : Presenter.BillingResults;
                if (nextList.Values == null)
                {
                    return groupIx;
                }
            }
            return -1;
        }

        private void LoadFilters()
        {
            // Clear removes the old links at once so new ones can be laid out, while their
            // disposal waits for the message queue.
            foreach (Control old in FilterGroupBox.Controls)
                BeginInvoke(new Action(old.Dispose));       // not before the click that may have led here is done with it
            FilterGroupBox.Controls.Clear();
            // Area inside the group box, further narrowed by its left and right padding.
            Rectangle dispRect = FilterGroupBox.DisplayRectangle;
            dispRect.X += FilterGroupBox.Padding.Left;
            dispRect.Width -= FilterGroupBox.Padding.Left + FilterGroupBox.Padding.Right;

            const int hSpace = 5;
            const int vSpace = 5;
            int groupHeight = 0;

            // Free width left on each filter line, indexed by line number.
            List<int> remainingWidths = new List<int>();

            int lineHeight = 0;
            // With no filter text yet, a single "Loading..." link is shown and still opens filter
            // selection.
            if (Presenter.FilterText.Count == 0)
            {
                LinkLabel ctl = new LinkLabel()
                {
                    AutoSize = true,
                    Text = "Loading...",
                    BorderStyle = BorderStyle.None,
                    LinkBehavior = LinkBehavior.AlwaysUnderline,
                    Padding = new Padding(0, 2, 0, 2),
                    TabStop = false,
                    Location = new Point(dispRect.X, dispRect.Top)
                };
                ctl.Click += (s, a) => { Presenter.OnSelectFiltersAsync(); };
                FilterGroupBox.Controls.Add(ctl);
                groupHeight = ctl.Height;
            }
            else
            {
                for (int textIx = 0; textIx < Presenter.FilterText.Count; ++textIx)
                {
                    LinkLabel ctl = new LinkLabel()
                    {
                        AutoSize = true,
                        Text = Presenter.FilterText[textIx],
                        LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline,
                        Padding = new Padding(0, 2, 0, 2),
                        TabStop = false
                    };
                    ctl.Click += (s, a) => { Presenter.OnSelectFiltersAsync(); };
                    FilterGroupBox.Controls.Add(ctl);
                    // Line pitch is fixed by the first label's height plus vSpace, so every line
                    // is equally tall.
                    if (lineHeight == 0)
                    {
                        lineHeight = ctl.Height + vSpace;
                    }
                    int lineLoc = dispRect.X;
                    int wrapIx;
                    for (wrapIx = 0; wrapIx < remainingWidths.Count; ++wrapIx)
                    {
                        if (remainingWidths[wrapIx] >= hSpace + ctl.Size.Width)
                        {
                            lineLoc = dispRect.Right - remainingWidths[wrapIx] + hSpace;
                            remainingWidths[wrapIx] -= hSpace + ctl.Size.Width;
                            break;
                        }
                    }
                    int lineTop = dispRect.Top + wrapIx * lineHeight;
                    // No line had room, so a new line starts at the left edge without leading
                    // space, and the box height grows to cover that line.
                    if (wrapIx >= remainingWidths.Count)
                    {
                        remainingWidths.Add(dispRect.Width);
                        groupHeight = (wrapIx + 1) * lineHeight;
                        lineLoc = dispRect.X;
                        remainingWidths[wrapIx] -= ctl.Size.Width;
                        // A label wider than the whole line is fixed to the line width with an
                        // ellipsis, and the line's free width is at or below zero, so nothing else
                        // fits after it.
                        if (remainingWidths[wrapIx] <= 0)
                        {
                            ctl.AutoSize = false;
                            ctl.AutoEllipsis = true;
                            ctl.Width = dispRect.Width;
                            ctl.Height = lineHeight - vSpace;
                        }
                    }
                    ctl.Location = new Point(lineLoc, lineTop);
                }
            }

            // Height is the lines' height plus the part of the box outside its display rectangle,
            // such as the caption and border.
            FilterGroupBox.Size = new Size(FilterGroupBox.Width,
                groupHeight + (FilterGroupBox.ClientRectangle.Height - FilterGroupBox.DisplayRectangle.Height));
        }

        /// <summary>
        /// Each drilled group becomes a breadcrumb link. The first group not drilled fills the
        /// group list and the loop stops, so later groups are not shown. The group box, list and
        /// instructions are hidden first and shown again only when something fills them.
        /// </summary>
        private void LoadGroups(LoadReason reason)
        {
            foreach (Control old in GroupLinkPanel.Controls)
                BeginInvoke(new Action(old.Dispose));       // not before the click that may have led here is done with it
            GroupLinkPanel.Controls.Clear();
            GroupListCtl.Visible = false;
            GroupingGroupBox.Visible = false;
            GroupInstructionsPanel.Visible = false;
            // Clear() on the ListView also drops the columns, so only a full load does that; sort
            // and refresh keep them.
            if (reason == LoadReason.Full)
            {
                GroupListCtl.Clear();
            }
            else
            {
                GroupListCtl.Items.Clear();
            }
            for (int groupIx = 0; groupIx < Presenter.ResultGroups.Count; ++groupIx)
            {
                var results = Presenter.ResultGroups[groupIx];
                if(Presenter.IsDrilled(results))
                {
                    LinkLabel ctl = new LinkLabel()
                    {
                        AutoSize = true,
                        Text = results.BreadcrumbFieldIx == -1 ? "?" :
                               results.BreadcrumbLabel + ": " +
                               (results.DrilledIx.Length == 0 ? "all" : results.Values[results.DrilledIx[0]][results.BreadcrumbFieldIx]),
                        LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline,
                        Padding = new Padding(0, 2, 0, 2),
                        TabStop = false
                    };
                    // A for-loop variable is shared by all iterations, so each click closure needs
                    // its own copy.
                    int groupIx_ = groupIx;
                    ctl.Click += (s, a) => { Presenter.OnGroupResetSelection(groupIx_); };
                    GroupLinkPanel.Controls.Add(ctl);
                    GroupingGroupBox.Visible = true;
                }
                else
                {
                    // As used here, this brackets the fill with BeginUpdate and EndUpdate so the
                    // list redraws once.
                    using (new ScopeExit(
                    () => { GroupListCtl.BeginUpdate(); },
                    () => { GroupListCtl.EndUpdate(); }))
                    {
                        if (reason == LoadReason.Full)
                        {
                            AddListColumns(GroupListCtl, results);
                        }

                        if (results.Values != null)
                        {
                            for (int lineNo = 0; lineNo < results.Values.Count; ++lineNo)
                            {
                                ListViewItem lvi = MakeListViewItem(results, lineNo);
                                GroupListCtl.Items.Add(lvi);
                                // Rows previously drilled into are shown selected and scrolled
                                // into view.
                                if (results.DrilledIx != null && results.DrilledIx.Contains(lineNo))
                                {
                                    lvi.Selected = true;
                                    GroupListCtl.EnsureVisible(lvi.Index);
                                }
                            }
                            // The last item is bolded only when it is the summary row; an empty
                            // list gives -1, which IsTotalRow rejects.
                            int totalIx = GroupListCtl.Items.Count - 1;
                            if (IsTotalRow(results, GroupListCtl, totalIx))
                            {
                                SetBoldFont(GroupListCtl.Items[totalIx]);
                            }
                        }
                        if (GroupListCtl.SelectedIndices.Count > 0)
                        {
                            GroupListCtl.EnsureVisible(GroupListCtl.SelectedIndices[0]);
                        }
                        GroupListCtl.Visible = true;
                        GroupInstructionsPanel.Visible = true;
                        // A sort keeps the widths the user already has.
                        if (reason == LoadReason.Full || reason == LoadReason.Refresh)
                        {
                            ListViewUtil.ResizeCols(GroupListCtl, false);
                        }
                        ActiveControl = GroupListCtl;
                    }
                    // Only one undrilled group level is shown at a time.
                    break;
                }
            }
        }

        private HorizontalAlignment GetColAlignment(FieldDef fieldDef)
        {
            // Dates and both numeric field types are right-aligned; every other type is
            // left-aligned.
            if (fieldDef.DataType == FieldType.Date)
            {
                return HorizontalAlignment.Right;
            }
            else if (fieldDef.DataType == FieldType.NumVal)
            {
                return HorizontalAlignment.Right;
            }
            else if (fieldDef.DataType == FieldType.NumSum)
            {
                return HorizontalAlignment.Right;
            }
            else
            {
                return HorizontalAlignment.Left;
            }
        }

        private void UpdateBillInstructions()
        {
            // In billing mode the link shows the checked count and is disabled at zero, for
            // example "Show details of selected billings (3)". In detail mode it becomes a back
            // link.
            if (Presenter.DetailResults.Values == null)
            {
                LoadDetailsCtl.Text = "Show details of selected billings (" + 
                                      BillResultsCtl.CheckedIndices.Count + ")";
                LoadDetailsCtl.Enabled = BillResultsCtl.CheckedIndices.Count > 0;
            }
            else
            {
                LoadDetailsCtl.Text = "Go back to billings";
            }
        }

        private void LoadBillResults(LoadReason reason, object[] checkedKeys, object selectedKey)
        {
            // Loading stays set for the whole fill, so checks restored below do not fire the
            // ItemChecked logic.
            using(new ScopeExit(
                () =>
                {
                    BillResultsCtl.BeginUpdate();
                    Loading = true;
                },
                () =>
                {
                    BillResultsCtl.EndUpdate();
                    Loading = false;
                }))
            {
                if (reason == LoadReason.Full)
                {
                    BillResultsCtl.Clear();
                }
                else
                {
                    BillResultsCtl.Items.Clear();
                }
                // The return happens inside the using, so EndUpdate and the Loading reset still
                // run. The lines after the using block are skipped, which leaves the instructions
                // hidden.
                if (Presenter.BillingResults.Values == null)
                {
                    BillResultsCtl.Visible = false;
                    BillInstructionsPanel.Visible = false;
                    return;
                }

                if(reason == LoadReason.Full)
                {
                    AddListColumns(BillResultsCtl, Presenter.BillingResults);
                }
                var results = Presenter.BillingResults;
                for (int lineNo = 0; lineNo < Presenter.BillingResults.Values.Count; ++lineNo)
                {
                    // When the billing list itself is drilled with a row set, only those rows are
                    // shown; otherwise every row is.
                    if(!Presenter.IsDrilled(Presenter.BillingResults) || 
                       results.DrilledIx == null || 
                       results.DrilledIx.Contains(lineNo))
                    {
                        var item = MakeListViewItem(results, lineNo);
                        // Given keys decide the checks, matched with Equals on the key values.
                        // Without keys, an undrilled billing list pre-checks its DrilledIx rows.
                        if (checkedKeys != null)
                        {
                            if (checkedKeys.FirstOrDefault(keyVal => keyVal.Equals(
                                Presenter.BillingResults.GetKeyValue(lineNo))) != null)
                            {
                                item.Checked = true;
                            }
                        }
                        else if (!Presenter.IsDrilled(Presenter.BillingResults) && 
                                 results.DrilledIx != null && results.DrilledIx.Contains(lineNo))
                        {
                            item.Checked = true;
                        }
                        // Add item to list
                        BillResultsCtl.Items.Add(item);
                        // The selected row is found by key, because its Tag may differ from the
                        // one it had before the reload.
                        if (selectedKey != null && selectedKey.Equals(
                            Presenter.BillingResults.GetKeyValue((int)item.Tag)))
                        {
                            item.Selected = item.Focused = true;
                            BillResultsCtl.EnsureVisible(item.Index);
                        }
                    }
                }
                int totalIx = BillResultsCtl.Items.Count - 1;
                if (IsTotalRow(Presenter.BillingResults, BillResultsCtl, totalIx))
                {
                    SetBoldFont(BillResultsCtl.Items[totalIx]);
                }
                if (reason == LoadReason.Full)
                {
                    // With details showing, the billing list stops filling the height and is sized
                    // to its rows, up to MaxBillingListItems, so the detail list gets the
                    // remaining space. Otherwise the billing list fills the height.
                    if (Presenter.DetailResults.Values != null)
                    {
                        LayoutConstrainer.FillParentHeight(null, BillResultsCtl);
                        ListViewUtil.ResizeCols(BillResultsCtl, false);
                        ListViewUtil.SizeHeightToFitItems(BillResultsCtl, 0, MaxBillingListItems);
                    }
                    else
                    {
                        ListViewUtil.ResizeCols(BillResultsCtl, false);
                        LayoutConstrainer.FillParentHeight(MainLayoutPanel, BillResultsCtl);
                    }
                }
                else if (reason == LoadReason.Refresh)
                {
                    ListViewUtil.ResizeCols(BillResultsCtl, false);
                }
                BillResultsCtl.Visible = true;
                ActiveControl = BillResultsCtl;
            }
            // Runs after the using, so Loading is false again and the link text counts the
            // restored checks.
            BillInstructionsPanel.Visible = true;
            UpdateBillInstructions();
        }

        /// <summary>
        /// Rebuilds the detail list the same way as the billing list, adding striping by billing
        /// and grey subitem rows.
        /// </summary>
        private void LoadDetailResults(LoadReason reason, object[] checkedKeys)
        {
            using (new ScopeExit(
                () =>
                {
                    DetailResultsCtl.BeginUpdate();
                    Loading = true;
                },
                () =>
                {
                    DetailResultsCtl.EndUpdate();
                    Loading = false;
                }))
            {
                if (reason == LoadReason.Full)
                {
                    DetailResultsCtl.Clear();
                }
                else
                {
                    DetailResultsCtl.Items.Clear();
                }
                if (Presenter.DetailResults.Values == null)
                {
                    DetailResultsCtl.Visible = false;
                    DetailInstructionsPanel.Visible = false;
                    return;
                }
                DetailInstructionsPanel.Visible = true;
                if (reason == LoadReason.Full)
                {
                    AddListColumns(DetailResultsCtl, Presenter.DetailResults);
                }

                var results = Presenter.DetailResults;
                // oddRow starts true and flips at the first row, since no billing number is -1, so
                // the first billing's rows are plain. Stripes alternate per billing number change,
                // not per row: billings 10, 10, 12, 15 give plain, plain, striped, plain.
                bool oddRow = true;
                int lastBillingNo = -1;
                for (int lineIx = 0; lineIx < results.Values.Count; ++lineIx)
                {
                    // The flag is compared with Equals(1), so a row is a subitem only when the
                    // field holds the int value 1.
                    bool isSubitem = results.Values[lineIx][results.IsSubitemFieldIx].Equals(1);
                    // Subitem rows show only the ShowSubItemFieldIx fields; their other cells are
                    // blank.
                    var item = MakeListViewItem(results, lineIx,
                                            isSubitem ? results.ShowSubItemFieldIx : null);
                    // Cast directly to int, so this field must hold an int.
                    int billingNo = (int)Presenter.DetailResults.Values[lineIx][Presenter.DetailResults.BillingNoFieldIx];
                    if (billingNo != lastBillingNo)
                    {
                        lastBillingNo = billingNo;
                        oddRow = !oddRow;
                    }
                    if (oddRow)
                    {
                        item.BackColor = StripeBgColor;
                    }
                    if (isSubitem)
                    {
                        item.ForeColor = SubitemFgColor;
                    }
                    // Check if we should check this one.
                    if (checkedKeys != null && checkedKeys.FirstOrDefault(keyVal => keyVal.Equals(
                        Presenter.DetailResults.GetKeyValue(lineIx))) != null)
                    {
                        item.Checked = true;
                    }
                    DetailResultsCtl.Items.Add(item);
                }
                if (reason == LoadReason.Full)
                {
                    ListViewUtil.ResizeCols(DetailResultsCtl, false);
                }
                DetailResultsCtl.Visible = true;
                ActiveControl = DetailResultsCtl;
            }
        }

        private ListViewItem MakeListViewItem(ResultList r, int lineNo, int[] onlyTheseCols = null)
        {
            // Note we're skipping hidden columns entirely - per-column disable apparently not supported by ListViewCtl
            var subitems = new string[r.FieldDefs.Where(fd => fd.DataType != FieldType.Hidden).Count()];
            // Builds one cell per non-hidden field, in field order, and tags the item with its
            // Values index. onlyTheseCols uses FieldDefs indices: with fields [Hidden, Name,
            // Amount] and [2], the cells are an empty name and the formatted amount.
            int subitemIx = 0;
            for (int colIx = 0; colIx < r.FieldDefs.Count; ++colIx)
            {
                // FormatVal still runs for hidden fields; its result is simply not stored.
                string subitemFormatted = onlyTheseCols == null || onlyTheseCols.Contains(colIx) ?
                                             r.FieldDefs[colIx].FormatVal(r.Values[lineNo][colIx]) : "";
                if (r.FieldDefs[colIx].DataType != FieldType.Hidden)
                {
                    subitems[subitemIx++] = subitemFormatted;
                }
            }
            return new ListViewItem(subitems) { Tag = lineNo };
        }

        private void AddListColumns(ListView ctl, ResultList r)
        {
            // Columns start 100 wide, and ResizeCols adjusts them later. Each column's Tag keeps
            // its FieldDefs index for the sort handlers.
            for (int colIx = 0; colIx < r.FieldDefs.Count; ++colIx)
            {
                if (r.FieldDefs[colIx].DataType != FieldType.Hidden)
                {
                    ctl.Columns.Add(r.FieldDefs[colIx].Heading, 100, GetColAlignment(r.FieldDefs[colIx]));
                    ctl.Columns[ctl.Columns.Count - 1].Tag = colIx;
                }
            }
        }

        void IView.Close()
        {
            // Lets the presenter close the form through IView. Form.Close raises FormClosing, so
            // ViewClosing can still cancel it.
            base.Close();
        }
    }
}
