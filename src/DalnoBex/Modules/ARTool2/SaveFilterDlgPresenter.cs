/*
 * Saves the current options as a named user filter. OnOK sets the new name, serializes the options
 * and tries an insert. If the insert fails, the user is asked to confirm overwriting; on cancel
 * the previous name is restored and the dialog stays open.
 */
using DalnoBex.DalnoBexModel;
using Welnenix.GUI;
using System;
using System.Collections.Generic;

namespace DalnoBex.Modules.ARTool2
{
    public class SaveFilterDlgPresenter : Presenter
    {
        internal IEnumerable<String> ExistingNames;
        internal OptionModel Options;

        public SaveFilterDlgPresenter(IEnumerable<String> existingNames, OptionModel options) {
            Options = options;
            ExistingNames = existingNames;
        }

        internal void OnOK(String name) {
            // The view is busy for the whole save and is cleared on exit, including the early
            // return after a cancel.
            using (new ScopeExit(() => View.SetBusy(true), () => View.SetBusy(false))) {
                var origName = Options.FilterName;
                Options.FilterName = name;
                var optionsJson = Options.Serialize();
                // A false result from the insert-mode save is treated as an existing name. After
                // confirmation, the same JSON is written again with SaveMode.Both.
                if (!ObjectStorage.Save(
                    MainPresenter.OptionStorageClass, MainPresenter.UserFilterNamePrefix + Options.FilterName, "", MainPresenter.User, optionsJson, ObjectStorage.SaveMode.Insert)
                ) {
                    if (ViewFactory.Inst.MessageBox("Filter Already Exists", "A filter with this name already exists.  This filter will be overwritten with your current selections.", ViewFactory.MessageBoxType.OkCancelInfo) != ViewFactory.ModalResult.OK) {
                        Options.FilterName = origName;
                        return;
                    }
                    ObjectStorage.Save(
                            MainPresenter.OptionStorageClass, MainPresenter.UserFilterNamePrefix + Options.FilterName, "", MainPresenter.User, optionsJson, ObjectStorage.SaveMode.Both);
                }
                View.Close(ViewFactory.ModalResult.OK);
            }
        }
    }
}
