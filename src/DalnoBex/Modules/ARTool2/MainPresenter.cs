using System;
using LegacyLaunch = Welnenix.Platform.Types.LegacyLaunch;
using Welnenix.GUI;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Welnenix.Platform;
using Welnenix.Platform.Types;
using Welnenix.Security;
using Welnenix.DataAccessLayer;
using Microsoft.Win32;
using DalnoBex.DalnoBexModel;

namespace DalnoBex.Modules.ARTool2
{
	public class MainPresenter : Presenter
	{
		// This class is responsible for updating the view in response to user interactions.  Ideally,
		//   the view sits idle until it gets called by this presenter via its interface.  The
		//   presenter develops the information for the view (and may well delegate that to the
		//   model), so the presenter has no knowledge of the workings of the view beyond what
		//   is in its interface.

		// Once the presenter has constructed this object and sent it to ViewFactory, control passes
		//   to the framework; the presenter gets control back only when the framework calls one of those
		//   other methods.

		// Note that there is no way to create an instance of this class except through the
		//   Launch function, which checks first that there is no other instance.


		internal interface IMainView : IView {
			/// <summary>
			/// Callers pass null for both when there are no checked rows to restore.
			/// </summary>
			void LoadScreen(object[] checkedBillKeys, object[] checkedDetailKeys);
			void RefreshList(ResultList r);

			object[] GetCheckedBillingKeys();
			object[] GetCheckedDetailKeys();
			System.IntPtr GetHandle();
		}

		// Because the same bucket labels are used in potentially 4 different lists, the labels are
		//   cached at launch.

		internal static string[] BucketLabels = new string[5];


		// Used only by child views for detail actions.

		internal static string User;
		internal const string ObjectStorageClass = "ARTool2";
		internal const string OptionStorageClass = ObjectStorageClass + ".OptionModel"; // If the option model changes radically, just change this.
		internal const string LastFilterDataKey = "LastFilter";
		internal const string UserFilterNamePrefix = "custom:";


		// These are used only by Main Presenter.

		private static MainPresenter Instance = null;

		private MainPresenter() {
		}

		/// <summary>
		/// Replaced when the view is created and after the filter dialog returns OK.
		/// </summary>
		private OptionModel Options = new OptionModel ();

		internal List<string> FilterText = new List<string> ();

		internal List<ResultList> ResultGroups = new List<ResultList> ();
		/// <summary>
		/// Placeholders until MakeResultLists builds lists that match the options.
		/// </summary>
		internal BillingResultList BillingResults = new BillingResultList (true);
		internal DetailResultList DetailResults = new DetailResultList (true);

		private IMainView View {
			get {
				return (IMainView)base.View;
			}
		}


		/// <summary>
		/// This is the only way to create the presenter. A second launch focuses the open view
		/// instead of creating another one.
		/// </summary>
		public static void Launch () {
			DalnoBex.CheckDb ();											// Error here could use caching, but is very unlikely because of user interaction first.

			if (Instance != null) {
				Instance.View.Focus ();
				return;
			}

			Instance = new MainPresenter ();
			ViewFactory.Inst.ShowMDI<MainPresenter> (Instance);
		}


		/// <summary>
		/// Order matters here. User keys both the saved options and the work table rows, the bucket
		/// labels must exist before the lists are built from them, and the options decide which
		/// lists MakeResultLists creates.
		/// </summary>
		internal override async Task OnViewCreatedAsync () {
			User = LtCoreInterface.GetLoggedInUser_1();

			LoadBucketLabels ();

			// A null result means nothing has been saved for this user yet, so defaults are used.
			string lastOptions = ObjectStorage.Load (OptionStorageClass, LastFilterDataKey, User);
			if (lastOptions == null)
				Options = new OptionModel ();
			else
				Options = OptionModel.Deserialize (lastOptions);
			Options.GetFilterText (FilterText);

			MakeResultLists ();

			// Shows the empty screen before the first query, which may take a while.
			View.LoadScreen (null, null);
			await RunQueryAsync ();
		}


		/// <summary>
		/// Reads the four aging thresholds from Practice Setting IDs 3 to 6 and builds the five
		/// bucket labels and the start-bucket choices. With 30, 60, 90 and 120 days the labels are
		/// "0-30", "31-60", "61-90", "91-120" and "&gt; 120". The choices run from "All" and "31
		/// days and older" up to "121 days and older".
		/// </summary>
		private void LoadBucketLabels () {
			using (new ScopeExit (() => View.SetBusy (true), () => View.SetBusy (false))) {
				using (DbCon con = DalnoBex.NewPracticeCon (true)) {
					using (DbStmt s = con.NewStmt ()) {
						// NOTE: AR Bucket prefs currently go back to version 4 as of this writing.
						//       If the Welnenix code encoding this data item changes and the PSI is not
						//       updated at the same time, the .Open() will fail by having a non-existent
						//       column.
						//       As a precaution to devolving the PSI, the load of Bucket labels is bypassed
						//       in that case, defaulting to actual code at time of check in.
						s.AddPar ("p1", 3);
						s.AddPar ("p2", 4);
						s.AddPar ("p3", 5);
						s.AddPar ("p4", 6);
						int[] days = new int[4];
						if (s.Open ("select [Setting ID], [Value] from [Practice Setting] where [Setting ID] in (@p1, @p2, @p3, @p4)")) {
							while (s.Read ()) {
								int key = s.I ("Setting ID");
								// An unparsable Value leaves 0, and so does a setting with no row.
								int.TryParse (s.S ("Value"), out int value);
								if (key == 3)
									days [0] = value;
								else if (key == 4)
									days [1] = value;
								else if (key == 5)
									days [2] = value;
								else if (key == 6)
									days [3] = value;

							}
						}
						else {
							// Bypass load of Bucket Prefs.
							days [0] = 30;
							days [1] = 60;
							days [2] = 90;
							days [3] = 120;
						}

						// Each range starts one day after the previous threshold, so the
						// thresholds are expected in ascending order.
						BucketLabels [0] = string.Format ("{0}-{1}", 0, days [0]);
						BucketLabels [1] = string.Format ("{0}-{1}", days [0] + 1, days [1]);
						BucketLabels [2] = string.Format ("{0}-{1}", days [1] + 1, days [2]);
						BucketLabels [3] = string.Format ("{0}-{1}", days [2] + 1, days [3]);
						BucketLabels [4] = string.Format ("> {0}", days [3]);

						// StartBuckets has one entry more than there are thresholds; entry 0 is
						// "All".
						OptionModel.StartBuckets = new string [] {
							"All", (days [0]+1).ToString() + " days and older", (days [1]+1).ToString() + " days and older",
							(days [2]+1).ToString() + " days and older", (days [3]+1).ToString() + " days and older"
						};
					}
				}
			}
		}


		/// <summary>
		/// Rebuilds the work table, recreates the lists for the current options and loads the top
		/// level. That is the first group, or billings when StartLevel leaves no groups. Returns
		/// false when canceled.
		/// </summary>
		private async Task<bool> RunQueryAsync () {
			using (new ScopeExit (() => View.SetBusy (true), () => View.SetBusy (false))) {
				bool buildOk = await BuildWorkTableAsync (true);
				if (!buildOk)
					return false;       // Cancelled

				MakeResultLists ();		// Now that data rows are available, fine tune what the top-level results should look like.

				if (ResultGroups.Count > 0) {
					bool loadOk = await LoadResultListAsync (ResultGroups [0], false);
					if (!loadOk)
						return false;   // Cancelled
				}
				else {
					bool loadOk = await LoadResultListAsync (BillingResults, false);
					if (!loadOk)
						return false;   // Cancelled
				}
				View.LoadScreen (null, null);
				return true;
			}
		}


		/// <summary>
		/// Rebuilds the work table and restores the user's drilling, sort order and checked rows.
		/// All of that is captured before BuildWorkTableAsync because MakeResultLists replaces the
		/// lists.
		/// </summary>
		internal async void OnRefreshBillingsAsync () {
			using (new ScopeExit (() => View.SetBusy (true), () => View.SetBusy (false))) {
				bool billingsWasDrilled = IsDrilled (BillingResults);

				List<object[]> drilledGroupKeys = new List<object[]> ();
				for (int i = 0; i < ResultGroups.Count; i++)
					drilledGroupKeys.Add (ResultGroups [i].GetDrilledKeys ());

				object[] drilledBillKeys = BillingResults.GetDrilledKeys ();
				int billSortFieldIx = BillingResults.SortFieldIx;
				bool billSortAsc = BillingResults.SortAscending;

				int detSortFieldIx = DetailResults.SortFieldIx;
				bool detSortAsc = DetailResults.SortAscending;

				object[] checkedBillingKeys = View.GetCheckedBillingKeys ();
				object[] checkedDetailKeys = View.GetCheckedDetailKeys ();

				bool buildOk = await BuildWorkTableAsync (true);
				if (!buildOk)
					return;     // Cancelled

				MakeResultLists ();

				// Relies on MakeResultLists producing the same groups as before, since Options has
				// not changed. Each level is reloaded and its earlier drilled rows are located by
				// key.
				for (int i = 0; i < drilledGroupKeys.Count; i++) {
					bool loadOk = await LoadResultListAsync (ResultGroups [i], false);
					if (!loadOk)
						return; // Cancelled
					int [] ix = ResultGroups [i].GetIndicesForKeys (drilledGroupKeys [i]);
					if (drilledGroupKeys [i].Length > 0) {
						// One or more selections previously, so restore them
						//   But, if no matches found during the refresh, then a drilled
						//   record is gone, so revert back to the top.
						if (ix == null || ix.Length == 0) {
							View.LoadScreen (null, null);
							return;
						}
					}
					// An empty key array leaves the level with no drilled rows. DrilledIx is set
					// before the next level loads because that level's query filters on it.
					ResultGroups [i].DrilledIx = ix;
				}

				bool loadOk2 = await LoadResultListAsync (BillingResults, false);
				if (!loadOk2)
					return; // Cancelled
				if (billSortFieldIx != -1) {
					BillingResults.SortFieldIx = billSortFieldIx;
					BillingResults.SortAscending = billSortAsc;
					BillingResults.Sort (-1, drilledBillKeys);
				}

				// Simplistic approach for billings button state, if still displayed
				//   but may no longer be highlighted, clear any stale details that previously
				//   were in details area.

				if (billingsWasDrilled) {
					// Details are reloaded only if the drilled billings still exist; otherwise the
					// details area stays empty.
					int [] ix = BillingResults.GetIndicesForKeys (drilledBillKeys);
					BillingResults.DrilledIx = ix;
					if (ix != null && ix.Length > 0) {
						await LoadResultListAsync (DetailResults, false);
						if (detSortFieldIx != -1) {
							DetailResults.SortFieldIx = detSortFieldIx;
							DetailResults.SortAscending = detSortAsc;
							DetailResults.Sort (-1);
						}
					}
				}
				// Checked rows are passed as keys so the view can recheck them in the new lists.
				View.LoadScreen (checkedBillingKeys, checkedDetailKeys);
			}
		}


		/// <summary>
		/// StartLevel picks the top group. 0 starts at providers, 1 at insurance or responsible
		/// party, and 2 at patients. Anything higher leaves no groups, so billings become the top
		/// list. The billing and detail lists are replaced here, so references taken earlier point
		/// at the old lists.
		/// </summary>
		private void MakeResultLists () {
			BillingResults = new BillingResultList (Options.InsuranceAging);
			DetailResults = new DetailResultList (Options.InsuranceAging);

			ResultGroups.Clear ();
			if (Options.InsuranceAging) {
				if (Options.StartLevel <= 0)
					ResultGroups.Add (new ProviderResultList (BucketLabels));

				if (Options.StartLevel <= 1)
					ResultGroups.Add (new InsuranceResultList (BucketLabels));

				if (Options.StartLevel <= 2)
					ResultGroups.Add (new PatientResultList (BucketLabels, Options));
			}
			else {
				if (Options.StartLevel <= 0)
					ResultGroups.Add (new ProviderResultList (BucketLabels));

				if (Options.StartLevel <= 1)
					ResultGroups.Add (new ResponsibleResultList (BucketLabels));

				if (Options.StartLevel <= 2)
					ResultGroups.Add (new PatientResultList (BucketLabels, Options));
			}
		}


		/// <summary>
		/// Reloads with reloading true so that drilling and order survive an edit. Details are
		/// reloaded only while they are shown.
		/// </summary>
		private async Task<bool> RefreshResultsAsync (ResultList r) {
			using (new ScopeExit (() => View.SetBusy (true), () => View.SetBusy (false))) {
				if (r is BillingResultList) {
					bool loadOk = await LoadResultListAsync (BillingResults, true);
					if (!loadOk)
						return false;   // Cancelled
					if (DetailResults.Values != null) {
						bool loadOk2 = await LoadResultListAsync (DetailResults, true);
						if (!loadOk2)
							return false;   // Cancelled
					}
				}
				else if (r is DetailResultList) {
					bool loadOk = await LoadResultListAsync (BillingResults, true);			// In case re-assigned to that button.
					if (!loadOk)
						return false;   // Cancelled
					bool loadOk2 = await LoadResultListAsync (DetailResults, true);
					if (!loadOk2)
						return false;   // Cancelled
				}
				else {
					bool loadOk = await LoadResultListAsync (r, true);
					if (!loadOk)
						return false;   // Cancelled
				}

				View.RefreshList (r);
				return true;
			}
		}


		internal bool ViewClosing () {
			StmtCanceler.Cancel ();
			// Cancel comes first so any background statement stops. Instance is then cleared so
			// the next Launch opens a new view.
			Instance = null;
			return true;
		}


		/// <summary>
		/// This method is async void, so exceptions are caught here rather than left to the
		/// synchronization context. Any error closes the view.
		/// </summary>
		internal async void OnSelectFiltersAsync () {
			try {
				FilterDlgPresenter filterDlg = new FilterDlgPresenter (Options);
				if (ViewFactory.Inst.ShowModal (filterDlg, View) == ViewFactory.ModalResult.OK) {
					Options = filterDlg.Options;

					// Empty results to be rebuilt based on new options.
					DetailResults.ClearValues ();
					BillingResults.ClearValues ();
					foreach (ResultList r in ResultGroups)
						r.ClearValues ();

					Options.GetFilterText (FilterText);

					bool Ok = await RunQueryAsync ();
					if (!Ok)
						return; // Cancelled

					// Options are saved only after a query that finished without being canceled.
					ObjectStorage.Save (OptionStorageClass, LastFilterDataKey, User, User, Options.Serialize (), ObjectStorage.SaveMode.Both);
				}
			} catch (Exception x) {
				ViewFactory.Inst.ShowException (x, true);
				View.Close ();
			}
		}


		internal async Task OnGroupActivatedAsync (int groupIx, int itemIx) {
			ResultList r = ResultGroups [groupIx];

			// -1 gives an empty selection, so the next level loads with no filter from this level.
			if (itemIx == -1)
				r.DrilledIx = new int [] { };
			else
				r.DrilledIx = new int [] {
					itemIx
				};

			using (new ScopeExit (() => View.SetBusy (true), () => View.SetBusy (false))) {
				// DrilledIx is set above, before loading, because the child's query reads it
				// through GetDrilledFilters.
				if (groupIx < ResultGroups.Count - 1) {
					bool Ok = await LoadResultListAsync (ResultGroups [groupIx + 1], false);
					if (!Ok)
						return; // Cancelled
				}
				else {
					bool Ok = await LoadResultListAsync (BillingResults, false);
					if (!Ok)
						return; // Cancelled
				}
			}

			View.LoadScreen (null, null);
		}


		internal void OnGroupResetSelection (int groupIx) {
			DetailResults.ClearValues ();
			BillingResults.ClearValues ();
			// Clears only the levels below groupIx. The group itself keeps its rows, and clearing
			// its children is what marks it as no longer drilled.
			for (int i = ResultGroups.Count - 1; i >= groupIx; i--)         // Wipe from groupix and down
				if (i != groupIx) {
					ResultGroups [i].ClearValues ();
				}

			View.LoadScreen (null, null);
		}


		internal void OnGroupExport (int groupIx) {
			using (StreamWriter w = GetExportStream()) {
				if (w == null)
					return;

				ExportResults (ResultGroups [groupIx], w);
			}
		}


		internal void OnBillingExport () {
			using (StreamWriter w = GetExportStream()) {
				if (w == null)
					return;

				ExportResults (BillingResults, w);
				if (IsDrilled (BillingResults)) {
					w.WriteLine ();
					ExportResults (DetailResults, w);
				}
			}
		}


		private StreamWriter GetExportStream () {
			// StreamWriter.Dispose() will close the underlying stream.
			string path = ViewFactory.Inst.SaveFileDlg ("Export Results", "CSV files (*.csv)|*.csv|Text files (*.txt)|*.txt|All files (*.*)|*.*", GetExportPath (), true, View);
			// A null path means the dialog was canceled. The callers' using blocks accept null and
			// skip Dispose.
			if (path == null)
				return null;

			// false overwrites an existing file.
			StreamWriter w = new StreamWriter (path, false);

			// The directory is remembered only after the file has opened.
			SetExportPath (Path.GetDirectoryName (path));
			return w;
		}


		/// <summary>
		/// Writes CSV. Hidden fields are skipped in both the header and the rows so the columns
		/// line up. The key column after FieldDefs is never written, and the Totals row is exported
		/// like any other row.
		/// </summary>
		private void ExportResults (ResultList r, StreamWriter w) {
			StringBuilder b = new StringBuilder ();

			b.Clear ();
			foreach (FieldDef fd in r.FieldDefs) {
				if (fd.DataType != FieldType.Hidden)
					b.AppendFormat ("{0}\"{1}\"", b.Length == 0 ? "" : ",", fd.Heading);
			}
			w.WriteLine (b.ToString ());

			foreach (List<object> vals in r.Values) {
				b.Clear ();
				for (int i = 0; i < r.FieldDefs.Count; i++) {
					FieldDef fd = r.FieldDefs [i];
					if (fd.DataType != FieldType.Hidden) {
						if (b.Length > 0)
							b.Append (',');

						string val = fd.FormatVal (vals [i]);
						// Embedded quotes are doubled, as CSV requires.
						val = val.Replace ("\"", "\"\"");
						// Numbers lose currency symbols and thousands separators so a spreadsheet
						// reads them as numbers. For example, "$1,234.50" becomes "1234.50" and is
						// left unquoted.
						if (fd.DataType == FieldType.NumVal || fd.DataType == FieldType.NumSum)
							val = val.Replace ("$", "").Replace(",", "");
						// Text is always quoted; other types are quoted only when a comma remains.
						bool quote = fd.DataType == FieldType.Text || val.Contains (',');

						if (quote) b.Append ('"');
						b.Append (val);
						if (quote) b.Append ('"');
					}
				}
				w.WriteLine (b.ToString ());
			}
		}


		private string GetExportPath () {
			using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey (AppConstants.REGISTRY_NAME)) {
				string path = key == null ? "" : key.GetValue ("A/R Tracking Export Directory", "").ToString ().Trim ();
				// A missing key, a missing value or a blank value falls back to the user's
				// Documents folder.
				if (path == "")
					path = Environment.GetFolderPath (Environment.SpecialFolder.Personal);
				return path;
			}
		}


		private void SetExportPath (string path) {
			using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey (AppConstants.REGISTRY_NAME, true)) {
				// Does not create the key; without it, the directory is not remembered.
				if (key == null)
					return;

				key.SetValue ("A/R Tracking Export Directory", path);
			}
		}


		internal async void OnBillingsSelectedAsync (int [] selectedIx) {
			BillingResults.DrilledIx = selectedIx;

			using (new ScopeExit (() => View.SetBusy (true), () => View.SetBusy (false))) {
				bool Ok = await LoadResultListAsync (DetailResults, false);		// Possible empty detail list
				if (!Ok)
					return; // Cancelled
			}

			View.LoadScreen (null, null);
		}


		internal void OnResetBillings () {
			DetailResults.ClearValues ();

			View.LoadScreen (null, null);
		}


		/// <summary>
		/// Does nothing without the charges and payments right.
		/// </summary>
		internal void OnBillingActivated (int billIx) {
			if (!LtCoreInterface.ToolsSecurityIsUserAllowed_1 (MfcUserSecurity.PSI_CHARGES_AND_PAYMENTS))
				return;

			int billingNum = GetBillingFromResults (BillingResults, billIx);

			LtCoreInterface.LaunchChargesPaymentsView_1 (GetChartNoFromResults (BillingResults, billIx), billingNum);
		}


		internal void OnDetailActivated (int detIx) {
			if (!LtCoreInterface.ToolsSecurityIsUserAllowed_1 (MfcUserSecurity.PSI_CHARGES_AND_PAYMENTS))
				return;

			int billingNum = GetBillingFromResults (DetailResults, detIx);

			LtCoreInterface.LaunchChargesPaymentsView_1 (GetChartNoFromResults (DetailResults, detIx), billingNum);
		}


		/// <summary>
		/// Billings and details use the field index from the presenter's own lists; patient lists
		/// use their own index. Any other list type throws.
		/// </summary>
		private string GetChartNoFromResults (ResultList results, int index) {
			if (results is PatientResultList)
				return ((string)results.Values [index] [((PatientResultList)results).ChartNoFieldIx]);
			else if (results is BillingResultList)
				return ((string)results.Values [index] [BillingResults.ChartNoFieldIx]);
			else if (results is DetailResultList)
				return ((string)results.Values [index] [DetailResults.ChartNoFieldIx]);
			throw new NotImplementedException(string.Format("MainPresenter:GetChartNoFromResults - Unhandled type '{0}'", results.GetType().Name));
		}


		private string GetInsuranceCodeFromResults (ResultList results, int index) {
			if (results is InsuranceResultList)
				return ((string)results.Values [index] [((InsuranceResultList)results).InsCodeFieldIx]);
			throw new NotImplementedException(string.Format("MainPresenter:GetInsuranceCodeFromResults - Unhandled type '{0}'", results.GetType().Name));
		}


		/// <summary>
		/// results only chooses which list to read. The value is always read from BillingResults or
		/// DetailResults, so results must be one of those.
		/// </summary>
		private int GetBillingFromResults (ResultList results, int index) {
			if (results is BillingResultList)
				return ((int)BillingResults.Values [index] [BillingResults.BillingNoFieldIx]);
			else if (results is DetailResultList)
				return ((int)DetailResults.Values [index] [DetailResults.BillingNoFieldIx]);
			throw new NotImplementedException(string.Format("MainPresenter:GetBillingFromResults - Unhandled type '{0}'", results.GetType().Name));
		}


		/// <summary>
		/// A list counts as drilled when the next list in the chain holds values. Each group's next
		/// list is the following group, the last group's is billings, and billings' is details.
		/// Details are never drilled.
		/// </summary>
		internal bool IsDrilled (ResultList r) {
			int ix = ResultGroups.IndexOf (r);
			if (ix != -1)
				return (ix == ResultGroups.Count - 1 ? BillingResults : ResultGroups [ix + 1]).Values != null;
			else
				return r == BillingResults ? DetailResults.Values != null : false;
		}


		/// <summary>
		/// Builds the menu for the right-clicked list. GetCoveredBillings runs a query every time,
		/// and its count appears in the labels.
		/// </summary>
		internal List<MainView.ContextMenuEnt> GetContextMenuItems (ResultList results, int focusedIndex, int [] checkedIndex) {
			// It's easier to pass func refs than declare 20+ internal methods or classes
			Func<ResultList, int, int [], List<int>, Task<bool>> ctxTask = null;

			bool onCollAdmin = LtCoreInterface.ToolsSecurityIsUserAllowed_1 (MfcUserSecurity.PSI_COLLECTION_ADMIN);
			bool onChargesPayments = LtCoreInterface.ToolsSecurityIsUserAllowed_1 (MfcUserSecurity.PSI_CHARGES_AND_PAYMENTS);
			bool onInsCompanies = LtCoreInterface.ToolsSecurityIsUserAllowed_1 (MfcUserSecurity.PSI_INSURANCE_COMPANIES);
			bool onCollNote = LtCoreInterface.ToolsSecurityIsUserAllowed_1 (MfcUserSecurity.PSI_COLLECTION_NOTES);
			bool onPatients = LtCoreInterface.ToolsSecurityIsUserAllowed_1 (MfcUserSecurity.PSI_PATIENTS);
			bool onNdc = LtCoreInterface.ToolsSecurityIsUserAllowed_1 (MfcUserSecurity.PSI_NDC_SP_TRANSMIT);

			List<int> billings = GetCoveredBillings (results, checkedIndex);
			// For example, 1 gives "\t(1 billing)" and 3 gives "\t(3 billings)".
			string noun = "\t" + "(" + billings.Count.ToString () + " billing" + (billings.Count != 1 ? "s)" : ")");

			string lblAddCollNote = "Add A/R Note" + noun;
			string lblAssign = "Assign Agent and Task" + noun;
			string lblReassign = "Change Agent, Task or Due Date" + noun;
			string lblRemoveTask = "Remove Task" + noun;
			string lblRebill = "Rebill Insurance" + noun;
			string lblViewFlash = "eView";
			string lblSendAddToStmtQueue = "Add Patients to Statement Print Queue" + noun;
			string lblCollectionLetter = "Add Patients to Collection Letter Print Queue" + noun;
			string lblCollDetail = "A/R Tracking Details";
			string lblOpenBilling = "Open Billing";
			string lblOpenInsurance = "Open Insurance";
			string lblOpenPatient = "Open Patient";
			string lblBillCollStatus = "Change Billing A/R Status" + noun;
			string lblPatientCollStatus = "Change Patient A/R Status" + noun;
			string lblMoveCredits = "Move Credit";

			List<MainView.ContextMenuEnt> res = new List<MainView.ContextMenuEnt> ();

			// ResultList might be BillingResultList or DetailResultList, so we'll reconstitute it
			//   once we find it.
			if (results is ProviderResultList) {
				res.Add (new MainView.ContextMenuEnt (lblAddCollNote, onCollNote ? OnContextAddCollectionNote : ctxTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblAssign, onCollAdmin ? OnContextAssign : ctxTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblReassign, OnContextReassign, billings));
				res.Add (new MainView.ContextMenuEnt (lblRemoveTask, OnContextRemoveTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblBillCollStatus, OnContextChangeBillingCollStatus, billings));
				res.Add (new MainView.ContextMenuEnt (lblPatientCollStatus, OnContextChangePatientCollStatus, billings));
				if (Options.InsuranceAging)
					res.Add (new MainView.ContextMenuEnt (lblRebill, OnContextRebillInsurance, billings));
				else {
					res.Add (new MainView.ContextMenuEnt (lblSendAddToStmtQueue, OnContextSendStatement, billings));
					res.Add (new MainView.ContextMenuEnt (lblCollectionLetter, OnContextCollectionLetter, billings));
				}
			}
			else if (results is InsuranceResultList) {
				res.Add (new MainView.ContextMenuEnt (lblOpenInsurance, onInsCompanies ? OnContextOpenInsurance : ctxTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblAddCollNote, onCollNote ? OnContextAddCollectionNote : ctxTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblAssign, onCollAdmin ? OnContextAssign : ctxTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblReassign, OnContextReassign, billings));
				res.Add (new MainView.ContextMenuEnt (lblRemoveTask, OnContextRemoveTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblBillCollStatus, OnContextChangeBillingCollStatus, billings));
				res.Add (new MainView.ContextMenuEnt (lblPatientCollStatus, OnContextChangePatientCollStatus, billings));
				res.Add (new MainView.ContextMenuEnt (lblRebill, OnContextRebillInsurance, billings));
			}
			else if (results is ResponsibleResultList) {
				res.Add (new MainView.ContextMenuEnt (lblAddCollNote, onCollNote ? OnContextAddCollectionNote : ctxTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblAssign, onCollAdmin ? OnContextAssign : ctxTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblReassign, OnContextReassign, billings));
				res.Add (new MainView.ContextMenuEnt (lblRemoveTask, OnContextRemoveTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblBillCollStatus, OnContextChangeBillingCollStatus, billings));
				res.Add (new MainView.ContextMenuEnt (lblPatientCollStatus, OnContextChangePatientCollStatus, billings));
				res.Add (new MainView.ContextMenuEnt (lblSendAddToStmtQueue, OnContextSendStatement, billings));
				res.Add (new MainView.ContextMenuEnt (lblCollectionLetter, OnContextCollectionLetter, billings));
			}
			else if (results is PatientResultList) {
				res.Add (new MainView.ContextMenuEnt (lblOpenPatient, onPatients ? OnContextOpenPatient : ctxTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblAddCollNote, onCollNote ? OnContextAddCollectionNote : ctxTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblAssign, onCollAdmin ? OnContextAssign : ctxTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblReassign, OnContextReassign, billings));
				res.Add (new MainView.ContextMenuEnt (lblRemoveTask, OnContextRemoveTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblBillCollStatus, OnContextChangeBillingCollStatus, billings));
				res.Add (new MainView.ContextMenuEnt (lblPatientCollStatus, OnContextChangePatientCollStatus, billings));
				res.Add (new MainView.ContextMenuEnt (lblViewFlash, onNdc ? OnContextBillflash : ctxTask, billings));
				if (Options.InsuranceAging)
					res.Add (new MainView.ContextMenuEnt (lblRebill, OnContextRebillInsurance, billings));
				else {
					res.Add (new MainView.ContextMenuEnt (lblSendAddToStmtQueue, OnContextSendStatement, billings));
					res.Add (new MainView.ContextMenuEnt (lblCollectionLetter, OnContextCollectionLetter, billings));
				}
			}
			else if (results is BillingResultList) {
				res.Add (new MainView.ContextMenuEnt (lblOpenBilling, onChargesPayments ? OnContextOpenBilling : ctxTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblCollDetail, OnContextCollectionDetails, billings));
				res.Add (new MainView.ContextMenuEnt (lblAddCollNote, onCollNote ? OnContextAddCollectionNote : ctxTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblAssign, onCollAdmin ? OnContextAssign : ctxTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblReassign, OnContextReassign, billings));
				res.Add (new MainView.ContextMenuEnt (lblRemoveTask, OnContextRemoveTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblBillCollStatus, OnContextChangeBillingCollStatus, billings));
				res.Add (new MainView.ContextMenuEnt (lblPatientCollStatus, OnContextChangePatientCollStatus, billings));
				res.Add (new MainView.ContextMenuEnt (lblViewFlash, onNdc ? OnContextBillflash : ctxTask, billings));
				if (Options.InsuranceAging)
					res.Add (new MainView.ContextMenuEnt (lblRebill, OnContextRebillInsurance, billings));
				else {
					res.Add (new MainView.ContextMenuEnt (lblSendAddToStmtQueue, OnContextSendStatement, billings));
					res.Add (new MainView.ContextMenuEnt (lblCollectionLetter, OnContextCollectionLetter, billings));
					res.Add (new MainView.ContextMenuEnt (lblMoveCredits, OnContextMovePatientCredits, billings));
				}
			}
			else if (results is DetailResultList) {
				res.Add (new MainView.ContextMenuEnt (lblOpenBilling, onChargesPayments ? OnContextOpenBilling : ctxTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblCollDetail, OnContextCollectionDetails, billings));
				res.Add (new MainView.ContextMenuEnt (lblAddCollNote, onCollNote ? OnContextAddCollectionNote : ctxTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblAssign, onCollAdmin ? OnContextAssign : ctxTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblReassign, OnContextReassign, billings));
				res.Add (new MainView.ContextMenuEnt (lblRemoveTask, OnContextRemoveTask, billings));
				res.Add (new MainView.ContextMenuEnt (lblBillCollStatus, OnContextChangeBillingCollStatus, billings));
				res.Add (new MainView.ContextMenuEnt (lblPatientCollStatus, OnContextChangePatientCollStatus, billings));
				res.Add (new MainView.ContextMenuEnt (lblViewFlash, onNdc ? OnContextBillflash : ctxTask, billings));
				if (Options.InsuranceAging)
					res.Add (new MainView.ContextMenuEnt (lblRebill, OnContextRebillInsurance, billings));
				else {
					res.Add (new MainView.ContextMenuEnt (lblSendAddToStmtQueue, OnContextSendStatement, billings));
					res.Add (new MainView.ContextMenuEnt (lblCollectionLetter, OnContextCollectionLetter, billings));
				}
			}
			else {
					// Unknown list types get no menu.
					return null;
			}

			return res;
		}


		// The actual tasks to execute the context menu items

		private Task<bool> OnContextAddCollectionNote (ResultList results, int focusedIndex, int [] selectedIx, List<int> billings) {
			if (billings.Count > 0)
				LtCoreInterface.LaunchCollectionNotesViewAppend_1 (billings);

			return Task.FromResult<bool> (true);
		}


		private async Task<bool> OnContextAssign (ResultList results, int focusedIndex, int [] selectedIx, List<int> billings) {
			if (billings.Count == 0)
				return true;

			// A null result means the dialog was canceled.
			LegacyLaunch.AssignAgentParams p = LtCoreInterface.LaunchAssignAgentDlg_1 (View.GetHandle(), "", false);
			if (p == null)
				return true;

			using (new ScopeExit (() => View.SetBusy (true), () => View.SetBusy (false))) {
				// 'I' is used for insurance aging and 'P' for patient aging, matching the work
				// table in use. Results are refreshed only when something changed.
				if (CollectionAssignmentModel.Assign (Options.InsuranceAging ? 'I' : 'P', billings, User, p.User, p.Task, p.DueDate)) {
					bool Ok = await RefreshResultsAsync (results);
					if (!Ok)
						return false;   // Cancelled
				}
			}
			return true;
		}


		private async Task<bool> OnContextReassign (ResultList results, int focusedIndex, int [] selectedIx, List<int> billings) {
			if (billings.Count == 0)
				return true;

			LegacyLaunch.AssignAgentParams p = LtCoreInterface.LaunchAssignAgentDlg_1 (View.GetHandle(), "", true);
			if (p == null)
				return true;

			bool refresh;
			using (new ScopeExit (() => View.SetBusy (true), () => View.SetBusy (false))) {
				refresh = CollectionAssignmentModel.Reassign (Options.InsuranceAging ? 'I' : 'P', billings, User, p.User, p.Task, p.DueDate);
				if (refresh) {
					bool Ok = await RefreshResultsAsync (results);
					if (!Ok)
						return false;   // Cancelled
				}

			}
			if (!refresh)
				ViewFactory.Inst.MessageBox ("No Billings Re-assigned", "None of the selected billings had any assigned tasks to re-assign.", ViewFactory.MessageBoxType.Info);

			return true;
		}


		private async Task<bool> OnContextRemoveTask (ResultList results, int focusedIndex, int [] selectedIx, List<int> billings) {
			if (ViewFactory.Inst.MessageBox ("CONFIRM", "Remove open tasks from all selected billings?", ViewFactory.MessageBoxType.OkCancelQuestion) != ViewFactory.ModalResult.OK)
				return true;

			if (billings.Count == 0)
				return true;

			bool refresh;
			using (new ScopeExit (() => View.SetBusy (true), () => View.SetBusy (false))) {
				refresh = CollectionAssignmentModel.RemoveTask (Options.InsuranceAging ? 'I' : 'P', billings, User);
				if (refresh) {
					bool Ok = await RefreshResultsAsync (results);
					if (!Ok)
						return false;   // Cancelled
				}
			}
			if (!refresh)
				ViewFactory.Inst.MessageBox ("No Tasks Removed", "None of the selected billings had any assigned tasks to remove.", ViewFactory.MessageBoxType.Info);

			return true;
		}


		private Task<bool> OnContextChangeBillingCollStatus (ResultList results, int focusedIndex, int [] selectedIx, List<int> billings) {
			ChangeCollectionStatusDlgPresenter dlg = new ChangeCollectionStatusDlgPresenter ();
			dlg.Status = "";

			if (ViewFactory.Inst.ShowModal (dlg, View) == ViewFactory.ModalResult.OK) {
				using (new ScopeExit (() => View.SetBusy (true), () => View.SetBusy (false))) {
					BillingModel.ChangeCollectionStatus (billings, User, dlg.Status, BillingModel.CollectionStatusLevel.Billing);
				}
			}

			return Task.FromResult<bool> (true);
		}


		private Task<bool> OnContextChangePatientCollStatus (ResultList results, int focusedIndex, int [] selectedIx, List<int> billings) {
			ChangeCollectionStatusDlgPresenter dlg = new ChangeCollectionStatusDlgPresenter ();
			dlg.Status = "";

			if (ViewFactory.Inst.ShowModal (dlg, View) == ViewFactory.ModalResult.OK) {
				using (new ScopeExit (() => View.SetBusy (true), () => View.SetBusy (false))) {
					BillingModel.ChangeCollectionStatus (billings, User, dlg.Status, BillingModel.CollectionStatusLevel.Patient);
				}
			}

			return Task.FromResult<bool> (true);
		}


		// While not bound to results, we don't need selectedIx and billings
		private Task<bool> OnContextOpenInsurance (ResultList results, int focusedIndex, int [] selectedIx_unused, List<int> billings_unused) {
			LtCoreInterface.LaunchInsuranceView_1 (GetInsuranceCodeFromResults (results, focusedIndex));
			return Task.FromResult<bool> (true);
		}


		private Task<bool> OnContextOpenPatient (ResultList results, int focusedIndex, int [] selectedIx_unused, List<int> billings_unused) {
			LtCoreInterface.LaunchPatientView_1 (GetChartNoFromResults (results, focusedIndex));
			return Task.FromResult<bool> (true);
		}


		private Task<bool> OnContextOpenBilling (ResultList results, int focusedIndex, int [] selectedIx_unused, List<int> billings_unused) {
			if (results == BillingResults)                                              // Capture these as early as possible to
				OnBillingActivated (focusedIndex);                                              //   avoid any view reload interference
			else if (results == DetailResults)
				OnDetailActivated (focusedIndex);

			return Task.FromResult<bool> (true);
		}

		private Task<bool> OnContextCollectionDetails (ResultList results, int focusedIndex, int [] selectedIx_unused, List<int> billings_unused) {
			int billNum;
			if (results is BillingResultList)
				billNum = (int)BillingResults.Values [focusedIndex] [BillingResults.BillingNoFieldIx];
			else if (results is DetailResultList)
				billNum = (int)DetailResults.Values [focusedIndex] [DetailResults.BillingNoFieldIx];
			else
				throw new NotImplementedException ("MainPresenter:OnContextCollectionDetails - programmer error");

			using (new ScopeExit (() => View.SetBusy (true), () => View.SetBusy (false))) {
				LtCoreInterface.LaunchCollectionDetailView_1 (CollectionAssignmentModel.GetManagedCollectItem (User, billNum, (Options.InsuranceAging ? 'I' : 'P')));
			}
			return Task.FromResult<bool> (true);
		}


		private async Task<bool> OnContextRebillInsurance (ResultList results, int focusedIndex, int [] selectedIx, List<int> billings) {
			if (ViewFactory.Inst.MessageBox ("CONFIRM", "Re-bill insurance for all selected billings?", ViewFactory.MessageBoxType.OkCancelQuestion) != ViewFactory.ModalResult.OK)
				return true;

			if (billings.Count == 0)
				return true;

			using (new ScopeExit (() => View.SetBusy (true), () => View.SetBusy (false))) {
				if (BillingModel.RebillInsurance (billings, User)) {
					bool Ok = await RefreshResultsAsync (results);
					if (!Ok)
						return false;   // Cancelled
				}
				else
					ViewFactory.Inst.MessageBox ("No Insurances Rebilled", "All of the selected billings were already set to bill the insurance.", ViewFactory.MessageBoxType.Info);
			}

			return true;
		}


		private Task<bool> OnContextBillflash (ResultList results, int focusedIndex, int [] selectedIx_unused, List<int> billings_unused) {
			LtCoreInterface.LaunchBillFlashEview_1 (GetChartNoFromResults (results, focusedIndex));
			return Task.FromResult<bool> (true);
		}


		private Task<bool> OnContextSendStatement (ResultList results, int focusedIndex, int [] selectedIx, List<int> billings) {
			if (ViewFactory.Inst.MessageBox ("CONFIRM", "Add patients for all selected billings to the Statement print queue?", ViewFactory.MessageBoxType.OkCancelQuestion) != ViewFactory.ModalResult.OK)
				return Task.FromResult<bool> (true);

			// A zero count means every billing was already in the queue.
			if (CollectionLetterModel.AddToPrintQueue (COLLECTION_LETTER_TYPE.LT_SendStmt, billings, User) == 0)
				ViewFactory.Inst.MessageBox ("No Billings Added to Queue", "All of the selected billings were already in the Statement print queue", ViewFactory.MessageBoxType.Info);

			return Task.FromResult<bool> (true);
		}


		private Task<bool> OnContextCollectionLetter (ResultList results, int focusedIndex, int [] selectedIx, List<int> billings) {
			if (ViewFactory.Inst.MessageBox ("CONFIRM", "Add patients for all selected billings to the Collection Letter print queue?", ViewFactory.MessageBoxType.OkCancelQuestion) != ViewFactory.ModalResult.OK)
				return Task.FromResult<bool> (true);

			if (CollectionLetterModel.AddToPrintQueue (COLLECTION_LETTER_TYPE.LT_CollectLtr, billings, User) == 0)
				ViewFactory.Inst.MessageBox ("No Billings Added to Queue", "All of the selected billings were already in the Collection Letter print queue", ViewFactory.MessageBoxType.Info);

			return Task.FromResult<bool> (true);
		}


		private Task<bool> OnContextMovePatientCredits (ResultList results, int focusedIndex, int [] selectedIx, List<int> billings) {
			// results tells us whether the caller was from BillingResults, DetailResults or PatientResults...currently
			//   all of the entries in billings are the same chart no.
			global::DalnoBex.Modules.MovePatientCredit.MPC_MainPresenter.Launch (GetChartNoFromResults (results, focusedIndex));
			return Task.FromResult<bool> (true);
		}


		/***********************************************************************************************
							   Background processing and query related methods
		***********************************************************************************************/


		// No action if the context menu item was actioned through double click, so only single item
		//   selections allowed. Since the only edit action is to add an AR Note, it's up to the user
		//   to not add notes on the wrong billings.

		// There are two ways to select billings for applicable. Applies to the context menu tasks.
		//    1. If at any drill down level produces multiple seletions, then including this as a grouping
		//       will produce the set of billings for that drill down.
		//    2. This can be combined with the 'elevator' drill down mechanism since multiple selection is
		//       available for the final drill down. Once selected, a refined set of billings can be
		//       obtained by redrilling. Which is convenient for selecting both a provider and insurance
		//       from one step to the next by going down the path twice.
		// This will populate an integer array corresponding to the bill numbers in billing [] of
		//   all of the covered billings.
		// Use cases. If the supplied r is a billing row or lower list, the billing is reported for each
		//   selected row as if you would have gone thru the elevator approach. If a level is higher in
		//   the elevator, then a query is made to compute the billings for those drill down options.


		private List<int> GetCoveredBillings (ResultList r, int [] currentSelIx) {
			// Returns distinct billing numbers in ascending order. The drilled filter is built on
			// the same connection because its #dd_ tables are session-local.
			using (new ScopeExit (() => View.SetBusy (true), () => View.SetBusy (false))) {
				using (DbCon con = DalnoBex.NewPracticeCon (true)) {
					using (DbStmt s = con.NewStmt ()) {
						List<int> billings = new List<int> ();
						string otherWhere = GetDrilledFilters (con, currentSelIx, r);              // Has got be called before the temp pri selected lis below
						s.Open ("select distinct(w.[Billing Num]) from " + (Options.InsuranceAging ? "WrkInsuranceAging" : "WrkPatientAging") + " w where " + otherWhere + " order by w.[Billing Num]");
						while (s.Read ()) {
							billings.Add (s.I ("Billing Num"));
						}
						return billings;
					}
				}
			}
		}


		private Task<bool> LoadResultListAsync (ResultList results, bool reloading) {
			// Container for all of the data that may be for either provider, payor, or responsible lists.
			return Task.Run<bool> (() => {
				using (DbCon con = DalnoBex.NewPracticeCon(true)) {
					using (DbStmt stmt = con.NewStmt()) {
						// Registering the statement lets ViewClosing cancel it. A second load or
						// build started while this one runs would throw, so callers await each
						// step in turn.
						using (new StmtCanceler(stmt)) {
							try {
								// Read uncommitted lets these reads go ahead without waiting on
								// locks held by other sessions, at the cost of possibly seeing
								// uncommitted rows.
								stmt.Exec ("set transaction isolation level read uncommitted");

								// Keys are captured before ClearValues so that a reload can find
								// the same rows again by key.
								object [] keys = reloading ? results.GetDrilledKeys () : null;              // Preserve any drilling that was already performed

								results.ClearValues ();

								// Values is assigned before the drilled filters are built because
								// IsDrilled on the parent list tests this list's Values. That
								// makes the parent's DrilledIx part of this query's filter.
								results.Values = new List<List<object>> ();
								// The #dd_ temp tables are created on con, and a local temp table
								// is only visible to its own session, so the filter must be built
								// on the same connection that runs stmt.
								string otherWhere = GetDrilledFilters (con);
								results.RunQuery (stmt, Options, otherWhere, reloading);				// Method will queue up various pre- and post- operation queries when required.

								// Further processing of the records returned as needed for statistical type
								//   and summary support. Also, the bucket calcs support that.

								decimal [] sumVals = new decimal [results.FieldDefs.Count];
								results.HasSummaryRow = false;

								if (results.GroupToBuckets) {
									List<object> results_row = null;
									decimal agentAssignedBillingCt = 0, totalBillingCt = 0;
									int billingNo = -1;
									string lastKeyValue = null;

									char hasUserAssigned = '?';
									char hasBillingNum = '?';

									BucketCalculator calc = new BucketCalculator ();
									int fieldIx;
									object fldVal, calcVal;
									object groupKey = null;
									BucketCalculator.State action;          // Just to make the switch here a bit more readable.
																			//  071617 - all of the start and end bucket filtering code has gotten too complicated, so instead,
																			//    we'll read the entire result set, including all of the lesser detail rows, and filter
																			//    them out in the bucket calculator.
									while ((action = calc.ReadRow (stmt, results.KeyFieldName)) != BucketCalculator.State.EOF) {
										// FlushGroup completes the row opened by the last
										// NewGroup. Fields whose ValExpr starts with '*' are
										// filled from the bucket calculator and the per-key
										// billing counters.
										if (action == BucketCalculator.State.FlushGroup) {
											for (fieldIx = 0; fieldIx < results.FieldDefs.Count; fieldIx++) {
												// Was str expression clc from query; instead, finish processing for display
												if (results.FieldDefs [fieldIx].ValExpr is string && ((string)results.FieldDefs [fieldIx].ValExpr) [0] == '*') {
													string keyword = ((string)results.FieldDefs [fieldIx].ValExpr).ToLower ();
													if (keyword == "*assignedbillingct")
														fldVal = agentAssignedBillingCt;
													else if (keyword == "*unassignedbillingct")
														fldVal = totalBillingCt - agentAssignedBillingCt;
													else if (keyword == "*totalbillingct")
														fldVal = totalBillingCt;
													else if (keyword == "*buckettotal")
														fldVal = calc.ResultBuckets.Sum ();
													else if (keyword.StartsWith ("*bucket") && char.IsDigit (keyword [7])) {
														int bkt = -1;
														if (int.TryParse (keyword.Substring (7), out bkt) && bkt > 0 && bkt <= calc.ResultBuckets.Length)
															fldVal = calc.ResultBuckets [bkt - 1];
														else
															fldVal = keyword;
													}
													else
														fldVal = keyword;

													if (results.FieldDefs [fieldIx].DataType == FieldType.NumSum) {
														results.HasSummaryRow = true;
														if (!(fldVal is string))
															sumVals [fieldIx] += Convert.ToDecimal (fldVal);
													}
													results_row [fieldIx] = fldVal;
												}
											}
											// The group key goes after all FieldDefs columns. A
											// drillable row therefore holds FieldDefs.Count + 1
											// values, and the key is never exported or summed.
											if (results.KeyFieldName != null)
												results_row.Add (groupKey);

											results.Values.Add (results_row);
										}
										else if (action == BucketCalculator.State.NewGroup) {
											// Non-calculated fields take their value from the
											// first row of the group.
											results_row = new List<object> (results.FieldDefs.Count);
											for (fieldIx = 0; fieldIx < results.FieldDefs.Count; fieldIx++) {
												if (!(results.FieldDefs [fieldIx].ValExpr is string) || ((string)results.FieldDefs [fieldIx].ValExpr) [0] != '*')
													results_row.Add (results.FieldDefs [fieldIx].GetVal (stmt));
												else
													results_row.Add (null);				// Calculated field, it gets populated during the group flush.
											}
											if (results.KeyFieldName != null)
												groupKey = stmt.O (results.KeyFieldName);				// Add later when group is flushed.
										}

										// Every detail row, including the first of each group,
										// adds to the NumSum totals of non-calculated fields.
										if (action == BucketCalculator.State.NewGroup || action == BucketCalculator.State.Continue) {
											for (fieldIx = 0; fieldIx < results.FieldDefs.Count; fieldIx++) {
												if (!(results.FieldDefs [fieldIx].ValExpr is string) || ((string)results.FieldDefs [fieldIx].ValExpr) [0] != '*') {
													if (results.FieldDefs [fieldIx].DataType == FieldType.NumSum) {
														results.HasSummaryRow = true;
														calcVal = results.FieldDefs [fieldIx].GetVal (stmt);
														if (!(calcVal is string))
															sumVals [fieldIx] += Convert.ToDecimal (calcVal);
													}
												}
											}
										}
										if (action == BucketCalculator.State.NewGroup || action == BucketCalculator.State.Continue) {
											// Column presence is probed once, on the first row,
											// and cached as 'Y' or 'N'.
											if (hasUserAssigned == '?') {
												hasUserAssigned = stmt.HasFld ("User Assigned") ? 'Y' : 'N';
												hasBillingNum = stmt.HasFld ("Billing Num") ? 'Y' : 'N';
											}
											// A billing is counted once per run of consecutive
											// rows with the same Billing Num, so rows must arrive
											// ordered by key and then billing. The counters
											// restart when the key value changes.
											if (hasBillingNum == 'Y' && billingNo != stmt.I ("Billing Num")) {						// Asssigned / Unassigned only relevant for Responsible Party,
																																	//   in which there won't be provider groups.
												if (stmt.S (results.KeyFieldName) != lastKeyValue) {
													agentAssignedBillingCt = 0;
													totalBillingCt = 0;
													lastKeyValue = stmt.S (results.KeyFieldName);
												}
												totalBillingCt++;
												if (hasUserAssigned == 'Y' && stmt.S ("User Assigned", "") != "")
													agentAssignedBillingCt++;
												billingNo = stmt.I ("Billing Num");
											}
										}
									}

								}
								else {					// Not group to bucketing
									while (stmt.Read ()) {
										List<object> r = new List<object> (results.FieldDefs.Count);
										for (int i = 0; i < results.FieldDefs.Count; i++) {
											r.Add (results.FieldDefs [i].GetVal (stmt));
											if (results.FieldDefs [i].DataType == FieldType.NumSum) {
												results.HasSummaryRow = true;
												object c;
												if (!((c = results.FieldDefs [i].GetVal (stmt)) is string))									// Null is not a string.
													sumVals [i] += Convert.ToDecimal (c);                                               // Null will throw error converting, this guards against that
											}
										}
										if (results.KeyFieldName != null)
											r.Add (stmt.O (results.KeyFieldName));								// Only add this for drillable lists.
										results.Values.Add (r);
									}
								}
								// The Totals row is appended last and has no key column. Its first
								// cell is overwritten with the label, so a NumSum in the first
								// column shows the label instead of its sum.
								if (results.HasSummaryRow) {
									List<object> r = new List<object> (results.FieldDefs.Count);
									for (int i = 0; i < results.FieldDefs.Count; i++) {
										if (results.FieldDefs [i].DataType == FieldType.NumSum)
											r.Add (sumVals [i]);
										else
											r.Add (null);
									}
									// Guards against a list with no fields.
									if (r.Count > 0)
										r [0] = "Totals:";

									results.Values.Add (r);
								}
								if (reloading) {
									// Restores the previous order and selection from the keys
									// captured before the reload.
									results.Sort (-1, keys);
								}
								return true;
							} catch (Exception) {
								// This catch sits inside the StmtCanceler using, so the cancel
								// flag is still set here. A canceled query reports false and any
								// other error is rethrown to the awaiting caller.
								if (StmtCanceler.WasCanceled ())
									return false;
								throw;
							}
						}
					}
				}
			});
		}


		private void AddListFilt (DbStmt s, List<string> items, bool include, string parmNameBase) {
			// An empty list adds nothing. A list filter is sent as one '|'-joined string, under
			// either the base name or the Exclude name.
			if (items.Count > 0)
				s.AddPar (include ? parmNameBase : parmNameBase + "Exclude", OptionModel.ListToString (items, "|"));
		}


		private void AddComboFilt (DbStmt s, int value, bool include, string parmNameBase) {
			if (value != -1)
				s.AddPar (include ? parmNameBase : parmNameBase + "Exclude", value);
		}


		/// <summary>
		/// Optional parameters are added only when set. -1, decimal.MinValue and DateTime.MinValue
		/// mean no filter, and those parameters are left out.
		/// </summary>
		private void AddFilterParms (DbStmt s) {
			s.AddPar ("parMinAgingBucket", Options.StartBucket);

			AddListFilt (s, Options.Insurances, Options.InsurancesInclude, "parInsuranceList");
			AddListFilt (s, Options.InsuranceCats, Options.InsuranceCatsInclude, "parInsuranceCatList");
			AddComboFilt (s, Options.InsuranceType, Options.InsuranceTypeInclude, "parInsuranceType");
			// When all three priority flags match, every priority is wanted and no parameter is
			// sent.
			if (Options.InsPrioPrimary != Options.InsPrioSecondary || Options.InsPrioSecondary != Options.InsPrioTertiary) {       // All the same, no filter required
				if (Options.InsPrioPrimary)
					s.AddPar ("parPrimaryResponsible", 1);
				if (Options.InsPrioSecondary)
					s.AddPar ("parSecondaryResponsible", 1);
				if (Options.InsPrioTertiary)
					s.AddPar ("parTertiaryResponsible", 1);
			}

			AddListFilt (s, Options.ChartNos, Options.ChartNosInclude, "parChartNoList");
			AddListFilt (s, Options.PatCodes, Options.PatCodesInclude, "parPatientCodeList");
			AddListFilt (s, Options.PatTypes, Options.PatTypesInclude, "parPatientTypeList");
			AddListFilt (s, Options.PatHoldCodes, Options.PatHoldCodesInclude, "parPatientHoldCodeList");
			AddListFilt (s, Options.BillStatusCodes, Options.BillStatusCodesInclude, "parBillingStatusCodeList");      // Billing Status is a choice

			if (Options.BalanceFrom != decimal.MinValue)
				s.AddPar ("parBalanceFrom", Options.BalanceFrom);
			if (Options.BalanceTo != decimal.MinValue)
				s.AddPar ("parBalanceTo", Options.BalanceTo);
			AddListFilt (s, Options.PatArStatuses, Options.PatArStatusesInclude, "parPatArStatusList");
			AddListFilt (s, Options.BillArStatuses, Options.BillArStatusesInclude, "parBillArStatusList");

			if (Options.SvcDateFrom != DateTime.MinValue)
				s.AddPar ("parSvcDateFrom", Options.SvcDateFrom);
			if (Options.SvcDateTo != DateTime.MinValue)
				s.AddPar ("parSvcDateTo", Options.SvcDateTo);
			if (Options.BillCreatedFrom != DateTime.MinValue)
				s.AddPar ("parBillCreatedFrom", Options.BillCreatedFrom);
			if (Options.BillCreatedTo != DateTime.MinValue)
				s.AddPar ("parBillCreatedTo", Options.BillCreatedTo);
			if (Options.LastPrintedFrom != DateTime.MinValue)
				s.AddPar ("parLastPrintedFrom", Options.LastPrintedFrom);
			if (Options.LastPrintedTo != DateTime.MinValue)
				s.AddPar ("parLastPrintedTo", Options.LastPrintedTo);

			AddListFilt (s, Options.TranCodes, Options.TranCodesInclude, "parTranCodeList");
			AddListFilt (s, Options.DiagCodes, Options.DiagCodesInclude, "parDiagCodeList");

			// Assigned takes precedence when both flags are set.
			if (Options.AssignStatusAssigned)
				s.AddPar ("parAssignStatus", 'A');
			else if (Options.AssignStatusUnassigned)
				s.AddPar ("parAssignStatus", 'U');

			AddListFilt (s, Options.AssignedTos, Options.AssignedTosInclude, "parAssignedToList");
			AddListFilt (s, Options.Tasks, Options.TasksInclude, "parTaskList");

			if (Options.TaskDueFrom != DateTime.MinValue)
				s.AddPar ("parTaskDueFrom", Options.TaskDueFrom);
			if (Options.TaskDueTo != DateTime.MinValue)
				s.AddPar ("parTaskDueTo", Options.TaskDueTo);
			AddListFilt (s, Options.Locations, Options.LocationsInclude, "parLocationList");
			AddListFilt (s, Options.Facilities, Options.FacilitiesInclude, "parFacilityList");
			AddListFilt (s, Options.Providers, Options.ProvidersInclude, "parProviderList");
		}


		/// <summary>
		/// Runs on a pool thread. With runQuery false it only clears this user's rows.
		/// </summary>
		private Task<bool> BuildWorkTableAsync (bool runQuery) {
			// Worktable insert is a stored proc running inside the back end
			return Task.Run<bool> (() => {
				using (DbCon con = DalnoBex.NewPracticeCon(true)) {
					using (DbStmt stmt = con.NewStmt()) {
						using (new StmtCanceler(stmt)) {
							try {
								stmt.Exec ("set transaction isolation level read uncommitted");

								stmt.AddPar ("user", User);								// Needed even if runQuery is false, this cleans up worktable of stale data.
								string wk = Options.InsuranceAging ? "WrkInsuranceAging" : "WrkPatientAging";
								// The object_id check skips the delete when the work table does
								// not exist yet. Only this user's rows are deleted, so users share
								// the table.
								stmt.Exec ("if object_id(N'" + wk + "', N'U') is not null delete from [" + wk + "] where [user] = @user");

								if (runQuery) {
									stmt.AddPar ("user", User);
									AddFilterParms (stmt);

									// The stored procedure fills the same table that the result
									// lists and GetCoveredBillings query.
									if (Options.InsuranceAging) {
										stmt.ExecSp ("sp_InsuranceAging");
									}
									else
										stmt.ExecSp ("sp_PatientAging");
								}
								return true;
							} catch (Exception) {
								if (StmtCanceler.WasCanceled ())
									return false;
								throw;
							}
						}
					}
				}
			});
		}


		/// <summary>
		/// Builds the where clause for the drill-down path. With no currentSelIx it walks the
		/// groups while each is drilled and stops at the first one that is not. With a currentSelIx
		/// (context menu) it walks while groups hold values, applies currentSelIx to an undrilled
		/// group, and returns after the list given as last. Each call creates its #dd_ tables, so
		/// it is made once per connection.
		/// </summary>
		private string GetDrilledFilters (DbCon con, int [] currentSelIx = null, ResultList last = null) {
			string res = "";

			for (int i = 0; i < ResultGroups.Count; i++) {
				ResultList g = ResultGroups [i];
				// && binds tighter than ||, so this reads as (no selection and not drilled) or
				// (selection given and list never loaded).
				if (currentSelIx == null && !IsDrilled (g) || currentSelIx != null && g.Values == null)
					break;

				// listTag is the group index, so each level gets its own table (#dd_0, #dd_1,
				// ...). Billings and details use B and D.
				AddDrilledFilter (con, g, IsDrilled (g) ? g.DrilledIx : currentSelIx, i.ToString (), ref res);
				if (g == last)
					return res;
			}
			// For a menu on billings, the current selection filters billings. For a menu on
			// details, the drilled billings are applied first and the selection then applies to
			// details.
			if (last == BillingResults)
				AddDrilledFilter (con, BillingResults, currentSelIx, "B", ref res);
			else if (last == DetailResults) {
				AddDrilledFilter (con, BillingResults, BillingResults.DrilledIx, "B", ref res);
				AddDrilledFilter (con, DetailResults, currentSelIx, "D", ref res);
			}
			else if (last == null) {
				if (IsDrilled (BillingResults))
					AddDrilledFilter (con, BillingResults, BillingResults.DrilledIx, "B", ref res);

				if (IsDrilled (DetailResults))
					AddDrilledFilter (con, DetailResults, DetailResults.DrilledIx, "D", ref res);
			}
			return res;
		}


		// This flattens the problem case where there are 9000+ selections by doing a temp select
		//   into here, then doing a query against that table in the actual filter match (which will
		//   be significantly faster depending on the query optimizer. However, there is still a problem
		//   of not being able to use walls of 'or' code, so this function now builds up a filter query
		//   by inserting into a #table result set and then referring to that table.
		private void AddDrilledFilter (DbCon con, ResultList r, int [] selIx, string listTag, ref string res) {
			// A null or empty selection adds no condition and creates no table.
			if (selIx != null && selIx.Length > 0) {
				string tempTable = string.Format ("#dd_{0}", listTag);
				// Conditions are joined with " and ". The w alias must match the work table alias
				// in whatever query uses this text.
				res += string.Format ("{0}w.[{1}] in(select [val] from [{2}])",
							res == "" ? "" : " and ", r.KeyFieldName, tempTable);
				// All inserts are committed together by End(true) before the caller's query reads
				// the table.
				using (DbTran tran = new DbTran (con)) {
					using (DbStmt stmt = con.NewStmt ()) {
						// varchar(8000) holds any key after ToString, whether numeric or text.
						stmt.Exec (string.Format ("create table [{0}]([val] varchar(8000))", tempTable));
						stmt.AddPar ("val", "");
						stmt.Prepare (string.Format ("insert into [{0}]([val]) values(@val)", tempTable));
						for (int i = 0; i < selIx.Length; i++) {
							int ix = selIx [i];
							// Skips the index of the Totals row, which has no key and is always
							// last when HasSummaryRow is set. If every index is skipped, the table
							// stays empty and the condition matches no rows.
							if (ix < r.Values.Count - (r.HasSummaryRow ? 1 : 0)) {
								stmt.SetPar ("val", r.GetKeyValue (ix).ToString ());
								stmt.ReExec ();
							}
						}
						tran.End (true);
					}
				}
			}
		}
		

		// StmtCanceler class provides a wrapper interface to canceling a currently
		//   active SQL Server script. Given that this is executes server
		//   side, it doesn't matter if the application exits before the
		//   query is completed, the query will run to completion. To provide for
		//   a UI cancelation of that query, use the cancel button to abort the result
		//   that would otherwise be returned to the client.

		// Used only for BuildWork and LoadResults. In all cases, only 1 such thread is active
		//   at any given time.

		public class StmtCanceler : IDisposable {
			/// <summary>
			/// Static so that Cancel can reach the running statement from the UI thread without a
			/// reference to the worker. Only one statement may be registered at a time; a second
			/// constructor call before Dispose throws InvalidOperationException.
			/// </summary>
			private static DbStmt RunningStmt;
			private static bool Canceled;                    // Reset when the next query begins.

			public StmtCanceler ( DbStmt s ) {
				lock (typeof(StmtCanceler)) {
					if (RunningStmt != null)
						throw new InvalidOperationException ("StmtCanceler - Statement already set");
					RunningStmt = s;
					// A new query always starts uncanceled.
					Canceled = false;
				}
			}

			public void Dispose () {
				lock (typeof(StmtCanceler)) {
					RunningStmt = null;
					// Canceled is reset here, so WasCanceled must be read inside the using block,
					// as the catch blocks in the workers do.
					Canceled = false;
				}
			}

			public static void Cancel () {
				lock (typeof(StmtCanceler)) {
					if (RunningStmt != null) {
						// RunningStmt is cleared so a later Cancel does not touch the statement
						// again. Canceled stays true until the following Dispose.
						RunningStmt.Cancel ();
						RunningStmt = null;
						Canceled = true;
					}
				}
			}


			public static bool WasCanceled () {
				return Canceled;
			}
		}

	}
}
