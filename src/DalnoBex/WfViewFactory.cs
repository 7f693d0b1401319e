/*
 * Creates WinForms views for presenters and shows them as MDI children or modal dialogs; it also
 * wraps message boxes and file dialogs. The view type is found by reflection from the presenter's
 * full type name, built through its parameterless constructor, and linked both ways with the
 * presenter. Once the form is shown, the presenter's async setup runs while the view is marked
 * busy. The view is told it is ready only after that setup succeeds, and a failure is reported and
 * closes the view.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace DalnoBex
{
	/// <summary>
	/// Represents an implementation of ViewFactory that uses .NET Winforms.
	/// </summary>
	public class WfViewFactory : ViewFactory
	{
		public override void ShowMDI<PresenterType>(PresenterType p)
		{
			WfViewBase<PresenterType> view;
			try
			{
				// Failures here, including failed reflection lookups, are reported below and no
				// view is shown.
				view = CreateViewForPresenter(p);
				view.Presenter = p;
				p.View = view;
				view.MdiParent = LtCoreInterface.GetMainForm_1();
				// Setup waits for Shown so the form is visible while busy; the async handler
				// catches its own exceptions, since they cannot reach the outer catch.
				view.Shown += async (s, a) =>
				{
					try
					{
						view.SetBusy(true);
						await p.OnViewCreatedAsync();
						view.SetBusy(false);
						view.OnPresenterReady();
					}
					catch (Exception e)
					{
						ShowException(e, true);
						view.Close();
					}
				};
				view.Show();
			}
			catch (Exception e)
			{
				ShowException(e, true);
			}
		}

		public override ModalResult ShowModal<PresenterType>(PresenterType p, IView owner = null)
		{
			// Forms shown with ShowDialog are not disposed on close, so the using block disposes
			// this one after the dialog returns.
			using (var view = CreateViewForPresenter(p))
			{
				view.Presenter = p;
				p.View = view;
				view.Shown += async (s, a) =>
				{
					try
					{
						view.SetBusy(true);
						await p.OnViewCreatedAsync();
					}
					catch (Exception e)
					{
						ShowException(e, true);
						view.Close();
						// Returning skips OnPresenterReady, while the finally block still clears
						// the busy state.
						return;
					}
					finally
					{
						view.SetBusy(false);
					}
					view.OnPresenterReady();
				};
				// The cast carries the DialogResult's underlying value into ModalResult.
				return (ModalResult)(owner == null ?
					view.ShowDialog() : view.ShowDialog((Form)owner));
			}
		}

		public override ModalResult MessageBox(string title, string text, MessageBoxType type)
		{
			MessageBoxButtons btns = MessageBoxButtons.OK;
			// For example, OkCancelInfo gives OK/Cancel with the information icon, Error gives OK
			// with the error icon, and any type not listed gets OK with information.
			if (type == MessageBoxType.OkCancelQuestion || type == MessageBoxType.OkCancelInfo)
				btns = MessageBoxButtons.OKCancel; 
			else if (type == MessageBoxType.YesNo)
				btns = MessageBoxButtons.YesNo; 
			else if (type == MessageBoxType.YesNoCancel)
				btns = MessageBoxButtons.YesNoCancel;

			MessageBoxIcon icon = MessageBoxIcon.Information;
			if (type == MessageBoxType.OkCancelQuestion
					|| type == MessageBoxType.YesNo
					|| type == MessageBoxType.YesNoCancel)
				icon = MessageBoxIcon.Question;
			else if (type == MessageBoxType.Error)
				icon = MessageBoxIcon.Error;

			return (ModalResult)System.Windows.Forms.MessageBox.Show(text, title, btns, icon);
		}

        public override string SaveFileDlg(string title, string filter, string initialPath, bool promptOverwrite, IView owner = null)
        {
            using (var dlg = new System.Windows.Forms.SaveFileDialog())
            {
                dlg.Filter = filter;
                dlg.FilterIndex = 0;
                dlg.RestoreDirectory = true;
                dlg.Title = title;
                dlg.InitialDirectory = initialPath;
                dlg.OverwritePrompt = promptOverwrite;
                // A cancelled dialog yields null, not an empty path.
                return (owner == null ?
                    dlg.ShowDialog() : dlg.ShowDialog((Form)owner)) == DialogResult.OK ?
                        dlg.FileName : null;
            }
        }

        public override string OpenFileDlg(string title, string filter, string initialPath, IView owner = null)
        {
            using (var dlg = new System.Windows.Forms.OpenFileDialog())
            {
                dlg.Filter = filter;
                dlg.FilterIndex = 0;
                dlg.RestoreDirectory = true;
                dlg.Title = title;
                dlg.InitialDirectory = initialPath;
                // The dialog will not accept the name of a file that does not exist.
                dlg.CheckFileExists = true;
                return (owner == null ? 
                    dlg.ShowDialog() : dlg.ShowDialog((Form)owner)) == DialogResult.OK ? 
                        dlg.FileName : null;
            }
        }

        private WfViewBase<PresenterType> CreateViewForPresenter<PresenterType>(PresenterType p)
			where PresenterType : Presenter
		{
			// Create view depending on presenter type. The view type name is deduced
			// from the name of the presenter type: replacing 'Presenter' with 'View'.
			string presenterTypeName = typeof(PresenterType).FullName;

			if (!presenterTypeName.EndsWith("Presenter"))
				throw new Exception(string.Format(
					"WfViewFactory:CreateViewForPresenter - invalid presenter name '{0}'", presenterTypeName));

			// For example, "DalnoBex.OrderPresenter" becomes "DalnoBex.OrderView".
			string viewTypeName = presenterTypeName.Substring(
					0, presenterTypeName.Length - "Presenter".Length)
				+ "View";

			// A name without an assembly is looked up only in the calling assembly and mscorlib;
			// false gives null instead of throwing.
			Type viewType = Type.GetType(viewTypeName, false);
			if (viewType == null)
				throw new Exception(string.Format(
					"WfViewFactory:CreateViewForPresenter - view type '{0}' not found", viewTypeName));

			ConstructorInfo c = viewType.GetConstructor(Type.EmptyTypes);

			if (c == null)
				throw new Exception(string.Format(
					"WfViewFactory:CreateViewForPresenter - no constructor found for view type '{0}'", viewTypeName));

			// The cast throws if the view type does not derive from WfViewBase of this presenter
			// type.
			return (WfViewBase<PresenterType>)c.Invoke(null);
		}
	}
}
