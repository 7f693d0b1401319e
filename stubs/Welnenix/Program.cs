// Stand-in for the Welnenix host program: its MDI main window, a menu that starts each module,
// and Save Billing, which runs the charge entry check on a billing of the practice database.
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using DalnoBex.Modules.ARTool2;
using DalnoBex.Modules.ChargeEntryMsg;
using DalnoBex.Modules.MovePatientCredit;
using DalnoBex.Modules.PatientExport2;
using Welnenix.Platform.Types.ChargeEntryMsg;

namespace Welnenix
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			// The practices run Welnenix with US settings (dates M/D/Y, dollars).
			CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			Application.EnableVisualStyles();
			Application.Run(new MainForm());
		}
	}

	class MainForm : Form
	{
		public MainForm()
		{
			Text = "Welnenix";
			IsMdiContainer = true;
			StartPosition = FormStartPosition.Manual;
			Bounds = new System.Drawing.Rectangle(0, 0, 1200, 860);
			var menu = new MenuStrip();
			var modules = new ToolStripMenuItem("&Modules");
			modules.DropDownItems.Add("&A/R Tracking", null, (s, a) => Run(MainPresenter.Launch));
			modules.DropDownItems.Add("&Move Patient Credit", null, (s, a) => Run(() => MPC_MainPresenter.Launch()));
			modules.DropDownItems.Add("&Charge Entry Messages", null, (s, a) => Run(() => ChargeEntryMsgListPresenter.Launch()));
			modules.DropDownItems.Add("&Patient Export", null, (s, a) => Run(PE2_MainPresenter.Launch));
			modules.DropDownItems.Add(new ToolStripSeparator());
			modules.DropDownItems.Add("&Save Billing...", null, (s, a) => Run(SaveBilling));
			modules.DropDownItems.Add(new ToolStripSeparator());
			modules.DropDownItems.Add("E&xit", null, (s, a) => Close());
			menu.Items.Add(modules);
			MainMenuStrip = menu;
			Controls.Add(menu);
		}

		private void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, "Welnenix", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void SaveBilling()
		{
			var billing = Prompt("Save Billing", "Billing number:");
			if (billing == null)
				return;
			var data = BillingData.Load(int.Parse(billing));
			if (data == null)
				MessageBox.Show(this, $"Billing {billing} was not found.", "Save Billing");
			else if (ChargeEntryMsgModel.RunRules(data))
				MessageBox.Show(this, $"Billing {billing} would be saved.", "Save Billing");
			else
				MessageBox.Show(this, $"Billing {billing} was not saved.", "Save Billing");
		}

		private string Prompt(string title, string label)
		{
			using (var form = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new System.Drawing.Size(300, 80), MinimizeBox = false, MaximizeBox = false })
			{
				var box = new TextBox { Name = "Value", Left = 120, Top = 10, Width = 170 };
				var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 134, Top = 45 };
				var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 215, Top = 45 };
				form.Controls.AddRange(new Control[] { new Label { Text = label, Left = 10, Top = 13, Width = 110 }, box, ok, cancel });
				form.AcceptButton = ok;
				form.CancelButton = cancel;
				return form.ShowDialog(this) == DialogResult.OK && box.Text.Trim() != "" ? box.Text.Trim() : null;
			}
		}
	}
}
