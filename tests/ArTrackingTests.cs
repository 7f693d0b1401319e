/*
 * Checks the A/R tracking view's provider totals, its drill-down to insurances, column sorting and
 * CSV export, and runs the aging stored procedures directly to test their filter parameters. Open
 * and Rows are shared with the other A/R test classes. Open stores the options as user TESTER's
 * last filter before launching, so each test starts from known settings, and waits until the first
 * group has loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DalnoBex.DalnoBexModel;
using DalnoBex.Modules.ARTool2;
using Welnenix.DataAccessLayer;
using Xunit;

namespace DalnoBex.Tests
{
	public class ArTrackingTests
	{
		internal static MainView Open(OptionModel options = null)
		{
			// With no options given, a default OptionModel is stored.
			ObjectStorage.Save(MainPresenter.OptionStorageClass, MainPresenter.LastFilterDataKey, "TESTER", "TESTER", (options ?? new OptionModel()).Serialize());
			MainPresenter.Launch();
			// Waits until the first group has values and the wait cursor is gone; DoEvents then
			// lets queued UI messages run before the rows are read.
			var view = Ui.Open<MainView>(v => v.Presenter.ResultGroups.Count > 0 && v.Presenter.ResultGroups[0].Values != null && !v.UseWaitCursor);
			Application.DoEvents();
			return view;
		}

		internal static List<string> Rows(MainView view, string listName)
		{
			// Gives each list item as its sub-item texts joined with '|', in the list's current
			// order, for example "Jones, Robert|$160.00|...".
			return Ui.Ctl<ListView>(view, listName).Items.Cast<ListViewItem>()
				.Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToList();
		}

		[Fact]
		public void ProvidersDrillToInsurancesSortAndExport()
		{
			var views = TestViewFactory.Install();
			var view = Open();
			try
			{
				var providers = Rows(view, "GroupListCtl");
				Assert.Equal(new[] {
					"Jones, Robert|$160.00|$0.00|$0.00|$0.00|$0.00|$160.00",
					"Smith, Ann K|$125.00|$130.00|$0.00|$160.00|$40.00|$455.00",
					"Totals:|$285.00|$130.00|$0.00|$160.00|$40.00|$615.00" }, providers);
				// Narrowing the window by 40 pixels replaces the controls in the filter box, so
				// the first one, kept from before the resize, is disposed.
				var filterLink = Ui.Ctl<GroupBox>(view, "FilterGroupBox").Controls[0];
				view.Width -= 40;
				Application.DoEvents();
				Assert.True(filterLink.IsDisposed);

				// Row 1 is Smith: her insurances AETNA ($125.00) and BCBS ($330.00) add up to her
				// $455.00 total.
				Ui.Wait(view.Presenter.OnGroupActivatedAsync(0, 1));
				var insurances = Rows(view, "GroupListCtl");
				Assert.StartsWith("AETNA|Aetna|$125.00|$0.00|$0.00|$0.00|$0.00|$125.00|(800) 555-0103", insurances[0]);
				Assert.StartsWith("BCBS|Blue Cross Blue Shield|$0.00|$130.00|$0.00|$160.00|$40.00|$330.00", insurances[1]);

				var list = Ui.Ctl<ListView>(view, "GroupListCtl");
				var total = list.Columns.Cast<ColumnHeader>().Single(c => c.Text == "Total").Index;
				var click = typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance);
				// The first click on Total puts AETNA ($125.00) first and the second puts BCBS
				// ($330.00) first, while the Totals row stays last both times.
				click.Invoke(list, new object[] { new ColumnClickEventArgs(total) });
				Assert.StartsWith("AETNA|", Rows(view, "GroupListCtl")[0]);
				click.Invoke(list, new object[] { new ColumnClickEventArgs(total) });
				Assert.StartsWith("BCBS|", Rows(view, "GroupListCtl")[0]);
				Assert.StartsWith("Totals:|", Rows(view, "GroupListCtl").Last());

				// The factory hands this path to the export as the chosen file.
				views.FileName = Path.Combine(Path.GetTempPath(), "artest.csv");
				view.Presenter.OnGroupExport(1);
				var csv = File.ReadAllLines(views.FileName);
				Assert.Equal("\"Insurance Code\",\"Insurance Name\",\"0-30\",\"31-60\",\"61-90\",\"91-120\",\"> 120\",\"Total\",\"Phone\",\"Assigned\",\"Unassigned\",\"Billings\"", csv[0]);
				// The export quotes text but writes amounts unquoted with two decimals, and adds
				// Phone, Assigned, Unassigned and Billings columns; for BCBS, 1 assigned plus 2
				// unassigned make 3 billings.
				Assert.Equal("\"BCBS\",\"Blue Cross Blue Shield\",0.00,130.00,0.00,160.00,40.00,330.00,\"(800) 555-0101\",1,2,3", csv[1]);
				Assert.Empty(views.Messages);
			}
			finally
			{
				view.Close();
			}
		}

		/// <summary>
		/// Runs an aging procedure for user FILTERTEST, adding parameters given as name, value
		/// pairs after the defaults. It then reads the distinct billing numbers from the
		/// procedure's work table, named Wrk plus the procedure name without its first three
		/// characters, so sp_InsuranceAging gives WrkInsuranceAging. The result is an ascending,
		/// space-separated list such as "1001 1002".
		/// </summary>
		static string Aging(string proc, params object[] pars)
		{
			using (var con = DalnoBex.NewPracticeCon(true))
			using (var stmt = con.NewStmt())
			{
				stmt.AddPar("user", "FILTERTEST");
				stmt.AddPar("parMinAgingBucket", 0);
				for (int i = 0; i < pars.Length; i += 2)
					stmt.AddPar((string)pars[i], pars[i + 1]);
				stmt.ExecSp(proc);
				stmt.Open("select distinct [Billing Num] from Wrk" + proc.Substring(3) + " where [User] = 'FILTERTEST' order by [Billing Num]");
				var billings = new List<int>();
				while (stmt.Read())
					billings.Add(stmt.I("Billing Num"));
				return string.Join(" ", billings);
			}
		}

		[Fact]
		public void AgingProceduresApplyTheFilters()
		{
			// The unfiltered run is the baseline, and each later line narrows it by one parameter;
			// for example, excluding chart P0001 drops 1001 and 1002.
			Assert.Equal("1001 1002 1006 1009 1010", Aging("sp_InsuranceAging"));
			Assert.Equal("1001 1002", Aging("sp_InsuranceAging", "parChartNoList", "P0001|P0006x"));
			Assert.Equal("1006 1009 1010", Aging("sp_InsuranceAging", "parChartNoListExclude", "P0001"));
			Assert.Equal("1002 1009", Aging("sp_InsuranceAging", "parMinAgingBucket", 3));
			Assert.Equal("1009", Aging("sp_InsuranceAging", "parSecondaryResponsible", 1));
			Assert.Equal("1001 1002 1009", Aging("sp_InsuranceAging", "parInsuranceList", "BCBS"));
			Assert.Equal("1002 1004 1005 1006 1007 1008", Aging("sp_PatientAging", "parBalanceFrom", 20m));
		}
	}
}
