/*
 * Checks the charge entry message module: the rule editor's validation and its returned copy, the
 * rule list saving rules and column layout, the one-user lock kept in LTC_GT, and RunRules showing
 * the messages of the rules a billing matches. The lock row has key ChargeEntryMsg.Lock and a
 * value made of the user, '|' and a round-trip UTC time; LockVal and SetLock read and write it
 * directly. RunRules gets billings built in memory by Billing, after the rules are stored through
 * SaveRules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DalnoBex.Modules.ChargeEntryMsg;
using Welnenix.Platform.Types.ChargeEntryMsg;
using Xunit;

namespace DalnoBex.Tests
{
	public class ChargeEntryMsgTests
	{
		[Fact]
		public void EditorRequiresAMessageAndReturnsAnEditedCopy()
		{
			var views = TestViewFactory.Install();
			// An empty message makes the first OK fail with "Message is required." and leaves the
			// editor open.
			var rule = new ChargeEntryMsgModel.Rule { Message = "" };
			rule.InsCodes.Add("BC");
			bool openAfterEmptyOk = false;
			Ui.When<ChargeEntryMsgEditorView>(v => true, v =>
			{
				Ui.Click(v, "OkCtl");
				openAfterEmptyOk = v.Visible;
				Ui.Ctl<TextBox>(v, "Message").Text = "Check the referral";
				// The codes are typed comma-separated and come back as "BC" and "MC", without the
				// space.
				Ui.Ctl<TextBox>(v, "InsCodes").Text = "BC, MC";
				Ui.Ctl<RadioButton>(v, "InsPrio2").Checked = true;
				Ui.Click(v, "OkCtl");
			});

			// Launch returns the edited rule as a copy; the asserts on rule show the original is
			// unchanged.
			var edited = ChargeEntryMsgEditorPresenter.Launch(rule, false);

			Assert.True(openAfterEmptyOk);
			Assert.Equal(new[] { "Message is required." }, views.Messages);
			Assert.Equal("Check the referral", edited.Message);
			Assert.Equal(new[] { "BC", "MC" }, edited.InsCodes);
			Assert.Equal(2, edited.InsPrio);
			Assert.Equal("", rule.Message);
			Assert.Equal(new[] { "BC" }, rule.InsCodes);
		}

		static ChargeEntryMsgListView OpenList()
		{
			// Launch returns true when the list opened and false when another user holds the lock.
			Assert.True(ChargeEntryMsgListPresenter.Launch());
			return Ui.Open<ChargeEntryMsgListView>(v => v.Presenter.Rules != null && !v.UseWaitCursor);
		}

		/// <summary>
		/// Gives null when no lock row exists.
		/// </summary>
		static string LockVal()
		{
			using (var con = DalnoBex.NewPracticeCon(true))
			using (var stmt = con.NewStmt())
				return stmt.Open("select [val] from [LTC_GT] where [key] = 'ChargeEntryMsg.Lock'") ? stmt.S("val") : null;
		}

		static void SetLock(string user, DateTime utc)
		{
			using (var con = DalnoBex.NewPracticeCon(true))
			using (var stmt = con.NewStmt())
			{
				stmt.Exec("delete from [LTC_GT] where [key] = 'ChargeEntryMsg.Lock'");
				// Format "O" keeps the UTC marker, so a UtcNow time is written ending in Z.
				stmt.AddPar("val", user + "|" + utc.ToString("O"));
				stmt.Exec("insert into [LTC_GT]([key], [val]) values('ChargeEntryMsg.Lock', @val)");
			}
		}

		[Fact]
		public void NewRuleIsSavedAndListedOnTheNextOpen()
		{
			var views = TestViewFactory.Install();
			// Starts from an empty rule set so the list shows only the rule added below.
			ChargeEntryMsgModel.SaveRules(new List<ChargeEntryMsgModel.Rule>());
			// The program shows the list inside the host's main window.
			using var host = new Form { IsMdiContainer = true };
			host.Show();
			var list = OpenList();
			// Opening the list takes the lock for the current user, TESTER.
			Assert.StartsWith("TESTER|", LockVal());
			Ui.When<ChargeEntryMsgEditorView>(v => true, v =>
			{
				Ui.Ctl<TextBox>(v, "Message").Text = "Ask for the referral";
				Ui.Ctl<TextBox>(v, "InsCodes").Text = "MC";
				Ui.Click(v, "OkCtl");
			});
			Ui.Click(list, "NewCtl");
			Ui.Click(list, "SaveCtl");
			// Facility is moved to display position 1 before closing, and the reopened list still
			// has it there.
			Ui.Ctl<ListView>(list, "RuleListCtl").Columns.Cast<ColumnHeader>().Single(c => c.Text == "Facility").DisplayIndex = 1;
			list.Close();
			Assert.Empty(views.Messages);
			// Closing the list releases the lock.
			Assert.Null(LockVal());

			list = OpenList();
			var items = Ui.Ctl<ListView>(list, "RuleListCtl").Items.Cast<ListViewItem>().ToList();
			var facility = Ui.Ctl<ListView>(list, "RuleListCtl").Columns.Cast<ColumnHeader>().Single(c => c.Text == "Facility").DisplayIndex;
			list.Close();
			Assert.Equal(1, facility);
			Assert.Single(items);
			Assert.Contains(items[0].SubItems.Cast<ListViewItem.ListViewSubItem>(), s => s.Text == "Ask for the referral");
			Assert.Contains(items[0].SubItems.Cast<ListViewItem.ListViewSubItem>(), s => s.Text == "MC");
		}

		[Fact]
		public void ScreenLockedByAnotherUserUntilItIsAMinuteOld()
		{
			var views = TestViewFactory.Install();
			// A fresh lock held by another user blocks Launch with a message naming that user,
			// while a lock 90 seconds old is taken over.
			SetLock("OTHER", DateTime.UtcNow);
			Assert.False(ChargeEntryMsgListPresenter.Launch());
			Assert.Equal(new[] { "This feature is currently in use by 'OTHER'" }, views.Messages);

			SetLock("OTHER", DateTime.UtcNow.AddSeconds(-90));
			var list = OpenList();
			Assert.StartsWith("TESTER|", LockVal());
			list.Close();
			Assert.Null(LockVal());
		}

		static ChargeEntryMsgModel.Rule Rule(string message, Action<ChargeEntryMsgModel.Rule> set)
		{
			var rule = new ChargeEntryMsgModel.Rule { Message = message };
			set(rule);
			return rule;
		}

		static BillingData_1 Billing(string fac, string[] insCodes, params (string tranCode, DateTime dos)[] lines)
		{
			// Location, billing provider and line provider are fixed; only facility, insurance
			// codes and lines vary.
			var data = new BillingData_1 { Fac = fac, Loc = "OFF1", BillingProv = "DR01", InsCode = insCodes };
			foreach (var line in lines)
				data.Lines.Add(new LineData_1 { TranCode = line.tranCode, LineProv = "DR02", DateOfService = line.dos });
			return data;
		}

		[Fact]
		public void ChargeEntryCheckShowsTheMessagesOfMatchingActiveRules()
		{
			var views = TestViewFactory.Install();
			// The first billing below matches header (location compared without regard to case:
			// off1 against OFF1), secondary BCBS (BCBS is its second insurance code), HMO, and
			// same day (99213 and LAB on one date); primary BCBS, inactive and never must not
			// show.
			ChargeEntryMsgModel.SaveRules(new List<ChargeEntryMsgModel.Rule>
			{
				Rule("header", r => { r.Facs.Add("MAIN"); r.Locs.Add("off1"); r.HdrProvs.Add("DR01"); }),
				Rule("secondary BCBS", r => { r.InsCodes.Add("BCBS"); r.InsPrio = 2; }),
				Rule("primary BCBS", r => { r.InsCodes.Add("BCBS"); r.InsPrio = 1; }),
				Rule("HMO", r => r.InsCats.Add("HMO")),
				Rule("same day", r => { r.TranCodes1.Add("99213"); r.TranCodes2.Add("LAB"); }),
				Rule("inactive", r => r.Inactive = true),
				Rule("never", r => r.TranCodes1.Add("X999")),
			});
			var day = new DateTime(2026, 3, 2);

			// Answering the shown messages with Cancel makes RunRules return false.
			views.Answers.Enqueue(ViewFactory.ModalResult.Cancel);
			Assert.False(ChargeEntryMsgModel.RunRules(Billing("MAIN", new[] { "AETNA", "BCBS", "" }, ("99213", day), ("LAB", day))));
			var shown = Assert.Single(views.Messages);
			// All matching messages appear in one box, each followed by a line break.
			foreach (var message in new[] { "header", "secondary BCBS", "HMO", "same day" })
				Assert.Contains(message + "\r\n", shown);
			foreach (var message in new[] { "primary BCBS", "inactive", "never" })
				Assert.DoesNotContain(message, shown);

			views.Messages.Clear();
			// A billing at facility NORTH with insurance MCR, with LAB a day after 99213, matches
			// no rule, so nothing is shown and RunRules returns true.
			Assert.True(ChargeEntryMsgModel.RunRules(Billing("NORTH", new[] { "MCR", "", "" }, ("99213", day), ("LAB", day.AddDays(1)))));
			Assert.Empty(views.Messages);
		}
	}
}
