// Part of the host program stand-in: the billing screen's data, read from the practice database.
using DalnoBex;
using Welnenix.Platform.Types.ChargeEntryMsg;

namespace Welnenix
{
	static class BillingData
	{
		public static BillingData_1 Load(int billing)
		{
			using (var con = DalnoBex.DalnoBex.NewPracticeCon(true))
			using (var stmt = con.NewStmt())
			{
				stmt.AddPar("billing", billing);
				if (!stmt.Open("select [Facility], [Location], [Provider], [Primary Code], [Secondary Code], [Tertiary Code] from [Billing Header] where [Billing] = @billing"))
					return null;
				var data = new BillingData_1 { Fac = stmt.S("Facility", ""), Loc = stmt.S("Location", ""), BillingProv = stmt.S("Provider", "") };
				data.InsCode = new[] { stmt.S("Primary Code", ""), stmt.S("Secondary Code", ""), stmt.S("Tertiary Code", "") };
				stmt.AddPar("billing", billing);
				stmt.Open("select * from [Billing Detail] where [Billing] = @billing order by [Item], [Sub Item]");
				while (stmt.Read())
				{
					var line = new LineData_1 { TranCode = stmt.S("Transaction Code", ""), LineProv = stmt.S("Provider Code", ""), DateOfService = stmt.T("Service Date 1") };
					for (int i = 0; i < 12; ++i)
						line.DiagCodes[i] = stmt.S("Diagnosis " + (i + 1), "");
					for (int i = 0; i < 4; ++i)
						line.Mods[i] = stmt.S("Modifier " + (i + 1), "");
					data.Lines.Add(line);
				}
				return data;
			}
		}
	}
}
