/*
 * Runs a single MDI window that moves a patient-portion credit from one billing on a source chart
 * onto billings, or their nested lines, on a destination chart. Chart lookups load billing rows
 * through the model, CommitAmount stores typed amounts on destination rows, and CalcTotals keeps
 * TotalCredit and TotalRemaining in step after every change. OnPost checks those totals, posts
 * through the model, writes an audit entry and reloads both charts. Any difference between the two
 * totals marks unposted work, which PromptIfDirty guards before selections or charts change.
 * Per-user settings are read from object storage when the view is created and written back on
 * close.
 */
using DalnoBex.DalnoBexModel;
using LegacyLaunch = Welnenix.Platform.Types.LegacyLaunch;
using Welnenix.Platform.Types;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DalnoBex.Modules.MovePatientCredit
{
	public class MPC_MainPresenter : Presenter
	{
		internal List<MPC_Model.SrcBillRow> SrcBillRows = new List<MPC_Model.SrcBillRow>();
		internal List<MPC_Model.DestBillRow> DestBillRows = new List<MPC_Model.DestBillRow>();
		internal string SrcChart = "";
		internal string SrcPatName = "";
		internal string DestChart = "";
		internal string DestPatName = "";
		/// <summary>
		/// TotalCredit is the selected source billing's credit as a positive number, and
		/// TotalRemaining is that credit minus every applied amount. Both are zero when nothing is
		/// selected, so equal totals mean nothing has been entered.
		/// </summary>
		internal decimal TotalCredit = 0,
			TotalRemaining = 0;
		/// <summary>
		/// SelectedBillNo keeps the billing number so ReloadSrcChart can find the same billing
		/// again after the rows are replaced.
		/// </summary>
		internal int SelectedSrcIx = -1,
			SelectedBillNo = -1;
		internal string InitialChartNo;

		/// <summary>
		/// Settings is filled in OnViewCreatedAsync and serialized in OnViewClosed.
		/// </summary>
		internal UserSettings Settings;
		internal interface IMPC_MainView : IView
		{
			void RefreshSrcBillings();
			void RefreshDestBillings();
			void DrawTotals();
			void SelectBilling(int ix);
			void UpdateSettings();
			void DrawSrcChart();
			void DrawDestChart();
		}
		private IMPC_MainView View { get { return (IMPC_MainView)base.View; } }
		internal class UserSettings
		{
			public string SrcTranCode;
			public string DestTranCode;
			public string SrcGridLayout;
			public string DestGridLayout;
		}

		internal MPC_Model Model = new MPC_Model();

		private string User;
		private string ObjStorageClassName = "MovePatientCredit";

		/// <summary>
		/// Instance is cleared in OnViewClosed, so the next Launch opens a new window.
		/// </summary>
		private static MPC_MainPresenter Instance;

		const int ATI_MOVE_PATIENT_CREDIT = 223,
			ATL_MOVE_PATIENT_CREDIT = 23;

		private MPC_MainPresenter()
		{
		}

		/// <summary>
		/// The database check runs on every call, and an open window is focused rather than
		/// duplicated.
		/// </summary>
		internal static void Launch(string chartNo = "")
		{
			MPC_Model.CheckDb();
			if (Instance != null)
				Instance.View.Focus();
			else
			{
				Instance = new MPC_MainPresenter();
				Instance.InitialChartNo = chartNo;
				ViewFactory.Inst.ShowMDI(Instance);
			}
		}

		internal override Task OnViewCreatedAsync()
		{
			User = LtCoreInterface.GetLoggedInUser_1();
			string json = ObjectStorage.Load(ObjStorageClassName, "UserSettings", User);
			// When nothing is stored for this user, the settings start with every field null.
			Settings = json == null ? new UserSettings() : JsonConvert.DeserializeObject<UserSettings>(json);
			return base.OnViewCreatedAsync();
		}

		/// <summary>
		/// The base class may veto closing first, then unposted amounts may. After that, clearing
		/// both lists lets CalcTotals zero the totals.
		/// </summary>
		public override bool OnViewClosing(ViewFactory.ModalResult res)
		{
			if (!base.OnViewClosing(res))
				return false;
			else if (!PromptIfDirty(false))
				return false;			
			else
			{
				SrcBillRows.Clear();
				View.RefreshSrcBillings();
				DestBillRows.Clear();
				View.RefreshDestBillings();
				CalcTotals();
				return true;
			}
		}

		/// <summary>
		/// UpdateSettings runs before serialization so the view can copy its state into Settings.
		/// Model is then disposed and set to null, which makes LoadSrcChart and LoadDestChart
		/// return false if they are reached during teardown.
		/// </summary>
		public override void OnViewClosed()
		{
			base.OnViewClosed();
			TotalCredit = TotalRemaining = 0;
			View.UpdateSettings();
			ObjectStorage.Save(ObjStorageClassName, "UserSettings", User, User, JsonConvert.SerializeObject(Settings), ObjectStorage.SaveMode.Both);
			if (Model != null) Model.Dispose();
			Instance = null;
			Model = null;
		}

		internal void OnSrcChartLookup(string chartNo)
		{
			// An empty result leaves the current chart in place, but the chart display is redrawn
			// either way.
			string selectedChartNo = LtCoreInterface.LaunchLegacyLookupDialog_1(LegacyLaunch.LookupType.Patient, View.Form, chartNo, false);
			if (string.IsNullOrWhiteSpace(selectedChartNo) == false)
				this.LoadSrcChart(selectedChartNo);
			View.DrawSrcChart();
		}

		internal void OnDestChartLookup(string chartNo)
		{
			string selectedChartNo = LtCoreInterface.LaunchLegacyLookupDialog_1(LegacyLaunch.LookupType.Patient, View.Form, chartNo, false);
			if (string.IsNullOrWhiteSpace(selectedChartNo) == false)
				this.LoadDestChart(selectedChartNo);
			View.DrawDestChart();
		}
		
		
		/// <summary>
		/// The checks run in a fixed order, and only the first failure is shown. With a credit of
		/// 100.00, no entries leaves both totals at 100.00, so "Nothing to Post" appears. Applying
		/// 100.005 leaves -0.005, which is inside the one-cent tolerance and passes.
		/// </summary>
		internal void OnPost(string srcTranCode, string destTranCode)
		{
			if (SelectedSrcIx == -1)
				ViewFactory.Inst.ShowErrorWithTitle("No Billing Selected", "Select a billing in the Move Credit From section.");
			else if (TotalCredit == TotalRemaining)
				ViewFactory.Inst.ShowErrorWithTitle("Nothing to Post", "Enter at least one amount in the Move Credit To section.");
			else if (TotalRemaining <= -0.01m)
				ViewFactory.Inst.ShowErrorWithTitle("Available Credit Exceeded", "The amounts in the Move Credit To section cannot exceed the credit amount for the selected billing ({0:C})", TotalCredit);
			else if (string.IsNullOrWhiteSpace(srcTranCode) || string.IsNullOrWhiteSpace(destTranCode))
				ViewFactory.Inst.ShowErrorWithTitle("Transaction Code Not Selected", "Select transaction codes to use from the Transaction Codes section.");
			else
			{
				var src = SrcBillRows[SelectedSrcIx];
				if (Model.Post(src, DestBillRows, srcTranCode, destTranCode))
				{
					var sb = new StringBuilder();
					// Each destination row's total is its own Apply plus its lines' Apply amounts,
					// and rows totalling zero or less are left out. A row for chart A, billing 5,
					// with Apply 10 and one line at 2.50 adds "(A/5, 12.50)". The insert below
					// then prefixes the moved total, giving "12.50: Move To (A/5, 12.50)".
					for (int i = 0; i < DestBillRows.Count; i++) {
						decimal value = DestBillRows[i].Apply;
						if (DestBillRows[i].Lines != null) {
							foreach (var x in DestBillRows[i].Lines) {
								if (x.Apply != 0) { 
									value += x.Apply; 
								}
							}
						}
						if (value > 0) {
							sb.AppendFormat("{0}({1}/{2}, {3:F2})", sb.Length > 0 ? ", " : "", DestBillRows[i].ChartNo, DestBillRows[i].BillingNo, value);
						}
					}
					sb.Insert(0, string.Format("{0:F2}: Move To ", TotalCredit - TotalRemaining));
					LtCoreInterface.AuditLog_1(src.ChartNo, src.BillingNo, ATI_MOVE_PATIENT_CREDIT, ATL_MOVE_PATIENT_CREDIT, sb.ToString());

					// The destination is reloaded before the source because ReloadSrcChart calls
					// CalcTotals, which sums DestBillRows; this way the totals come from the
					// freshly loaded rows. The transaction codes are remembered only after a post
					// succeeds.
					ReloadDestChart();
					ReloadSrcChart();
					CalcTotals();

					Settings.SrcTranCode = srcTranCode;
					Settings.DestTranCode = destTranCode;
				}
			}
		}

		

		/// <summary>
		/// If the user declines to discard entered amounts, the view is pointed back at the old
		/// row. Otherwise the destination is reloaded to drop those amounts before the new
		/// selection is recorded.
		/// </summary>
		internal void OnSrcBillingSelected(int billIx)
		{
			if (billIx != -1 && SrcBillRows[billIx].BillingNo == SelectedBillNo)
				return; // re-selected the same one, don't do anything
			else if (!PromptIfDirty(true))
				View.SelectBilling(SelectedSrcIx); // go back to the same one
			else
			{
				ReloadDestChart();
				SelectedSrcIx = billIx;
				SelectedBillNo = billIx == -1 ? -1 : SrcBillRows[billIx].BillingNo;
				CalcTotals();
			}
		}



		/// <summary>
		/// A credit balance is stored as a negative Balance and is flipped here. For example, a
		/// Balance of -150 with 40 applied to a row and 10 to a line gives TotalCredit 150 and
		/// TotalRemaining 100. The bounds check covers an index left over from a list that has
		/// since been replaced.
		/// </summary>
		internal void CalcTotals()
		{
			TotalCredit = TotalRemaining = 0;
			if (SelectedSrcIx != -1 && SelectedSrcIx < SrcBillRows.Count)
			{
				TotalCredit = SrcBillRows[SelectedSrcIx].Balance;
				decimal totalApplied = 0;
				foreach (var d in DestBillRows)  {
					totalApplied += d.Apply; 
					if (d.Lines != null) {
						foreach (var item in d.Lines) {
							totalApplied += item.Apply;
						}
					}
				}
				TotalCredit *= -1; // convert patient portion credit balance to a positive value for this calculation
				TotalRemaining = TotalCredit - totalApplied;
			}
			View.DrawTotals();
		}

		/// <summary>
		/// FindIndex yields -1 when the previously selected billing is no longer loaded. The
		/// returned flag is the lock indicator from LoadBillings.
		/// </summary>
		private bool ReloadSrcChart()
		{
			var patientLock = false;
			if (SrcChart == "") SrcBillRows.Clear();
			else
			{
				var t = MPC_Model.SrcBillRow.LoadBillings(Model, SrcChart);
				this.SrcBillRows = t.Item1;
				patientLock = t.Item2;
			}
			SelectedSrcIx = SrcBillRows.FindIndex(r => r.BillingNo == SelectedBillNo);
			
			CalcTotals();
			View.RefreshSrcBillings();
			View.SelectBilling(SelectedSrcIx);

			return patientLock;
		}

		/// <summary>
		/// A trimmed chart number equal to the current one returns true without reloading. If the
		/// user declines the discard, the old chart is redrawn and false is returned. Both sides
		/// are reloaded because the selected credit and the applied amounts must match the same
		/// pair of charts. A lock message takes precedence over the no-data message, and the first
		/// billing is selected automatically.
		/// </summary>
		internal bool LoadSrcChart(string chartNo, bool showNoDataErrors = true)
		{
			if (Model == null)
				return false; // can happen during mdi tear down
			chartNo = chartNo.Trim();
			if (chartNo == SrcChart)
				return true;
			if (!PromptIfDirty(true))
			{
				View.DrawSrcChart();
				return false;
			}
			SrcChart = chartNo;
			SrcPatName = Model.MakePatName(chartNo);
			View.DrawSrcChart();
			Model.UnlockBillings();
			var hasPatientLockSource = ReloadSrcChart();
			var hasPatientLockDest = ReloadDestChart();
			CalcTotals();
			if (SrcChart != "")
			{
				bool hasPatientLock = hasPatientLockSource || hasPatientLockDest;

				if (hasPatientLock)
				{
					ShowLockedBillingsMessage(SrcBillRows.Count == 0);
				}
				else if((SrcBillRows.Count == 0) && showNoDataErrors)
				{
					ShowNoDataMessage(chartNo, true);
				}					
				if (SrcBillRows.Count > 0)
					View.SelectBilling(0);
			}
			return true;
		}


		/// <summary>
		/// No totals are recalculated here, so each caller runs CalcTotals itself.
		/// </summary>
		private bool ReloadDestChart()
		{
			var patientLock = false;
			if (DestChart == "") DestBillRows.Clear();
			else
			{
				var t = MPC_Model.DestBillRow.LoadBillings(Model, DestChart);
				this.DestBillRows = t.Item1;
				patientLock = t.Item2;
			}

			View.RefreshDestBillings();

			return patientLock;
		}


		/// <summary>
		/// Works like LoadSrcChart for the destination side, except that no row is selected
		/// automatically.
		/// </summary>
		internal bool LoadDestChart(string chartNo, bool showNoDataErrors = true)
		{
			if (Model == null)
				return false; // can happen during mdi tear down
			chartNo = chartNo.Trim();
			if (chartNo == DestChart)
				return true;
			if (!PromptIfDirty(true))
			{
				View.DrawDestChart();
				return false;
			}
			DestChart = chartNo;
			DestPatName = Model.MakePatName(chartNo);
			View.DrawDestChart();
			Model.UnlockBillings();
			var hasPatientLockDest = ReloadDestChart();
			var hasPatientLockSrc = ReloadSrcChart();
			CalcTotals();
			if (DestChart != "")
			{
				bool hasPatientLock = hasPatientLockDest || hasPatientLockSrc;

				if (hasPatientLock)
				{
					ShowLockedBillingsMessage(DestBillRows.Count == 0);
				}
				else if((DestBillRows.Count == 0) && showNoDataErrors)
				{
					ShowNoDataMessage(chartNo, false);
				}
			}

			return true;
		}

		/// <summary>
		/// A destNestedRow of -1 targets the row's own amount; any other value targets that nested
		/// line. An input of "$25.00" becomes 25, and an empty string stores zero, which clears the
		/// entry. Negative or unparsable input is rejected and leaves the totals unchanged. The
		/// step value records progress so the error message can show where a failure happened.
		/// </summary>
		internal bool CommitAmount(string strVal, int destRow, int destNestedRow)
		{
			int step = 0;
			try
			{
				if (DestBillRows.Count == 0) return true;

				if (SrcBillRows.Count == 0)
				{
					ViewFactory.Inst.ShowError("Select a billing to move from.");
					return false;
				}
				step = 1;
				if (strVal.StartsWith("$")) strVal = strVal.Substring(1);
				step = 2;
				decimal amount = 0;

				if (strVal != "")
				{
					if (!decimal.TryParse(strVal, out amount))
					{
						ViewFactory.Inst.ShowError("Invalid value");
						return false;
					}
					else if (amount < 0)
					{
						ViewFactory.Inst.ShowError("Amount to apply must be positive.");
						return false;
					}
				}
				step = 4;
				if (destNestedRow == -1) DestBillRows[destRow].Apply = amount;
				else DestBillRows[destRow].Lines[destNestedRow].Apply = amount;
				step = 5;
				CalcTotals();
				step = 6;
				return true;
			}
			catch (Exception ex)
			{
				// The second message box appears only for nested lines. It reports whether destRow
				// was out of range or the row had no lines.
				ViewFactory.Inst.MessageBox("what?", string.Format("it happened ({0}). Your number is {1}. strVal = '{2}', destRow = {3}, destNestedRow = {4}, rowCt = {5}", ex.Message, step, strVal, destRow, destNestedRow, DestBillRows.Count), ViewFactory.MessageBoxType.Error);
				if (destNestedRow != -1)
				{
					string str = "?";
					if (destRow >= 0 && destRow < DestBillRows.Count)
						if (DestBillRows[destRow].Lines != null)
							str = "lineCt = " + DestBillRows[destRow].Lines.Count;
						else
							str = "no lines for row!";
					else
						str = "destRow out of range!";
					ViewFactory.Inst.MessageBox("and another thing", str, ViewFactory.MessageBoxType.Error);
				}
				return false;
			}
		}

		


		/// <summary>
		/// Any answer other than Yes keeps the entered amounts and returns false. Passing true
		/// zeroes the totals after a discard, so the next check does not prompt again before
		/// CalcTotals runs.
		/// </summary>
		private bool PromptIfDirty(bool resetDirtyOnDiscard)
		{
			if (TotalCredit != TotalRemaining)
			{
				if (ViewFactory.Inst.MessageBox("Discard Changes?", "The current billing contains applied amounts that have not yet been posted.  Do you want to discard these changes?\n\nClick 'Yes' to discard the amounts you have entered, or 'No' to return to the current patient's billings so you can post the entered amounts.", ViewFactory.MessageBoxType.YesNo) != ViewFactory.ModalResult.Yes)
					return false;
			}
			if (resetDirtyOnDiscard)
				TotalCredit = TotalRemaining = 0;
			return true;
		}

		/// <summary>
		/// An invalid chart number gets its own error. For a valid chart, the wording depends on
		/// whether the empty side is the source or the destination.
		/// </summary>
		private void ShowNoDataMessage(string chartNo, bool isSrc)
		{
			if (!Model.IsValidChart(chartNo))
				ViewFactory.Inst.ShowError("Invalid chart number");
			else
			{
				var msg = isSrc
					? "There are no billings with patient portion credit balances available. Please select a different patient."
					: "There are no billings available with a patient portion balance. Please select a different patient.";
				ViewFactory.Inst.ShowErrorWithTitle("No Billings Found", msg);
			}
		}

		/// <summary>
		/// The message says whether every billing or only some of them are in use.
		/// </summary>
		private void ShowLockedBillingsMessage(bool noBillings)
		{
			var msg = noBillings
				? "All billings for this patient are in use by another client or application."
				: "One or more billings for this patient are in use by another client or application. Only billings that are not in use will be listed.";
			ViewFactory.Inst.MessageBox("Record(s) In Use", msg, ViewFactory.MessageBoxType.Error);
		}
	}


}
