/*
 * Applies bulk changes to billing cases. It can write a collection status onto each billing header
 * or onto the patients those billings belong to, check a status code against the collection status
 * table, and set the bill flag of the insurance named as responsible in the user's insurance aging
 * work rows. Each method opens its own practice connection, so calls share no state beyond the
 * database.
 */
using Welnenix.DataAccessLayer;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DalnoBex.Modules.ARTool2
{
    public static class BillingModel
    {
        /// <summary>
        /// Picks the table ChangeCollectionStatus writes: Billing updates the billing headers
        /// themselves, Patient updates the patients linked to them.
        /// </summary>
        public enum CollectionStatusLevel { Billing, Patient };

        /// <summary>
        /// Update collection status at billing or patient level
        /// </summary>
        /// <param name="billings">List of the target billing cases</param>
        /// <param name="loggedInUser">The user who do the change(for billing level only)</param>
        /// <param name="status">New status code or empty to clear</param>
        /// <param name="level">Change to [Billing Header] or [Patient]</param>
        public static void ChangeCollectionStatus(List<int> billings, string loggedInUser, string status, CollectionStatusLevel level)
        {
            using (var con = DalnoBex.NewPracticeCon(true))
            using (var tran = new DbTran(con, System.Data.IsolationLevel.ReadUncommitted))
            {
                using (var s = con.NewStmt())
                {
                    // The ids are joined into a comma list for the SQL in clause, e.g. 12, 15 and
                    // 40 become "12,15,40".
                    var sb = new StringBuilder();
                    foreach (var x in billings)
                    {
                        if (sb.Length > 0) sb.Append(',');
                        sb.Append(x);
                    }
                    // Billing level also records who made the change and stamps the server's
                    // current time via getdate().
                    if (level == CollectionStatusLevel.Billing)
                    {
                        s.AddPar("status", status);
                        s.AddPar("user", loggedInUser);
                        s.Exec(@"update [Billing Header] 
                            set [Collection Status] = @status, [Collection Status User] = @user, [Collection Status Date] = getdate()
                            where [Billing] in (" + sb.ToString() + ")");
                    }
                    else
                    {
                        // Each patient whose chart number matches the chart of any listed billing
                        // gets the status, so several billings of one patient update that patient
                        // row once; no user or date is written here.
                        s.AddPar("status", status);
                        s.Exec(@"update [Patient]
                            set [Collection Status] = @status
                            from [Patient] p
                                inner join [Billing Header] bh on bh.[Chart] = p.[Chart Number] and 
                                bh.[Billing] in (" + sb.ToString() + ")");
                    }
                    // Reached only when the update did not throw; otherwise the using block
                    // disposes the transaction without this call.
                    tran.End(true);
                }
            }
        }


        public static bool IsValidCollectionStatus(string status)
        {
            using (var con = DalnoBex.NewPracticeCon(true))
            using (var s = con.NewStmt())
            {
                s.AddPar("status", status);
                // The result follows whether Open finds a collection status row whose code equals
                // status.
                if (!s.Open("select [Code] from [Collection Status] where [Code] = @status"))
                    return false;
                return true;
            }
        }


        /// <summary>
        /// Set Bill x flags to true based on
        /// user's wrk criteria
        /// return true if any record is set
        /// </summary>
        public static bool RebillInsurance(List<int> billings, string loggedInUser)
        {
            // Maps the work row's responsible index to a column suffix, so which = 1 reads and
            // later sets [Bill Secondary].
            string[] who = { "Primary", "Secondary", "Tertiary" };
            var rebills = new List<KeyValuePair<int, int>>();
            using(var con = DalnoBex.NewPracticeCon(true))
            {
                using (var s = con.NewStmt())
                {
                    s.AddPar("user", loggedInUser);
                    s.AddPar("billing", 0);
                    // Prepared once with a placeholder billing of 0; each pass only changes the
                    // parameter and reopens.
                    s.Prepare(@"select 
                            w.[Which Insurance Is Responsible] which, bh.[Total], bh.[Bill Primary], bh.[Bill Secondary], bh.[Bill Tertiary] 
                            from WrkInsuranceAging w 
                              inner join [Billing Header] bh on bh.[Billing] = w.[Billing Num]
                            where w.[User] = @user and w.[Billing Num] = @billing");
                    foreach (var x in billings)
                    {
                        s.SetPar("billing", x);
                        // A billing qualifies only when the user's work row exists, its total
                        // exceeds 0.001, the responsible index is 0 to 2 and that insurance's bill
                        // flag is still 0; the range checks come first, so who[] is indexed only
                        // with 0 to 2.
                        if (s.ReOpen() && s.F("Total", 0d) > 0.001 && s.I("which", -1) >= 0 && s.I("which") <= 2 &&
                            s.I("Bill " + who[s.I("which")]) == 0)
                        {
                            rebills.Add(new KeyValuePair<int,int>(x, s.I("which")));
                        }
                    }
                    // Updates run after every billing has been read, each setting the chosen bill
                    // flag and the insurance flag to 1.
                    foreach (var x in rebills)
                    {
                        s.AddPar("billing", x.Key);
                        s.Exec("update [Billing Header] set [Bill " + who[x.Value] + "] = 1, [Insurance Flag] = 1 where [Billing] = @billing");
                    }
                }
            }
            // True when at least one billing qualified; billings without a work row for this user
            // are left unchanged.
            return rebills.Count > 0;
        }
    }
}
