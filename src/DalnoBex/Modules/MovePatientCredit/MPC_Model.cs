/*
 * Moves a patient credit from one billing onto other billings. The model holds one connection with
 * a serializable transaction for its lifetime. The LoadBillings methods scan a chart's billings on
 * a separate connection, keep credits (source) or debits (destination), and read their headers
 * through the held transaction with update locks, so the rows stay locked until UnlockBillings or
 * Post ends it. Detail lines load only when a row is expanded. Post turns the Apply amounts on
 * destination bills and lines into a charge on the source and matching credits on each
 * destination, then commits and reopens the transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace DalnoBex.Modules.MovePatientCredit
{
  internal class MPC_Model : IDisposable
  {
    /// <summary>
    /// Connection that carries Tran. Every header read in LoadBillings and every write in Post runs
    /// through it, so its locks last as long as the transaction.
    /// </summary>
    private Welnenix.DataAccessLayer.DbCon HdrCon;
    private Welnenix.DataAccessLayer.DbTran Tran;

    public MPC_Model()
    {
      HdrCon = DalnoBex.NewPracticeCon(true);
      Tran = new Welnenix.DataAccessLayer.DbTran(HdrCon, IsolationLevel.Serializable);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        // The transaction is released before the connection it was opened on.
        if (Tran != null) { Tran.Dispose(); Tran = null; }
        if (HdrCon != null) { HdrCon.Dispose(); HdrCon = null; }
      }
    }

    public void Dispose()
    {
      Dispose(true);
    }

    internal static void CheckDb()
    {
      DalnoBex.CheckDb();
    }

    internal bool IsValidChart(string chartNo)
    {
      using (var ltCon = DalnoBex.NewPracticeCon(true))
      using (var ltStmt = ltCon.NewStmt())
      {
        ltStmt.AddPar("chartNo", chartNo);
        // Relies on Open returning whether a row was read, as MakePatName does.
        return ltStmt.Open("select 1 from [Patient] p where p.[Chart Number] = @chartNo");
      }
    }

    internal string MakePatName(string chartNo)
    {
      using (var ltCon = DalnoBex.NewPracticeCon(true))
      using (var ltStmt = ltCon.NewStmt())
      {
        ltStmt.AddPar("chartNo", chartNo);
        if (ltStmt.Open("select [First Name], [Last Name], [Middle Initial] from [Patient] p where p.[Chart Number] = @chartNo"))
        {
          // Builds "Last, First M". With no middle initial, the trailing space is trimmed. An
          // unknown chart yields "".
          return $"{ltStmt.S("Last Name", "")}, {ltStmt.S("First Name", "")} {ltStmt.S("Middle Initial", "")}".Trim();
        }
        return "";
      }
    }

    /// <summary>
    /// Shared shape of a source or destination billing row whose detail lines are fetched lazily
    /// through LoadLines.
    /// </summary>
    internal abstract class BillRowBase<LineType>
    {
      private bool _IsExpanded = false;
      public readonly int BillingNo;
      public readonly string ChartNo;
      internal List<LineType> Lines = null;
      internal BillRowBase(int billingNo, string chartNo)
      {
        BillingNo = billingNo;
        ChartNo = chartNo;
      }
      internal bool IsExpanded {
        get {
          return _IsExpanded;
        }
        set {
          _IsExpanded = value;
          // Lines load once, on the first expand. Collapsing keeps them, and Post reads whatever
          // was loaded.
          if (_IsExpanded && (Lines == null)) LoadLines();
        }
      }
      protected abstract void LoadLines();
    }

    internal class SrcBillRow : BillRowBase<SrcLineRow>
    {
      public DateTime CreateDate;
      public string BillProv;
      public decimal Charges;
      public decimal Balance;
      public string BillingStatus;
      internal SrcBillRow(int billingNo, string chartNo) : base(billingNo, chartNo)
      {
      }
      /// <summary>
      /// Returns the source candidates plus a flag that is true when at least one billing was
      /// skipped because another session held its header row.
      /// </summary>
      internal static Tuple<List<SrcBillRow>, bool> LoadBillings(MPC_Model model, string chartNo)
      {
        var billings = new List<SrcBillRow>();
        var isLocked = false;

        //
        // Get Patient portion
        //

        var candidates = new List<Tuple<int, decimal>>(); // {billNo, balance}

        using (var ltCon = DalnoBex.NewPracticeCon(true))
        using (var ltStmt = ltCon.NewStmt())
        {
          ltStmt.AddPar("chartNo", chartNo);
          // The nolock scan only picks candidates, so it does not wait on other sessions. Locking
          // happens in the second pass, on the held connection.
          ltStmt.Open("select bh.[Billing] from [Billing Header] bh with(nolock) where bh.[Chart] = @chartNo order by bh.[Billing]");
          while (ltStmt.Read())
          {
            var billNo = ltStmt.I("Billing");
            var dPatient = DalnoBexModel.Billing.SplitBilling(ltCon, billNo).dPatient;
            // Only credits of at least one cent qualify. For example, -0.004 is ignored and -12.50
            // becomes a candidate with Balance -12.50.
            if (dPatient <= -0.01M) candidates.Add(Tuple.Create(billNo, dPatient));
          }
        }

        //
        // add header info
        //

        using (var hdrStmt = model.HdrCon.NewStmt())
        {
          foreach (var candidate in candidates)
          {
            var billNo = candidate.Item1;
            var balance = candidate.Item2;

            try
            {
              hdrStmt.AddPar("billing", billNo);
              // With nowait, a row locked elsewhere raises error 1222 at once instead of waiting.
              // Rows read here stay update-locked under Tran. A header that is missing is simply
              // skipped.
              if (hdrStmt.Open("select bh.[Created Date], bh.[Location], bh.[Provider], bh.[Charges], bh.[Billing Status Code] from [Billing Header] bh with(updlock,holdlock,rowlock,nowait) where [Billing] = @billing"))
              {
                var billRow = new SrcBillRow(billNo, chartNo);
                billRow.Balance = balance;
                billRow.BillProv = hdrStmt.S("Provider");
                billRow.Charges = hdrStmt.D("Charges");
                billRow.CreateDate = hdrStmt.T("Created Date");
                billRow.BillingStatus = hdrStmt.S("Billing Status Code", "");
                billings.Add(billRow);
              }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
              if (ex.Number != 1222 /* lock request time out period exceeded */) throw;
              // The locked billing is left out, and the loop goes on with the remaining
              // candidates.
              isLocked = true;
            }
          }
        }

        //
        // done
        //

        return Tuple.Create(billings, isLocked);
      }
      protected override void LoadLines()
      {
        Lines = SrcLineRow.LoadLines(this);
      }
    }

    internal class SrcLineRow
    {
      public DateTime CreateDate;
      public DateTime ServiceDate;
      public string TranCode;
      public decimal Charge;
      public decimal Extended;
      public string RendProv;
      public string Note;
      internal SrcBillRow BillRow;
      internal SrcLineRow(SrcBillRow billRow)
      {
        this.BillRow = billRow;
      }
      internal static List<SrcLineRow> LoadLines(SrcBillRow billRow)
      {
        var lines = new List<SrcLineRow>();
        using (var ltCon = DalnoBex.NewPracticeCon(true))
        using (var ltStmt = ltCon.NewStmt())
        {
          ltStmt.AddPar("billNo", billRow.BillingNo);
          // Reads every detail row, sub items included, in item order, without the lock hints used
          // for headers.
          ltStmt.Open("select bd.[Service Date 1], bd.[Created Date - Auto], bd.[Transaction Code], bd.[Provider Code], bd.[Detail Note], bd.[Charge], bd.[Extended] from [Billing Detail] bd where bd.[Billing] = @billNo order by bd.[Item], bd.[Sub Item]");
          while (ltStmt.Read())
          {
            lines.Add(new SrcLineRow(billRow)
            {
              CreateDate = ltStmt.T("Created Date - Auto"),
              ServiceDate = ltStmt.T("Service Date 1"),
              TranCode = ltStmt.S("Transaction Code"),
              Charge = ltStmt.D("Charge"),
              Extended = ltStmt.D("Extended"),
              RendProv = ltStmt.S("Provider Code"),
              Note = ltStmt.S("Detail Note"),
            });
          }
        }
        return lines;
      }
    }

    internal class DestBillRow : BillRowBase<DestLineRow>
    {
      public DateTime CreateDate;
      public decimal Charges;
      public decimal Payments;
      public decimal Apply;
      public decimal Balance;
      public string BillingStatus;
      internal DestBillRow(int billingNo, string chartNo) : base(billingNo, chartNo)
      {
      }
      internal static Tuple<List<DestBillRow>, bool> LoadBillings(MPC_Model model, string chartNo)
      {
        var billings = new List<DestBillRow>();
        var isLocked = false;

        //
        // Get Patient portion
        //

        var candidates = new List<Tuple<int, decimal>>(); // {billNo, balance}

        using (var ltCon = DalnoBex.NewPracticeCon(true))
        using (var ltStmt = ltCon.NewStmt())
        {
          ltStmt.AddPar("chartNo", chartNo);
          ltStmt.Open("select bh.[Billing] from [Billing Header] bh with(nolock) where bh.[Chart] = @chartNo order by bh.[Billing]");
          while (ltStmt.Read())
          {
            var billNo = ltStmt.I("Billing");
            var dPatient = DalnoBexModel.Billing.SplitBilling(ltCon, billNo).dPatient;
            // The mirror of the source filter: only patient portions of at least 0.01 become
            // destinations.
            if (dPatient >= 0.01M) candidates.Add(Tuple.Create(billNo, dPatient));
          }
        }

        //
        // add header info
        //

        using (var hdrStmt = model.HdrCon.NewStmt())
        {
          foreach (var candidate in candidates)
          {
            var billNo = candidate.Item1;
            var balance = candidate.Item2;

            try
            {
              hdrStmt.AddPar("billing", billNo);
              if (hdrStmt.Open("select bh.[Created Date], bh.[Charges], bh.[Payments], bh.[Billing Status Code] from [Billing Header] bh with(updlock,holdlock,rowlock,nowait) where bh.[Billing] = @billing"))
              {
                var billRow = new DestBillRow(billNo, chartNo);
                billRow.Balance = balance;
                billRow.Charges = hdrStmt.D("Charges", 0M);
                billRow.CreateDate = hdrStmt.T("Created Date");
                // Payments is negated, matching the sign handling of line Payments and Prepay.
                billRow.Payments = -hdrStmt.D("Payments", 0M);
                billRow.BillingStatus = hdrStmt.S("Billing Status Code", "");
                billings.Add(billRow);
              }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
              if (ex.Number != 1222 /* lock request time out period exceeded */) throw;
              isLocked = true;
            }
          }
        }

        //
        // done
        //

        return Tuple.Create(billings, isLocked);
      }
      protected override void LoadLines()
      {
        Lines = DestLineRow.LoadLines(this);
      }
    }

    internal class DestLineRow
    {
      public DateTime ServiceDate;
      public string TranCode;
      public decimal Charges;
      public decimal Payments;
      public decimal Apply;
      public decimal Prepay;
      public decimal Balance;
      internal int Item;
      internal DestBillRow BillRow;
      internal DestLineRow(DestBillRow billRow)
      {
        this.BillRow = billRow;
      }
      internal static List<DestLineRow> LoadLines(DestBillRow billRow)
      {
        var lines = new List<DestLineRow>();
        using (var ltCon = DalnoBex.NewPracticeCon(true))
        using (var ltStmt = ltCon.NewStmt())
        {
          ltStmt.AddPar("billNo", billRow.BillingNo);
          // Returns one row per item, the Sub Item 0 row. Payments sums that item's other sub
          // items with Payment ID 0. Prepay sums its rows with Payment ID above 0. Charges counts
          // the item's own Extended only when its Payment ID is 0.
          ltStmt.Open(@"
select bd.[Item], bd.[Service Date 1], bd.[Transaction Code], bd.[Provider Code], bd.[Detail Note],
       case 
       when bd.[Payment ID] = 0 then [Extended] 
       else 0
       end Charges,
       (select sum([Extended]) from [Billing Detail] bd2 where bd2.[Billing] = bd.[Billing] and bd2.[Item] = bd.[Item] and bd2.[Payment ID] = 0 and bd2.[Sub Item] <> 0) Payments,
       (select sum([Extended]) from [Billing Detail] bd2 where bd2.[Billing] = bd.[Billing] and bd2.[Item] = bd.[Item] and bd2.[Payment ID] > 0) Prepay
from [Billing Detail] bd where bd.[Billing] = @billNo and bd.[Sub Item] = 0
order by bd.[Item]
");
          while (ltStmt.Read())
          {
            var lineRow = new DestLineRow(billRow);
            lineRow.ServiceDate = ltStmt.T("Service Date 1");
            lineRow.TranCode = ltStmt.S("Transaction Code");
            lineRow.Charges = ltStmt.D("Charges", 0M);
            lineRow.Payments = -ltStmt.D("Payments", 0M);
            lineRow.Prepay = -ltStmt.D("Prepay", 0M);
            // Both sums are negated before this. For example, Extended 100 with a sub item of -30
            // and a prepay of -10 gives Payments 30, Prepay 10 and Balance 60. A null sum reads as
            // 0 through the default.
            lineRow.Balance = lineRow.Charges - lineRow.Payments - lineRow.Prepay;
            lineRow.Item = ltStmt.I("Item");
            lines.Add(lineRow);
          }
        }
        return lines;
      }
    }

    internal Tuple<List<KeyValuePair<string, string>>, List<KeyValuePair<string, string>>> LoadTranCodes()
    {
      using (var ltCon = DalnoBex.NewPracticeCon(true))
      using (var stmt = ltCon.NewStmt())
      {
        var charges = new List<KeyValuePair<string, string>>();
        var payments = new List<KeyValuePair<string, string>>();
        // Only the two code types are fetched, so every non-charge row goes to the payments list,
        // which holds the total adjustment codes.
        stmt.Open($"select [Code], [Description], [Type] from [Transaction Code] where [Type] in ({(int)DalnoBexModel.TransactionCode.TransCodeType.Charge},{(int)DalnoBexModel.TransactionCode.TransCodeType.TotalAdjustment}) order by [Code]");
        while (stmt.Read())
        {
          var kv = new KeyValuePair<string, string>(stmt.S("Code"), stmt.S("Description"));
          if (stmt.I("Type") == (int)DalnoBexModel.TransactionCode.TransCodeType.Charge) charges.Add(kv);
          else payments.Add(kv);
        }

        return Tuple.Create(charges, payments);
      }
    }

    internal void UnlockBillings()
    {
      // Ends the held transaction without the commit flag and starts a fresh one. This drops the
      // header locks taken by LoadBillings, and the next load can take them again.
      Tran.End(false);
      Tran.Begin(IsolationLevel.Serializable);
    }

    private void InsertBillingDetailFromParms(Dictionary<string, object> vals, Welnenix.DataAccessLayer.DbStmt ts)
    {
      var parColPairs = new List<string>();
      foreach (var kv in vals)
      {
        var columnName = kv.Key;
        // A column name with spaces or other symbols cannot serve as a parameter name. For
        // example, "Sub Item" is added as parameter "Sub_Item", and parColPairs records "Sub_Item"
        // followed by "Sub Item". Plain names such as "Chart" are added under their own name and
        // left out of the pairs.
        if (columnName.Any(c => !char.IsLetterOrDigit(c)))
        {
          var parName = new string(columnName.Select(c => char.IsLetterOrDigit(c) ? c : '_').ToArray());
          parColPairs.Add(parName);
          parColPairs.Add(kv.Key);
          columnName = parName;
        }
        ts.AddPar(columnName, kv.Value);
      }

      ts.InsertFromParameters("Billing Detail", parColPairs.ToArray());
    }

    internal bool Post(SrcBillRow srcBill, List<DestBillRow> destBills, string srcTranCode, string destTranCode)
    {
      using (var stmt = HdrCon.NewStmt())
      {
        // The table-wide exclusive lock, held until Tran ends, keeps other sessions from taking
        // the same next id, for example 501 after a max of 500, before this post commits.
        stmt.Open("select max(isnull([Unique ID], 0)) + 1 nextId from [Billing Detail] with(xlock,holdlock,tablock)");
        var nextId = stmt.I("nextId");

        stmt.AddPar("billing", srcBill.BillingNo);
        stmt.Open("select max(isnull([Item], 0)) + 1 nextItem from [Billing Detail] with(xlock,holdlock,tablock) where [Billing] = @billing");
        var nextItem = stmt.I("nextItem");

        // The source amount is the sum of every Apply on the destination bills and their loaded
        // lines. Bill Apply 20 plus a line Apply 5 gives 25.
        decimal srcAmount = 0M;
        foreach (var destBill in destBills)
        {
          srcAmount += destBill.Apply;
          if (destBill.Lines != null) foreach (var line in destBill.Lines) srcAmount += line.Apply;
        }

        var vals = LtCoreInterface.GetRecordDefaults("Billing Detail");

        var now = DateTime.Now;
        var noteB = new System.Text.StringBuilder();
        foreach (var destBill in destBills)
        {
          if (destBill.Apply == 0M)
          {
            if (destBill.Lines == null) continue;
            // Bills with nothing applied at bill or line level are left out of the note.
            if (!destBill.Lines.Any(line => line.Apply != 0M)) continue;
          }
          // Produces text like "Credit moved to 123/45, 123/46".
          noteB.AppendFormat("{0}{1}/{2}", noteB.Length == 0 ? "Credit moved to " : ", ", destBill.ChartNo, destBill.BillingNo);
        }
        vals["Created Date"] = now.Date;
        vals["Service Date 1"] = now.Date;
        vals["Service Date 2"] = now.Date;
        vals["Chart"] = srcBill.ChartNo;
        vals["Billing"] = srcBill.BillingNo;
        vals["Unique ID"] = nextId;
        vals["Transaction Code"] = srcTranCode;
        vals["Charge"] = srcAmount;
        vals["Units"] = 1;
        vals["Extended"] = srcAmount;
        vals["Item"] = nextItem;
        vals["Sub Item"] = 0;
        vals["Print Detail"] = 1;
        vals["Entry Date"] = now.Date;
        // Keeps only the time of day, set on 1753-01-01, the earliest SQL Server datetime value.
        vals["Entry Time"] = new DateTime(1753, 1, 1).Add(now.TimeOfDay);
        vals["Detail Note"] = noteB.ToString();
        vals["Provider Code"] = srcBill.BillProv;

        InsertBillingDetailFromParms(vals, stmt);

        stmt.AddPar("billing", srcBill.BillingNo);
        stmt.AddPar("amount", srcAmount);
        // The source header's Total and Charges grow by the same amount as the inserted row's
        // Extended.
        stmt.Exec("update [Billing Header] set [Total] = [Total] + @amount, [Charges] = [Charges] + @amount where [Billing] = @billing");

        // Inserts one credit row on a destination bill. An item of -1 opens a new item with Sub
        // Item 0 for a bill-level Apply. Any other item adds the next sub item under that existing
        // line. The shared vals dictionary is reused, so the dates, units and entry fields set for
        // the source row carry over, and nextId is overwritten.
        Action<DestBillRow, decimal, int> addDestBillingDetail = (destBill, amount, item) =>
        {
          int subItem;
          if (item == -1)
          {
            stmt.AddPar("billing", destBill.BillingNo);
            stmt.Open("select max(isnull([Item], 0)) + 1 nextItem from [Billing Detail] with(xlock,holdlock,tablock) where [Billing] = @billing");
            item = stmt.I("nextItem");
            subItem = 0;
          }
          else
          {
            stmt.AddPar("billing", destBill.BillingNo);
            stmt.AddPar("item", item);
            stmt.Open("select max(isnull([Sub Item], 0)) + 1 nextSubItem from [Billing Detail] with(xlock,holdlock,tablock) where [Billing] = @billing and [Item] = @item");
            subItem = stmt.I("nextSubItem");
          }
          
          stmt.Open("select max(isnull([Unique ID], 0)) + 1 nextId from [Billing Detail] with(xlock,holdlock,tablock)");
          // A fresh id is taken for every destination row, under the same table lock as the first.
          nextId = stmt.I("nextId");

          stmt.AddPar("billing", destBill.BillingNo);
          stmt.Open("select [Provider] from [Billing Header] where [Billing] = @billing");
          var rendProv = stmt.S("Provider");

          vals["Chart"] = destBill.ChartNo;
          vals["Billing"] = destBill.BillingNo;
          vals["Unique ID"] = nextId;
          vals["Transaction Code"] = destTranCode;
          vals["Charge"] = amount;
          // Charge keeps the applied amount and Extended holds its negative. An Apply of 20
          // becomes Extended -20, mirroring the +20 on the source.
          vals["Extended"] = -amount;
          vals["Item"] = item;
          vals["Sub Item"] = subItem;
          vals["Detail Note"] = $"Credit moved from {srcBill.ChartNo}/{srcBill.BillingNo}";
          // The destination billing's header provider is used, not the source provider.
          vals["Provider Code"] = rendProv;

          InsertBillingDetailFromParms(vals, stmt);
        };

        foreach (var destBill in destBills)
        {
          decimal destAmount = 0M;
          if (destBill.Apply != 0M)
          {
            destAmount += destBill.Apply;
            addDestBillingDetail(destBill, destBill.Apply, -1);
          }
          if (destBill.Lines != null) for (var i = 0; i < destBill.Lines.Count; ++i)
          {
            var line = destBill.Lines[i];
              if (line.Apply != 0M)
              {
                destAmount += line.Apply;
                addDestBillingDetail(destBill, line.Apply, line.Item);
              }
            }
          if (destAmount != 0M)
          {
            stmt.AddPar("billing", destBill.BillingNo);
            stmt.AddPar("amount", destAmount);
            // The destination header drops by the bill's combined Apply. With bill Apply 20 and a
            // line Apply 5, Total and Charges each fall by 25, balancing the 25 added to the
            // source.
            stmt.Exec("update [Billing Header] set [Total] = [Total] - @amount, [Charges] = [Charges] - @amount where [Billing] = @billing");
          }
        }

        //
        // commit then lock the rows again
        //
        Tran.End(true);
        // Leaves a serializable transaction open on HdrCon for the model's later calls, as the
        // constructor and UnlockBillings do.
        Tran.Begin(IsolationLevel.Serializable);

        return true;
      }
    }
  }
}
