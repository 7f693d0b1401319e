/*
 * Runs the dialog that stores the current filter under a name the user chooses. OnOK sets
 * FilterName on the main presenter's Filters, serializes it, and first tries an insert-only save.
 * If that save fails, the user is asked to confirm overwriting. Cancel restores the previous name
 * and leaves the dialog open, while OK saves again in Both mode and closes it.
 */
using System.Linq;
using Welnenix.GUI;
using DalnoBex.DalnoBexModel;

namespace DalnoBex.Modules.PatientExport2
{
	internal class PE2_SaveFilterDlgPresenter : Presenter
	{
		internal PE2_MainPresenter MainPresenter;
		internal System.Collections.Generic.IEnumerable<string> ExistingNames;

		internal PE2_SaveFilterDlgPresenter(PE2_MainPresenter mainPresenter)
		{
			MainPresenter = mainPresenter;
			// Select runs lazily, so these names reflect SavedFilters at the time they are
			// enumerated.
			ExistingNames = MainPresenter.SavedFilters.Select(kv => kv.Key);
		}

		internal void OnOK(string name)
		{
			using (new ScopeExit(
				() => View.SetBusy(true),
				() => View.SetBusy(false)
				))
			{
				var curName = MainPresenter.Filters.FilterName;
				MainPresenter.Filters.FilterName = name;
				var data = MainPresenter.Filters.Serialize();
				if (!ObjectStorage.Save(PE2_MainPresenter.OptionStorageClass, PE2_MainPresenter.UserFilterNamePrefix + MainPresenter.Filters.FilterName,
					"", MainPresenter.User, data, ObjectStorage.SaveMode.Insert))
				{
					if (ViewFactory.Inst.MessageBox("Filter Already Exists", "A filter with this name already exists.  This filter will be overwritten with your current selections.",
						ViewFactory.MessageBoxType.OkCancelInfo) != ViewFactory.ModalResult.OK)
					{
						// Restores the earlier name so Filters is left as it was before the
						// dialog.
						MainPresenter.Filters.FilterName = curName;
						return;
					}
					ObjectStorage.Save(PE2_MainPresenter.OptionStorageClass, PE2_MainPresenter.UserFilterNamePrefix + MainPresenter.Filters.FilterName, "", MainPresenter.User, data, ObjectStorage.SaveMode.Both);
				}
				View.Close(ViewFactory.ModalResult.OK);
			}
		}
	}
}
