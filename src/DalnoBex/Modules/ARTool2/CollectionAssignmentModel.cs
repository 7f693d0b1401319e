/*
 * Assigns, reassigns and closes collection work for billings in the logged-in user's aging
 * worklist, and reads back one billing's current collection state. For insurance ('I') aging it
 * reads WrkInsuranceAging, and for other aging types it reads WrkPatientAging. Each write method
 * follows the same path: it runs a serializable transaction, reads the billing's aging row
 * together with any open Collection Assignmnt and Worklist Task rows, and then closes, inserts or
 * updates those rows. New row ids are computed as the current maximum plus one inside the same
 * transaction. GetManagedCollectItem runs no transaction and maps a single result row into a
 * ManagedCollectItem.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Welnenix.DataAccessLayer;
using System.Windows.Forms;
using Welnenix.Platform.Types.ARTool2;

namespace DalnoBex.Modules.ARTool2
{
    /// <summary>
    /// Stateless helper; every method opens its own practice connection, so callers need no setup
    /// or call order.
    /// </summary>
    public static class CollectionAssignmentModel
    {
        /// <summary>
        /// Values written to "Complete Reason" when an open assignment is closed: RemoveTask writes
        /// the first, and Assign and Reassign write the second.
        /// </summary>
        private const Int32 CACR_REMOVE_FROM_COLLECTIONS = 0x1;
        private const Int32 CACR_REASSIGNED = 0x3;

        /// <summary>
        /// Values for "Responsible Is", chosen by the same ternary chain in Assign and Reassign
        /// from the aging row's patient chart and guarantor code.
        /// </summary>
        private const Int32 COLLECTION_RESPONSIBLE_SELF = 0x0;
        private const Int32 COLLECTION_RESPONSIBLE_PATIENT = 0x1;
        private const Int32 COLLECTION_RESPONSIBLE_GUARANTOR = 0x2;
        private const Int32 COLLECTION_RESPONSIBLE_INSURANCE = 0x10;

        /// <summary>
        /// History Header type values; the aging queries test for a row of each type to decide
        /// which insurer is still responsible on a patient balance.
        /// </summary>
        private const Int32 HT_PRIMARY_BILLED = 0x1;
        private const Int32 HT_SECONDARY_BILLED = 0x2;
        private const Int32 HT_TERTIARY_BILLED = 0x3;


        /// <summary>
        /// Gives each listed billing an open assignment to newUser and an open task newTask due on
        /// newDueDate, creating rows where none exist. Returns true if any row was inserted or had
        /// its due date changed. Billings not in loggedInUser's aging worklist are skipped.
        /// </summary>
        public static Boolean Assign(Char agingType, List<Int32> billings, String loggedInUser, String newUser, String newTask, DateTime newDueDate)
        {
            Boolean bAssigned = false;

            // All reads and writes for every billing share one serializable transaction, so the
            // max-plus-one id reads below happen under the same transaction as the inserts that
            // use them.
            using (DbCon con = DalnoBex.NewPracticeCon(true))
            using (DbTran trans = new DbTran(con, IsolationLevel.Serializable))
            using (DbStmt stmt = con.NewStmt())
            {
                // Dates are written with the time stripped, e.g. 14:35 on any day becomes midnight
                // of that day.
                DateTime today = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);

                foreach (Int32 billing in billings)
                {
                    // Parameters are added on each pass and are bound by name in the query text
                    // below.
                    stmt.AddPar("billing", billing);
                    stmt.AddPar("user", loggedInUser);
                    stmt.AddPar("caType", agingType);

                    // Left joins keep the aging row even when the billing has no open assignment
                    // or task, in which case those columns come back null. For 'P' the CASE picks
                    // the first insurer (0 primary, 1 secondary, 2 tertiary) that accepts
                    // assignment, has no payment and has a billed history row, else 0. For
                    // example, primary accepts, has paid 0 and a type-1 history row exists, which
                    // gives 0.
                    String s = "select top 1" +
                          (agingType == 'I' ? " w.[Responsible Insurance]" : " w.[Responsible Patient Chart Number], w.[Responsible Guarantor Code]") +
                          ", w.[Full Billing Total], w.[Chart Num]" +
                          (agingType == 'I' ? ", w.[Which Insurance Is Responsible]" : "") +
                          (agingType == 'P' ? @", case 
                                                                  	when bh.[Prim Accept Assign] <> 0 and bh.[Prim Ins Payment] = 0 and exists(select * from [History Header] hh where hh.[Billing] = w.[Billing Num] and hh.[Type] = " + HT_PRIMARY_BILLED + @") then 0 
                                                                  	when bh.[Sec Accept Assign] <> 0 and bh.[Sec Ins Payment] = 0 and exists(select * from [History Header] hh where hh.[Billing] = w.[Billing Num] and hh.[Type] = " + HT_SECONDARY_BILLED + @") then 1 
                                                                  	when bh.[Tert Accept Assign] <> 0 and bh.[Tert Ins Payment] = 0 and exists(select * from [History Header] hh where hh.[Billing] = w.[Billing Num] and hh.[Type] = " + HT_TERTIARY_BILLED + @") then 2 
                                                                  	else 0 
                                                                  end [Which Insurance Is Responsible]" : "") +
                          ", ca.[User Assigned], ca.[Collection Asgnmt ID], wt.[Task Code], wt.[Date Due], wt.[Work Task ID]" +
                          " from " + (agingType == 'I' ? "WrkInsuranceAging" : "WrkPatientAging") + " w" +
                          " left join [Collection Assignmnt] ca on ca.[Billing] = w.[Billing Num] and ca.[Date Completed] is null and ca.[Balance Type] = @caType" +
                          " left join [Worklist Task] wt on wt.[Billing] = w.[Billing Num] and wt.[Date Completed] is null and wt.[Balance Type] = @caType" +
                          (agingType == 'P' ? " inner join [Billing Header] bh on bh.[Billing] = w.[Billing Num]" : "") +
                        " where w.[User] = @user" +
                        " and w.[Billing Num] = @billing";

                    // When the billing is not in this user's worklist, no row is returned and the
                    // billing is silently skipped.
                    stmt.Open(s);

                    if (!stmt.IsEof)
                    {
                        // The insurance query lacks the patient and guarantor columns and the
                        // patient query lacks the insurance column, so HasFld guards each read and
                        // an absent column becomes "".
                        String responsibleInsurance = stmt.HasFld("Responsible Insurance") ? stmt.S("Responsible Insurance", "") : "";
                        String responsiblePatientChart = stmt.HasFld("Responsible Patient Chart Number") ? stmt.S("Responsible Patient Chart Number", "") : "";
                        String responsibleGuarantorCode = stmt.HasFld("Responsible Guarantor Code") ? stmt.S("Responsible Guarantor Code", "") : "";
                        Decimal balance = stmt.D("Full Billing Total");
                        Int32 whichInsuranceResponsible = stmt.I("Which Insurance Is Responsible");
                        String billingChart = stmt.S("Chart Num");

                        // The defaults stand in for the null columns a left join yields when no
                        // open assignment or task exists.
                        String userAssigned = stmt.S("User Assigned", "");
                        String taskCode = stmt.S("Task Code", "");
                        Int32 collectionAssignmentId = stmt.I("Collection Asgnmt ID", -1);
                        DateTime dueDate = stmt.T("Date Due", DateTime.MinValue);
                        Int32 workTaskId = stmt.I("Work Task ID", -1);

                        // An assignment is needed when none is open or when the open one belongs
                        // to someone else; if the open one is already newUser's, it is left alone.
                        var doCA = userAssigned == "" || userAssigned != newUser;
                        Int32 newId;

                        // An open assignment to a different user is closed first, with the current
                        // balance as its end amount and newUser recorded as the successor.
                        if (userAssigned != "" && userAssigned != newUser)
                        {
                            stmt.Update("Collection Assignmnt", new Object[]{
                                "*Collection Asgnmt ID", collectionAssignmentId,
                                "Completed By", loggedInUser,
                                "Date Completed", today,
                                "End Amount", balance,
                                "Complete Reason", CACR_REASSIGNED,
                                "User Reassigned", newUser
                            });

                            doCA = true;
                        }

                        if (doCA)
                        {
                            // Worked cases: patient chart "A1" equal to billing chart "A1" gives
                            // SELF (0); patient chart "B2" on billing chart "A1" gives PATIENT
                            // (1); an empty patient chart with guarantor "G3" gives GUARANTOR (2);
                            // both empty, which is always the case for 'I' rows, gives INSURANCE
                            // (0x10).
                            Int32 nRpI = responsiblePatientChart != "" && responsiblePatientChart == billingChart ? COLLECTION_RESPONSIBLE_SELF : responsiblePatientChart != "" ? COLLECTION_RESPONSIBLE_PATIENT : responsibleGuarantorCode != "" ? COLLECTION_RESPONSIBLE_GUARANTOR : COLLECTION_RESPONSIBLE_INSURANCE;

                            // The next id is max plus one, or 1 on an empty table, read under the
                            // serializable transaction.
                            stmt.Open("select isnull(max([Collection Asgnmt ID]), 0) + 1 as newId from [Collection Assignmnt]");
                            newId = stmt.I("newId");

                            // "Insurance Responsible" is stored as the 0-based query value plus
                            // one, e.g. secondary 1 is stored as 2.
                            stmt.Insert("Collection Assignmnt", new Object[]{
                                "Collection Asgnmt ID", newId,
                                "Billing", billing,
                                "User Assigned", newUser,
                                "Chart", billingChart,
                                "Responsible Party - Patient", responsiblePatientChart,
                                "Responsible Party - Guarantor", responsibleGuarantorCode,
                                "Responsible Party - Insurance", responsibleInsurance,
                                "Responsible Is", nRpI,
                                "Balance Type", agingType.ToString(),
                                "Date Assigned", today,
                                "Assigned By", loggedInUser,
                                "Amount", balance,
                                "Date Completed", null,
                                "Completed By", "",
                                "End Amount", 0,
                                "Complete Reason", "",
                                "User Reassigned", "",
                                "Insurance Responsible", whichInsuranceResponsible + 1
                            });

                            bAssigned = true;
                        }

                        // A task write is needed when no task is open, the task code differs, or
                        // the due date differs. The branches below narrow the last case to an
                        // in-place update.
                        var doWT = taskCode == "" || taskCode != newTask || dueDate != newDueDate;

                        // A different open task is closed and then, because doWT stays true,
                        // replaced by a new row for newTask.
                        if (taskCode != "" && taskCode != newTask)
                        {
                            stmt.Update("Worklist Task", new Object[]{
                                "*Work Task ID", workTaskId,
                                "Date Completed", today,
                                "Completed By", loggedInUser
                            });
                        }
                        else if (taskCode != "" && dueDate != newDueDate)
                        {
                            // Same task code but a new due date: the open task keeps its id and
                            // only its due date moves, so no new task is inserted.
                            stmt.Update("Worklist Task", new Object[]{
                                "*Work Task ID", workTaskId,
                                "Date Due", newDueDate
                            });

                            doWT = false;
                            bAssigned = true;
                        }

                        // Reached when no task was open or a different one was just closed. When
                        // the same task with the same date is already open, nothing is written.
                        if (doWT)
                        {
                            // Same max-plus-one id scheme as for assignments.
                            stmt.Open("select isnull(max([Work Task ID]), 0) + 1 as newId from [Worklist Task]");
                            newId = stmt.I("newId");

                            stmt.Insert("Worklist Task", new Object[]{
                                "Work Task ID", newId,
                                "Billing", billing,
                                "Balance Type", agingType.ToString(),
                                "Task Code", newTask,
                                "Date Assigned", today,
                                "Assigned By", loggedInUser,
                                "Date Completed", null,
                                "Completed By", "",
                                "Date Due", newDueDate
                            });

                            bAssigned = true;
                        }
                    }
                }

                // trans.End(true) is reached only after every billing has been processed; an
                // exception from any statement leaves the using blocks without reaching it.
                stmt.Close();
                trans.End(true);
            }

            // False means every billing was skipped or already matched the requested user, task
            // and due date.
            return bAssigned;
        }

        /// <summary>
        /// Changes the agent, task or due date of billings that already have both an open
        /// assignment and an open task. An empty newUser or newTask, or a newDueDate of
        /// DateTime.MinValue, leaves that part unchanged. Returns true if any of those changes was
        /// written.
        /// </summary>
        public static Boolean Reassign(Char agingType, List<Int32> billings, String loggedInUser, String newUser, String newTask, DateTime newDueDate)
        {
            Boolean bAssigned = false;

            using (DbCon con = DalnoBex.NewPracticeCon(true))
            using (DbTran trans = new DbTran(con, IsolationLevel.Serializable))
            using (DbStmt stmt = con.NewStmt())
            {
                DateTime today = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);

                foreach (Int32 billing in billings)
                {
                    stmt.AddPar("billing", billing);
                    stmt.AddPar("user", loggedInUser);
                    stmt.AddPar("caType", agingType);

                    // Unlike Assign, both joins are inner joins, so a billing lacking either an
                    // open assignment or an open task returns no row and is skipped.
                    String s = "select top 1" +
                          (agingType == 'I' ? " w.[Responsible Insurance]" : " w.[Responsible Patient Chart Number], w.[Responsible Guarantor Code]") +
                          ", w.[Full Billing Total], w.[Chart Num]" +
                          (agingType == 'I' ? ", w.[Which Insurance Is Responsible]" : "") +
                          (agingType == 'P' ? @", case 
                                                                  	when bh.[Prim Accept Assign] <> 0 and bh.[Prim Ins Payment] = 0 and exists(select * from [History Header] hh where hh.[Billing] = w.[Billing Num] and hh.[Type] = " + HT_PRIMARY_BILLED + @") then 0 
                                                                  	when bh.[Sec Accept Assign] <> 0 and bh.[Sec Ins Payment] = 0 and exists(select * from [History Header] hh where hh.[Billing] = w.[Billing Num] and hh.[Type] = " + HT_SECONDARY_BILLED + @") then 1 
                                                                  	when bh.[Tert Accept Assign] <> 0 and bh.[Tert Ins Payment] = 0 and exists(select * from [History Header] hh where hh.[Billing] = w.[Billing Num] and hh.[Type] = " + HT_TERTIARY_BILLED + @") then 2 
                                                                  	else 0 
                                                                  end [Which Insurance Is Responsible]" : "") +
                          ", ca.[User Assigned], ca.[Collection Asgnmt ID], wt.[Task Code], wt.[Date Due], wt.[Work Task ID]" +
                          " from " + (agingType == 'I' ? "WrkInsuranceAging" : "WrkPatientAging") + " w" +
                          " inner join [Collection Assignmnt] ca on ca.[Billing] = w.[Billing Num] and ca.[Date Completed] is null and ca.[Balance Type] = @caType" +
                          " inner join [Worklist Task] wt on wt.[Billing] = w.[Billing Num] and wt.[Date Completed] is null and wt.[Balance Type] = @caType" +
                          (agingType == 'P' ? " inner join [Billing Header] bh on bh.[Billing] = w.[Billing Num]" : "") +
                        " where w.[User] = @user" +
                        " and w.[Billing Num] = @billing";

                    stmt.Open(s);

                    if (!stmt.IsEof)
                    {
                        String responsibleInsurance = stmt.HasFld("Responsible Insurance") ? stmt.S("Responsible Insurance", "") : "";
                        String responsiblePatientChart = stmt.HasFld("Responsible Patient Chart Number") ? stmt.S("Responsible Patient Chart Number", "") : "";
                        String responsibleGuarantorCode = stmt.HasFld("Responsible Guarantor Code") ? stmt.S("Responsible Guarantor Code", "") : "";
                        Decimal balance = stmt.D("Full Billing Total");
                        Int32 whichInsuranceResponsible = stmt.I("Which Insurance Is Responsible");
                        String billingChart = stmt.S("Chart Num");

                        // No defaults are needed because the inner joins guarantee an open
                        // assignment and task on any returned row.
                        String userAssigned = stmt.S("User Assigned");
                        String taskCode = stmt.S("Task Code", "");
                        Int32 collectionAssignmentId = stmt.I("Collection Asgnmt ID");
                        DateTime dueDate = stmt.T("Date Due");
                        Int32 workTaskId = stmt.I("Work Task ID");

                        Int32 newId;

                        // Reassignment closes the open assignment with the reassign reason and
                        // inserts a fresh one for newUser, carrying the same responsible-party
                        // data as Assign.
                        if (newUser != "" && userAssigned != newUser)
                        {
                            stmt.Update("Collection Assignmnt", new Object[]{
                                "*Collection Asgnmt ID", collectionAssignmentId,
                                "Completed By", loggedInUser,
                                "Date Completed", today,
                                "End Amount", balance,
                                "Complete Reason", CACR_REASSIGNED,
                                "User Reassigned", newUser
                            });

                            // The same responsible-party chain as in Assign, e.g. an empty patient
                            // chart with a guarantor code gives GUARANTOR.
                            Int32 nRpI = responsiblePatientChart != "" && responsiblePatientChart == billingChart ? COLLECTION_RESPONSIBLE_SELF : responsiblePatientChart != "" ? COLLECTION_RESPONSIBLE_PATIENT : responsibleGuarantorCode != "" ? COLLECTION_RESPONSIBLE_GUARANTOR : COLLECTION_RESPONSIBLE_INSURANCE;

                            stmt.Open("select isnull(max([Collection Asgnmt ID]), 0) + 1 as newId from [Collection Assignmnt]");
                            newId = stmt.I("newId");

                            stmt.Insert("Collection Assignmnt", new Object[]{
                                "Collection Asgnmt ID", newId,
                                "Billing", billing,
                                "User Assigned", newUser,
                                "Chart", billingChart,
                                "Responsible Party - Patient", responsiblePatientChart,
                                "Responsible Party - Guarantor", responsibleGuarantorCode,
                                "Responsible Party - Insurance", responsibleInsurance,
                                "Responsible Is", nRpI,
                                "Balance Type", agingType.ToString(),
                                "Date Assigned", today,
                                "Assigned By", loggedInUser,
                                "Amount", balance,
                                "Date Completed", null,
                                "Completed By", "",
                                "End Amount", 0,
                                "Complete Reason", "",
                                "User Reassigned", "",
                                "Insurance Responsible", whichInsuranceResponsible + 1
                            });

                            bAssigned = true;
                        }

                        // A new task code closes the open task and opens a replacement. When no
                        // new date was given, the old due date carries over, e.g. old due 1 March
                        // with newDueDate MinValue keeps 1 March.
                        if (newTask != "" && taskCode != newTask)
                        {
                            stmt.Update("Worklist Task", new Object[]{
                                "*Work Task ID", workTaskId,
                                "Date Completed", today,
                                "Completed By", loggedInUser
                            });

                            stmt.Open("select isnull(max([Work Task ID]), 0) + 1 as newId from [Worklist Task]");
                            newId = stmt.I("newId");

                            stmt.Insert("Worklist Task", new Object[]{
                                "Work Task ID", newId,
                                "Billing", billing,
                                "Balance Type", agingType.ToString(),
                                "Task Code", newTask,
                                "Date Assigned", today,
                                "Assigned By", loggedInUser,
                                "Date Completed", null,
                                "Completed By", "",
                                "Date Due", newDueDate == DateTime.MinValue ? dueDate : newDueDate
                            });

                            bAssigned = true;
                        }
                        else if (newDueDate != DateTime.MinValue && newDueDate != dueDate)
                        {
                            // Same task, real new date: only the due date of the open task is
                            // changed.
                            stmt.Update("Worklist Task", new Object[]{
                                "*Work Task ID", workTaskId,
                                "Date Due", newDueDate
                            });

                            bAssigned = true;
                        }
                    }
                }

                // The transaction is ended once, after the whole list, as in Assign.
                stmt.Close();
                trans.End(true);
            }

            return bAssigned;
        }

        /// <summary>
        /// Closes the open assignment and open task for each listed billing in the user's worklist,
        /// recording the removal reason and the balance at the time of closing. Returns true if
        /// anything was closed.
        /// </summary>
        public static Boolean RemoveTask(Char agingType, List<Int32> billings, String loggedInUser)
        {
            Boolean bRemoved = false;

            using (DbCon con = DalnoBex.NewPracticeCon(true))
            using (DbTran trans = new DbTran(con, IsolationLevel.Serializable))
            using (DbStmt stmt = con.NewStmt())
            {
                DateTime today = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);

                foreach (Int32 billing in billings)
                {
                    stmt.AddPar("billing", billing);
                    stmt.AddPar("user", loggedInUser);
                    stmt.AddPar("caType", agingType);

                    // Left joins let a billing with only an assignment or only a task still be
                    // processed, while the missing side reads as empty.
                    stmt.Open("select top 1 " +
                                 " w.[Full Billing Total]" +
                                 ", ca.[User Assigned], ca.[Collection Asgnmt ID], wt.[Task Code], wt.[Work Task ID]" +
                                 " from " + (agingType == 'I' ? "WrkInsuranceAging" : "WrkPatientAging") + " w" +
                                 " left join [Collection Assignmnt] ca on ca.[Balance Type] = @caType and ca.[Billing] = w.[Billing Num] and ca.[Date Completed] is null" +
                                 " left join [Worklist Task] wt on wt.[Balance Type] = @caType and wt.[Billing] = w.[Billing Num] and wt.[Date Completed] is null" +
                           " where w.[User] = @user" +
                             " and w.[Billing Num] = @billing");

                    if (!stmt.IsEof)
                    {
                        Decimal balance = stmt.D("Full Billing Total");
                        String userAssigned = stmt.S("User Assigned", "");
                        String taskCode = stmt.S("Task Code", "");
                        // The -1 defaults are never used in an update, because each update is
                        // guarded by a non-empty user or task code from the same row.
                        Int32 ca_ID = stmt.I("Collection Asgnmt ID", -1);
                        Int32 wt_ID = stmt.I("Work Task ID", -1);

                        // The assignment is closed with the removal reason; "User Reassigned" is
                        // not set here.
                        if (userAssigned != "")
                        {
                            stmt.Update("Collection Assignmnt", new Object[]{
                                "*Collection Asgnmt ID", ca_ID,
                                "Completed By", loggedInUser,
                                "Date Completed", today,
                                "End Amount", balance,
                                "Complete Reason", CACR_REMOVE_FROM_COLLECTIONS
                            });

                            bRemoved = true;
                        }

                        // The task is closed independently of the assignment, so a billing with
                        // only a task still counts as removed.
                        if (taskCode != "")
                        {
                            stmt.Update("Worklist Task", new Object[]{
                                "*Work Task ID", wt_ID,
                                "Date Completed", today,
                                "Completed By", loggedInUser
                            });

                            bRemoved = true;
                        }
                    }
                }

                // One transaction covers every listed billing, as in the other write methods.
                stmt.Close();
                trans.End(true);
            }

            return bRemoved;

        }

        /// <summary>
        /// Builds the display item for one billing in the user's aging worklist, using the most
        /// recent assignment and task for that aging type whether they are open or closed.
        /// </summary>
        public static ManagedCollectItem GetManagedCollectItem(String loggedInUser, Int32 billingNo, Char agingType)
        {
            using (DbCon con = DalnoBex.NewPracticeCon(true))
            using (DbStmt stmt = con.NewStmt())
            {
                stmt.AddPar("user", loggedInUser);
                stmt.AddPar("billing", billingNo);
                stmt.AddPar("caType", agingType.ToString());

                // Each subquery picks the newest row by completion date, with an open row ranked
                // as if completed now, so an open row sorts ahead of rows completed earlier. For
                // 'P', the responsible-party columns fall back from patient to guarantor through
                // isnull. HasNote is 1 when any Collection Note row exists for the billing.
                stmt.Open("select top 1 " +
                              " w.[Billing Num], w.[Full Billing Total]" +
                              (agingType == 'I' ? ", w.[Which Insurance Is Responsible]" : "") +
                              (agingType == 'P' ? @", case 
                                                                      	when bh.[Prim Accept Assign] <> 0 and bh.[Prim Ins Payment] = 0 and exists(select * from [History Header] hh where hh.[Billing] = w.[Billing Num] and hh.[Type] = " + HT_PRIMARY_BILLED + @") then 0 
                                                                      	when bh.[Sec Accept Assign] <> 0 and bh.[Sec Ins Payment] = 0 and exists(select * from [History Header] hh where hh.[Billing] = w.[Billing Num] and hh.[Type] = " + HT_SECONDARY_BILLED + @") then 1 
                                                                      	when bh.[Tert Accept Assign] <> 0 and bh.[Tert Ins Payment] = 0 and exists(select * from [History Header] hh where hh.[Billing] = w.[Billing Num] and hh.[Type] = " + HT_TERTIARY_BILLED + @") then 2 
                                                                      	else 0 
                                                                      end [Which Insurance Is Responsible]" : "") +
                              ", w.[Chart Num], w.[Last Name], " + (agingType == 'I' ? "w.[Insured Is]" : "w.[Responsible Is]") +
                              (agingType == 'I' ? ", w.[Responsible Insurance], w.[Name]" : "") +
                              (agingType == 'P' ? ", isnull(w.[Responsible Patient First Name], w.[Responsible Guarantor First Name]) RpFirstName" : "") +
                              (agingType == 'P' ? ", isnull(w.[Responsible Patient Middle Initial], w.[Responsible Guarantor Middle Initial]) RpMiddleName" : "") +
                              (agingType == 'P' ? ", isnull(w.[Responsible Patient Last Name], w.[Responsible Guarantor Last Name]) RpLastName" : "") +
                              (agingType == 'P' ? ", isnull(w.[Responsible Patient Chart Number], w.[Responsible Guarantor Code]) RpCode" : "") +
                              ", case when cn.[Billing] is null then 0 else 1 end HasNote" +
                              ", wt.[Work Task ID], wt.[Task Code], wt.[Date Completed], wt.[Date Due]" +
                              ", ca.[User Assigned]" +
                            " from " + (agingType == 'I' ? "WrkInsuranceAging" : "WrkPatientAging") + " w" +
                            " left join [Collection Note] cn on cn.[Billing] = w.[Billing Num]" +
                            " left join [Worklist Task] wt on wt.[Work Task ID] = (select top 1 [Work Task ID] from [Worklist Task] wt2 where wt2.[Billing] = w.[Billing Num] and wt2.[Balance Type] = @caType order by isnull([Date Completed], getdate()) desc)" +
                            " left join [Collection Assignmnt] ca on ca.[Collection Asgnmt ID] = (select top 1 [Collection Asgnmt ID] from [Collection Assignmnt] ca2 where ca2.[Billing] = w.[Billing Num] and ca2.[Balance Type] = @caType order by isnull([Date Completed], getdate()) desc)" +
                            (agingType == 'P' ? " left join [Billing Header] bh on bh.[Billing] = w.[Billing Num]" : "") +
                           " where w.[User] = @user" +
                             " and w.[Billing Num] = @billing" +
                           " order by w.[Billing Num],w.[Item],w.[Sub Item]");

                String szResponsibleCode;
                String szResponsibleName;

                // The insurance code and name come straight from the row; for patient aging, the
                // code and name use the patient-or-guarantor fallback columns.
                if (agingType == 'I')
                {
                    szResponsibleCode = stmt.S("Responsible Insurance");
                    szResponsibleName = stmt.S("Name");
                }
                else
                {
                    szResponsibleCode = stmt.S("RpCode");
                    // The name is built as "Last, First" with " Middle" appended only when a
                    // middle value is present.
                    szResponsibleName = stmt.S("RpLastName") + ", " + stmt.S("RpFirstName") + (stmt.S("RpMiddleName", "") != "" ? " " + stmt.S("RpMiddleName") : "");
                }

                // lInsuranceResponsible keeps the raw 0-based value, not the plus-one form stored
                // on assignments. nResponsibleIsFld reads "Insured Is" for insurance aging and
                // "Responsible Is" otherwise. A missing task yields a work task id of 0 and
                // MinValue dates.
                return new ManagedCollectItem()
                {
                    bHasNotes = stmt.I("HasNote") != 0,
                    BillingNo = stmt.I("Billing Num"),
                    cType = agingType,
                    dblTotal = stmt.F("Full Billing Total"),
                    lCompletedDate = stmt.T("Date Completed", DateTime.MinValue),
                    lDueDate = stmt.T("Date Due", DateTime.MinValue),
                    lInsuranceResponsible = stmt.I("Which Insurance Is Responsible"),
                    nResponsibleIsFld = (stmt.HasFld("Insured Is") ? stmt.I("Insured Is") : stmt.I("Responsible Is")),
                    nWorkTaskID = stmt.I("Work Task ID", 0),
                    szChart = stmt.S("Chart Num"),
                    szCollectAgent = stmt.S("User Assigned", ""),
                    szLastName = stmt.S("Last Name"),
                    szResponsibleCode = szResponsibleCode,
                    szResponsibleName = szResponsibleName,
                    szTaskCode = stmt.S("Task Code", "")
                };
            }
        }
    }
}
