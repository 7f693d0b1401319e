// Stand-in for SQL Server (ADO.NET provider wrapping Npgsql): translation of the T-SQL the modules send into PostgreSQL.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    public static class TSql
    {
        // Kind: w word/keyword/@param, q quoted identifier, s string, n number, p punctuation, e end.
        // Pre holds the whitespace and comments before the token, so the text keeps its layout.
        private sealed class Tok
        {
            public string Pre = " ", Text;
            public char Kind;
            public override string ToString() => Pre + Text;
        }

        private static HashSet<string> Set(params string[] words) => new HashSet<string>(words, StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// A with (...) list made only of these hints is deleted, so no locking hint takes effect
        /// here as it would in SQL Server. A list holding any other word is left as written.
        /// </summary>
        private static readonly HashSet<string> Hints = Set("nolock", "updlock", "serializable", "xlock", "holdlock", "tablock",
            "tablockx", "rowlock", "paglock", "readpast", "readuncommitted", "readcommitted", "repeatableread", "nowait");
        private static readonly HashSet<string> DateFunctions = Set("datediff", "dateadd", "datepart");
        private static readonly HashSet<string> JoinWords = Set("inner", "left", "right", "full", "outer", "cross", "join");
        private static readonly HashSet<string> NoSplitAfter = Set("union", "all", "except", "intersect", "as", "for", "on", "table");

        public static string Translate(string sql) => Translate(sql, null);

        /// <summary>Translates T-SQL into PostgreSQL; adds the (lowercased, without @) parameter names it uses to parameters.</summary>
        public static string Translate(string sql, ISet<string> parameters)
        {
            var toks = Lex(sql ?? "", parameters);
            var end = toks[toks.Count - 1];
            toks.RemoveAt(toks.Count - 1);
            Tokens(toks);
            var parts = new List<string>();
            foreach (var st in Split(toks))
            {
                // Dropping the isolation statement leaves the session at PostgreSQL's current
                // isolation level, whereas SQL Server would switch to the named level.
                if (W(st, 0, "set") && W(st, 1, "transaction"))
                    continue;   // set transaction isolation level ...: nothing to do
                SelectInto(st);
                // Any name starting with # becomes a temp table, including ## names. In SQL Server
                // a ## table is visible to other sessions, but a PostgreSQL temp table is visible
                // only to its own.
                if (W(st, 0, "create") && W(st, 1, "table") && st.Count > 2 && st[2].Text.StartsWith("\"#"))
                    st.Insert(1, T("temp"));
                Update(st);
                Top(st);
                parts.Add(string.Concat(st));
            }
            return parts.Count == 0 ? "" : string.Join(";", parts) + end.Pre;
        }

        private static List<Tok> Lex(string s, ISet<string> parameters)
        {
            var list = new List<Tok>();
            int i = 0, n = s.Length;
            while (true)
            {
                int st = i;
                while (i < n)
                {
                    if (char.IsWhiteSpace(s[i]))
                        i++;
                    else if (s[i] == '-' && i + 1 < n && s[i + 1] == '-')
                        while (i < n && s[i] != '\n') i++;
                    else if (s[i] == '/' && i + 1 < n && s[i + 1] == '*')
                        i = s.IndexOf("*/", i + 2) is int e && e >= 0 ? e + 2 : n;
                    else
                        break;
                }
                var tok = new Tok { Pre = s.Substring(st, i - st) };
                list.Add(tok);
                if (i >= n)
                {
                    tok.Kind = 'e';
                    tok.Text = "";
                    return list;
                }
                char c = s[i];
                if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'')
                    c = s[++i];   // N'x' -> 'x'
                st = i;
                if (c == '\'' || c == '"')
                {
                    for (i++; i < n && (s[i] != c || i + 1 < n && s[i + 1] == c && ++i > 0); i++) { }
                    i = Math.Min(i + 1, n);
                    tok.Kind = c == '\'' ? 's' : 'q';
                    tok.Text = s.Substring(st, i - st);
                }
                else if (c == '[')
                {
                    var name = new StringBuilder();
                    for (i++; i < n && (s[i] != ']' || i + 1 < n && s[i + 1] == ']' && ++i > 0); i++)
                        name.Append(s[i]);
                    i = Math.Min(i + 1, n);
                    tok.Kind = 'q';
                    tok.Text = Quote(name.ToString());
                }
                else if (char.IsLetter(c) || c == '_' || c == '#' || c == '@')
                {
                    for (i++; i < n && (char.IsLetterOrDigit(s[i]) || "_#@$".IndexOf(s[i]) >= 0); i++) { }
                    tok.Text = s.Substring(st, i - st);
                    tok.Kind = c == '#' ? 'q' : 'w';
                    if (c == '#')
                        tok.Text = Quote(tok.Text);
                    else if (c == '@' && !tok.Text.StartsWith("@@"))
                    {
                        tok.Text = tok.Text.ToLowerInvariant();
                        parameters?.Add(tok.Text.Substring(1));
                    }
                }
                else if (char.IsDigit(c) || c == '.' && i + 1 < n && char.IsDigit(s[i + 1]))
                {
                    for (i++; i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '.'); i++) { }
                    tok.Kind = 'n';
                    tok.Text = s.Substring(st, i - st);
                }
                else
                {
                    tok.Kind = 'p';
                    tok.Text = s[i++].ToString();
                }
            }
        }

        private static string Quote(string name) => "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";
        private static Tok T(string text, char kind = 'w', string pre = " ") => new Tok { Text = text, Kind = kind, Pre = pre };
        private static bool W(List<Tok> t, int i, string word) => i >= 0 && i < t.Count && t[i].Kind == 'w' && string.Equals(t[i].Text, word, StringComparison.OrdinalIgnoreCase);
        private static bool P(List<Tok> t, int i, string p) => i >= 0 && i < t.Count && t[i].Kind == 'p' && t[i].Text == p;
        private static bool Ident(List<Tok> t, int i) => i >= 0 && i < t.Count && (t[i].Kind == 'w' || t[i].Kind == 'q');
        private static string Norm(Tok t) => t.Text.Trim('"').ToLowerInvariant();
        private static int Depth(List<Tok> t, int i) => P(t, i, "(") ? 1 : P(t, i, ")") ? -1 : 0;

        // Index of the first depth-0 token from start on satisfying stop (a closing parenthesis of the
        // enclosing level also stops), or t.Count.
        private static int Scan(List<Tok> t, int start, Func<int, bool> stop)
        {
            for (int i = start, d = 0; i < t.Count; i++)
            {
                if (d == 0 && stop(i))
                    return i;
                if ((d += Depth(t, i)) < 0)
                    return i;
            }
            return t.Count;
        }

        // Token-level rules: table hints, date part units, "if object_id(...) is not null".
        private static void Tokens(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (W(t, i, "with") && P(t, i + 1, "("))
                {
                    int j = i + 2;
                    while (j < t.Count && t[j].Kind == 'w' && Hints.Contains(t[j].Text) && P(t, j + 1, ","))
                        j += 2;
                    if (j < t.Count && t[j].Kind == 'w' && Hints.Contains(t[j].Text) && P(t, j + 1, ")"))
                    {
                        t.RemoveRange(i, j + 2 - i);
                        i--;
                        continue;
                    }
                }
                if (t[i].Kind == 'w' && DateFunctions.Contains(t[i].Text) && P(t, i + 1, "(") && i + 2 < t.Count && t[i + 2].Kind == 'w' && P(t, i + 3, ","))
                    t[i + 2] = T("'" + t[i + 2].Text.ToLowerInvariant() + "'", 's', t[i + 2].Pre);
                // The guard is removed and the statement after it always runs, whereas SQL Server
                // runs that statement only when object_id finds the object. Here j is the closing
                // parenthesis, so the tokens from if through null are removed.
                if (W(t, i, "if") && W(t, i + 1, "object_id") && P(t, i + 2, "("))
                {
                    int j = Scan(t, i + 3, k => false);
                    if (W(t, j + 1, "is") && W(t, j + 2, "not") && W(t, j + 3, "null") && j + 4 < t.Count)
                    {
                        t[j + 4].Pre = t[i].Pre;
                        t.RemoveRange(i, j + 4 - i);
                        i--;
                    }
                }
            }
        }

        // Splits at ';' and where a depth-0 keyword starts a new statement (T-SQL needs no separator).
        private static List<List<Tok>> Split(List<Tok> t)
        {
            var res = new List<List<Tok>>();
            var cur = new List<Tok>();
            bool main = false;   // insert/with: reached its select/values/dml part
            for (int i = 0, d = 0; i < t.Count; i++)
            {
                if (d == 0 && P(t, i, ";"))
                {
                    if (cur.Count > 0) res.Add(cur);
                    cur = new List<Tok>();
                    main = false;
                    continue;
                }
                if (d == 0 && cur.Count > 0 && t[i].Kind == 'w' && !NoSplitAfter.Contains(cur[cur.Count - 1].Text))
                {
                    string w = t[i].Text.ToLowerInvariant(), head = cur[0].Text.ToLowerInvariant();
                    bool inHead = (head == "insert" || head == "with") && !main;
                    bool starts = false;
                    switch (w)
                    {
                        case "select": starts = !inHead; main = true; break;
                        case "values": main = true; break;
                        case "insert": case "update": case "delete": starts = !(head == "with" && !main); main = true; break;
                        case "set": starts = head != "update"; break;
                        case "with": starts = Ident(t, i + 1) && (W(t, i + 2, "as") || P(t, i + 2, "(")); break;
                        case "create": case "drop": case "alter": case "truncate": case "declare": case "exec": case "execute": case "if":
                            starts = true; break;
                    }
                    if (starts)
                    {
                        res.Add(cur);
                        cur = new List<Tok>();
                        main = false;
                    }
                }
                d += Depth(t, i);
                cur.Add(t[i]);
            }
            if (cur.Count > 0) res.Add(cur);
            return res;
        }

        // select <cols> into #t from ...  ->  create temp table "#t" as select <cols> from ...
        private static void SelectInto(List<Tok> t)
        {
            if (!W(t, 0, "select"))
                return;
            int i = Scan(t, 1, k => W(t, k, "into") || W(t, k, "from"));
            if (!W(t, i, "into") || !Ident(t, i + 1))
                return;
            int j = i + 1;
            while (P(t, j + 1, ".") && Ident(t, j + 2))
                j += 2;
            var head = new List<Tok> { T("create", 'w', t[0].Pre) };
            if (t[j].Text.StartsWith("\"#"))
                head.Add(T("temp"));
            head.Add(T("table"));
            head.AddRange(t.GetRange(i + 1, j - i));
            head.Add(T("as"));
            t.RemoveRange(i, j - i + 1);
            t[0].Pre = " ";
            t.InsertRange(0, head);
        }

        // select [distinct] top N ...  ->  select [distinct] ... limit N, at the end of that query level
        private static void Top(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                int j = i + (W(t, i + 1, "distinct") || W(t, i + 1, "all") ? 2 : 1);
                if (!W(t, i, "select") || !W(t, j, "top") || j + 1 >= t.Count)
                    continue;
                int last = P(t, j + 1, "(") ? Scan(t, j + 2, k => false) : j + 1;
                var n = t.GetRange(j + 1, Math.Min(last, t.Count - 1) - j);
                t.RemoveRange(j, n.Count + 1);
                n[0].Pre = " ";
                t.InsertRange(Scan(t, j, k => false), new[] { T("limit") }.Concat(n));
            }
        }

        // update a set a.x = ... from T a join U b on c where w  ->  update T a set x = ... from U b where (c) and (w)
        private static void Update(List<Tok> t)
        {
            int set = Scan(t, 1, k => W(t, k, "set"));
            if (!W(t, 0, "update") || set >= t.Count)
                return;
            for (int i = set + 1; i < t.Count; i++)   // each "x.col =" of the set list loses "x."
            {
                if (Ident(t, i) && P(t, i + 1, ".") && Ident(t, i + 2) && P(t, i + 3, "="))
                {
                    t[i + 2].Pre = t[i].Pre;
                    t.RemoveRange(i, 2);
                }
                i = Scan(t, i, k => P(t, k, ",") || W(t, k, "from") || W(t, k, "where"));
                if (!P(t, i, ","))
                    break;
            }
            int from = Scan(t, set + 1, k => W(t, k, "from")), where = Scan(t, from + 1, k => W(t, k, "where"));
            if (from >= t.Count || !Ident(t, from + 1))
                return;
            var f = t.GetRange(from + 1, where - from - 1);
            int p = 0;
            while (P(f, p + 1, ".") && Ident(f, p + 2))
                p += 2;
            var name = f.GetRange(0, ++p);
            if (W(f, p, "as"))
                p++;
            Tok alias = Ident(f, p) && !JoinWords.Contains(f[p].Text) && !W(f, p, "on") ? f[p++] : null;
            string target = Norm(t[set - 1]);
            if (target != Norm(name[name.Count - 1]) && (alias == null || target != Norm(alias)))
                return;   // already the PostgreSQL form
            var items = new List<List<Tok>>();
            var conds = new List<List<Tok>>();
            Func<int, bool> joinWord = k => f[k].Kind == 'w' && JoinWords.Contains(f[k].Text) && !P(f, k + 1, "(");
            if (P(f, p, ","))
                items.Add(f.GetRange(p + 1, f.Count - p - 1));
            while (p < f.Count && !P(f, p, ","))
            {
                int s = p;
                string kind = f[p].Text.ToLowerInvariant();
                while (p < f.Count && joinWord(p) && !W(f, p++, "join")) { }
                if (p == s)
                    return;
                int e = Scan(f, p, k => W(f, k, "on") || joinWord(k));
                var item = f.GetRange(p, e - p);
                p = e;
                if (W(f, p, "on"))
                    p = Scan(f, p + 1, joinWord);
                if (kind == "inner" || kind == "join" || kind == "cross")
                {
                    items.Add(item);
                    if (p > e)
                        conds.Add(f.GetRange(e + 1, p - e - 1));
                }
                else if (items.Count > 0)
                    items[items.Count - 1].AddRange(f.GetRange(s, p - s));   // outer join kept as written
                else
                    return;
            }
            var o = new List<Tok> { t[0] };
            name[0].Pre = " ";
            o.AddRange(name);
            if (alias != null)
                o.Add(T(alias.Text, alias.Kind));
            o.AddRange(t.GetRange(set, from - set));
            for (int i = 0; i < items.Count; i++)
            {
                o.Add(i == 0 ? T("from") : T(",", 'p', ""));
                o.AddRange(items[i]);
            }
            if (where < t.Count)
                conds.Add(t.GetRange(where + 1, t.Count - where - 1));
            for (int i = 0; i < conds.Count; i++)
            {
                o.Add(T(i == 0 ? "where" : "and"));
                o.Add(T("(", 'p'));
                o.AddRange(conds[i]);
                o.Add(T(")", 'p', ""));
            }
            t.Clear();
            t.AddRange(o);
        }
    }
}
