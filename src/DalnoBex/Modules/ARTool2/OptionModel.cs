/*
 * Holds the aging tool's general and filter options, stored as JSON through Json.NET. Filters pair
 * a value with an Include flag and use sentinels for unset values: empty lists, -1,
 * decimal.MinValue and DateTime.MinValue. GetFilterText turns the set filters into display lines,
 * and ListToString and StringToList convert list filters to and from separated text.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DalnoBex.Modules.ARTool2
{
    /// <summary>
    /// The class used to serialized General/Filter Option
    /// </summary>
    public class OptionModel
    {
        /// <summary>
        /// Labels for starting levels
        /// </summary>
        [JsonIgnore]
        public static string[] StartLevels_Insurance = { "Provider", "Insurance", "Patient", "Billing" };
        /// <summary>
        /// Indexed by StartLevel when aging by patient; both level arrays hold four labels, so
        /// StartLevel must be 0 to 3.
        /// </summary>
        [JsonIgnore]
        public static string[] StartLevels_Patient = { "Provider", "Responsible Party", "Patient", "Billing" };
        /// <summary>
        /// Filled from the insurance type translate table when the class is first used;
        /// InsuranceType indexes it.
        /// </summary>
        [JsonIgnore]
        public static string[] InsuranceTypes = LtCoreInterface.GetTranslateTable(Welnenix.Legacy.TranslateTable.InsuranceType);

        /// <summary>
        /// Longer list or combo lines are cut here and get "...", so they reach at most 53
        /// characters.
        /// </summary>
        private const int MaxFilterTextLen = 50;

        #region General Option
        /// <summary>
        /// Sort items from which aging bucket and up? If <= 0 then all
        /// </summary>
        public int StartBucket = 0;
        /// <summary>
        /// Sort from which level on
        /// </summary>
        public int StartLevel = 0;
        public bool PatientAging = false;
        /// <summary>
        /// Only assigned to
        /// </summary>
        public bool AssignStatusAssigned;
        /// <summary>
        /// Only unassigned
        /// </summary>
        public bool AssignStatusUnassigned;
        /// <summary>
        /// Must hold a label at index StartBucket before GetFilterText runs with StartBucket above
        /// 0.
        /// </summary>
        [JsonIgnore]
        public static string[] StartBuckets;
        /// <summary>
        /// Static label arrays are not serialized; only instance fields are written.
        /// </summary>
        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static OptionModel Deserialize(string data)
        {
            // Fields absent from the JSON keep their initializer defaults.
            return JsonConvert.DeserializeObject<OptionModel>(data);
        }
        #endregion 

        #region Filter Option
        /// <summary>
        /// An Include flag set to false turns its filter into an exclusion, shown with an [EXCLUDE]
        /// prefix.
        /// </summary>
        public string FilterName = "";
        public bool InsuranceAging = true;
        public List<string> Insurances = new List<string>();
        public bool InsurancesInclude = true;
        public List<string> InsuranceCats = new List<string>();
        public bool InsuranceCatsInclude = true;
        public int InsuranceType = -1; // -1 = not used
        public bool InsuranceTypeInclude = true;
        public bool InsPrioPrimary = true;
        public bool InsPrioSecondary = true;
        public bool InsPrioTertiary = true;
        public List<string> ChartNos = new List<string>();
        public bool ChartNosInclude = true;
        public List<string> PatCodes = new List<string>();
        public bool PatCodesInclude = true;
        public List<string> PatTypes = new List<string>();
        public bool PatTypesInclude = true;
        public List<string> PatHoldCodes = new List<string>();
        public bool PatHoldCodesInclude = true;
        public List<string> BillStatusCodes = new List<string>();
        public bool BillStatusCodesInclude = true;
        public decimal BalanceFrom = decimal.MinValue; // decimal.MinValue if not used
        public decimal BalanceTo = decimal.MinValue;
        public List<string> PatArStatuses = new List<string>();
        public bool PatArStatusesInclude = true;
        public List<string> BillArStatuses = new List<string>();
        public bool BillArStatusesInclude = true;
        public DateTime SvcDateFrom = DateTime.MinValue;
        /// <summary>
        /// DateTime.MinValue marks an unset bound, so either end of each range can stay open.
        /// </summary>
        public DateTime SvcDateTo = DateTime.MinValue;
        public DateTime BillCreatedFrom = DateTime.MinValue;
        public DateTime BillCreatedTo = DateTime.MinValue;
        public DateTime LastPrintedFrom = DateTime.MinValue;
        public DateTime LastPrintedTo = DateTime.MinValue;
        public List<string> TranCodes = new List<string>();
        public bool TranCodesInclude = true;
        public List<string> DiagCodes = new List<string>();
        public bool DiagCodesInclude = true;
        public bool AssignStatusAll = true;
        public List<string> AssignedTos = new List<string>();
        public bool AssignedTosInclude = true;
        public List<string> Tasks = new List<string>();
        public bool TasksInclude = true;
        public DateTime TaskDueFrom = DateTime.MinValue;
        public DateTime TaskDueTo = DateTime.MinValue;
        public List<string> Locations = new List<string>();
        public bool LocationsInclude = true;
        public List<string> Facilities = new List<string>();
        public bool FacilitiesInclude = true;
        public List<string> Providers = new List<string>();
        public bool ProvidersInclude = true;

        /// <summary>
        /// E.g. excluded patients A and B give "[EXCLUDE] Patient: A, B"; an empty list adds
        /// nothing.
        /// </summary>
        private void AddListFilt(List<string> filters, List<string> values, bool include, string label)
        {
            if (values.Count == 0)
                return;
            var s = string.Format("{0}{1}: {2}", include? "": "[EXCLUDE] ", label, ListToString(values, ", "));
            if (s.Length > MaxFilterTextLen) s = s.Substring(0, MaxFilterTextLen) + "...";
            filters.Add(s);
        }
        /// <summary>
        /// Any value other than -1 must be a valid index into valueText.
        /// </summary>
        private void AddComboFilt(List<string> filters, int value, bool include, string label, string[] valueText)
        {
            if (value == -1) return;
            var s = string.Format("{0}{1}: {2}", include ? "" : "[EXCLUDE] ", label, valueText[value]);
            if (s.Length > MaxFilterTextLen) s = s.Substring(0, MaxFilterTextLen) + "...";
            filters.Add(s);
        }

        private void AddDateRangeFilt(List<string> filters, DateTime d1, DateTime d2, string label)
        {
            if (d1 == DateTime.MinValue && d2 == DateTime.MinValue) return;
            string s;
            // Only From gives "label >= date", only To gives "label <= date", both give a range,
            // written month/day/year.
            if (d2 == DateTime.MinValue)
                s = label + " >= " + d1.ToString(@"MM/dd/yyyy");
            else if (d1 == DateTime.MinValue)
                s = label + " <= " + d2.ToString(@"MM/dd/yyyy");
            else
                s = label + ": " + d1.ToString(@"MM/dd/yyyy") + " to " + d2.ToString(@"MM/dd/yyyy");
            filters.Add(s);
        }

        public void GetFilterText(List<string> res)
        {
            // The aging basis and starting level are always listed; other lines appear only for
            // set filters.
            res.Clear();
            if (FilterName != "") res.Add("Filter Name: " + FilterName);
            res.Add("Age By: " + (InsuranceAging ? "Insurance" : "Patient"));
            res.Add(string.Format("Starting Level: {0}", 
                (InsuranceAging ? StartLevels_Insurance: StartLevels_Patient)[StartLevel]));
            if (StartBucket > 0)
                res.Add(string.Format("Include Aging: {0}", StartBuckets[StartBucket]));
            AddListFilt(res, Insurances, InsurancesInclude, "Insurance");
            AddListFilt(res, InsuranceCats, InsuranceCatsInclude, "Insurance Category");
            AddComboFilt(res, InsuranceType, InsuranceTypeInclude, "Insurance Type", InsuranceTypes);
            // Listed only when the flags are not all equal, e.g. Primary and Tertiary on give
            // "Insurance Priority: Primary, Tertiary".
            if (InsPrioPrimary != InsPrioSecondary || InsPrioSecondary != InsPrioTertiary)
            {
                string s = InsPrioPrimary ? "Primary" : "";
                if (InsPrioSecondary) s += (s == "" ? "" : ", ") + "Secondary";
                if (InsPrioTertiary) s += (s == "" ? "" : ", ") + "Tertiary";
                res.Add("Insurance Priority: " + s);
            }
            AddListFilt(res, ChartNos, ChartNosInclude, "Patient");
            AddListFilt(res, PatCodes, PatCodesInclude, "Patient Code");
            AddListFilt(res, PatTypes, PatTypesInclude, "Patient Type");
            AddListFilt(res, PatHoldCodes, PatHoldCodesInclude, "Patient Hold Code");
            AddListFilt(res, BillStatusCodes, BillStatusCodesInclude, "Billing Status");
            // Amounts use the current culture's currency format, e.g. BalanceFrom 100 alone gives
            // "Balance >= $100.00" under a US culture.
            if (BalanceFrom != decimal.MinValue && BalanceTo == decimal.MinValue)
                res.Add(string.Format("Balance >= {0:C}", BalanceFrom));
            else if (BalanceFrom == decimal.MinValue && BalanceTo != decimal.MinValue)
                res.Add(string.Format("Balance <= {0:C}", BalanceTo));
            else if (BalanceFrom != decimal.MinValue && BalanceTo != decimal.MinValue)
                res.Add(string.Format("Balance: {0:C} to {1:C}", BalanceFrom, BalanceTo));
            AddListFilt(res, PatArStatuses, PatArStatusesInclude, "Patient A/R Status");
            AddListFilt(res, BillArStatuses, BillArStatusesInclude, "Billing A/R Status");
            AddDateRangeFilt(res, SvcDateFrom, SvcDateTo, "Service Date");
            AddDateRangeFilt(res, BillCreatedFrom, BillCreatedTo, "Billing Created");
            AddDateRangeFilt(res, LastPrintedFrom, LastPrintedTo, "Last Billed");
            AddListFilt(res, TranCodes, TranCodesInclude, "Transaction Code");
            AddListFilt(res, DiagCodes, DiagCodesInclude, "Diagnosis Code");
            if (AssignStatusAssigned) res.Add("Assignment Status: Assigned");
            if (AssignStatusUnassigned) res.Add("Assignment Status: Unassigned");
            AddListFilt(res, AssignedTos, AssignedTosInclude, "Assigned To");
            AddListFilt(res, Tasks, TasksInclude, "Task");
            AddDateRangeFilt(res, TaskDueFrom, TaskDueTo, "Task Due");
            AddListFilt(res, Locations, LocationsInclude, "Location");
            AddListFilt(res, Facilities, FacilitiesInclude, "Facility");
            AddListFilt(res, Providers, ProvidersInclude, "Rendering Provider");
        }
        #endregion
        /// <summary>
        /// E.g. A, B, C joined with ", " give "A, B, C"; an empty list gives an empty string.
        /// </summary>
        public static string ListToString(List<string> inValues, string separator)
        {
            string s = "";
            foreach (var x in inValues)
                s += (s == ""? "": separator) + x;
            return s;
        }
        public static void StringToList(string inValues, List<string> outValues, string separator)
        {
            // The list is cleared first, then gets the trimmed non-empty parts, e.g. " A, ,B "
            // split on "," gives A and B.
            outValues.Clear();
            outValues.AddRange(inValues.Split(new string[] { separator }, StringSplitOptions.None).Select(s => s.Trim()).Where(s => s != ""));
        }
    }
}
