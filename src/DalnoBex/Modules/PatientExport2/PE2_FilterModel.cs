/*
 * Holds every setting of one patient-export filter as public fields and round-trips them as
 * compact JSON through Newtonsoft. Each criterion has a sentinel that means "not set":
 * int.MinValue, decimal.MinValue, DateTime.MinValue, or -1 for Sex. Each value list comes with an
 * Include flag that chooses between keeping and excluding matching patients. Two static helpers
 * turn lists into separator-joined strings and back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace DalnoBex.Modules.PatientExport2
{
	public class PE2_FilterModel
	{
		private const int MaxFilterTextLen = 50;
		public bool PatInactive = false;
		[JsonIgnore]
		public static string[] SexVals = { "Male", "Female", "Unknown" };
		/// <summary>
		/// The presenter turns these names into SQL dateadd units by trimming the trailing 's', so
		/// Years becomes Year. Newtonsoft writes enums as integers by default, so reordering the
		/// members would change the meaning of filters already saved.
		/// </summary>
		public enum AgeDurValIx { Years, Months, Weeks }
		[JsonIgnore]
		public static string[] AgeDurVals = Enum.GetNames(typeof(AgeDurValIx));
		public AgeDurValIx AgeFromDuration = AgeDurValIx.Years;
		public AgeDurValIx AgeToDuration = AgeDurValIx.Years;

		/// <summary>
		/// No indentation is added, and every public instance field is included, FilterName among
		/// them. The presenter also pairs this with Deserialize to make a deep copy.
		/// </summary>
		public string Serialize()
		{
			return JsonConvert.SerializeObject(this, Formatting.None);
		}

		/// <summary>
		/// Newtonsoft builds the object with the parameterless constructor, so any field missing
		/// from the JSON keeps its initializer default.
		/// </summary>
		public static PE2_FilterModel Deserialize(string data)
		{
			return JsonConvert.DeserializeObject<PE2_FilterModel>(data);
		}

		/// <summary>
		/// Starts from "" and adds the separator only once res is non-empty. With ["a","b"] and ",
		/// " the result is "a, b". With ["", "a"] it is just "a", and an empty list gives "".
		/// </summary>
		public static string ListToString(List<string> inValues, string separator)
		{
			var res = "";
			foreach (var item in inValues)
			{
				res += (res == "" ? "" : separator) + item;
			}
			return res;
		}

		/// <summary>
		/// Replaces whatever outValues already held. Items are split on the exact separator string,
		/// trimmed, and dropped if blank, so "a, ,b" split on "," gives [a, b].
		/// </summary>
		public static void StringToList(string inValues, List<string> outValues, string separator)
		{
			outValues.Clear();
			outValues.AddRange(inValues.Split(new string[] { separator }, StringSplitOptions.None).Select(s => s.Trim()).Where(s => s != ""));
		}

		/// <summary>
		/// An empty name means the filter is unsaved; the presenter's delete does nothing in that
		/// case.
		/// </summary>
		public string FilterName = "";
		public bool PatWithEmail = true;
		public bool PatActive = true;
		/// <summary>
		/// For each list and Include pair: an empty list adds no condition. Otherwise Include true
		/// becomes "in (...)" and false becomes "not in (...)".
		/// </summary>
		public List<string> ChartNos = new List<string>();
		public bool ChartNosInclude = true;
		/// <summary>
		/// -1 means no sex filter. Any other value is compared directly against p.[Sex].
		/// </summary>
		public int Sex = -1;
		public bool SexInclude = true;
		/// <summary>
		/// Day and month of birth, with year ignored. Export checks days against 1–31 and months
		/// against 1–12 unless the value is int.MinValue.
		/// </summary>
		public int BirthDayFrom = int.MinValue;
		public int BirthMonthFrom = int.MinValue;
		public int BirthDayTo = int.MinValue;
		public int BirthMonthTo = int.MinValue;
		/// <summary>
		/// Counts of AgeFromDuration or AgeToDuration units back from today's date.
		/// </summary>
		public int AgeFrom = int.MinValue;
		public int AgeTo = int.MinValue;
		public List<string> RpGuarantors = new List<string>();
		public bool RpGuarantorsInclude = true;
		public List<string> RpPatients = new List<string>();
		public bool RpPatientsInclude = true;
		public List<string> PatientCodes = new List<string>();
		public bool PatientCodesInclude = true;
		public List<string> PatientTypes = new List<string>();
		public bool PatientTypesInclude = true;
		public List<string> RenderingProvs = new List<string>();
		public bool RenderingProvsInclude = true;
		public List<string> ReferringPhys = new List<string>();
		public bool ReferringPhysInclude = true;
		public List<string> HoldCodes = new List<string>();
		public bool HoldCodesInclude = true;
		/// <summary>
		/// For each From/To date pair, DateTime.MinValue leaves that bound open.
		/// </summary>
		public DateTime RecallDateFrom = DateTime.MinValue;
		public DateTime RecallDateTo = DateTime.MinValue;
		public List<string> BillStatusCodes = new List<string>();
		public bool BillStatusCodesInclude = true;
		/// <summary>
		/// Compared against the summed patient portion, formatted with two decimals.
		/// </summary>
		public decimal PatBalFrom = decimal.MinValue;
		public decimal PatBalTo = decimal.MinValue;
		public List<string> ArStatuses = new List<string>();
		public bool ArStatusesInclude = true;
		public List<string> ArTasks = new List<string>();
		public bool ArTasksInclude = true;
		public List<string> PriInsurances = new List<string>();
		public bool PriInsurancesInclude = true;
		public List<string> SecInsurances = new List<string>();
		public bool SecInsurancesInclude = true;
		public List<string> TerInsurances = new List<string>();
		public bool TerInsurancesInclude = true;
		public List<string> TranCodes = new List<string>();
		public bool TranCodesInclude = true;
		public List<string> DiagCodes = new List<string>();
		public bool DiagCodesInclude = true;
		public List<string> Facilities = new List<string>();
		public bool FacilitiesInclude = true;
		public List<string> Locations = new List<string>();
		public bool LocationsInclude = true;
		public DateTime SvcDateFrom = DateTime.MinValue;
		public DateTime SvcDateTo = DateTime.MinValue;
		public DateTime BillCreatedFrom = DateTime.MinValue;
		public DateTime BillCreatedTo = DateTime.MinValue;
		public DateTime NewPatDateFrom = DateTime.MinValue;
		public DateTime NewPatDateTo = DateTime.MinValue;
		public DateTime LastVisitFrom = DateTime.MinValue;
		public DateTime LastVisitTo = DateTime.MinValue;
	}
}
