// Stand-in for the Welnenix host interface (the legacy core supplies the real one).
// Only the members the modules call: host screens are plain dialogs and messages that name
// what the host would open.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using Welnenix.Legacy;
using Welnenix.Platform.Types.ARTool2;
using Welnenix.Platform.Types.LegacyLaunch;

namespace DalnoBex
{
	public static class LtCoreInterface
	{
		public static Form GetMainForm_1()
		{
			return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.IsMdiContainer);
		}

		public static string GetLoggedInUser()
		{
			return ConfigurationManager.AppSettings["User"] ?? Environment.UserName;
		}

		public static string GetLoggedInUser_1()
		{
			return GetLoggedInUser();
		}

		public static bool ToolsSecurityIsUserAllowed_1(int securityItem)
		{
			return true;
		}

		public static string[] GetTranslateTable(TranslateTable table)
		{
			switch (table)
			{
				case TranslateTable.Gender:
					return new[] { "Male", "Female", "Unknown" };
				default:
					return new[] { "Commercial", "Medicare", "Medicaid", "Champus", "Workers Comp", "Blue Cross", "HMO", "Other" };
			}
		}

		public static Dictionary<string, object> GetRecordDefaults(string table)
		{
			var vals = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			using (var con = DalnoBex.NewPracticeCon(true))
			using (var stmt = con.NewStmt())
			using (var defStmt = con.NewStmt())
			{
				stmt.AddPar("table", table.ToLowerInvariant());
				stmt.Open("select column_name, data_type, column_default from information_schema.columns where table_name = @table and coalesce(column_default, '') not like 'nextval%' order by ordinal_position");
				while (stmt.Read())
				{
					string type = stmt.S("data_type");
					if (stmt.S("column_default") != null && defStmt.Open("select " + stmt.S("column_default") + " v"))
						vals[stmt.S("column_name")] = defStmt.O("v");
					else if (type.Contains("char") || type == "text")
						vals[stmt.S("column_name")] = "";
					else if (type.Contains("int") || type == "numeric" || type == "real" || type == "double precision")
						vals[stmt.S("column_name")] = 0;
					else
						vals[stmt.S("column_name")] = null;
				}
			}
			return vals;
		}

		public static void AuditLog_1(string chart, int billing, int itemType, int logType, string text)
		{
			using (var con = DalnoBex.NewPracticeCon(true))
			using (var stmt = con.NewStmt())
				stmt.Insert("Audit Log", "Chart", chart, "Billing", billing, "Item Type", itemType, "Log Type", logType,
					"Description", text, "User", GetLoggedInUser(), "Logged", DateTime.Now);
		}

		public static string LaunchLegacyLookupDialog(LookupType type, IWin32Window owner, string current, bool multiSelect)
		{
			var vals = Ask(owner, type + " Lookup", multiSelect ? "Codes (comma separated):" : "Code:", current);
			return vals == null ? "" : vals[0].Replace(" ", "");
		}

		public static string LaunchLegacyLookupDialog_1(LookupType type, IWin32Window owner, string current, bool multiSelect)
		{
			return LaunchLegacyLookupDialog(type, owner, current, multiSelect);
		}

		public static AssignAgentParams LaunchAssignAgentDlg_1(IntPtr owner, string agent, bool reassign)
		{
			var vals = Ask(Control.FromHandle(owner), reassign ? "Change Agent, Task or Due Date" : "Assign Agent and Task",
				"Agent:", agent, "Task:", "", "Due date:", DateTime.Today.AddDays(7).ToShortDateString());
			DateTime due;
			if (vals == null || !DateTime.TryParse(vals[2], out due))
				return null;
			return new AssignAgentParams { User = vals[0], Task = vals[1], DueDate = due };
		}

		public static void LaunchChargesPaymentsView_1(string chart, int billing)
		{
			Show("Charges and Payments", $"chart {chart}, billing {billing}");
		}

		public static void LaunchPatientView_1(string chart)
		{
			Show("Patient", $"chart {chart}");
		}

		public static void LaunchInsuranceView_1(string code)
		{
			Show("Insurance", $"code {code}");
		}

		public static void LaunchBillFlashEview_1(string chart)
		{
			Show("eView", $"chart {chart}");
		}

		public static void LaunchCollectionNotesViewAppend_1(List<int> billings)
		{
			Show("A/R Notes", "billings " + string.Join(", ", billings));
		}

		public static void LaunchCollectionDetailView_1(ManagedCollectItem item)
		{
			Show("A/R Tracking Details", $"chart {item.szChart}, billing {item.BillingNo}, agent {item.szCollectAgent}, task {item.szTaskCode}, responsible {item.szResponsibleCode}");
		}

		private static void Show(string screen, string what)
		{
			MessageBox.Show(GetMainForm_1(), $"The host would open {screen}: {what}.", screen);
		}

		// A small dialog of labelled text boxes; null when cancelled.
		private static string[] Ask(IWin32Window owner, string title, params string[] promptsAndValues)
		{
			using (var form = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterParent })
			{
				var boxes = new List<TextBox>();
				int y = 10;
				for (int i = 0; i < promptsAndValues.Length; i += 2)
				{
					form.Controls.Add(new Label { Text = promptsAndValues[i], Left = 10, Top = y + 3, Width = 140 });
					var box = new TextBox { Name = "Value" + i / 2, Text = promptsAndValues[i + 1], Left = 150, Top = y, Width = 200 };
					form.Controls.Add(box);
					boxes.Add(box);
					y += 28;
				}
				var ok = new Button { Name = "OK", Text = "OK", DialogResult = DialogResult.OK, Left = 194, Top = y + 5 };
				var cancel = new Button { Name = "Cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 275, Top = y + 5 };
				form.Controls.Add(ok);
				form.Controls.Add(cancel);
				form.AcceptButton = ok;
				form.CancelButton = cancel;
				form.ClientSize = new System.Drawing.Size(362, y + 40);
				return form.ShowDialog(owner) == DialogResult.OK ? boxes.Select(b => b.Text.Trim()).ToArray() : null;
			}
		}
	}
}

namespace Welnenix.Security
{
	public static class MfcUserSecurity
	{
		public const int PSI_PATIENTS = 1;
		public const int PSI_CHARGES_AND_PAYMENTS = 2;
		public const int PSI_INSURANCE_COMPANIES = 3;
		public const int PSI_COLLECTION_ADMIN = 4;
		public const int PSI_COLLECTION_NOTES = 5;
		public const int PSI_NDC_SP_TRANSMIT = 6;
	}
}

namespace Welnenix.Legacy
{
	public enum TranslateTable { Gender, InsuranceType }
}
