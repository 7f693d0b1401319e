/*
 * Behaviorless holders for billing data and its list of lines.
 */
using System;
using System.Collections.Generic;

namespace Welnenix.Platform.Types.ChargeEntryMsg
{
	public class LineData_1
	{
		public string TranCode;
		public string LineProv;
		public DateTime DateOfService;
		/// <summary>
		/// Fixed-size arrays whose slots stay null until set.
		/// </summary>
		public string[] DiagCodes = new string[12];
		public string[] Mods = new string[4];
	}

	public class BillingData_1
	{
		public string Fac;
		public string Loc;
		public string BillingProv;
		public string[] InsCode = new string[3];
		public List<LineData_1> Lines = new List<LineData_1>();
	}
}
