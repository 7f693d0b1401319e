/*
 * Fills the patient export form's choice lists, binds its controls to the presenter's filter model
 * through a GuiBinder, and routes list and button events to the presenter. All setup waits for
 * OnPresenterReady because the lists and the binder need Presenter.Filters. The binder's
 * transforms map model values to control values in both directions. Save As and Export first copy
 * the controls back into the model. The IMainView methods let the presenter refill the
 * saved-filter list, reload the controls from its Filters and focus a control by name.
 */
using LibCLR;
using System;
using System.Linq;
using System.Windows.Forms;

namespace DalnoBex.Modules.PatientExport2
{
    internal partial class PE2_MainView : WfViewBase<PE2_MainPresenter>, PE2_MainPresenter.IMainView
    {
        /// <summary>
        /// Created in OnPresenterReady and null before then, so LoadOptions and the button handlers
        /// rely on that setup having run.
        /// </summary>
        GuiBinder Binder;

        public PE2_MainView() => InitializeComponent();

        internal override void OnPresenterReady()
        {
            base.OnPresenterReady();

            // "(Any)" must come first: the Sex transforms add and subtract one, so model value -1
            // loads as index 0 "(Any)" and value 0 loads as index 1, the first SexVals entry.
            Sex.Items.Add("(Any)");
            Sex.Items.AddRange(PE2_FilterModel.SexVals);
            // The age lists hold AgeDurVals in order, so a list index equals the AgeDurValIx value
            // that the transforms convert to and from.
            AgeFromDuration.Items.AddRange(PE2_FilterModel.AgeDurVals);
            AgeToDuration.Items.AddRange(PE2_FilterModel.AgeDurVals);

            // Binds to the Filters object present now; LoadOptions rebinds it later to whatever
            // Filters then holds.
            Binder = new GuiBinder(this, Presenter.Filters, showErrors: true);
            // Sex -1 (any) is the list's first item
            Binder.SetLoadToCtlsTransform(Sex, v => (int)v + 1).SetSaveToModelTransform(Sex, v => (int)v - 1);
            foreach (var ctl in new[] { AgeFromDuration, AgeToDuration })
                Binder.SetLoadToCtlsTransform(ctl, v => Convert.ToInt32(v)).SetSaveToModelTransform(ctl, v => (PE2_FilterModel.AgeDurValIx)(int)v);
            // the XxxInclude check boxes read "Exclude"
            foreach (var ctl in new[] { ChartNosInclude, PatientCodesInclude, PatientTypesInclude, RpGuarantorsInclude, RpPatientsInclude,
                RenderingProvsInclude, ReferringPhysInclude, HoldCodesInclude, BillStatusCodesInclude, ArStatusesInclude, ArTasksInclude,
                PriInsurancesInclude, SecInsurancesInclude, TerInsurancesInclude, TranCodesInclude, DiagCodesInclude, FacilitiesInclude, LocationsInclude })
                Binder.SetLoadToCtlsTransform(ctl, v => !(bool)v).SetSaveToModelTransform(ctl, v => !(bool)v);
            // A cleared selection gives a null SelectedItem and loads nothing.
            SavedFiltersCtl.SelectedIndexChanged += (s, a) => {
                // LoadFilterList selects the current filter; only another choice loads one
                if (SavedFiltersCtl.SelectedItem is string name && name != Presenter.Filters.FilterName)
                    Presenter.OnFilterSelected(name);
            };
            // The presenter is called only when SaveToModel succeeds, so it saves the filter as
            // the controls show it.
            SaveAsCtl.Click += (s, a) => { if (Binder.SaveToModel()) Presenter.OnSaveAs(); };
            // Deleting needs no control values, so the controls are not saved into the model
            // first.
            DelCtl.Click += (s, a) => { Presenter.OnDelete(); };
            // As with Save As, a failed SaveToModel stops the export.
            ExportCtl.Click += (s, a) => { if (Binder.SaveToModel()) Presenter.OnExport(); };
            CloseCtl.Click += (s, a) => { Close(); };

            LoadFilterList();
            LoadOptions();
        }

        #region IMainView

        public void LoadFilterList()
        {
            SavedFiltersCtl.Items.Clear();
            SavedFiltersCtl.Items.AddRange(Presenter.SavedFilters.Keys.OrderBy(k => k).ToArray<object>());
            // IndexOf gives -1 for a name not in the list, such as an unsaved filter, which clears
            // the selection; the change event this raises is ignored for the current name.
            SavedFiltersCtl.SelectedIndex = SavedFiltersCtl.Items.IndexOf(Presenter.Filters.FilterName);
        }

        public void LoadOptions()
        {
            // Rebinds first, so the controls follow Presenter.Filters even when it now refers to a
            // different model object.
            Binder.Rebind(Presenter.Filters);
            Binder.LoadToCtls();
        }

        public void SetFocus(string fieldName)
        {
            // When no control has that name, FindControl's null result means nothing is focused.
            Welnenix.GUI.Util.FindControl(this, fieldName)?.Focus();
        }

        #endregion IMainView
    }
}
