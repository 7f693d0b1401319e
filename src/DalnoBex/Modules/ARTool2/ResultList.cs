/*
 * Describes the columns of an aging grid and holds its rows. Each FieldDef pulls one value from
 * the current DbStmt row, either by field name or through a function, and turns it into display
 * text. ResultList stores rows as lists of values that line up with FieldDefs, sorts them in place
 * by a chosen column, and maps drilled-down row positions to key values and back so a selection
 * survives reordering. Four subclasses set up their own columns, breadcrumb column and key field;
 * each RunQuery opens a grouped select over the current user's work-table rows, optionally
 * narrowed by drilledFilters. The RunQuery methods add no rows themselves; AddRow is what appends
 * them to Values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Welnenix.DataAccessLayer;

namespace DalnoBex.Modules.ARTool2 {
    /// <summary>
    /// One column of a result grid: its heading, its FieldType, how to pull its raw value from a
    /// row, and how to render that value.
    /// </summary>
    public class FieldDef {
        public string Heading;
        public FieldType DataType;
        public object ValExpr; // A string value indicates the name of a database field; use { } to name an option-driven field; otherwise it would be a Func<DbStmt,object>
        public string Format;  // A format string like "C" that generates a string when given a value
        /// <summary>
        /// The string overload stores a field name, so GetVal reads that column; the Func overload
        /// below stores a computation over the whole row, which the name-building columns use.
        /// </summary>
        public FieldDef(FieldType type, string heading, string fieldName, string format = null) { Heading = heading; ValExpr = fieldName; DataType = type; Format = format; }
        public FieldDef(FieldType type, string heading, Func<DbStmt,object> expr, string format = null) { Heading = heading; ValExpr = expr; DataType = type; Format = format; }
        /// <summary>
        /// A name the statement lacks does not throw. It comes back wrapped in braces, so a column
        /// such as "*Bucket1" yields the string "{*Bucket1}" when the select has no field of that
        /// name.
        /// </summary>
        public object GetVal(DbStmt s) {
            if (ValExpr is string) {
                string name = (string) ValExpr;
                return s.HasFld(name) ? s.O(name) : ("{" + name + "}");
            } else if (ValExpr is Func<DbStmt,object>) {
                return ((Func<DbStmt,object>)ValExpr)(s);
            } else {
                // Any other ValExpr type can only come from direct assignment to the public field,
                // and it ends here.
                throw new NotImplementedException(String.Format("FieldDef:GetValObj - unhandled ValExpr type {0}", ValExpr.GetType().Name));
            }
        }
        public string FormatVal(object val) { // Converts the raw value obtained by fd.GetVal into a string
            if (val == null) return "";
            // An explicit Format wins over the Date rule, so a Date column that has a format
            // string never gets the MM/dd/yyyy treatment.
            if (Format != null) {
                if (String.Compare(Format, "*phone", true) == 0) { // Special formatting: if the supplied phone number is all zeroes, don't show it
                    // Any digit other than zero keeps the text unchanged. So "(000) 000-0000"
                    // becomes "", while a number with any nonzero digit is shown as stored;
                    // non-digit characters play no part in the test.
                    return (val != null && ((string)val).Any(c => Char.IsDigit(c) && c != '0')) ? (string) val : "";
                } else {
                    // The format is spliced into a composite format item, so "C" becomes "{0:C}"
                    // and a decimal such as 1234.5 renders as currency under the current culture.
                    return String.Format("{0:" + Format + "}", val);
                }
            } else if (DataType == FieldType.Date && val is DateTime) {
                // DateTime.MinValue is treated as no date and renders as empty; a Date column
                // holding a non-DateTime value falls through to ToString.
                return (((DateTime)val) == DateTime.MinValue) ? "" : String.Format("{0:MM/dd/yyyy}", val);
            } else {
                return val.ToString();
            }
        }
    }

    /// <summary>
    /// Base class for one grouping of the aging grid. Values rows line up position for position
    /// with FieldDefs, and the key-lookup methods below treat the last value of each row as the row
    /// key.
    /// </summary>
    public abstract class ResultList {
        public int BreadcrumbFieldIx = -1; // Indicates the column for which a breadcrumb-view should display the grouping value
        public List<FieldDef> FieldDefs;
        public string BreadcrumbLabel;
        public string KeyFieldName; // The field containing a value to refer to grouped rows with when preserving drilled-down row selection
        /// <summary>
        /// Set only through the constructor; each subclass here passes true.
        /// </summary>
        public bool GroupToBuckets;
        /// <summary>
        /// -1 means no sort column, and Sort(-1) then leaves rows in query order.
        /// </summary>
        public int SortFieldIx = -1;
        public bool SortAscending = true;
        public List<List<object>> Values; // Each entry is a list of field values, one per FieldDef
        /// <summary>
        /// Row positions of the drilled-down selection. Because they are positions, any reorder of
        /// Values makes them stale, which is why Sort rebuilds them from keys.
        /// </summary>
        public int[] DrilledIx;
        /// <summary>
        /// When true, the last row of Values is left out of sorting so it stays at the bottom.
        /// </summary>
        public bool HasSummaryRow;

        public ResultList(string breadcrumbLabel, bool groupToBuckets) {
            this.BreadcrumbLabel = breadcrumbLabel;
            this.GroupToBuckets = groupToBuckets;
        }
        /// <summary>
        /// Implementations add parameters to s and open it. drilledFilters is raw SQL appended
        /// after "and", with "" meaning none. A false preserveSortOrder resets the sort to the
        /// subclass's default column, ascending.
        /// </summary>
        public abstract void RunQuery(DbStmt s, OptionModel options, string drilledFilters, bool preserveSortOrder);


        /// <summary>
        /// Returns a column list that starts with a comma, so it can be appended straight after an
        /// existing select list. The only differing column is the portion column, insurance or
        /// patient, chosen by isInsuranceAging.
        /// </summary>
        protected static string BucketGroupFields(bool isInsuranceAging) {
            return @", [Full Billing Total], [Billing Bucket 1 Charges Total], [Billing Bucket 2 Charges Total], [Billing Bucket 3 Charges Total], [Billing Bucket 4 Charges Total], [Billing Bucket 5 Charges Total], [Billing Bucket 1 Payments Total], [Billing Bucket 2 Payments Total], [Billing Bucket 3 Payments Total], [Billing Bucket 4 Payments Total], [Billing Bucket 5 Payments Total], [Total Adjust Amount Not Shown], [Item Total], [Shown Item Total], [Detail Age Bucket]" + (isInsuranceAging ? ", [Insurance Portion]" : ", [Patient Portion]") + ", [Row Deleted], [Detail Total]";
        }

        /// <summary>
        /// Index -1 means no row and maps to a null key. The key position comes from the first
        /// row's length, which AddRow keeps equal to FieldDefs.Count for every row it adds.
        /// </summary>
        public object GetKeyForIndex(int index) {
            return (index == -1) ? null : Values[index][Values[0].Count - 1];
        }
        /// <summary>
        /// Returns null when there is no KeyFieldName or no selection, so callers can tell "no
        /// keys" apart from an empty selection. Each index maps one-to-one, and -1 gives a null
        /// key.
        /// </summary>
        public object[] GetKeysForIndices(int[] indices) {
            object[] selectedKeys = (KeyFieldName == null || indices == null) ? null : new object[indices.Length];
            if (selectedKeys != null) for (int i = 0; i < indices.Length; i++) selectedKeys[i] = GetKeyForIndex(indices[i]);
            return selectedKeys;
        }
        /// <summary>
        /// Linear scan comparing each row's last value with Equals. The first match wins, so
        /// duplicate keys resolve to the earliest row.
        /// </summary>
        public int GetIndexForKey(object key) {
            if (key == null) return -1;
            return Values.FindIndex(row => row[row.Count - 1].Equals(key));
        }
        /// <summary>
        /// Null stays null and empty stays empty. Keys no longer present are dropped rather than
        /// kept as -1, so the result can be shorter: keys {A, B, C} with B gone give two indices.
        /// </summary>
        public int[] GetIndicesForKeys(object[] keys) {
            if (keys == null) return null;
            if (keys.Length == 0) return new int[] { };
            List<int> indices = new List<int>(keys.Length);
            for (int i = 0; i < keys.Length; i++) {
                int index = GetIndexForKey(keys[i]);
                if (index != -1) indices.Add(index);
            }
            return indices.ToArray();
        }
        public object[] GetDrilledKeys() {
            return GetKeysForIndices(this.DrilledIx);
        }
        private void SetDrilledKeys(object[] selectedKeys) {
            this.DrilledIx = GetIndicesForKeys(selectedKeys);
        }
        /// <summary>
        /// A new column sorts ascending, the same column again flips the direction, and -1
        /// reapplies the current column and direction. When there is no current column and -1 is
        /// passed, it returns before touching rows or DrilledIx.
        /// </summary>
        public void Sort(int fieldIx, object[] drilledKeys) {
            if (fieldIx != -1) {
                if (SortFieldIx != fieldIx) {
                    SortFieldIx = fieldIx;
                    SortAscending = true;
                } else {
                    SortAscending = !SortAscending;
                }
            } else if (SortFieldIx == -1) {
                return;
            }
            
            // The summary row, when present, is the last entry and falls outside this range, so it
            // stays last.
            int count = Values.Count - (HasSummaryRow ? 1 : 0);
            // Insertion sort in place. Each row moves past earlier rows that compare strictly
            // greater, so equal values keep their relative order, and ties keep the order from a
            // previous sort.
            for (int i = 1; i < count; i++) {
                List<object> row = Values[i];
                int j = i - 1;
                for (; j >= 0 && CompareValues(Values[j][SortFieldIx], row[SortFieldIx]) > 0; j--) {
                    Values[j + 1] = Values[j];
                }
                Values[j + 1] = row;
            }
            // Row positions have changed, so the selection is rebuilt from the keys captured
            // before the sort.
            SetDrilledKeys(drilledKeys);
        }
        /// <summary>
        /// Captures the drilled keys while DrilledIx still refers to the old order; read after
        /// sorting, those positions would point at different rows.
        /// </summary>
        public void Sort(int fieldIx) {
            object[] drilledKeys = GetDrilledKeys();
            Sort(fieldIx, drilledKeys);
        }
        /// <summary>
        /// Sets the column and direction without reordering any rows, so a later Sort(-1) applies
        /// that order.
        /// </summary>
        protected void ResetSortOrder(int sortFieldIx, bool ascending) {
            this.SortFieldIx = sortFieldIx;
            this.SortAscending = ascending;
        }
        private int CompareValues(object val1, object val2) { // nulls can be sorted in, either direction, with nonnulls
            int result;
            // A null ranks below any value, and the sign is flipped for descending, so nulls come
            // first ascending and last descending. Non-null values are cast to IComparable and
            // compared with CompareTo.
            if (val1 == null && val2 != null) result = -1;
            else if (val1 != null && val2 == null) result = 1;
            else if (val1 == null && val2 == null) result = 0;
            else result = ((IComparable) val1).CompareTo(val2);
            return SortAscending ? result : -result;
        }
        /// <summary>
        /// Clears the list before dropping it, so any other reference to the same list also sees it
        /// empty. The drilled selection goes too, since its positions no longer point at anything.
        /// </summary>
        public void ClearValues() {
            this.DrilledIx = null;
            if (Values != null) Values.Clear();
            Values = null;
        }
        /// <summary>
        /// Rejects a row whose value count differs from the column count, which is what lets the
        /// key methods take the last value as the key. Values is created on the first add and stays
        /// null until then.
        /// </summary>
        public void AddRow(List<object> row) {
            if (row.Count != FieldDefs.Count) throw new InvalidOperationException(String.Format("ResultList:AddRow - {0} values for {1} fields", row.Count, FieldDefs.Count));
            if (Values == null) Values = new List<List<object>>();
            Values.Add(row);
        }
        /// <summary>
        /// Same key rule as GetKeyForIndex but without the -1 case, so row must be a valid index.
        /// </summary>
        public object GetKeyValue(int row) {
            return Values[row][Values[row].Count - 1];
        }
        /// <summary>
        /// A linear first-match search on the last value, like GetIndexForKey. An empty list skips
        /// the loop and returns -1.
        /// </summary>
        public int FindKey(object keyValue) {
            int keyIx = (Values.Count == 0) ? -1 : Values[0].Count - 1;
            for (int i = 0; i < Values.Count; i++) if (Values[i][keyIx].Equals(keyValue)) {
                return i;
            }
            return -1;
        }
        /// <summary>
        /// Adds the decimal value of each named field in the current row; with no names the sum is
        /// 0.
        /// </summary>
        protected static decimal SumFields(DbStmt s, params string[] fldNames) {
            decimal sum = 0;
            foreach (string fldName in fldNames) {
                sum += s.D(fldName);
            }
            return sum;
        }
        /// <summary>
        /// Builds field names from every prefix with each suffix from startSuf to endSuf inclusive.
        /// Prefixes "P" and "Q" with 1 and 2 read P1, P2, Q1, Q2; a start above the end adds
        /// nothing.
        /// </summary>
        protected static decimal SumFields(DbStmt s, int startSuf, int endSuf, params string[] fldPrefixes) {
            decimal sum = 0;
            foreach (string fldPrefix in fldPrefixes) {
                for (int i = startSuf; i <= endSuf; i++) {
                    string fldName = fldPrefix + i.ToString();
                    sum += s.D(fldName);
                }
            }
            return sum;
        }
        /// <summary>
        /// Produces "Last, First Middle", trimming each part and treating null as empty. Separators
        /// appear only between non-empty parts, so last "L", first "" and middle "M" give "L M".
        /// </summary>
        protected static string MakeName(string last, string first, string middle) {
            last = (last ?? "").Trim(); first = (first ?? "").Trim(); middle = (middle ?? "").Trim();
            string result = last;
            if (first != "") result += ((result == "") ? "" : ", ") + first;
            if (middle != "") result += ((result == "") ? "" : " ") + middle;
            return result;
        }
    }
    /// <summary>
    /// Groups by rendering provider, with a name column, five bucket amounts headed by the supplied
    /// labels, and a total.
    /// </summary>
    public class ProviderResultList : ResultList {
        private string[] BucketLabels;

        /// <summary>
        /// bucketLabels needs at least five entries, since the headings read indexes 0 through 4.
        /// </summary>
        public ProviderResultList(string[] bucketLabels) : base("Provider", true) {
            this.BucketLabels = bucketLabels;
            FieldDefs = new List<FieldDef>() { 
                new FieldDef(FieldType.Text,   "Rendering Provider",    "Provider Name"),
                new FieldDef(FieldType.NumSum, BucketLabels[0],  "*Bucket1", "C"),
                new FieldDef(FieldType.NumSum, BucketLabels[1],  "*Bucket2", "C"),
                new FieldDef(FieldType.NumSum, BucketLabels[2],  "*Bucket3", "C"),
                new FieldDef(FieldType.NumSum, BucketLabels[3],  "*Bucket4", "C"),
                new FieldDef(FieldType.NumSum, BucketLabels[4], "*Bucket5", "C"),
                new FieldDef(FieldType.NumSum, "Total", "*BucketTotal", "C")
            };
            // Resolves to 0, the provider name column.
            BreadcrumbFieldIx = FieldDefs.FindIndex(fld => String.Compare(fld.Heading, "Rendering Provider", true) == 0);
            KeyFieldName = "Provider Name";
        }
        public override void RunQuery(DbStmt s, OptionModel options, string drilledFilters, bool preserveSortOrder) {
            // The @user parameter limits every query to the current user's work-table rows.
            s.AddPar("user", MainPresenter.User);

            // The table and the portion column follow options.InsuranceAging. Rows are ordered by
            // provider, then billing, item and sub item, so all rows of one provider arrive
            // together.
            s.Open("select  w.[Billing Num], w.[Item], w.[Sub Item], w.[Provider Name]" + BucketGroupFields(options.InsuranceAging) + " from " + (options.InsuranceAging ? "WrkInsuranceAging" : "WrkPatientAging") + " w where w.[User] = @user and w.[Row Deleted] in (0,1)" + (drilledFilters == "" ? "" : " and " + drilledFilters) + // [Row Deleted] = 3 means 'deleted this session'
                   " order by  w.[Provider Name], w.[Billing Num], w.[Item], w.[Sub Item]");
            // Resets the sort to the provider column ascending; with preserveSortOrder, the
            // previous column and direction stay in place.
            if (!preserveSortOrder) this.ResetSortOrder(FieldDefs.FindIndex(fld => String.Compare(fld.Heading, "Rendering Provider", true) == 0), true);
        }
    }
    /// <summary>
    /// Groups by responsible insurance, always over the insurance work table, and adds phone and
    /// billing-count columns.
    /// </summary>
    public class InsuranceResultList : ResultList {
        public int InsCodeFieldIx;
        private string[] BucketLabels;

        public InsuranceResultList(string[] bucketLabels) : base("Insurance", true) {
            this.BucketLabels = bucketLabels;
            FieldDefs = new List<FieldDef>() { 
                new FieldDef(FieldType.Text,   "Insurance Code",    "Responsible Insurance"),
                new FieldDef(FieldType.Text,   "Insurance Name",    "Name"),
                new FieldDef(FieldType.NumSum, BucketLabels[0],  "*Bucket1", "C"),
                new FieldDef(FieldType.NumSum, BucketLabels[1],  "*Bucket2", "C"),
                new FieldDef(FieldType.NumSum, BucketLabels[2],  "*Bucket3", "C"),
                new FieldDef(FieldType.NumSum, BucketLabels[3],  "*Bucket4", "C"),
                new FieldDef(FieldType.NumSum, BucketLabels[4], "*Bucket5", "C"),
                new FieldDef(FieldType.NumSum, "Total", "*BucketTotal", "C"),
                new FieldDef(FieldType.Text,   "Phone",             "Phone",    "*phone"),
                new FieldDef(FieldType.NumSum, "Assigned",          "*AssignedBillingCt"),
                new FieldDef(FieldType.NumSum, "Unassigned",        "*UnassignedBillingCt"),
                new FieldDef(FieldType.NumSum, "Billings",          "*TotalBillingCt"),
            };
            // The breadcrumb shows the name column at index 1, while InsCodeFieldIx points at the
            // code column at index 0.
            BreadcrumbFieldIx = FieldDefs.FindIndex(fld => String.Compare(fld.Heading, "Insurance Name", true) == 0);
            KeyFieldName = "Responsible Insurance";
            InsCodeFieldIx = FieldDefs.FindIndex(fld => String.Compare(fld.Heading, "Insurance Code", true) == 0);
        }
        public override void RunQuery(DbStmt s, OptionModel options, string drilledFilters, bool preserveSortOrder) {
            s.AddPar("user", MainPresenter.User);
            // @caType restricts the assignment join to insurance-type balances.
            s.AddPar("caType", "I");

            // The left join keeps every aging row and brings in [User Assigned] only from
            // uncompleted assignments on the same billing; rows without one get null there.
            // Ordering by name and then code brings rows with the same name and code together.
            s.Open("select  w.[Billing Num], w.[Item], w.[Sub Item], w.[Responsible Insurance], w.[Name], w.[Phone], ca_assigned.[User Assigned]" + BucketGroupFields(true) +
                   " from WrkInsuranceAging w left join [Collection Assignmnt] ca_assigned on ca_assigned.Billing = w.[Billing Num] and ca_assigned.[Date Completed] is null and ca_assigned.[Balance Type] = @caType" +
                   " where w.[User] = @user and w.[Row Deleted] in (0,1)" + (drilledFilters == "" ? "" : " and " + drilledFilters) +
                   " order by [Name], [Responsible Insurance], w.[Billing Num], w.[Item], w.[Sub Item]");
            if (!preserveSortOrder) this.ResetSortOrder(FieldDefs.FindIndex(fld => String.Compare(fld.Heading, "Insurance Name", true) == 0), true);
        }
    }
    /// <summary>
    /// Groups by responsible party, identified by RpCode, over the patient work table.
    /// </summary>
    public class ResponsibleResultList : ResultList {
        public int RpCodeFieldIx;
        private string[] BucketLabels;

        public ResponsibleResultList(string[] bucketLabels) : base("Responsible Party", true) {
            this.BucketLabels = bucketLabels;

            // The party name is built from three aliased select columns through MakeName. RpCode
            // is the hidden final column, so it is also the value the key methods read.
            FieldDefs = new List<FieldDef>() { 
                new FieldDef(FieldType.Text,   "Responsible Party",     s => MakeName(s.S("RpLastName"), s.S("RpFirstName"), s.S("RpMiddleName"))),
                new FieldDef(FieldType.NumSum, BucketLabels[0],  "*Bucket1", "C"),
                new FieldDef(FieldType.NumSum, BucketLabels[1],  "*Bucket2", "C"),
                new FieldDef(FieldType.NumSum, BucketLabels[2],  "*Bucket3", "C"),
                new FieldDef(FieldType.NumSum, BucketLabels[3],  "*Bucket4", "C"),
                new FieldDef(FieldType.NumSum, BucketLabels[4], "*Bucket5", "C"),
                new FieldDef(FieldType.NumSum, "Total", "*BucketTotal", "C"),
                new FieldDef(FieldType.Text,   "Home Phone",        "RpHomePhone", "*phone"),
                new FieldDef(FieldType.Text,   "Work Phone",        "RpWorkPhone", "*phone"),
                new FieldDef(FieldType.Text,   "Cell Phone",        "RpCellPhone", "*phone"),
                new FieldDef(FieldType.NumSum, "Assigned",          "*AssignedBillingCt"),
                new FieldDef(FieldType.NumSum, "Unassigned",        "*UnassignedBillingCt"),
                new FieldDef(FieldType.NumSum, "Billings",          "*TotalBillingCt"),
                new FieldDef(FieldType.Hidden, "RpCode",            "RpCode")
            };
            BreadcrumbFieldIx = FieldDefs.FindIndex(fld => String.Compare(fld.Heading, "Responsible Party", true) == 0);
            KeyFieldName = "RpCode";
            // Resolves to 13, the hidden RpCode column.
            RpCodeFieldIx = FieldDefs.FindIndex(fld => String.Compare(fld.Heading, "RpCode", true) == 0);
        }
        public override void RunQuery(DbStmt s, OptionModel options, string drilledFilters, bool preserveSortOrder) {
            s.AddPar("user", MainPresenter.User);
            // Balance type "P" selects patient-side assignments for the join.
            s.AddPar("caType", "P");
            
            // Each contact column prefers the responsible patient's value and falls back to the
            // guarantor's through isnull. The work phone gets " x" and the extension only when the
            // extension is non-empty. The cell phone comes from the Patient row joined on the
            // responsible patient's chart and is '' when there is no match. Rows without an RpCode
            // are excluded.
            s.Open("select  w.[Billing Num], w.[Item], w.[Sub Item], w.[RpCode]" +
                   ", isnull(w.[Responsible Patient First Name], w.[Responsible Guarantor First Name]) RpFirstName" +
                   ", isnull(w.[Responsible Patient Last Name], w.[Responsible Guarantor Last Name]) RpLastName" +
                   ", isnull(w.[Responsible Patient Middle Initial], w.[Responsible Guarantor Middle Initial]) RpMiddleName" +
                   ", isnull(w.[Responsible Patient Home Phone], w.[Responsible Guarantor Home Phone]) RpHomePhone" +
                   ", isnull(w.[Responsible Patient Work Phone] + case when isnull([Responsible Patient Work Extension], '') <> '' then ' x' + [Responsible Patient Work Extension] else '' end, w.[Responsible Guarantor Work Phone] + case when [Responsible Guarantor Work Extension] <> '' then ' x' + [Responsible Guarantor Work Extension] else '' end) RpWorkPhone" +
                   ", isnull(p.[Mobile Phone], '') RpCellPhone" +
                   ", ca_assigned.[User Assigned]" + BucketGroupFields(false) +
                   " from WrkPatientAging w left join [Collection Assignmnt] ca_assigned on ca_assigned.Billing = w.[Billing Num] and ca_assigned.[Date Completed] is null and ca_assigned.[Balance Type] = @caType" +
                   " left join [Patient] p on p.[Chart Number] = w.[Responsible Patient Chart Number]" +
                   " where w.[User] = @user and w.[Row Deleted] in (0,1) and w.[RpCode] is not null" + (drilledFilters == "" ? "" : " and " + drilledFilters) +
                   " order by [RpLastName], [RpFirstName], [RpMiddleName], [RpCode], w.[Billing Num], w.[Item], w.[Sub Item]");
            // The default order is the party name column ascending.
            if (!preserveSortOrder) this.ResetSortOrder(FieldDefs.FindIndex(fld => String.Compare(fld.Heading, "Responsible Party", true) == 0), true);
        }
    }
    /// <summary>
    /// Groups by patient chart over either work table; which columns it has depends on the aging
    /// type chosen in options.
    /// </summary>
    public class PatientResultList : ResultList {
        public int ChartNoFieldIx;
        private string[] BucketLabels;

        /// <summary>
        /// options is read here only to decide whether the patient-only columns stay.
        /// </summary>
        public PatientResultList(string[] bucketLabels, OptionModel options) : base("Patient", true) {
            this.BucketLabels = bucketLabels;

            FieldDefs = new List<FieldDef>() { 
                new FieldDef(FieldType.Text,   "Chart",                 "Chart Num"),
                new FieldDef(FieldType.Text,   "Patient",               s => MakeName(s.S("Last Name"), s.S("First Name"), s.S("Middle Initial"))),
                new FieldDef(FieldType.NumSum, BucketLabels[0],  "*Bucket1", "C"),
                new FieldDef(FieldType.NumSum, BucketLabels[1],  "*Bucket2", "C"),
                new FieldDef(FieldType.NumSum, BucketLabels[2],  "*Bucket3", "C"),
                new FieldDef(FieldType.NumSum, BucketLabels[3],  "*Bucket4", "C"),
                new FieldDef(FieldType.NumSum, BucketLabels[4], "*Bucket5", "C"),
                new FieldDef(FieldType.NumSum, "Total", "*BucketTotal", "C"),
                new FieldDef(FieldType.Date,   "DOB",                   "Birth Date"),
                new FieldDef(FieldType.Text,   "Home Phone",            "Home Phone",    "*phone"),
                new FieldDef(FieldType.Text,   "Mobile Phone",          "Mobile Phone",  "*phone"),
                new FieldDef(FieldType.Text,   "Work Phone",            "WorkPhone",     "*phone"),
                new FieldDef(FieldType.Text,   "Home Email",            "Home Email"),
                new FieldDef(FieldType.Date,   "Last Payment Date",        "Last Payment Date"),
                new FieldDef(FieldType.Text,   "Responsible Party",     s => MakeName(s.S("RpLastName"), s.S("RpFirstName"), s.S("RpMiddleName"))),
                new FieldDef(FieldType.NumSum, "Assigned",              "*AssignedBillingCt"),
                new FieldDef(FieldType.NumSum, "Unassigned",            "*UnassignedBillingCt"),
                new FieldDef(FieldType.NumSum, "Billings",              "*TotalBillingCt"),
            };
            // Removes six columns by exact heading. First throws if a heading is missing, so these
            // names must match the list above. With them gone the grid has 12 columns.
            if (options.InsuranceAging) // displaying all this patient-type info when it was grouped to the insurance is kinda (actually wayyy) more confusing than helpful in that case
                new string[]{ "Home Phone", "Mobile Phone", "Work Phone", "Home Email", "Last Payment Date", "Responsible Party" }.ToList().ForEach(heading => FieldDefs.Remove(FieldDefs.First(fd => fd.Heading == heading)));
            // These lookups run after the removal so they reflect the final column list; Patient
            // is at 1 and Chart at 0 in both layouts.
            BreadcrumbFieldIx = FieldDefs.FindIndex(fld => String.Compare(fld.Heading, "Patient", true) == 0);
            KeyFieldName = "Chart Num";
            ChartNoFieldIx = FieldDefs.FindIndex(fld => String.Compare(fld.Heading, "Chart", true) == 0);
        }
        public override void RunQuery(DbStmt s, OptionModel options, string drilledFilters, bool preserveSortOrder) {
            // The select adds the last payment, responsible-party name and patient contact columns
            // only when options.PatientAging is set; the Patient table is joined on chart number
            // either way.
            s.AddPar("user", MainPresenter.User);
            // The assignment join follows the aging type: "I" for insurance aging, "P" otherwise.
            s.AddPar("caType", options.InsuranceAging ? "I" : "P");

            // Additional columns and where expr entry concern the linked patient-type collections assignment info and is nominally used only for patient aging runs - but for simplicity we're using it in the same way in both cases. Because in theory, a patient-type assignment could exist on a billing/item/detail associated with an insurance-type-aging row, allowing items assigned from a patient context to be shown as assigned in an insurance context. Since the unassigned accounting is to prevent unneeded double-calls, this should only be positive so long as the assigned accounting prevents double calling - and is similar enough.
            s.Open("select  w.[Billing Num], w.[Item], w.[Sub Item], w.[Chart Num], w.[First Name], w.[Last Name], w.[Middle Initial], w.[Birth Date]" +
                   (options.PatientAging ? ", w.[Last Payment Date]" : "") + ", ca_assigned.[User Assigned]" + (options.PatientAging ? ", isnull(w.[Responsible Patient First Name], w.[Responsible Guarantor First Name]) RpFirstName" : "") +
                   (options.PatientAging ? ", isnull(w.[Responsible Patient Last Name], w.[Responsible Guarantor Last Name]) RpLastName" : "") +
                   (options.PatientAging ? ", isnull(w.[Responsible Patient Middle Initial], w.[Responsible Guarantor Middle Initial]) RpMiddleName" : "") +
                   (options.PatientAging ? ", pat.[Home Phone]" : "") +
                   (options.PatientAging ? ", pat.[Mobile Phone]" : "") +
                   (options.PatientAging ? ", pat.[Work Phone] + case when isnull(pat.[Work Extension], '') <> '' then ' x' + pat.[Work Extension] else '' end WorkPhone" : "") +
                   (options.PatientAging ? ", pat.[Home Email]" : "") + 
                   BucketGroupFields(options.InsuranceAging) +
                   " from " + (options.InsuranceAging ? "WrkInsuranceAging" : "WrkPatientAging") + " w left join [Collection Assignmnt] ca_assigned on ca_assigned.Billing = w.[Billing Num] and ca_assigned.[Date Completed] is null and ca_assigned.[Balance Type] = @caType left join [Patient] pat on pat.[Chart Number] = w.[Chart Num]" +
                   " where w.[User] = @user and w.[Row Deleted] in (0,1)" + (drilledFilters == "" ? "" : " and " + drilledFilters) +
                   " order by w.[Last Name], w.[First Name], w.[Middle Initial], w.[Chart Num], w.[Billing Num], w.[Item], w.[Sub Item]");
            // Unlike the other lookups, this heading match is case-sensitive, so "Patient" must
            // match exactly; it resolves to column 1.
            if (!preserveSortOrder) this.ResetSortOrder(FieldDefs.FindIndex(fld => String.Compare(fld.Heading, "Patient") == 0), true);
        }
    }
}
