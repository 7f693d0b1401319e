/*
 * Asks for the name under which the current filter is saved, offering the existing names sorted
 * and starting with the current filter's name.
 */
using System.Linq;
using System.Windows.Forms;

namespace DalnoBex.Modules.PatientExport2
{
    internal partial class PE2_SaveFilterDlgView : WfViewBase<PE2_SaveFilterDlgPresenter>
    {
        public PE2_SaveFilterDlgView() => InitializeComponent();

        internal override void OnPresenterReady()
        {
            base.OnPresenterReady();

            NameCtl.Items.AddRange(Presenter.ExistingNames.OrderBy(n => n).ToArray<object>());
            NameCtl.Text = Presenter.MainPresenter.Filters.FilterName;

            OkCtl.Click += (s, a) => {
                var name = NameCtl.Text.Trim();
                // A blank or whitespace-only name gives an error and keeps the dialog open; any
                // other name goes to the presenter trimmed.
                if (name == "")
                {
                    ViewFactory.Inst.ShowError("Please enter a name for the filter.");
                    NameCtl.Focus();
                    return;
                }
                Presenter.OnOK(name);
            };
        }
    }
}
