/*
 * Drives a single-instance MDI window that filters patients and writes them to a CSV file. Filters
 * holds the current settings, and View.LoadOptions pushes them to the screen. SavedFilters is
 * rebuilt from ObjectStorage after every save or delete. OnExport checks the birth day and month
 * fields, asks for a file and writes a quoted header row. It then fills the temp table
 * #patPortion, builds one SELECT over Patient with an AND clause for each active filter, and
 * streams each result row as a CSV line. Any exception during export is shown to the user instead
 * of propagating.
 */
using System;
using Welnenix.GUI;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Welnenix.DataAccessLayer;
using Welnenix.Legacy;
using Welnenix.Platform;
using Microsoft.Win32;
using LibCLR;
using DalnoBex.DalnoBexModel;

namespace DalnoBex.Modules.PatientExport2
{
	public class PE2_MainPresenter : Presenter
	{
		internal const string ObjectStorageClass = "PatientExport2";
		internal const string OptionStorageClass = ObjectStorageClass + ".FilterModel";
		internal const string LastFilterDataKey = "LastFilter";
		/// <summary>
		/// Saved filters are stored under this prefix plus their name. Delete and the save dialog
		/// add it, and LoadSavedFilters strips it back off.
		/// </summary>
		internal const string UserFilterNamePrefix = "custom:";

		/// <summary>
		/// Set by Launch and cleared in OnViewClosed, which keeps at most one window open at a
		/// time.
		/// </summary>
		static PE2_MainPresenter Instance = null;

		internal string User;
		internal PE2_FilterModel Filters = new PE2_FilterModel();
		/// <summary>
		/// Keyed by filter name with the storage prefix removed.
		/// </summary>
		internal Dictionary<string, PE2_FilterModel> SavedFilters = new Dictionary<string, PE2_FilterModel>();

		/// <summary>
		/// Private, so the only way to create an instance is Launch.
		/// </summary>
		private PE2_MainPresenter() { }

		private IMainView View { get { return (IMainView)base.View; } }

		internal interface IMainView : IView
		{
			void LoadFilterList();
			void LoadOptions();
			void SetFocus(string fieldName);
		}

		/// <summary>
		/// Checks the database first. If a window already exists it is focused and no second one is
		/// created.
		/// </summary>
		public static void Launch()
		{
			DalnoBex.CheckDb();
			if (Instance != null)
			{
				Instance.View.Focus();
				return;
			}

			Instance = new PE2_MainPresenter();
			ViewFactory.Inst.ShowMDI(Instance);
		}

		/// <summary>
		/// Runs synchronously and returns an already-completed task. The view shows busy while the
		/// user and saved filters load.
		/// </summary>
		internal override Task OnViewCreatedAsync()
		{
			using (new ScopeExit(
				() => View.SetBusy(true),
				() => View.SetBusy(false)
				))
			{
				User = LtCoreInterface.GetLoggedInUser();
				LoadSavedFilters();
			}

			return Task.FromResult(0);
		}

		public override void OnViewClosed()
		{
			base.OnViewClosed();
			// Clearing the instance lets the next Launch open a fresh window.
			Instance = null;
		}

		/// <summary>
		/// Reloads before opening the dialog so its list of existing names matches storage. On OK
		/// it reloads again and refreshes the view's list.
		/// </summary>
		internal void OnSaveAs()
		{
			LoadSavedFilters();
			PE2_SaveFilterDlgPresenter prsFilter = new PE2_SaveFilterDlgPresenter(this);
			if (ViewFactory.Inst.ShowModal(prsFilter, View) == ViewFactory.ModalResult.OK)
			{
				using (new ScopeExit(
					() => View.SetBusy(true),
					() => View.SetBusy(false)
					))
				{
					LoadSavedFilters();
					View.LoadFilterList();
				}
			}
		}

		/// <summary>
		/// Does nothing when the current filter has no name. After deletion, Filters resets to
		/// defaults and both the options and the list are redrawn.
		/// </summary>
		internal void OnDelete()
		{
			if (Filters.FilterName == "")
				return;
			if (ViewFactory.Inst.MessageBox("Delete Filter", "Do you reallly want to delete this saved filter?", ViewFactory.MessageBoxType.OkCancelQuestion) == ViewFactory.ModalResult.OK)
			{
				ObjectStorage.Delete(OptionStorageClass, UserFilterNamePrefix + Filters.FilterName, "");
				Filters = new PE2_FilterModel();
				View.LoadOptions();
				LoadSavedFilters();
				View.LoadFilterList();
			}
		}

		internal void OnFilterSelected(string filterName)
		{
			if (SavedFilters.ContainsKey(filterName))
			{
				// Copies the entry through JSON, so editing Filters leaves the stored SavedFilters
				// entry unchanged. Names not in the dictionary are ignored.
				Filters = PE2_FilterModel.Deserialize(SavedFilters[filterName].Serialize());
				View.LoadOptions();
			}
		}

		internal void OnExport()
		{
			try
			{
				// validate
				Action<string, int, int> validateInt = (name, min, max) => {
					// Reads the int field by name. For example, BirthDayFrom = 32 moves focus to
					// that field and throws "Value must be between 1 and 31", which the catch
					// below displays.
					int val = (int)MemberAccess.Get(Filters, name);
					if (val != int.MinValue && (val < min || val > max))
					{
						View.SetFocus(name);
						throw new Exception(string.Format("Value must be between {0} and {1}", min, max));
					}
				};
				validateInt("BirthDayFrom", 1, 31);
				validateInt("BirthDayTo", 1, 31);
				validateInt("BirthMonthFrom", 1, 12);
				validateInt("BirthMonthTo", 1, 12);

				string fileName = ViewFactory.Inst.SaveFileDlg("Export Results", "CSV files (*.csv)|*.csv|Text files (*.txt)|*.txt|All files (*.*)|*.*", GetExportPath(), true, View);
				// A null name means the user cancelled the dialog.
				if (fileName == null)
					return;

				// Passing false overwrites any existing file.
				using (var file = new System.IO.StreamWriter(fileName, false))
				{
					using (new ScopeExit(
						() =>
						{
							// DoEvents lets the wait cursor and disabled form repaint before the
							// long query blocks the UI thread.
							View.Form.Cursor = Cursors.WaitCursor;
							View.Form.Enabled = false;
							Application.DoEvents();
						},
						() =>
						{
							View.Form.Cursor = Cursors.Default;
							View.Form.Enabled = true;
						}
					))
					{
						// The directory is remembered before the query runs, so it is kept even if
						// the export then fails.
						SetExportPath(System.IO.Path.GetDirectoryName(fileName));

						// Pairs of values: even indexes hold the CSV header, which also serves as
						// the SQL column alias, and odd indexes hold the SQL expression. The read
						// loop looks up columns by header, so both entries of a pair must stay
						// together.
						string[] outputFieldDefs = {
						"Patient Chart", "p.[Chart Number]"
						, "Patient First Name", "p.[First Name]"
						, "Patient Last Name", "p.[Last Name]"
						, "Patient Middle Name", "p.[Middle Name]"
						, "Address 1", "p.[Address 1]"
						, "Address 2", "p.[Address 2]"
						, "City", "p.[City]"
						, "State", "p.[State]"
						, "Zip Code", "p.[Zip Code]"
						, "Zip Plus 4", "p.[Zip Plus 4]"
						, "Home Phone", "p.[Home Phone]"
						, "Work Phone", "p.[Work Phone]"
						, "Mobile Phone", "p.[Mobile Phone]"
						, "Main Phone", "p.[Main Phone]"
						, "Home Email", "p.[Home Email]"
						, "Work Email", "p.[Work Email]"
						, "Sex", "p.[Sex]"
						, "Patient Code", "p.[Patient Code]"
						, "Patient Type", "p.[Patient Type]"
						, "Birthdate", "p.[Birth Date]"
						, "New Patient Date", "p.[New Patient Date]"
						, "Responsible Party First Name", "isnull(rpp.[First Name], rpg.[First Name])"
						, "Responsible Party Last Name", "isnull(rpp.[Last Name], rpg.[Last Name])"
						, "Patient Balance", "cast(isnull(case when abs(pp.[Pat Portion]) >= 0.01 then pp.[Pat Portion] else 0 end, 0) as decimal(9,2))"
						, "Next Recall Date", "NextRecallDate"
						, "Primary Insurance Code", "p.[Primary Code]"
						, "Primary Insurance Name", "i1.[Name]"
						, "Secondary Insurance Code", "p.[Secondary Code]"
						, "Secondary Insurance Name", "i2.[Name]"
						, "Tertiary Insurance Code", "p.[Tertiary Code]"
						, "Tertiary Insurance Name", "i3.[Name]"
						, "Last Visit Date", "p.[Last Visit]"
						, "Hold Code 1", "p.[Hold Code 1]"
						, "Hold Code 2", "p.[Hold Code 2]"
						, "Hold Code 3", "p.[Hold Code 3]"
						, "Hold Code 4", "p.[Hold Code 4]"
						, "Hold Code 5", "p.[Hold Code 5]"
						};

						for (var i = 0; i < outputFieldDefs.Length; i += 2)
						{
							// Header cells are always quoted and separated by commas, with none
							// before the first.
							file.Write("{0}\"{1}\"", i == 0 ? "" : ",", outputFieldDefs[i]);
						}
						file.WriteLine();

						using (var dbCon = DalnoBex.NewPracticeCon(true))
						{
							using (var stmt = dbCon.NewStmt())
							{
								// create temp table of total outstanding patient portions for each patient...we'll join with it later
								stmt.Exec("SELECT [Billing Totals].CHART, SUM ([Billing Totals].[Pat Portion]) AS [Pat Portion] into #patPortion FROM (   SELECT     [view_DetailPortionsSplit].Chart     , SUM ([dbo].[view_DetailPortionsSplit].[Current Patient Portion]) + MIN (CASE WHEN [dbo].[view_DetailPortionsSplit].[Which Insurance Is Responsible] >= 0 THEN [dbo].[view_HeaderCopay].[Adjusted CoPay] ELSE 0.0 END) AS [Pat Portion]   FROM [dbo].[view_DetailPortionsSplit]   INNER JOIN [dbo].[view_HeaderCopay] ON ([dbo].[view_DetailPortionsSplit].[Billing] = [dbo].[view_HeaderCopay].[Billing])   GROUP BY view_DetailPortionsSplit.Chart, view_DetailPortionsSplit.Billing ) AS [Billing Totals] group by [Billing Totals].Chart");

								// Each pair becomes " expression [Header]", separated by commas.
								// The joins below supply the p, rpp, rpg, i1–i3, nerd and pp
								// aliases these expressions use.
								var sql = new StringBuilder("select");
								for (var i = 0; i < outputFieldDefs.Length; i += 2)
								{
									if (i > 0)
										sql.Append(',');
									sql.AppendFormat(" {0} [{1}]", outputFieldDefs[i + 1], outputFieldDefs[i]);
								}
								// foundation query gets chart nos along w/ <outputFieldDefs>
								sql.Append(" from [Patient] p left join [Patient] rpp on rpp.[Chart Number] = p.[Responsible Party - Patient] left join [Guarantor] rpg on rpg.[Code] = p.[Responsible Party - Guarantor] left join [Insurance] i1 on i1.[Code] = p.[Primary Code] left join [Insurance] i2 on i2.[Code] = p.[Secondary Code] left join [Insurance] i3 on i3.[Code] = p.[Tertiary Code] left join (select Chart, min([Appt Date]) NextRecallDate from Appointment where [Status] = 9 and [Appt Date] >= cast(getdate() as date) group by Chart) nerd on nerd.Chart = p.[Chart Number] left join #patPortion pp on pp.[CHART] = p.[Chart Number] where p.[Status] <> 2");
								// Keeps only patients with a non-blank home or work email.
								if (Filters.PatWithEmail)
									sql.Append(@" and (isnull(p.[Home Email], '') <> '' or isnull(p.[Work Email], '') <> '')");	// Pat only w/ Email
								// When both flags are true, no Inactive condition is added. When
								// both are false, both clauses apply, which rules out Inactive
								// values of 0 and 1.
								if (!Filters.PatActive) // exclude active patients?
									sql.Append(" and p.[Inactive] <> 0");
								if (!Filters.PatInactive) // exclude inactive patients?
									sql.Append(" and p.[Inactive] <> 1");

								AddLookupFilter(sql, "p.[Chart Number]", Filters.ChartNos, Filters.ChartNosInclude);
								if (Filters.Sex != -1)
									sql.AppendFormat(" and p.[Sex] = {0}", Filters.Sex);
								// With AgeFrom 18 in Years, the clause is "Birth Date <=
								// dateadd(Year, -18, today)", which keeps only patients at least
								// 18. AgeTo 65 similarly keeps birth dates on or after today minus
								// 65 years.
								if (Filters.AgeFrom != int.MinValue) // patients born on or before the From date
									sql.AppendFormat(" and P.[Birth Date] <= dateadd({0}, -{1}, cast(getdate() as date))", PE2_FilterModel.AgeDurVals[(int)Filters.AgeFromDuration].TrimEnd('s'), Filters.AgeFrom);
								if (Filters.AgeTo != int.MinValue) // patients born on or after the To date
									sql.AppendFormat(" and P.[Birth Date] >= dateadd({0}, -{1}, cast(getdate() as date))", PE2_FilterModel.AgeDurVals[(int)Filters.AgeToDuration].TrimEnd('s'), Filters.AgeTo);
								AddLookupFilter(sql, "p.[Responsible Party - Guarantor]", Filters.RpGuarantors, Filters.RpGuarantorsInclude);
								AddLookupFilter(sql, "p.[Responsible Party - Patient]", Filters.RpPatients, Filters.RpPatientsInclude);
								AddLookupFilter(sql, "p.[Patient Code]", Filters.PatientCodes, Filters.PatientCodesInclude);
								AddLookupFilter(sql, "p.[Patient Type]", Filters.PatientTypes, Filters.PatientTypesInclude);
								AddLookupSubqueryFilter(sql, "Billing Detail", "Chart", "Provider Code", Filters.RenderingProvs, Filters.RenderingProvsInclude);
								AddLookupSubqueryFilter(sql, "Billing Header", "Chart", "Ref Physician Code", Filters.ReferringPhys, Filters.ReferringPhysInclude);
								// Hold codes, diagnosis codes and AR tasks go in as statement
								// parameters rather than inline literals.
								AddHoldCodeFilters(sql, stmt);
								AddDateFilter(sql, "nerd.[NextRecallDate]", Filters.RecallDateFrom, Filters.RecallDateTo);
								AddLookupFilter(sql, "p.[Billing Status Code]", Filters.BillStatusCodes, Filters.BillStatusCodesInclude);
								// Patients with no row in #patPortion have a null pp value, so
								// either balance bound drops them.
								if (Filters.PatBalFrom != decimal.MinValue) // patient portion grtr or eq to From
									sql.AppendFormat(" and pp.[Pat Portion] >= {0}", Filters.PatBalFrom.ToString("F2"));
								if (Filters.PatBalTo != decimal.MinValue) // patient portion less or eq to This
									sql.AppendFormat(" and pp.[Pat Portion] <= {0}", Filters.PatBalTo.ToString("F2"));
								AddLookupFilter(sql, "p.[Collection Status]", Filters.ArStatuses, Filters.ArStatusesInclude);
								AddLookupFilter(sql, "p.[Collection Status]", Filters.ArStatuses, Filters.ArStatusesInclude);
								AddArTaskFilter(sql, stmt);
								AddLookupFilter(sql, "p.[Primary Code]", Filters.PriInsurances, Filters.PriInsurancesInclude);
								AddLookupFilter(sql, "p.[Secondary Code]", Filters.SecInsurances, Filters.SecInsurancesInclude);
								AddLookupFilter(sql, "p.[Tertiary Code]", Filters.TerInsurances, Filters.TerInsurancesInclude);
								AddLookupSubqueryFilter(sql, "Billing Detail", "Chart", "Transaction Code", Filters.TranCodes, Filters.TranCodesInclude);
								AddDiagCodeFilters(sql, stmt);
								AddLookupSubqueryFilter(sql, "Billing Header", "Chart", "Facility", Filters.Facilities, Filters.FacilitiesInclude);
								AddLookupSubqueryFilter(sql, "Billing Header", "Chart", "Location", Filters.Locations, Filters.LocationsInclude);
								AddDateSubqueryFilter(sql, "Billing Detail", "Chart", "Service Date 1", Filters.SvcDateFrom, Filters.SvcDateTo);
								AddDateSubqueryFilter(sql, "Billing Header", "Chart", "Created Date", Filters.BillCreatedFrom, Filters.BillCreatedTo);
								AddDateFilter(sql, "p.[New Patient Date]", Filters.NewPatDateFrom, Filters.NewPatDateTo);
								AddDateFilter(sql, "p.[Last Visit]", Filters.LastVisitFrom, Filters.LastVisitTo);
								// With both month and day set, the two are compared as
								// month*100+day; March 5 becomes 305. With only one set, just that
								// part is compared. The From and To clauses are ANDed, so From
								// 1201 with To 0131 matches nothing.
								if (Filters.BirthMonthFrom != int.MinValue || Filters.BirthDayFrom != int.MinValue)
								{
									if (Filters.BirthDayFrom == int.MinValue)
										sql.AppendFormat(" and datepart(month, P.[Birth Date]) >= {0}", Filters.BirthMonthFrom);
									else if (Filters.BirthMonthFrom == int.MinValue)
										sql.AppendFormat(" and datepart(day, P.[Birth Date]) >= {0}", Filters.BirthDayFrom);
									else
										sql.AppendFormat(" and datepart(month, P.[Birth Date]) * 100 + datepart(day, P.[Birth Date]) >= {0}", Filters.BirthMonthFrom * 100 + Filters.BirthDayFrom);
								}
								if (Filters.BirthMonthTo != int.MinValue || Filters.BirthDayTo != int.MinValue)
								{
									if (Filters.BirthDayTo == int.MinValue)
										sql.AppendFormat(" and datepart(month, P.[Birth Date]) <= {0}", Filters.BirthMonthTo);
									else if (Filters.BirthMonthTo == int.MinValue)
										sql.AppendFormat(" and datepart(day, P.[Birth Date]) <= {0}", Filters.BirthDayTo);
									else
										sql.AppendFormat(" and datepart(month, P.[Birth Date]) * 100 + datepart(day, P.[Birth Date]) <= {0}", Filters.BirthMonthTo * 100 + Filters.BirthDayTo);
								}

								// Stored sex values index this table. A null Sex reads as -1 and
								// is written as an empty cell.
								var sexTranslate = LtCoreInterface.GetTranslateTable(TranslateTable.Gender);
								stmt.Open(sql.ToString());
								while (stmt.Read())
								{
									for (var i = 0; i < outputFieldDefs.Length; i += 2)
									{
										string val;
										// Sex is the one column written without going through
										// CsvText.
										if (outputFieldDefs[i] == "Sex")
											val = stmt.I("Sex", -1) == -1 ? "" : sexTranslate[stmt.I("Sex")];
										else
											val = CsvText(stmt.O(outputFieldDefs[i], ""));
										file.Write("{0}{1}", i == 0 ? "" : ",", val);
									}
									file.WriteLine();
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ViewFactory.Inst.ShowException(ex, false);
			}
		}

		/// <summary>
		/// Each value is quoted with single quotes doubled. For example, ["A","B'C"] with include
		/// false appends " and p.[X] not in('A','B''C')".
		/// </summary>
		private void AddLookupFilter(StringBuilder sql, string fieldName, List<string> values, bool include)
		{
			if (values.Count == 0)
				return;
			sql.AppendFormat(" and {0}{1} in(", fieldName, include ? "" : " not");
			for (int i = 0; i < values.Count; i++)
			{
				sql.AppendFormat("{0}'{1}'", i == 0 ? "" : ",", values[i].Replace("'", "''"));
			}
			sql.Append(')');
		}

		/// <summary>
		/// Matches a patient when any row in the foreign table for that chart holds one of the
		/// values; with include false, when no such row exists.
		/// </summary>
		private void AddLookupSubqueryFilter(StringBuilder sql, string foreignTable, string foreignChartNoField, string foreignValueField, List<string> values, bool include)
		{
			if (values.Count == 0)
				return;
			sql.AppendFormat(" and{0} exists(select * from [{1}] where [{1}].[{2}] = p.[Chart Number] and [{1}].[{3}] in(",
				include ? "" : " not", foreignTable, foreignChartNoField, foreignValueField);
			for (int i = 0; i < values.Count; i++)
			{
				sql.AppendFormat("{0}'{1}'", i == 0 ? "" : ",", values[i].Replace("'", "''"));
			}
			sql.Append("))");
		}

		/// <summary>
		/// Both bounds sit inside one exists clause, so a single foreign row has to satisfy both.
		/// Dates are written as short-date string literals.
		/// </summary>
		private void AddDateSubqueryFilter(StringBuilder sql, string foreignTable, string foreignChartNoField, string foreignValueField, DateTime fromDt, DateTime toDt)
		{
			if (fromDt == DateTime.MinValue && toDt == DateTime.MinValue)
				return;
			sql.AppendFormat(" and exists(select * from [{0}] where [{0}].[{1}] = p.[Chart Number]", foreignTable, foreignChartNoField);
			if (fromDt != DateTime.MinValue) // start at...
				sql.AppendFormat(" and [{0}].[{1}] >= '{2}'", foreignTable, foreignValueField, fromDt.ToShortDateString());
			if (toDt != DateTime.MinValue) // stop at...
				sql.AppendFormat(" and [{0}].[{1}] <= '{2}'", foreignTable, foreignValueField, toDt.ToShortDateString());
			sql.Append(')');
		}

		/// <summary>
		/// Either bound may be set alone. With neither set, nothing is appended.
		/// </summary>
		private void AddDateFilter(StringBuilder sql, string fieldName, DateTime fromDate, DateTime toDate)
		{
			if (fromDate != DateTime.MinValue) // start at...
				sql.AppendFormat(" and {0} >= '{1}'", fieldName, fromDate.ToShortDateString());
			if (toDate != DateTime.MinValue) // stop at...
				sql.AppendFormat(" and {0} <= '{1}'", fieldName, toDate.ToShortDateString());
		}

		/// <summary>
		/// One parameter is checked against all five hold-code columns. Include gives "(p.[Hold
		/// Code 1] in(...) or ... p.[Hold Code 5] in(...))". Exclude gives "(not ... and not ...)",
		/// so none of the five may match.
		/// </summary>
		private void AddHoldCodeFilters(StringBuilder sql, DbStmt s)
		{
			if (Filters.HoldCodes.Count == 0)
				return;
			s.AddPar("holdCodes", MakePipeList(Filters.HoldCodes));
			sql.Append(" and (");
			for (int i = 1; i <= 5; i++)
			{
				sql.AppendFormat("{0}p.[Hold Code {1}] in(select * from fnL_GetRangeList(@holdCodes))",
					i == 1 ? (Filters.HoldCodesInclude ? "" : "not ") : Filters.HoldCodesInclude ? " or " : " and not ", i);
			}
			sql.Append(')');
		}

		/// <summary>
		/// Matches a patient when any billing detail line has a listed code in any of its twelve
		/// diagnosis columns.
		/// </summary>
		private void AddDiagCodeFilters(StringBuilder sql, DbStmt s)
		{
			if (Filters.DiagCodes.Count == 0)
				return;
			s.AddPar("diagCodes", MakePipeList(Filters.DiagCodes));
			sql.AppendFormat(" and{0} exists(select * from [Billing Detail] bd where bd.[Chart] = p.[Chart Number] and (",
				Filters.DiagCodesInclude ? "" : " not");
			for (int i = 1; i <= 12; i++)
			{
				sql.AppendFormat("{0}bd.[Diagnosis {1}] in(select * from fnL_GetRangeList(@diagCodes))", i == 1 ? "" : " or ", i);
			}
			sql.Append("))");
		}

		/// <summary>
		/// Only tasks with no completion date count, joined to the patient through Billing Header.
		/// </summary>
		private void AddArTaskFilter(StringBuilder sql, DbStmt s)
		{
			if (Filters.ArTasks.Count == 0)
				return;
			s.AddPar("arTasks", MakePipeList(Filters.ArTasks));
			sql.AppendFormat(" and{0} exists(select * from [Worklist Task] wt inner join [Billing Header] bh on bh.[Billing] = wt.[Billing] where bh.[Chart] = p.[Chart Number] and wt.[Date Completed] is null and wt.[Task Code] in (select * from fnL_GetRangeList(@arTasks)))",
				Filters.ArTasksInclude ? "" : " not");
		}

		/// <summary>
		/// Pipes are removed from each value so they can't split it, and single quotes are doubled.
		/// For example, ["A|1","B"] gives "A1|B".
		/// </summary>
		private string MakePipeList(List<string> values)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < values.Count; i++)
			{
				sb.AppendFormat("{0}{1}", i == 0 ? "" : "|", values[i].Replace("|", "").Replace("'", "''"));
			}
			return sb.ToString();
		}

		/// <summary>
		/// DateTime values become short dates, and everything else is trimmed text. Double quotes
		/// are doubled and CR/LF become spaces. A value made only of digits, '.' and '-' is written
		/// bare, so 12.50 stays 12.50, while Smith is written as "Smith".
		/// </summary>
		private string CsvText(object objVal)
		{
			string val;
			if (objVal.GetType() == typeof(DateTime))
				val = ((DateTime)objVal).ToShortDateString();
			else
				val = objVal.ToString().Trim();

			if (val == "")
				return "";
			// A value equal to exactly this pattern is written as an empty cell.
			if (val == "(   )    -")
				val = "";
			val = val.Replace("\"", "\"\"");
			val = val.Replace("\r", " ").Replace("\n", " ");
			for (int i = 0; i < val.Length; i++)
			{
				if (!Char.IsDigit(val[i]) && val[i] != '.' && val[i] != '-')
					return "\"" + val + "\"";
			}
			return val;
		}

		private string GetExportPath()
		{
			// Reads the last export directory from the user's registry key and falls back to the
			// Personal folder when the key or value is missing or blank.
			using (var rgKey = Registry.CurrentUser.OpenSubKey(AppConstants.REGISTRY_NAME))
			{
				var fld = rgKey == null ? "" : rgKey.GetValue("Patient Info Export Directory", "").ToString().Trim();
				if (string.IsNullOrEmpty(fld))
					fld = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				return fld;
			}
		}

		private void SetExportPath(string path)
		{
			// Opened writable. If the key is absent, nothing is stored.
			using (var rgKey = Registry.CurrentUser.OpenSubKey(AppConstants.REGISTRY_NAME, true))
			{
				if (rgKey == null)
					return;
				rgKey.SetValue("Patient Info Export Directory", path);
			}
		}

		/// <summary>
		/// Loads our custom filter configurations.
		/// </summary>
		private void LoadSavedFilters()
		{
			SavedFilters.Clear();
			// Entries without the prefix are skipped.
			foreach (var item in ObjectStorage.Enumerate(OptionStorageClass, ""))
			{
				if (item.Key.StartsWith(UserFilterNamePrefix))
					SavedFilters.Add(item.Key.Substring(UserFilterNamePrefix.Length), PE2_FilterModel.Deserialize(item.Value));
			}
		}
	}
}
