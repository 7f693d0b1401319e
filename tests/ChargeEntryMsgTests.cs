using DalnoBex.Modules.ChargeEntryMsg;
using System.Windows.Forms;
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
	}
}
