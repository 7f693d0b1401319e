/*
 * Abstract front for showing the presenters' views and the standard dialogs. The static Inst
 * selects the Windows Forms implementation. The concrete helpers send each error display through
 * MessageBox with the Error type.
 */
using System;

namespace DalnoBex
{
	/// <summary>
	/// Creates the views of the presenters and shows the common dialogs.
	/// </summary>
	public abstract class ViewFactory
	{
		public static ViewFactory Inst = new WfViewFactory();

		/// <summary>
		/// Numbered like Windows Forms' DialogResult, so WfViewBase can cast directly between the
		/// two.
		/// </summary>
		public enum ModalResult { None = 0, OK = 1, Cancel = 2, Abort = 3, Retry = 4, Ignore = 5, Yes = 6, No = 7 }

		public enum MessageBoxType { Info, Error, OkCancelInfo, OkCancelQuestion, YesNo, YesNoCancel }

		public abstract void ShowMDI<PresenterType>(PresenterType p) where PresenterType : Presenter;

		public abstract ModalResult ShowModal<PresenterType>(PresenterType p, IView owner = null) where PresenterType : Presenter;

		public abstract ModalResult MessageBox(string title, string text, MessageBoxType type);

		public abstract string SaveFileDlg(string title, string filter, string initialPath, bool promptOverwrite, IView owner = null);

		public abstract string OpenFileDlg(string title, string filter, string initialPath, IView owner = null);

		public void ShowError(string format, params object[] args)
		{
			ShowErrorWithTitle("Error", format, args);
		}

		public void ShowErrorWithTitle(string title, string format, params object[] args)
		{
			// string.Format runs only when arguments are given. A message with literal braces and
			// no arguments is therefore shown as it is instead of throwing a FormatException.
			MessageBox(title, args.Length == 0 ? format : string.Format(format, args), MessageBoxType.Error);
		}

		public void ShowException(Exception exception, bool details = false)
		{
			MessageBox("Error", details ? exception.ToString() : exception.Message, MessageBoxType.Error);
		}
	}
}
