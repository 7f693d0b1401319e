/*
 * Behaviorless holder of public fields for one item. A DbBinder over an instance would bind each
 * field by its name.
 */
using System;
using Welnenix.DataAccessLayer;

namespace Welnenix.Platform.Types.ARTool2
{
	public class ManagedCollectItem
	{
		public int nWorkTaskID;
		public int BillingNo;
		public int nAge;
		public DateTime lDueDate;
		public DateTime lCompletedDate;
		public DateTime lLastPaymntDate;
		public DateTime lReassignedDate;
		public DateTime lLastBilling;
		public double dblTotal;
		public double dblLastPaymnt;
		public int nResponsibleIsFld;
		public int lInsuranceResponsible;
		public string szResponsibleCode;
		public string szResponsibleName;
		public char cType;
		public string szCollectAgent;
		public string szChart;
		public string szLastName;
		public string szTaskCode;
		public bool bHasNotes;
		public bool bPrtLtr;

	}
}
