using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DalnoBex;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalnoBex.Tests
{
	/// <summary>
	/// The program's view factory, answering message boxes and file dialogs as a user would.
	/// </summary>
	class TestViewFactory : WfViewFactory
	{
		public List<string> Messages = new List<string>();
		public Queue<ModalResult> Answers = new Queue<ModalResult>();
		public string FileName;

		public static TestViewFactory Install()
		{
			// en-US makes "$" amounts and decimal points match the expected strings.
			CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			var views = new TestViewFactory();
			// Setting Inst routes the program's message boxes and file dialogs here.
			Inst = views;
			// Continuations of the presenters' awaits come back to this thread, as in the program.
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			return views;
		}

		public override ModalResult MessageBox(string title, string text, MessageBoxType type)
		{
			Messages.Add(text);
			// Prompts with no queued answer get OK.
			return Answers.Count > 0 ? Answers.Dequeue() : ModalResult.OK;
		}

		/// <summary>
		/// Both file dialogs return FileName, which is null when unset.
		/// </summary>
		public override string SaveFileDlg(string title, string filter, string initialPath, bool promptOverwrite, IView owner = null) => FileName;

		public override string OpenFileDlg(string title, string filter, string initialPath, IView owner = null) => FileName;
	}

	static class Ui
	{
		/// <summary>
		/// Acts on the first shown form of type T once ready says so, from within the message loop
		/// that is running then (a modal dialog's, or Pump's).
		/// </summary>
		public static void When<T>(Func<T, bool> ready, Action<T> act) where T : Form
		{
			// A Forms timer ticks on this thread inside whatever message loop runs, including a
			// modal dialog's.
			var timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += (s, a) =>
			{
				var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && ready(f));
				if (form == null)
					return;
				// Disposed before act, so a modal loop started by act cannot bring a second tick.
				timer.Dispose();
				act(form);
			};
			timer.Start();
		}

		public static void Pump(Func<bool> until, int timeoutMs = 20000)
		{
			var end = DateTime.Now.AddMilliseconds(timeoutMs);
			while (!until())
			{
				if (DateTime.Now > end)
					throw new TimeoutException("The screen did not get there in time.");
				Application.DoEvents();
				// The sleep keeps the wait from spinning the CPU. The timeout stops a screen that
				// never becomes ready from hanging the run.
				Thread.Sleep(10);
			}
		}

		/// <summary>
		/// Pumps messages until a shown form of type T is ready, and returns it.
		/// </summary>
		public static T Open<T>(Func<T, bool> ready) where T : Form
		{
			T form = null;
			Pump(() => (form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && ready(f))) != null);
			return form;
		}

		public static void Wait(System.Threading.Tasks.Task task)
		{
			Pump(() => task.IsCompleted);
			// GetResult rethrows the task's exception.
			task.GetAwaiter().GetResult();
		}

		public static T Ctl<T>(Control parent, string name) where T : Control
		{
			return (T)Welnenix.GUI.Util.FindControl(parent, name);
		}

		public static void Click(Control parent, string name)
		{
			Ctl<Button>(parent, name).PerformClick();
		}
	}
}
