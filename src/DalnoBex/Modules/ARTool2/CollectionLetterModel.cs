/*
 * Queues collection letters for billing cases, reading the responsible party for each billing from
 * the user's patient aging work row. Billings with no work row, or that already have a letter of
 * the requested type, are skipped. The result counts the rows actually inserted.
 */
using Welnenix.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DalnoBex.Modules.ARTool2 
{
    /// <summary>
    /// Handle unit(billing case) level collection letter process
    /// </summary>
    public static class CollectionLetterModel
    {
        public static int AddToPrintQueue(COLLECTION_LETTER_TYPE type, List<int> billings, string loggedInUser)
        {
            using (var con = DalnoBex.NewPracticeCon(true))
            {
                using (var s = con.NewStmt())
                {
                    int added = 0;
                    foreach (var x in billings)
                    {
                        s.AddPar("user", loggedInUser);
                        s.AddPar("billing", x);
                        // Top 1 takes a single work row per billing for this user.
                        s.Open(@"select top 1 
                            w.[Responsible Patient Chart Number], w.[Responsible Guarantor Code], 
                            w.[Responsible Is], w.[Chart Num] 
                            from WrkPatientAging w 
                            where w.[User] = @user and w.[Billing Num] = @billing");
                        if (!s.IsEof)
                        {
                            s.AddPar("billing", x);
                            s.AddPar("letterType", (int)type);
                            // Missing party codes become empty strings.
                            s.AddPar("rpPat", s.S("Responsible Patient Chart Number", ""));
                            s.AddPar("rpGuar", s.S("Responsible Guarantor Code", ""));
                            s.AddPar("responsibleIs", s.I("Responsible Is"));
                            s.AddPar("chartNo", s.S("Chart Num"));
                            s.AddPar("user", loggedInUser);
                            // The queue id is one more than the current maximum, or 1 for an empty
                            // table; the not-exists check holds update and range locks for the
                            // statement, so an existing billing and letter type pair inserts
                            // nothing and adds 0 to the count.
                            added += s.Exec(@"
                                insert into [Collection Letter](
                                    [Letter Queue ID], [Billing], [Letter Type], 
                                    [Responsible Party - Patient], [Responsible Party - Guarantor], 
                                    [Responsible Is], [Balance Type], [Chart], [Assigned By] 
                                )
                                select 
                                    (select isnull(max([Letter Queue ID]), 0) + 1 from [Collection Letter]), 
                                    @billing, @letterType, @rpPat, @rpGuar, @responsibleIs, 'P', @chartNo, @user
                                where not exists(
                                    select * from [Collection Letter] with(updlock, serializable)
                                    where [Billing] = @billing and [Letter Type] = @letterType
                                )");
                        }
                    }
                    return added;
                }
            }
        }
    }
}
