/*
 * Drives the move-patient-credit screen end to end against the practice database. Each test
 * installs the test view factory so message boxes are recorded and answered from a queue, opens
 * the screen for a source chart, and calls the presenter and the screen's controls. The first test
 * posts twice and then reads the billing detail and audit rows it wrote; its finally block deletes
 * those rows and shifts the headers back. The grid test calls the grid's private members by
 * reflection. The last test checks each rejection message in the order it is raised.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DalnoBex.DalnoBexModel;
using DalnoBex.Modules.MovePatientCredit;
using QuaveLia;
using Xunit;

namespace DalnoBex.Tests
{
	public class MovePatientCreditTests
	{
		/// <summary>
		/// Launches the screen and pumps messages until a visible view shows this source chart, so
		/// a view left open for another chart is not picked up.
		/// </summary>
		static MPC_MainView Open(string chart)
		{
			MPC_MainPresenter.Launch(chart);
			return Ui.Open<MPC_MainView>(v => v.Presenter.SrcChart == chart);
		}

		/// <summary>
		/// Opens its own connection and returns the patient share from the billing split; a credit
		/// reads as a negative share.
		/// </summary>
		static decimal PatientPortion(int billing)
		{
			using (var con = DalnoBex.NewPracticeCon(true))
				return Billing.SplitBilling(con, billing).dPatient;
		}

		static void Sql(string sql)
		{
			using (var con = DalnoBex.NewPracticeCon(true))
			using (var stmt = con.NewStmt())
				stmt.Exec(sql);
		}

		[Fact]
		public void PostMovesTheCreditToTheDestinationBillingAndItsLine()
		{
			var views = TestViewFactory.Install();
			var view = Open("P0002");
			var p = view.Presenter;
			try
			{
				// Chart P0002 opens with billing 1003 selected and 30 of credit on it.
				Assert.Equal(1003, p.SrcBillRows[p.SelectedSrcIx].BillingNo);
				Assert.Equal(30m, p.TotalCredit);
				p.LoadDestChart("P0004");
				int dest = p.DestBillRows.FindIndex(b => b.BillingNo == 1004);
				// Expanding 1004 exposes its lines: a third argument of -1 targets the billing row
				// and 0 its first line, as the detail rows checked below show.
				p.DestBillRows[dest].IsExpanded = true;
				Assert.True(p.CommitAmount("10", dest, -1));
				Assert.True(p.CommitAmount("$5", dest, 0));
				// The "$" prefix is accepted, so 10 + 5 is applied and 30 - 15 = 15 stays
				// unapplied.
				Assert.Equal(15m, p.TotalRemaining);
				Ui.Ctl<ComboBox>(view, "SrcCodeCtl").SelectedValue = "ADJCHG";
				Ui.Ctl<ComboBox>(view, "DestCodeCtl").SelectedValue = "XFERCR";
				Ui.Click(view, "PostCtl");

				Assert.Empty(views.Messages);
				// The ADJCHG line of +15 takes 1003 from -30 to -15, and the XFERCR lines take 15
				// off 1004's patient share.
				Assert.Equal(-15m, PatientPortion(1003));
				Assert.Equal(65m, PatientPortion(1004));
				Assert.Equal(15m, p.TotalCredit);
				using (var con = DalnoBex.NewPracticeCon(true))
				using (var stmt = con.NewStmt())
				{
					stmt.Open("select [Billing], [Item], [Sub Item], [Transaction Code], [Extended] from [Billing Detail] where [Detail Note] like 'Credit moved%' order by [Billing], [Item], [Sub Item]");
					var rows = new System.Collections.Generic.List<string>();
					while (stmt.Read())
						rows.Add($"{stmt.I("Billing")}/{stmt.I("Item")}/{stmt.I("Sub Item")} {stmt.S("Transaction Code")} {stmt.D("Extended"):F2}");
					// One row belongs to the source billing and two to the destination, split 10
					// and 5.
					Assert.Equal(3, rows.Count);
					Assert.StartsWith("1003/", rows[0]);
					Assert.EndsWith("/0 ADJCHG 15.00", rows[0]);
					Assert.Contains(rows, r => r.StartsWith("1004/") && r.EndsWith("/0 XFERCR -10.00"));
					Assert.Contains("1004/1/", rows.Single(r => r.EndsWith("XFERCR -5.00")));
					Assert.True(stmt.Open("select [Description] from [Audit Log] where [Chart] = 'P0002' and [Billing] = 1003"));
					Assert.Equal("15.00: Move To (P0004/1004, 15.00)", stmt.S("Description"));
				}

				// Moving the rest of 1003's credit takes it out of the source list: no billing stays selected.
				Assert.True(p.CommitAmount("15", dest, -1));
				Ui.Click(view, "PostCtl");
				Assert.Equal(-1, p.SelectedSrcIx);
				// Posting again with no source billing selected only raises the message and writes
				// nothing.
				p.OnPost("ADJCHG", "XFERCR");
				Assert.Equal(new[] { "Select a billing in the Move Credit From section." }, views.Messages);
			}
			finally
			{
				view.Close();
				// The two posts moved 15 each, so both headers are shifted back by 30 and the
				// added detail rows are removed.
				Sql("delete from [Billing Detail] where [Detail Note] like 'Credit moved%'");
				Sql("update [Billing Header] set [Total] = [Total] - 30, [Charges] = [Charges] - 30 where [Billing] = 1003");
				Sql("update [Billing Header] set [Total] = [Total] + 30, [Charges] = [Charges] + 30 where [Billing] = 1004");
			}
		}

		/// <summary>
		/// Invokes a non-public instance method of the grid by name, passing the arguments through
		/// unchanged.
		/// </summary>
		static object Call(NestedGrid grid, string method, params object[] args)
		{
			return typeof(NestedGrid).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, args);
		}

		[Fact]
		public void GridKeepsARejectedEditAndDropsADraggedColumnUnderTheMouse()
		{
			var views = TestViewFactory.Install();
			var view = Open("P0002");
			try
			{
				view.Presenter.LoadDestChart("P0004");
				var grid = Ui.Ctl<NestedGrid>(view, "DestGrid");
				// Opens an editor on the destination grid, then types a non-number into its
				// private edit box.
				Call(grid, "StartEditMode", 0, -1, 6);
				((TextBox)typeof(NestedGrid).GetField("EditCtl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid)).Text = "abc";
				Call(grid, "ProcessCmdKey", new Message(), Keys.Return);
				Assert.Equal(new[] { "Invalid value" }, views.Messages);
				// The edit row is still 0 after the rejected Return, so the editor stays open;
				// Escape is sent before the drag starts.
				Assert.Equal(0, typeof(NestedGrid).GetField("EditModeRowNo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid));
				Call(grid, "ProcessCmdKey", new Message(), Keys.Escape);

				// Scrolled right, Payments is dropped on the right half of Status: it goes after Status.
				view.Width -= grid.Width - 300;
				grid.Refresh();
				Application.DoEvents();
				Ui.Ctl<HScrollBar>(grid, "HScrollBar").Value = 150;
				var canvas = Ui.Ctl<Control>(grid, "CanvasCtl");
				var xs = Enumerable.Range(0, canvas.Width);
				// The drag starts 5 pixels inside column 4's left edge and ends 3 pixels before
				// column 2's right edge, which is on column 2's right half.
				int from = xs.First(x => grid.HitTest(new Point(x, 1), true).ColNo == 4) + 5;
				int to = xs.Last(x => grid.HitTest(new Point(x, 1), true).ColNo == 2) - 3;
				Call(grid, "CanvasCtl_MouseDown", canvas, new MouseEventArgs(MouseButtons.Left, 1, from, 1, 0));
				Call(grid, "CanvasCtl_MouseMove", canvas, new MouseEventArgs(MouseButtons.Left, 0, to, 1, 0));
				Call(grid, "CanvasCtl_MouseUp", canvas, new MouseEventArgs(MouseButtons.Left, 1, to, 1, 0));
				// In the layout string, column 4 now sits between columns 2 and 3.
				Assert.StartsWith("V1,0,70,1,80,2,60,4,90,3,90,", grid.SerializeLayout());
			}
			finally
			{
				view.Close();
			}
		}

		[Fact]
		public void AmountsAndPostsAreChecked()
		{
			var views = TestViewFactory.Install();
			var view = Open("P0001");
			var p = view.Presenter;
			try
			{
				Assert.Equal(25m, p.TotalCredit);
				p.LoadDestChart("NOPE");
				p.LoadDestChart("P0002");
				p.LoadDestChart("P0001");
				// Each rejected step adds one message, so the expected list below follows the
				// order of these calls.
				Assert.False(p.CommitAmount("-5", 0, -1));
				Assert.False(p.CommitAmount("abc", 0, -1));
				p.OnPost("ADJCHG", "XFERCR");
				// 30 passes the amount check but is over the 25 credit, so the post that follows
				// is refused.
				Assert.True(p.CommitAmount("30", 0, -1));
				p.OnPost("ADJCHG", "XFERCR");
				Assert.True(p.CommitAmount("20", 0, -1));
				p.OnPost("ADJCHG", "");
				Assert.Equal(new[] {
					"Invalid chart number",
					"There are no billings available with a patient portion balance. Please select a different patient.",
					"Amount to apply must be positive.",
					"Invalid value",
					"Enter at least one amount in the Move Credit To section.",
					"The amounts in the Move Credit To section cannot exceed the credit amount for the selected billing ($25.00)",
					"Select transaction codes to use from the Transaction Codes section.",
				}, views.Messages);

				// The queued No answers the warning about applied amounts, so the source chart
				// stays P0001.
				views.Answers.Enqueue(ViewFactory.ModalResult.No);
				p.LoadSrcChart("P0002");
				Assert.Equal("P0001", p.SrcChart);
				Assert.Equal("The current billing contains applied amounts", views.Messages.Last().Substring(0, 44));
			}
			finally
			{
				// Yes is queued for any question raised while the view closes.
				views.Answers.Enqueue(ViewFactory.ModalResult.Yes);
				view.Close();
			}
			// Billing 1012 still holds its 25 credit, so none of the refused posts reached the
			// database.
			Assert.Equal(25m, -PatientPortion(1012));
		}
	}
}
