/*
 * Exports patients through the patient-export screen and reads the CSV it writes. Through the view
 * factory, the save dialog returns a fixed temp path, so each export lands in the same file. The
 * tests read back the file's first column or check messages and focus. Saved filters are kept in
 * object storage and outlive the view that wrote them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DalnoBex.DalnoBexModel;
using DalnoBex.Modules.PatientExport2;
using Xunit;

namespace DalnoBex.Tests
{
	public class PatientExportTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets a fresh factory with empty
		/// message and answer queues.
		/// </summary>
		readonly TestViewFactory Views = TestViewFactory.Install();

		PE2_MainView Open()
		{
			// The file is deleted before launch, so any file found afterwards comes from this
			// test's export.
			Views.FileName = Path.Combine(Path.GetTempPath(), "pe2test.csv");
			File.Delete(Views.FileName);
			PE2_MainPresenter.Launch();
			return Ui.Open<PE2_MainView>(v => v.Presenter.User != null);
		}

		string[] Rows() => File.ReadAllLines(Views.FileName);

		/// <summary>
		/// Skips the header, unquotes the first field of each row and sorts it: rows for P0002 and
		/// P0001 give "P0001 P0002".
		/// </summary>
		string Charts() => string.Join(" ", Rows().Skip(1).Select(l => l.Split(',')[0].Trim('"')).OrderBy(c => c));

		string Export(PE2_MainView view, Action<PE2_FilterModel> set)
		{
			// Starts from inactive patients included and no email requirement, so with nothing
			// else set the export returns all eight test patients.
			var filters = new PE2_FilterModel { PatWithEmail = false, PatInactive = true };
			set(filters);
			view.Presenter.Filters = filters;
			view.Presenter.OnExport();
			return Charts();
		}

		[Fact]
		public void ExportWritesTheMatchingPatientsToCsv()
		{
			var view = Open();
			Ui.Ctl<TextBox>(view, "ChartNos").Text = "P0001, P0002, P0003";
			Ui.Click(view, "ExportCtl");
			view.Close();

			var rows = Rows();
			Assert.StartsWith("\"Patient Chart\",\"Patient First Name\",\"Patient Last Name\"", rows[0]);
			// P0003 was typed in but is left out by the screen's starting filters.
			Assert.Equal("P0001 P0002", Charts());
			var brown = rows.Single(r => r.Contains("P0002")).Split(',');
			var header = rows[0].Split(',').Select(h => h.Trim('"')).ToList();
			Assert.Equal("Robert", brown[header.IndexOf("Patient First Name")].Trim('"'));
			Assert.Equal("Male", brown[header.IndexOf("Sex")].Trim('"'));
			Assert.Equal("-30.00", brown[header.IndexOf("Patient Balance")].Trim('"'));
			Assert.Equal("STMT", brown[header.IndexOf("Hold Code 1")].Trim('"'));
		}

		[Fact]
		public void EachKindOfFilterSelectsItsPatients()
		{
			var view = Open();
			try
			{
				Assert.Equal("P0001 P0002 P0003 P0004 P0005 P0006 P0007 P0008", Export(view, f => { }));
				// Setting Include to false turns the code list into an exclusion.
				Assert.Equal("P0003 P0005", Export(view, f => { f.PatientCodes.Add("EST"); f.PatientCodesInclude = false; }));
				Assert.Equal("P0004 P0007", Export(view, f => f.Facilities.Add("NORTH")));
				Assert.Equal("P0001 P0003 P0004 P0007", Export(view, f => f.RecallDateFrom = DateTime.Today));
				Assert.Equal("P0006 P0007", Export(view, f => f.AgeFrom = 60));
				Assert.Equal("P0003 P0004", Export(view, f => { f.BirthMonthFrom = 7; f.BirthMonthTo = 7; }));
				Assert.Equal("P0002 P0005", Export(view, f => { f.HoldCodes.Add("STMT"); f.HoldCodes.Add("COLL"); }));
				// Excluding STMT and COLL returns every patient except P0002 and P0005, the two
				// that matched the inclusion above.
				Assert.Equal("P0001 P0003 P0004 P0006 P0007 P0008", Export(view, f => { f.HoldCodes.Add("STMT"); f.HoldCodes.Add("COLL"); f.HoldCodesInclude = false; }));
				Assert.Equal("P0001 P0003 P0004 P0005 P0007", Export(view, f => f.PatBalFrom = 10));
				Assert.Empty(Views.Messages);

				File.Delete(Views.FileName);
				// 32 fails the day range, so the export stops and focus moves to the control named
				// BirthDayFrom.
				view.Presenter.Filters = new PE2_FilterModel { BirthDayFrom = 32 };
				view.Presenter.OnExport();
				Assert.Equal("BirthDayFrom", view.ActiveControl.Name);
			}
			finally
			{
				view.Close();
			}
			Assert.Equal(new[] { "Value must be between 1 and 31" }, Views.Messages);
			// No file appears, so the failed validation stopped the export before any file was
			// written.
			Assert.False(File.Exists(Views.FileName));
		}

		[Fact]
		public void SavedFilterIsStoredPickedAndOverwrittenOnlyWhenConfirmed()
		{
			// The name is cleared first so the first save does not meet the overwrite warning.
			ObjectStorage.Delete(PE2_MainPresenter.OptionStorageClass, PE2_MainPresenter.UserFilterNamePrefix + "Clarks", "");
			var view = Open();
			var charts = Ui.Ctl<TextBox>(view, "ChartNos");
			Action<string> saveAs = name =>
			{
				// The timer is armed before the click because SaveAsCtl blocks in the dialog's
				// modal loop, and the action runs inside that loop.
				Ui.When<PE2_SaveFilterDlgView>(d => true, d => { Ui.Ctl<ComboBox>(d, "NameCtl").Text = name; Ui.Click(d, "OkCtl"); });
				Ui.Click(view, "SaveAsCtl");
			};
			charts.Text = "P0003, P0004";
			saveAs("Clarks");
			Assert.Equal("Clarks", view.Presenter.Filters.FilterName);

			charts.Text = "P0001";
			// Cancel answers the overwrite warning, so the dialog stays open and its Cancel closes
			// it without saving.
			Views.Answers.Enqueue(ViewFactory.ModalResult.Cancel);
			Ui.When<PE2_SaveFilterDlgView>(d => true, d => { Ui.Ctl<ComboBox>(d, "NameCtl").Text = "Clarks"; Ui.Click(d, "OkCtl"); Ui.Click(d, "CancelCtl"); });
			Ui.Click(view, "SaveAsCtl");
			Assert.Equal(new[] { "A filter with this name already exists.  This filter will be overwritten with your current selections." }, Views.Messages);

			view.Close();
			view = Open();
			charts = Ui.Ctl<TextBox>(view, "ChartNos");
			Assert.Equal("", charts.Text);
			Ui.Ctl<ComboBox>(view, "SavedFiltersCtl").SelectedItem = "Clarks";
			// The stored filter still holds the first selection, so the refused overwrite left it
			// unchanged.
			Assert.Equal("P0003, P0004", charts.Text);
			view.Close();
		}
	}
}
