/*
 * Drives the A/R tracking view against the practice database and checks its right-click actions:
 * opening a billing in the host, assigning, changing and removing a task, changing A/R status for
 * a billing and for a patient, rebilling insurance and queueing statements. OpenAdamsBillings
 * reaches the billing rows one group at a time. Run takes a menu entry from the presenter and
 * calls its handler, while RightClick goes through the real context menu. Dialogs are answered by
 * handlers registered with Ui.When before the action that opens them. Each test ends by comparing
 * Query rows and the messages recorded by Views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DalnoBex.DalnoBexModel;
using DalnoBex.Modules.ARTool2;
using Xunit;

namespace DalnoBex.Tests
{
	public class ArActionsTests
	{
		/// <summary>
		/// Install gives each test its own factory, and the tests compare its Messages list, in
		/// order, with the prompts and notices the actions showed.
		/// </summary>
		readonly TestViewFactory Views = TestViewFactory.Install();

		/// <summary>
		/// Returns the index of the first row whose cells satisfy match, or -1 if none does; cells
		/// are compared with Equals, so r.Contains(1001) finds only a cell holding the int 1001.
		/// </summary>
		static int Find(ResultList results, Func<List<object>, bool> match)
		{
			return results.Values.FindIndex(row => match(row));
		}

		// Drills Smith > BCBS > Adams, as a double-click on each row does, to the billings 1001 and 1002.
		static MainView OpenAdamsBillings()
		{
			var view = ArTrackingTests.Open();
			var p = view.Presenter;
			// Each group is filled by activating a row of the group before it, so the three steps
			// must run in this order, and each task is waited on before the next group is
			// searched.
			Ui.Wait(p.OnGroupActivatedAsync(0, Find(p.ResultGroups[0], r => r.Contains("Smith, Ann K"))));
			Ui.Wait(p.OnGroupActivatedAsync(1, Find(p.ResultGroups[1], r => r.Contains("BCBS"))));
			Ui.Wait(p.OnGroupActivatedAsync(2, Find(p.ResultGroups[2], r => r.Contains("P0001"))));
			return view;
		}

		// Runs a context menu entry as the view does on a right-click of the row at ix.
		static string Run(MainView view, ResultList results, int ix, string label)
		{
			// The clicked row is also the only selected row, and Single fails the test unless
			// exactly one entry starts with label.
			var entry = view.Presenter.GetContextMenuItems(results, ix, new[] { ix }).Single(e => e.Label.StartsWith(label));
			// The handler is given the CoveredBillings the entry was built with.
			Ui.Wait(entry.Handler(results, ix, new[] { ix }, entry.CoveredBillings));
			return entry.Label;
		}

		// Right-clicks the row at ix as the mouse does, leaving the focus where it is, and clicks the menu entry.
		// Mono's menu loop runs no timers: a worker thread closes the menu through the view's message queue.
		static void RightClick(MainView view, string listName, int ix, string label)
		{
			var tracker = typeof(Form).GetProperty("ActiveTracker", BindingFlags.NonPublic | BindingFlags.Instance);
			Menu menu = null;
			// The menu opens inside the OnMouseClick call below and blocks it. A worker therefore
			// waits up to 20 seconds for ActiveTracker to be set, then on the UI thread keeps the
			// top menu and deactivates the tracker, which lets that call return. If the menu never
			// opens, menu stays null and clicking its entry throws.
			Task.Run(() =>
			{
				if (SpinWait.SpinUntil(() => tracker.GetValue(view) != null, 20000))
					view.BeginInvoke(new Action(() =>
					{
						var active = tracker.GetValue(view);
						menu = (Menu)active.GetType().GetField("TopMenu").GetValue(active);
						active.GetType().GetMethod("Deactivate", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(active, null);
					}));
			});
			var list = Ui.Ctl<ListView>(view, listName);
			// Item Tags hold each row's index in the presenter's results, so the row is found by
			// its Tag rather than by its place in the list; the click lands 2 pixels inside the
			// row's bounds.
			var row = list.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == ix).Bounds;
			typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Right, 1, row.X + 2, row.Y + 2, 0) });
			// The entry is clicked only after the menu loop has ended, using the menu the worker
			// stored.
			menu.MenuItems.Cast<MenuItem>().First(i => i.Text.StartsWith(label)).PerformClick();
		}

		/// <summary>
		/// Once a form with this title appears, fills its boxes Value0, Value1 and so on with
		/// values in order and presses OK.
		/// </summary>
		static void AnswerHostDialog(string title, params string[] values)
		{
			Ui.When<Form>(f => f.Text == title, f =>
			{
				for (int i = 0; i < values.Length; ++i)
					Ui.Ctl<TextBox>(f, "Value" + i).Text = values[i];
				Ui.Click(f, "OK");
			});
		}

		/// <summary>
		/// Each row becomes whichever of the columns c0 to c3 the query returns, joined by commas,
		/// with null written as "null". Rows are joined by semicolons, so two rows read like
		/// "JANE,3;BOB," and no rows give "".
		/// </summary>
		static string Query(string sql)
		{
			using (var con = DalnoBex.NewPracticeCon(true))
			using (var stmt = con.NewStmt())
			{
				stmt.Open(sql);
				var rows = new List<string>();
				while (stmt.Read())
					rows.Add(string.Join(",", Enumerable.Range(0, 4).Select(i => "c" + i).Where(stmt.HasFld).Select(c => stmt.S(c, "null"))));
				return string.Join(";", rows);
			}
		}

		[Fact]
		public void AssignReassignAndRemoveTaskOnABilling()
		{
			var view = OpenAdamsBillings();
			var billings = view.Presenter.BillingResults;
			int ix = Find(billings, r => r.Contains(1001));
			try
			{
				// Focus goes to billing 1002 so that a host message naming 1001 shows Open Billing
				// acts on the right-clicked row, not the focused one.
				Ui.Ctl<ListView>(view, "BillResultsCtl").Items.Cast<ListViewItem>().Single(i => (int)i.Tag == Find(billings, r => r.Contains(1002))).Focused = true;
				string hostMessage = null;
				// The host answers Open Billing with a message box captioned Charges and Payments;
				// its text is read from the form's private msgbox_text field and the box is
				// closed.
				Ui.When<Form>(f => f.Text == "Charges and Payments", f =>
				{
					hostMessage = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
					f.Close();
				});
				RightClick(view, "BillResultsCtl", ix, "Open Billing");
				Ui.Pump(() => hostMessage != null);
				Assert.Contains("billing 1001", hostMessage);

				// The answers are agent, task code and due date, and the label shows the entry
				// covered one billing.
				AnswerHostDialog("Assign Agent and Task", "JANE", "CALL", "12/24/2026");
				Assert.Equal("Assign Agent and Task\t(1 billing)", Run(view, billings, ix, "Assign Agent"));
				// After assigning, billing 1001 has one assignment to JANE and one task CALL,
				// neither of them completed.
				Assert.Equal("JANE,null,CALL,null", Query("select ca.[User Assigned] c0, ca.[Date Completed] c1, wt.[Task Code] c2, wt.[Date Completed] c3 from [Collection Assignmnt] ca join [Worklist Task] wt on wt.[Billing] = ca.[Billing] where ca.[Billing] = 1001"));
				Assert.Contains("JANE", ArTrackingTests.Rows(view, "BillResultsCtl").Single(r => r.StartsWith("1001|")));

				AnswerHostDialog("Change Agent, Task or Due Date", "BOB", "LETTER", "12/31/2026");
				Run(view, billings, ix, "Change Agent");
				// Changing the agent completes JANE's assignment with reason 3 and adds an open
				// assignment for BOB. The open task becomes LETTER, due on the new date; Replace
				// strips the midnight time the date column is printed with.
				Assert.Equal("JANE,3;BOB,", Query("select [User Assigned] c0, [Complete Reason] c1 from [Collection Assignmnt] where [Billing] = 1001 order by [Collection Asgnmt ID]"));
				Assert.Equal("LETTER,12/31/2026", Query("select [Task Code] c0, cast([Date Due] as date) c1 from [Worklist Task] where [Billing] = 1001 and [Date Completed] is null").Replace(" 12:00:00 AM", ""));

				Run(view, billings, ix, "Remove Task");
				Assert.Equal("", Query("select [Task Code] c0 from [Worklist Task] where [Billing] = 1001 and [Date Completed] is null"));
				// Each Remove Task run first asks for confirmation, and the second run then
				// reports that there were no tasks to remove, as the message list shows.
				Run(view, billings, ix, "Remove Task");
				Assert.Equal(new[] { "Remove open tasks from all selected billings?", "Remove open tasks from all selected billings?", "None of the selected billings had any assigned tasks to remove." }, Views.Messages);
			}
			finally
			{
				view.Close();
			}
		}

		/// <summary>
		/// Tries the invalid code NOPE first and records whether the dialog is still visible after
		/// OK, then enters status and presses OK again.
		/// </summary>
		static void AnswerStatusDialog(string status, List<bool> stillOpen)
		{
			Ui.When<ChangeCollectionStatusDlgView>(d => true, d =>
			{
				Ui.Ctl<TextBox>(d, "StatusCtl").Text = "NOPE";
				Ui.Click(d, "OkCtl");
				stillOpen.Add(d.Visible);
				Ui.Ctl<TextBox>(d, "StatusCtl").Text = status;
				Ui.Click(d, "OkCtl");
			});
		}

		[Fact]
		public void ArStatusChangesAtBillingAndPatientLevelAndRebill()
		{
			var view = OpenAdamsBillings();
			var billings = view.Presenter.BillingResults;
			int ix = Find(billings, r => r.Contains(1001));
			var stillOpen = new List<bool>();
			try
			{
				AnswerStatusDialog("hold", stillOpen);
				// The lower-case "hold" is stored as HOLD, and only the right-clicked billing 1001
				// changes, not 1002.
				Run(view, billings, ix, "Change Billing A/R Status");
				Assert.Equal("1001,HOLD;1002,", Query("select [Billing] c0, [Collection Status] c1 from [Billing Header] where [Billing] in (1001, 1002) order by [Billing]"));

				AnswerStatusDialog("BANK", stillOpen);
				Run(view, billings, ix, "Change Patient A/R Status");
				// The patient-level change reaches P0001, the chart the billings were drilled
				// through, and the next assert shows P0006 did not get BANK.
				Assert.Equal("BANK", Query("select [Collection Status] c0 from [Patient] where [Chart Number] = 'P0001'"));
				Assert.Equal("", Query("select [Collection Status] c0 from [Patient] where [Chart Number] = 'P0006'"));
				// Both tries with NOPE left the dialog open.
				Assert.Equal(new[] { true, true }, stillOpen);

				Assert.Equal("0", Query("select [Bill Primary] c0 from [Billing Header] where [Billing] = 1001"));
				// Rebill moves Bill Primary from 0 to 1; the second run asks again and then
				// reports that every billing was already set.
				Run(view, billings, ix, "Rebill Insurance");
				Assert.Equal("1", Query("select [Bill Primary] c0 from [Billing Header] where [Billing] = 1001"));
				Run(view, billings, ix, "Rebill Insurance");
				Assert.Equal(new[] { "Invalid A/R Status Code", "Invalid A/R Status Code", "Re-bill insurance for all selected billings?",
					"Re-bill insurance for all selected billings?", "All of the selected billings were already set to bill the insurance." }, Views.Messages);
			}
			finally
			{
				view.Close();
			}
		}

		[Fact]
		public void PrintQueueTakesEachBillingOnce()
		{
			var view = ArTrackingTests.Open(new OptionModel { InsuranceAging = false, PatientAging = true });
			var providers = view.Presenter.ResultGroups[0];
			int jones = Find(providers, r => r.Contains("Jones, Robert"));
			try
			{
				var label = Run(view, providers, jones, "Add Patients to Statement");
				// The label ends in a count such as "(3 billings)". The text after '(' up to the
				// first space gives "3", which must equal the number of rows with Letter Type 2.
				var covered = label.Substring(label.IndexOf('(') + 1).Split(' ')[0];
				Assert.Equal(covered, Query("select count(*) c0 from [Collection Letter] where [Letter Type] = 2"));
				// Running it again adds no row: the whole table still holds that count, and the
				// last message says every billing was already queued.
				Run(view, providers, jones, "Add Patients to Statement");
				Assert.Equal(covered, Query("select count(*) c0 from [Collection Letter]"));
				Assert.Equal("All of the selected billings were already in the Statement print queue", Views.Messages.Last());
			}
			finally
			{
				view.Close();
			}
		}
	}
}
