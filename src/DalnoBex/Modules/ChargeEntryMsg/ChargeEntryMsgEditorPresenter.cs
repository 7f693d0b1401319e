/*
 * Edits a charge entry message rule in a modal view. Launch builds the presenter, which works on a
 * converted copy of the passed rule, shows it, and returns that copy only when the view closes
 * with OK. OnOk keeps the view open while the message is empty.
 */
using Welnenix.DataAccessLayer;

namespace DalnoBex.Modules.ChargeEntryMsg
{
	class ChargeEntryMsgEditorPresenter : Presenter
	{
    internal ChargeEntryMsgModel.Rule RuleRec;
		internal ChargeEntryMsgEditorPresenter(ChargeEntryMsgModel.Rule ruleRec, bool isNew)
		{
			Title = $"{(isNew ? "New" : "Edit")} Charge Entry Message";
      //  make a copy that we can return to the calling form
      RuleRec = (ChargeEntryMsgModel.Rule)DynamicCall.Convert(this.GetType().Assembly, ruleRec);
    }
    internal static ChargeEntryMsgModel.Rule Launch(ChargeEntryMsgModel.Rule ruleRec, bool isNew)
    {
      var presenter = new ChargeEntryMsgEditorPresenter(ruleRec, isNew);

      var ret = ViewFactory.Inst.ShowModal(presenter, null);
      if (ret == ViewFactory.ModalResult.OK) return presenter.RuleRec;
      return null;
    }
    internal string Title
    {
      get; private set;
    }
    internal void OnOk()
    {
      // Only the empty string is rejected, so a null or all-space message passes this check.
      if (RuleRec.Message == "")
      {
        ViewFactory.Inst.ShowError("Message is required.");
        return;
      }

      View.Close(ViewFactory.ModalResult.OK);
    }
	}
}
