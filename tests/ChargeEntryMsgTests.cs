using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DalnoBex.Modules.ChargeEntryMsg;
using Xunit;

namespace DalnoBex.Tests
{
	public class ChargeEntryMsgTests
	{
		[Fact]
		public void EditorRequiresAMessageAndReturnsAnEditedCopy()
		{
			var views = TestViewFactory.Install();
			var rule = new ChargeEntryMsgModel.Rule { Message = "" };
			rule.InsCodes.Add("BC");
			bool openAfterEmptyOk = false;
			Ui.When<ChargeEntryMsgEditorView>(v => true, v =>
			{
				Ui.Click(v, "OkCtl");
				openAfterEmptyOk = v.Visible;
				Ui.Ctl<TextBox>(v, "Message").Text = "Check the referral";
				Ui.Ctl<TextBox>(v, "InsCodes").Text = "BC, MC";
				Ui.Ctl<RadioButton>(v, "InsPrio2").Checked = true;
				Ui.Click(v, "OkCtl");
			});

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
			Assert.True(ChargeEntryMsgListPresenter.Launch());
			return Ui.Open<ChargeEntryMsgListView>(v => v.Presenter.Rules != null && !v.UseWaitCursor);
		}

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
				stmt.AddPar("val", user + "|" + utc.ToString("O"));
				stmt.Exec("insert into [LTC_GT]([key], [val]) values('ChargeEntryMsg.Lock', @val)");
			}
		}

		[Fact]
		public void NewRuleIsSavedAndListedOnTheNextOpen()
		{
			var views = TestViewFactory.Install();
			ChargeEntryMsgModel.SaveRules(new List<ChargeEntryMsgModel.Rule>());
			var list = OpenList();
			Assert.StartsWith("TESTER|", LockVal());
			Ui.When<ChargeEntryMsgEditorView>(v => true, v =>
			{
				Ui.Ctl<TextBox>(v, "Message").Text = "Ask for the referral";
				Ui.Ctl<TextBox>(v, "InsCodes").Text = "MC";
				Ui.Click(v, "OkCtl");
			});
			Ui.Click(list, "NewCtl");
			Ui.Click(list, "SaveCtl");
			list.Close();
			Assert.Empty(views.Messages);
			Assert.Null(LockVal());

			list = OpenList();
			var items = Ui.Ctl<ListView>(list, "RuleListCtl").Items.Cast<ListViewItem>().ToList();
			list.Close();
			Assert.Single(items);
			Assert.Contains(items[0].SubItems.Cast<ListViewItem.ListViewSubItem>(), s => s.Text == "Ask for the referral");
			Assert.Contains(items[0].SubItems.Cast<ListViewItem.ListViewSubItem>(), s => s.Text == "MC");
		}

		[Fact]
		public void ScreenLockedByAnotherUserUntilItIsAMinuteOld()
		{
			var views = TestViewFactory.Install();
			SetLock("OTHER", DateTime.UtcNow);
			Assert.False(ChargeEntryMsgListPresenter.Launch());
			Assert.Equal(new[] { "This feature is currently in use by 'OTHER'" }, views.Messages);

			SetLock("OTHER", DateTime.UtcNow.AddSeconds(-90));
			var list = OpenList();
			Assert.StartsWith("TESTER|", LockVal());
			list.Close();
			Assert.Null(LockVal());
		}
	}
}
