/*
 * Checks the A/R filter dialog: a saved filter that cannot be read is reported and the dialog
 * closes. Named filters are saved, overwritten only after confirmation, picked back and deleted,
 * and OK reruns the aging query. Named filters live in ObjectStorage under
 * MainPresenter.OptionStorageClass as "custom:" plus the name with an empty owner, and Saved reads
 * them back as JSON text. Each dialog is driven by a handler registered with Ui.When before
 * OnSelectFiltersAsync opens it.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DalnoBex.DalnoBexModel;
using DalnoBex.Modules.ARTool2;
using Xunit;

namespace DalnoBex.Tests
{
	public class ArFilterTests
	{
		readonly TestViewFactory Views = TestViewFactory.Install();

		/// <summary>
		/// Registers the Save As dialog's answer before clicking Save As. With cancelAfter it also
		/// presses Cancel, for when a refused overwrite leaves that dialog open.
		/// </summary>
		static void SaveAs(FilterDlgView dlg, string name, bool cancelAfter = false)
		{
			Ui.When<SaveFilterDlgView>(d => true, d =>
			{
				Ui.Ctl<ComboBox>(d, "NameCtl").Text = name;
				Ui.Click(d, "OkCtl");
				if (cancelAfter)
					Ui.Click(d, "CancelCtl");
			});
			Ui.Click(dlg, "SaveAsCtl");
		}

		static void Pick(FilterDlgView dlg, string name)
		{
			var combo = Ui.Ctl<ComboBox>(dlg, "FilterNameCtl");
			combo.SelectedItem = name;
			// Setting SelectedItem from code does not raise SelectionChangeCommitted, which
			// WinForms raises only for a user's choice, so the handler is called by reflection.
			typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(combo, new object[] { System.EventArgs.Empty });
		}

		static string Saved(string name, string owner)
		{
			return ObjectStorage.Load(MainPresenter.OptionStorageClass, name, owner);
		}

		[Fact]
		public void AFilterDialogThatFailsToLoadSaysSoAndCloses()
		{
			// The stored value is not JSON, so loading it fails and the shown message names
			// JsonReaderException.
			ObjectStorage.Save(MainPresenter.OptionStorageClass, "custom:Broken", "", "", "not a filter");
			var view = ArTrackingTests.Open();
			var stuck = new Timer { Interval = 3000 };       // closes a dialog left open, so that the test fails rather than hangs
			stuck.Tick += (s, a) => { stuck.Stop(); Application.OpenForms.OfType<FilterDlgView>().Single().Close(); };
			stuck.Start();
			try
			{
				// The call is not awaited, yet the failure message is already recorded when it
				// returns.
				view.Presenter.OnSelectFiltersAsync();
				Assert.Contains("JsonReaderException", Views.Messages.Single());
			}
			finally
			{
				stuck.Dispose();
				ObjectStorage.Delete(MainPresenter.OptionStorageClass, "custom:Broken", "");
				view.Close();
			}
		}

		[Fact]
		public void FiltersAreSavedPickedOverwrittenAndDeletedAndOkRerunsTheQuery()
		{
			// Removes any Clarks filter left by an earlier run, so the first Save As creates it
			// without asking.
			ObjectStorage.Delete(MainPresenter.OptionStorageClass, "custom:Clarks", "");
			var view = ArTrackingTests.Open();
			string kept = null, picked = null;
			bool pickedPatientAging = false;
			Ui.When<FilterDlgView>(d => true, d =>
			{
				Ui.Ctl<RadioButton>(d, "PatientAging").Checked = true;
				Ui.Ctl<TextBox>(d, "ChartNos").Text = "P0004";
				SaveAs(d, "Clarks");
				Ui.Ctl<TextBox>(d, "ChartNos").Text = "P0001";
				// The first overwrite is answered Cancel, so Clarks keeps P0004, which is read
				// into kept; the second overwrite is answered OK and stores P0001.
				Views.Answers.Enqueue(ViewFactory.ModalResult.Cancel);
				SaveAs(d, "Clarks", cancelAfter: true);
				kept = Saved("custom:Clarks", "");
				Views.Answers.Enqueue(ViewFactory.ModalResult.OK);
				SaveAs(d, "Clarks");

				Ui.Ctl<RadioButton>(d, "InsuranceAging").Checked = true;
				Ui.Ctl<TextBox>(d, "ChartNos").Text = "";
				// The controls are changed before picking Clarks, so picked and pickedPatientAging
				// show that picking restores the saved values.
				Pick(d, "Clarks");
				picked = Ui.Ctl<TextBox>(d, "ChartNos").Text;
				pickedPatientAging = Ui.Ctl<RadioButton>(d, "PatientAging").Checked;
				Ui.Click(d, "OkCtl");
			});
			view.Presenter.OnSelectFiltersAsync();
			// Waits until the rerun query shows P0001 in the filter text, has results, and has
			// cleared the wait cursor.
			Ui.Pump(() => view.Presenter.FilterText.Any(t => t.Contains("P0001")) && view.Presenter.ResultGroups[0].Values != null && !view.UseWaitCursor);
			Application.DoEvents();

			Assert.Contains("\"ChartNos\":[\"P0004\"]", kept);
			Assert.Contains("\"ChartNos\":[\"P0001\"]", Saved("custom:Clarks", ""));
			Assert.Equal("P0001", picked);
			Assert.True(pickedPatientAging);
			// The two messages are the two overwrite confirmations.
			Assert.Equal(2, Views.Messages.Count);
			Assert.StartsWith("Totals:|", ArTrackingTests.Rows(view, "GroupListCtl").Last());
			Assert.Contains("|$15.00", ArTrackingTests.Rows(view, "GroupListCtl").Last());
			// OK also stores the filter as TESTER's last filter.
			Assert.Contains("\"ChartNos\":[\"P0001\"]", Saved(MainPresenter.LastFilterDataKey, "TESTER"));

			Ui.When<FilterDlgView>(d => true, d =>
			{
				Pick(d, "Clarks");
				// The delete is confirmed with OK, then Cancel closes the dialog, and the deletion
				// still holds.
				Views.Answers.Enqueue(ViewFactory.ModalResult.OK);
				Ui.Click(d, "DeleteCtl");
				Ui.Click(d, "CancelCtl");
			});
			view.Presenter.OnSelectFiltersAsync();
			view.Close();
			Assert.Null(Saved("custom:Clarks", ""));
		}
	}
}
