/*
 * Backs a filter dialog that edits a private copy of an OptionModel and lets the user load, save
 * or delete named filters kept in ObjectStorage. SavedFilters is rebuilt from storage whenever the
 * stored set may have changed. After Options or SavedFilters is replaced, the view is told to
 * reload its options or filter list.
 */
using System;
using Welnenix.GUI;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DalnoBex.DalnoBexModel;

namespace DalnoBex.Modules.ARTool2
{
    public class FilterDlgPresenter : Presenter
    {
        public FilterDlgPresenter(OptionModel options)
        {
            // make a copy of the model
            Options = OptionModel.Deserialize(options.Serialize());
        }

        private IFilterDlg View => (IFilterDlg)base.View;

        internal interface IFilterDlg : IView
        {
            void LoadFilterList();

            void LoadOptions();
        }

        internal OptionModel Options;
        internal Dictionary<string, OptionModel> SavedFilters = new Dictionary<string, OptionModel>();

        internal override Task OnViewCreatedAsync()
        {
             using (new ScopeExit(() => View.SetBusy(true), () => View.SetBusy(false)))
            {
                LoadSavedFilters();
            }
            return Task.FromResult(0);
        }

        internal void OnSaveAs()
        {
            // Rereads storage first so the save dialog gets the current stored names.
            LoadSavedFilters();
            SaveFilterDlgPresenter presenter = 
                new SaveFilterDlgPresenter(SavedFilters.Select((kv) => kv.Key), Options);
            if ( ViewFactory.Inst.ShowModal(presenter, View) == ViewFactory.ModalResult.OK)
            {
                using (new ScopeExit(() => View.SetBusy(true), () => View.SetBusy(false)))
                {
                    LoadSavedFilters();
                    View.LoadFilterList();
                }
            }
        }

        internal void OnDelete()
        {
            // With no filter name there is no saved entry to delete.
            if (Options.FilterName == "") return;
            if (ViewFactory.Inst.MessageBox("Delete Filter", "Do you reallly want to delete this saved filter?",
                ViewFactory.MessageBoxType.OkCancelQuestion) == ViewFactory.ModalResult.OK)
            {
                ObjectStorage.Delete(MainPresenter.OptionStorageClass, MainPresenter.UserFilterNamePrefix + Options.FilterName, "");
                // After deletion the dialog falls back to a default model, and both the options
                // and the list are refreshed.
                Options = new OptionModel();
                View.LoadOptions();
                LoadSavedFilters();
                View.LoadFilterList();
            }
        }

        internal void OnFilterSelected(string filterName)
        {
            // Names not found in SavedFilters are ignored.
            if (SavedFilters.ContainsKey(filterName))
            {
                // A copy again, so edits don't change the cached saved filter.
                Options = OptionModel.Deserialize(SavedFilters[filterName].Serialize());
                View.LoadOptions();
            }
        }

        private void LoadSavedFilters()
        {
            // Cleared first so filters removed from storage disappear.
            SavedFilters.Clear();
            foreach (KeyValuePair<string, string> kv in ObjectStorage.Enumerate(MainPresenter.OptionStorageClass, ""))
            {
                if (kv.Key.StartsWith(MainPresenter.UserFilterNamePrefix))
                {
                    // The name is the key minus the prefix: a key of prefix plus "Daily" is listed
                    // as "Daily".
                    SavedFilters.Add(kv.Key.Substring(MainPresenter.UserFilterNamePrefix.Length), OptionModel.Deserialize(kv.Value));
                }
            }
        }
    }
}
