/*
 * Evaluates charge-entry message rules against a billing before it is saved. The rules are stored
 * as one JSON list in `LTC_GT` under 'ChargeEntryMsg.Rules'. `RunRules` loads them, tests each
 * active rule against the header and the detail lines, and shows every matched message in one
 * OK/Cancel box. A screen lock in the same table under 'ChargeEntryMsg.Lock' holds "user|UTC time"
 * from the database clock. It is kept fresh by a one-shot timer, so `AcquireScreenLock` must
 * succeed before `UnlockScreenLock` runs. Per-user settings are keyed by name and logged-in user,
 * and are moved out of the legacy `MSLSVC_GT` table on first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Timers;
using Welnenix.DataAccessLayer;
using Welnenix.Platform.Types;
using Welnenix.Platform.Types.ChargeEntryMsg;
using Newtonsoft.Json;

namespace DalnoBex.Modules.ChargeEntryMsg
{
    public static class ChargeEntryMsgModel
    {
        #region supporting types
        /// <summary>
        /// One rule. Within a list any entry may match, case-insensitively; across lists every
        /// non-empty list must match; an empty list places no restriction.
        /// </summary>
        internal class Rule
        {
            // Fields that need special handling by binder
            private static string[] ListFields = { "InsCodes", "InsCats", "Facs", "Locs", "HdrProvs", "DetProvs1", "DiagCodes1", "TranCodes1", "Mods1", "DetProvs2", "DiagCodes2", "TranCodes2", "Mods2" };

            // Hook up special transforms
            public static void SetupGuiBinder(LibCLR.GuiBinder binder)
            {
                foreach (string field in ListFields)
                {
                    // When loading from DbBound, e.g. the presenter populates its field from the view's textbox--we'll receive the textbox contents here, which we want to split into a List<string>.
                    binder.SetSaveToModelTransform(
                        field,
                        (dbVal) => DeserializeList((string)dbVal, ", ")
                    );

                    // When populating DbBound{field} from the model's in-memory version, e.g. the model tells the view/presenter to display something--the List<string> set on the model will be serialized to display in textboxes.
                    binder.SetLoadToCtlsTransform(
                        field,
                        (modelVal) => SerializeList((List<string>)modelVal, ", ")
                    );
                }
            }

            public List<string> InsCodes = new List<string>();
            public List<string> InsCats = new List<string>();
            public List<string> Facs = new List<string>();
            public List<string> Locs = new List<string>();
            public List<string> HdrProvs = new List<string>();
            /// <summary>
            /// 0 lets any of the three insurance slots match; 1 to 3 restricts matching to that
            /// slot (insNo + 1).
            /// </summary>
            public int InsPrio;
            public List<string> DetProvs1 = new List<string>();
            public List<string> DiagCodes1 = new List<string>();
            public List<string> TranCodes1 = new List<string>();
            public List<string> Mods1 = new List<string>();
            public List<string> DetProvs2 = new List<string>();
            public List<string> DiagCodes2 = new List<string>();
            public List<string> TranCodes2 = new List<string>();
            public List<string> Mods2 = new List<string>();
            public string Message = "";
            /// <summary>
            /// Inactive rules are filtered out before evaluation in `RunRules`.
            /// </summary>
            public bool Inactive;
        }
        #endregion

        #region API
        /// <summary>
        /// Returns true when no rule matched or the user pressed OK. It returns false only when the
        /// user cancels the message box.
        /// </summary>
        public static bool RunRules(BillingData_1 data)
        {
            CheckDb();
            var messages = new StringBuilder();
            // Categories are loaded lazily at most once per call and reused by every rule that
            // needs them.
            List<string>[] insCats = null;
            foreach (var rule in LoadRules().Where(r => !r.Inactive))
            {
                bool conds = true;
                // The insurance condition passes if any non-blank slot allowed by `InsPrio`
                // matches an insurance code or one of its categories. `data.InsCode` must have at
                // least three entries.
                if (rule.InsCodes.Count > 0 || rule.InsCats.Count > 0)
                {
                    conds = false;
                    for (int insNo = 0; insNo < 3; ++insNo)
                    {
                        if (rule.InsPrio != 0 && rule.InsPrio != insNo + 1)
                            continue;
                        if (string.IsNullOrWhiteSpace(data.InsCode[insNo]))
                            continue;
                        if (rule.InsCodes.Any(insCode => string.Compare(insCode, data.InsCode[insNo], true) == 0))
                            { conds = true; break; }
                        if (rule.InsCats.Count > 0)
                        {
                            if (insCats == null)
                                insCats = LoadInsCats(data.InsCode);
                            // A slot's categories are the non-blank primary, secondary and
                            // tertiary category columns of that insurance's row.
                            if (rule.InsCats.Any(insCat => insCats[insNo].Any(c => string.Compare(insCat, c, true) == 0)))
                                { conds = true; break; }
                        }
                    }
                }
                // Facility, location and billing provider are each checked only while earlier
                // conditions still hold.
                if (conds && rule.Facs.Count > 0)
                    conds = rule.Facs.Any(fac => string.Compare(fac, data.Fac, true) == 0);
                if (conds && rule.Locs.Count > 0)
                    conds = rule.Locs.Any(loc => string.Compare(loc, data.Loc, true) == 0);
                if (conds && rule.HdrProvs.Count > 0)
                    conds = rule.HdrProvs.Any(prov => string.Compare(prov, data.BillingProv, true) == 0);
                if (conds)
                {
	                // Detail group 1: a line matches when it satisfies every non-empty group-1
	                // list. For codes and modifiers, any of the line's values may match.
	                bool det1Reqs = rule.DetProvs1.Count > 0 || rule.DiagCodes1.Count > 0 || rule.TranCodes1.Count > 0 || rule.Mods1.Count > 0;
	                var matchLines1 = new HashSet<int>();
	                for (int lineNo = 0; lineNo < data.Lines.Count; ++lineNo)
	                {
	                    var line = data.Lines[lineNo];
	                    bool lineConds = true;
	                    if (rule.DetProvs1.Count > 0) { det1Reqs = true; if (lineConds) lineConds = rule.DetProvs1.Any(prov => string.Compare(line.LineProv, prov, true) == 0); }
	                    if (rule.DiagCodes1.Count > 0) { det1Reqs = true; if (lineConds) lineConds = rule.DiagCodes1.Any(diagCode => line.DiagCodes.Any(lineCode => string.Compare(lineCode, diagCode, true) == 0)); }
	                    if (rule.TranCodes1.Count > 0) { det1Reqs = true; if (lineConds) lineConds = rule.TranCodes1.Any(tranCode => string.Compare(line.TranCode, tranCode, true) == 0); }
	                    if (rule.Mods1.Count > 0) { det1Reqs = true; if (lineConds) lineConds = rule.Mods1.Any(mod => line.Mods.Any(lineMod => string.Compare(lineMod, mod, true) == 0)); }
	                    // Lines are recorded only when the group has requirements, so a group with
	                    // no lists leaves its set empty.
	                    if (lineConds && det1Reqs)
	                        matchLines1.Add(lineNo);
	                }
                
	                // Detail group 2 uses the same per-line test with the group-2 lists.
	                bool det2Reqs = rule.DetProvs2.Count > 0 || rule.DiagCodes2.Count > 0 || rule.TranCodes2.Count > 0 || rule.Mods2.Count > 0;
	                var matchLines2 = new HashSet<int>();
	                for (int lineNo = 0; lineNo < data.Lines.Count; ++lineNo)
	                {
	                    var line = data.Lines[lineNo];
	                    bool lineConds = true;
	                    if (rule.DetProvs2.Count > 0) { det2Reqs = true; if (lineConds) lineConds = rule.DetProvs2.Any(prov => string.Compare(line.LineProv, prov, true) == 0); }
	                    if (rule.DiagCodes2.Count > 0) { det2Reqs = true; if (lineConds) lineConds = rule.DiagCodes2.Any(diagCode => line.DiagCodes.Any(lineCode => string.Compare(lineCode, diagCode, true) == 0)); }
	                    if (rule.TranCodes2.Count > 0) { det2Reqs = true; if (lineConds) lineConds = rule.TranCodes2.Any(tranCode => string.Compare(line.TranCode, tranCode, true) == 0); }
	                    if (rule.Mods2.Count > 0) { det2Reqs = true; if (lineConds) lineConds = rule.Mods2.Any(mod => line.Mods.Any(lineMod => string.Compare(lineMod, mod, true) == 0)); }
	                    if (lineConds && det2Reqs)
	                        matchLines2.Add(lineNo);
	                }

	                if (det1Reqs && !det2Reqs)
	                    conds = matchLines1.Count > 0;
	                else if (!det1Reqs && det2Reqs)
	                    conds = matchLines2.Count > 0;
	                else if (det1Reqs && det2Reqs)
	                    conds = matchLines1.Any(lineNo1 => matchLines2.Any(lineNo2 => data.Lines[lineNo1].DateOfService == data.Lines[lineNo2].DateOfService && lineNo1 != lineNo2));
	            }
                if (conds)
                {
                    // Matched messages are separated by a blank line and shown together once all
                    // rules are checked.
                    messages.Append(rule.Message + "\r\n\r\n");
                }
            }

            if (messages.Length == 0)
                return true;
            var result = ViewFactory.Inst.MessageBox("Charge Entry Messages", messages + "Click OK to continue saving the billing, or Cancel to return to the billing without saving changes.", ViewFactory.MessageBoxType.OkCancelInfo);
            return result == ViewFactory.ModalResult.OK;
        }
        #endregion

        #region Screen lock
        /// <summary>
        /// The holder rewrites its timestamp this often. A lock whose timestamp is at least 60
        /// seconds old by the database clock can be taken over by another user.
        /// </summary>
        private const int LockRefreshSecs = 30;
        private const int LockTimeoutSecs = 60;
        /// <summary>
        /// The lock owner's name is shared with the refresh and unlock code, which only touch a row
        /// whose value starts with this name followed by "|".
        /// </summary>
        private static string LockUser;
        private static Timer LockTimer;
        #endregion

        #region Save/Load rules
        internal static void CheckDb()
        {
            DalnoBex.CheckDb();
        }

        /// <summary>
        /// Returns null once the lock is held, or the current holder's name when a fresh lock
        /// exists. That includes a fresh lock held by the same user. The serializable transaction
        /// with updlock makes concurrent callers wait on the row, or on its absence, until commit.
        /// </summary>
        internal static string AcquireScreenLock()
        {
            LockUser = LtCoreInterface.GetLoggedInUser();
            using (var con = DalnoBex.NewPracticeCon(true))
            using (var tran = new DbTran(con, System.Data.IsolationLevel.Serializable))
            using (var cmd = con.NewStmt())
            {
                // Both timestamps come from getutcdate(), so the age check uses the database
                // server's clock rather than client clocks.
                if (!cmd.Open("select [val], getutcdate() [cntDate] from [LTC_GT] with(updlock) where [key] = 'ChargeEntryMsg.Lock'"))
                {
                    cmd.Open("select getutcdate() [cntDate]");
                    DateTime cntDate = cmd.T("cntDate");
                    // The value is "user|time" with the time in round-trip ("O") format, which the
                    // branch below parses back with `RoundtripKind`.
                    string newVal = LockUser + "|" + cntDate.ToString("O");
                    cmd.AddPar("val", newVal);
                    cmd.Exec("insert into [LTC_GT]([key],[val]) values('ChargeEntryMsg.Lock', @val)");
                    tran.End(true);
                }
                else
                {
                    var otherVal = cmd.S("val").Split('|');
                    var otherDate = DateTime.Parse(otherVal[1], null, System.Globalization.DateTimeStyles.RoundtripKind);
                    DateTime cntDate = cmd.T("cntDate");
                    var elapsed = cntDate.Subtract(otherDate);
                    // For example, a lock stamped 10:00:00 seen at 10:00:45 is 45 s old and still
                    // held. Seen at 10:01:05, it is rewritten with this user and the new time.
                    if (elapsed.TotalSeconds < LockTimeoutSecs)
                        return otherVal[0];

                    cmd.AddPar("val", LockUser + "|" + cmd.T("cntDate").ToString("O"));
                    cmd.Exec("update [LTC_GT] set [val] = @val where [key] = 'ChargeEntryMsg.Lock'");
                    tran.End(true);
                } 
                // `AutoReset` is off, so the timer fires once. `UpdateScreenLock` restarts it
                // after each write, so refreshes never overlap.
                LockTimer = new Timer(LockRefreshSecs * 1000.0) { AutoReset = false };
                LockTimer.Elapsed += (s_, a_) => { UpdateScreenLock(); };
                LockTimer.Start();
            }
            return null;
        }

        /// <summary>
        /// Requires a prior successful `AcquireScreenLock`, since it stops and disposes the timer.
        /// The delete matches only rows owned by `LockUser`, so another user's lock is left in
        /// place.
        /// </summary>
        internal static void UnlockScreenLock()
        {
            LockTimer.Stop();
            LockTimer.Dispose();
            LockTimer = null;
            using (var con = DalnoBex.NewPracticeCon(true))
            using (var cmd = con.NewStmt())
            {
                cmd.AddPar("user", LockUser);
                cmd.Exec("delete from [LTC_GT] where [key] = 'ChargeEntryMsg.Lock' and [val] like @user + '|%'");
            }
        }

        /// <summary>
        /// Runs on the timer's thread. If another user has taken the lock, the update matches no
        /// rows, but the timer is restarted anyway.
        /// </summary>
        private static void UpdateScreenLock()
        {
            using (var con = DalnoBex.NewPracticeCon(true))
            using (var cmd = con.NewStmt())
            {
                cmd.Open("select getutcdate() [cntDate]");
                DateTime cntDate = cmd.T("cntDate");
                cmd.AddPar("val", LockUser + "|" + cntDate.ToString("O"));
                cmd.AddPar("user", LockUser);
                cmd.Exec("update [LTC_GT] set [val] = @val where [key] = 'ChargeEntryMsg.Lock' and [val] like @user + '|%'");
                LockTimer.Start();
            }
        }

        /// <summary>
        /// A missing rules row yields an empty list, so `RunRules` then shows nothing and returns
        /// true.
        /// </summary>
        internal static List<Rule> LoadRules()
        {
            using (var con = DalnoBex.NewPracticeCon(true))
            using (var cmd = con.NewStmt())
            {
                if (!cmd.Open("select [val] from [LTC_GT] where [key] = 'ChargeEntryMsg.Rules'"))
                    return new List<Rule>();
                return FromJson(cmd.S("val"));
            }
        }

        /// <summary>
        /// Delete and insert are committed together, so the stored list is replaced as a whole.
        /// </summary>
        internal static void SaveRules(List<Rule> rules)
        {
            using (var con = DalnoBex.NewPracticeCon(true))
            using (var tran = new DbTran(con))
            using (var cmd = con.NewStmt())
            {
                cmd.Exec("delete from [LTC_GT] where [key] = 'ChargeEntryMsg.Rules'");
                cmd.AddPar("val", ToJson(rules, false));
                cmd.Exec("insert into [LTC_GT]([key],[val]) values('ChargeEntryMsg.Rules', @val)");
                tran.End(true);
            }
        }

        /// <summary>
        /// Saved rules use the compact form; `pretty` selects indented output instead.
        /// </summary>
        internal static string ToJson(List<Rule> rules, bool pretty)
        {
            return JsonConvert.SerializeObject(rules, pretty ? Formatting.Indented : Formatting.None);
        }

        internal static List<Rule> FromJson(string jsonRules)
        {
            return JsonConvert.DeserializeObject<List<Rule>>(jsonRules);
        }

        /// <summary>
        /// Stores under "ChargeEntryMsg.&lt;key&gt;.&lt;user&gt;". It updates first and inserts
        /// only when no row was updated, inside one transaction.
        /// </summary>
        internal static void SaveUserSetting(string key, string value)
        {
            using (var con = DalnoBex.NewPracticeCon(true))
            using (var tran = new DbTran(con))
            using (var cmd = con.NewStmt())
            {
                cmd.AddPar("key", "ChargeEntryMsg." + key + "." + LtCoreInterface.GetLoggedInUser());
                cmd.AddPar("val", value);
                if (cmd.Exec("update [LTC_GT] set [val] = @val where [key] = @key") == 0)
                {
                    cmd.RebindPars();
                    cmd.Exec("insert into [LTC_GT]([key],[val]) values(@key, @val)");
                }
                tran.End(true);
            }
        }
        /// <summary>
        /// Returns null when the setting exists in neither table or the legacy table is absent.
        /// </summary>
        internal static string LoadUserSetting(string key)
        {
            using (var con = DalnoBex.NewPracticeCon(true))
            using (var cmd = con.NewStmt())
            {
                var newGtKey = "ChargeEntryMsg." + key + "." + LtCoreInterface.GetLoggedInUser();
                cmd.AddPar("gtkey", newGtKey);
                if (!cmd.Open("select [val] from [LTC_GT] where [key] = @gtkey"))
                {
                    // The setting may still be in the legacy MSLSVC_GT table with the "setting." prefix; if so, move it to LTC_GT.
                    if (!cmd.Open("select [TABLE_NAME] from [INFORMATION_SCHEMA].[TABLES] where [TABLE_NAME] = 'MSLSVC_GT'"))
                        return null;
                    // The legacy key has the extra "setting." prefix. A found value is copied into
                    // `LTC_GT` under the new key and deleted from the legacy table.
                    var oldGtKey = "setting.ChargeEntryMsg." + key + "." + LtCoreInterface.GetLoggedInUser();
                    cmd.AddPar("oldGtKey", oldGtKey);
                    if (!cmd.Open("select [val] from [MSLSVC_GT] where [key] = @oldGtKey"))
                        return null;
                    var val = cmd.S("val");
                    cmd.AddPar("gtkey", newGtKey);
                    cmd.AddPar("val", val);
                    cmd.Exec("insert into [LTC_GT] ([key],[val]) values(@gtkey,@val)");
                    cmd.AddPar("oldGtKey", oldGtKey);
                    cmd.Exec("delete from [MSLSVC_GT] where [key] = @oldGtKey");
                }
                return cmd.S("val");
            }
        }
        #endregion

        #region Misc utility functions
        /// <summary>
        /// Trims each value and joins with the separator, e.g. ["A", " B "] gives "A, B"; an empty
        /// list gives "".
        /// </summary>
        private static string SerializeList(List<string> vals, string sep)
        {
            if (vals.Count == 0) return "";
            var sb = new StringBuilder();
            for (int i = 0; i < vals.Count; ++i)
                sb.AppendFormat("{0}{1}", sb.Length == 0 ? "" : sep, vals[i].Trim());
            return sb.ToString();
        }

        /// <summary>
        /// Splits on the whole separator and trims each piece. "A, B" gives ["A", "B"], but "A,B"
        /// stays one item "A,B". Blank input gives an empty list.
        /// </summary>
        private static List<string> DeserializeList(string vals, string sep)
        {
            if (string.IsNullOrWhiteSpace(vals)) return new List<string>();
            return vals.Split(new[] { sep }, StringSplitOptions.None).Select(s => s.Trim()).ToList();
        }

        /// <summary>
        /// Returns three slots parallel to the insurance codes. A blank code leaves its slot null,
        /// and a code with no Insurance row gets an empty list. `RunRules` reads a slot only when
        /// its code is non-blank.
        /// </summary>
        private static List<string>[] LoadInsCats(string[] insCodes)
        {
            var arr = new List<string>[3];
            using (var con = DalnoBex.NewPracticeCon(true))
            using (var cmd = con.NewStmt())
            {
                for (int i = 0; i < 3; ++i)
                {
                    if (!string.IsNullOrWhiteSpace(insCodes[i]))
                    {
                        arr[i] = new List<string>();
                        cmd.AddPar("code", insCodes[i]);
                        if (cmd.Open("select [Pri Ins Category] c0, [Sec Ins Category] c1, [Ter Ins Category] c2 from [Insurance] where [Code] = @code"))
                        {
                            if (!string.IsNullOrWhiteSpace(cmd.S("c0"))) arr[i].Add(cmd.S("c0"));
                            if (!string.IsNullOrWhiteSpace(cmd.S("c1"))) arr[i].Add(cmd.S("c1"));
                            if (!string.IsNullOrWhiteSpace(cmd.S("c2"))) arr[i].Add(cmd.S("c2"));
                        }
                    }
                }
            }
            return arr;
        }

        #endregion
    }
}
