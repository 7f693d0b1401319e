/*
 * Editor dialog for one ChargeEntryMsgModel.Rule. When the presenter is ready, it binds the
 * controls to the presenter's rule, maps the priority radio buttons to and from an integer, and
 * wires a lookup and a clear button to each list text box. OK copies the controls back into the
 * rule, then calls the presenter.
 */
using LibCLR;
using System;
using System.Windows.Forms;
using Welnenix.Platform.Types;
using Welnenix.GUI;
using Welnenix.Platform.Types.LegacyLaunch;

namespace DalnoBex.Modules.ChargeEntryMsg
{
    internal partial class ChargeEntryMsgEditorView : WfViewBase<ChargeEntryMsgEditorPresenter>
    {
        GuiBinder Binder;

        public ChargeEntryMsgEditorView() => InitializeComponent();

        internal override void OnPresenterReady()
        {
            base.OnPresenterReady();

            this.Text = Presenter.Title;

            // The two hooks are set before LoadToCtls so that the priority radios are filled on
            // the first load.
            Binder = new GuiBinder(this, Presenter.RuleRec);
            Binder.OnSavingToModel = vo => {
                var rule = (ChargeEntryMsgModel.Rule)vo;
                // Primary→1, Secondary→2, Tertiary→3; Any, or no radio checked, gives 0.
                rule.InsPrio = InsPrio1.Checked ? 1
                    : InsPrio2.Checked ? 2
                    : InsPrio3.Checked ? 3
                    : 0;
            };
            Binder.OnLoadingToCtls = vo => {
                // Any value other than 1–3, such as 0 or 7, checks Any.
                var rule = (ChargeEntryMsgModel.Rule)vo;
                (   rule.InsPrio == 3 ? InsPrio3
                    : rule.InsPrio == 2 ? InsPrio2
                    : rule.InsPrio == 1 ? InsPrio1
                    : InsPrio0
                ).Checked = true;
            };
            Binder.LoadToCtls();

            SetupListFilt(nameof(InsCodes), LookupType.Insurance);
            SetupListFilt(nameof(InsCats), LookupType.InsuranceCat);
            SetupListFilt(nameof(Facs), LookupType.Facility);
            SetupListFilt(nameof(Locs), LookupType.Location);
            SetupListFilt(nameof(HdrProvs), LookupType.Provider);
            SetupListFilt(nameof(DetProvs1), LookupType.Provider);
            SetupListFilt(nameof(DiagCodes1), LookupType.DiagnosisCode);
            SetupListFilt(nameof(TranCodes1), LookupType.TransactionCode);
            // This runs together with the clear handler from SetupListFilt, so the code and its
            // modifier are emptied together.
            TranCodes1Clear.Click += (s, a) => Mods1.Text = "";

            SetupListFilt(nameof(DetProvs2), LookupType.Provider);
            SetupListFilt(nameof(DiagCodes2), LookupType.DiagnosisCode);
            SetupListFilt(nameof(TranCodes2), LookupType.TransactionCode);
            TranCodes2Clear.Click += (s, a) => Mods2.Text = "";

            OkCtl.Click += (s,a) => {
                // The controls are saved first so OnOk sees the edited rule.
                Binder.SaveToModel();
                Presenter.OnOk();
            };


        }

        private void SetupListFilt(string fieldName, LookupType lookupType) {
            // Controls are found by name: field, field+"Lookup" and field+"Clear". Each field
            // passed needs a Clear button, because clearBtn is used without a check.
            var textCtl = (TextBox)Welnenix.GUI.Util.FindControl(this, fieldName);
            var lookupBtn = (Button)Welnenix.GUI.Util.FindControl(this, $"{fieldName}Lookup");
            var clearBtn = (Button)Welnenix.GUI.Util.FindControl(this, $"{fieldName}Clear");

            if(lookupBtn != null)
                lookupBtn.Click += (s,a) => {
                    var strVal = LtCoreInterface.LaunchLegacyLookupDialog(lookupType, this, textCtl.Text, true);
                    // An empty result leaves the text as it was. Otherwise "A,B" becomes "A, B".
                    if (strVal != "") {
                        textCtl.Text = strVal.Replace(",", ", ");
                    }
                };
            clearBtn.Click += (s,a) => textCtl.Text = "";
        }
    }
}
