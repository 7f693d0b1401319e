/*
 * Filter dialog view that fills its lists and binds its controls to the presenter's options
 * through a GuiBinder. Filter selection, save-as and delete are forwarded to the presenter.
 * LoadFilterList and LoadOptions refill the name list and the bound controls from the presenter's
 * current state. Save-as and OK first write the controls into the options, and stop there when
 * that write returns false.
 */
using System;
using System.Linq;
using LibCLR;

namespace DalnoBex.Modules.ARTool2
{
    public partial class FilterDlgView : WfViewBase<FilterDlgPresenter>, FilterDlgPresenter.IFilterDlg
    {
        private GuiBinder Binder;

        public FilterDlgView() => InitializeComponent();

        internal override void OnPresenterReady()
        {
            base.OnPresenterReady();

            StartBucket.Items.AddRange(OptionModel.StartBuckets ?? new string[0]);
            InsuranceType.Items.Add("(Any)");   // model -1 = not used
            InsuranceType.Items.AddRange(OptionModel.InsuranceTypes);
            LoadStartLevels();
            InsuranceAging.CheckedChanged += (s, a) => LoadStartLevels();

            // The transforms shift the model value by one to make room for the (Any) item added
            // first. Model 2 shows as 3, saving 0 gives -1, and anything lower is clamped to -1.
            Binder = new GuiBinder(this, Presenter.Options, showErrors: true)
                .SetLoadToCtlsTransform(InsuranceType, v => (int)v + 1)
                .SetSaveToModelTransform(InsuranceType, v => Math.Max((int)v - 1, -1));
            Binder.LoadToCtls();
            LoadFilterList();

            FilterNameCtl.SelectionChangeCommitted += (s, a) => Presenter.OnFilterSelected((string)FilterNameCtl.SelectedItem);
            SaveAsCtl.Click += (s, a) => { if (Binder.SaveToModel()) Presenter.OnSaveAs(); };
            DeleteCtl.Click += (s, a) => Presenter.OnDelete();
            OkCtl.Click += (s, a) => { if (Binder.SaveToModel()) Close(ViewFactory.ModalResult.OK); };
        }

        public void LoadFilterList()
        {
            FilterNameCtl.Items.Clear();
            FilterNameCtl.Items.AddRange(Presenter.SavedFilters.Keys.ToArray());
            FilterNameCtl.SelectedItem = Presenter.Options.FilterName;
        }

        public void LoadOptions()
        {
            Binder.Rebind(Presenter.Options);
            Binder.LoadToCtls();
        }

        private void LoadStartLevels()
        {
            // The selected position is carried over, so switching between the insurance and
            // patient level lists keeps the same position selected.
            int ix = StartLevel.SelectedIndex;
            StartLevel.Items.Clear();
            StartLevel.Items.AddRange(InsuranceAging.Checked ? OptionModel.StartLevels_Insurance : OptionModel.StartLevels_Patient);
            StartLevel.SelectedIndex = ix;
        }
    }
}
