/*
 * Windows Forms base for the views that hands closing over to its presenter.
 * Presenter.OnViewClosing can veto a close and receives the dialog result cast to a ModalResult,
 * which Close(res) sets before closing. OnViewClosed follows once the form has closed.
 */
using System.Windows.Forms;

namespace DalnoBex
{
	/// <summary>
	/// Base of the Windows Forms views: a form that knows its presenter.
	/// </summary>
	public class WfViewBase<P> : Form, IView where P : Presenter
	{
		public P Presenter { get; set; }

		public Form Form => this;

		internal virtual void OnPresenterReady()
		{
		}

		public void SetBusy(bool busy)
		{
			UseWaitCursor = busy;
			Cursor = busy ? Cursors.WaitCursor : Cursors.Default;
		}

		public void Close(ViewFactory.ModalResult res)
		{
			DialogResult = (DialogResult)res;
			Close();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (!e.Cancel && Presenter != null && !Presenter.OnViewClosing((ViewFactory.ModalResult)DialogResult))
				e.Cancel = true;
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			Presenter?.OnViewClosed();
		}
	}
}
