/*
 * Dialog for naming a saved filter. It offers the existing names and starts with the current
 * filter's name. On OK it passes the trimmed name to the presenter, or shows an error box instead
 * when that name is blank.
 */
using System.Linq;

namespace DalnoBex.Modules.ARTool2
{
    public partial class SaveFilterDlgView : WfViewBase<SaveFilterDlgPresenter>
    {
        public SaveFilterDlgView() => InitializeComponent();

        internal override void OnPresenterReady()
        {
            base.OnPresenterReady();

            NameCtl.Items.AddRange(Presenter.ExistingNames.ToArray());
            NameCtl.Text = Presenter.Options.FilterName;
            OkCtl.Click += (s, a) =>
            {
                string name = NameCtl.Text.Trim();
                if (name == "")
                    ViewFactory.Inst.ShowError("Please enter a name for the filter.");
                else
                    Presenter.OnOK(name);
            };
        }
    }
}
