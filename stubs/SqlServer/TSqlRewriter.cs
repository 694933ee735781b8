// Part of the SQL Server stand-in: splits a T-SQL batch into statements and rewrites each one into
// PostgreSQL by rule (TOP, table hints, [names], dbo., alias = expr, CONVERT/CAST, date parts, @params,
// IF/ELSE, SET options). Functions and operators that PostgreSQL can carry itself (isnull, getdate, len,
// charindex, datediff, '+' on text ...) live in tsql_compat.sql, not here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    public enum TK { Word, QIdent, Str, Num, Param, SysVar, Op, LP, RP, Comma, Semi, Dot, Raw }

    public sealed class Node
    {
        public TK Kind;
        public string Text;          // for QIdent: the name without brackets
        public string Pre = "";      // whitespace before the token
        public List<Node> Kids;      // for LP: the group's content
        public string ClosePre = "";
        public bool IsWord(string w) { return Kind == TK.Word && string.Equals(Text, w, StringComparison.OrdinalIgnoreCase); }
        public bool IsWordIn(HashSet<string> set) { return Kind == TK.Word && set.Contains(Text); }
        public static Node W(string t, string pre = " ") { return new Node { Kind = TK.Word, Text = t, Pre = pre }; }
        public static Node R(string t, string pre = " ") { return new Node { Kind = TK.Raw, Text = t, Pre = pre }; }
        public static Node G(List<Node> kids, string pre = "") { return new Node { Kind = TK.LP, Text = "(", Kids = kids, Pre = pre }; }
    }

    public enum SK { Sql, If, Block, Noop, BeginTran, Commit, Rollback, Unsupported }

    public sealed class Stmt
    {
        public SK Kind;
        public string Sql;                                  // PostgreSQL text with $1..$n
        public List<string> ParamNames = new List<string>(); // T-SQL names (lower case) for $1..$n
        public int CurCmd;                                  // TDS current-command code for DONE
        public Stmt Cond, Then, Else;                       // IF
        public List<Stmt> Body;                             // BEGIN ... END
        public string Original;
    }

    public sealed class TSqlException : Exception
    {
        public int Number;
        public TSqlException(int number, string msg) : base(msg) { Number = number; }
    }

    public static class TSqlRewriter
    {
        static HashSet<string> Set(string s) { return new HashSet<string>(s.Split(' '), StringComparer.OrdinalIgnoreCase); }

        static readonly HashSet<string> StartKw = Set("select insert update delete if else begin end set declare truncate create drop alter exec execute print return commit rollback save while use merge with");
        static readonly HashSet<string> Hints = Set("nolock readuncommitted readcommitted rowlock updlock holdlock tablock tablockx paglock readpast serializable repeatableread xlock nowait noexpand");
        static readonly HashSet<string> ListEnd = Set("from into where group having order union except intersect for option");
        static readonly HashSet<string> NotAlias = Set("end null distinct all and or not is in like between then else when case asc desc as top over");
        static readonly HashSet<string> PgReserved = Set("all analyse analyze and any array as asc asymmetric both case cast check collate column constraint create current_catalog current_date current_role current_time current_timestamp current_user default deferrable desc distinct do else end except false fetch for foreign from grant group having in initially intersect into lateral leading limit localtime localtimestamp not null offset on only or order placing primary references returning select session_user some symmetric table then to trailing true union unique user using variadic when where window with authorization binary collation concurrently cross freeze full ilike inner is isnull join left like natural notnull outer overlaps right similar tablesample verbose");
        static readonly HashSet<string> DateFns = Set("datediff dateadd datepart datename datediff_big");

        // ---------------- tokens ----------------
        public static List<Node> Tokenize(string s)
        {
            var list = new List<Node>();
            var pre = new StringBuilder();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { pre.Append(c); i++; continue; }
                if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; pre.Append(' '); continue; }
                if (c == '/' && i + 1 < n && s[i + 1] == '*')
                {
                    int depth = 0;
                    do
                    {
                        if (i + 1 < n && s[i] == '/' && s[i + 1] == '*') { depth++; i += 2; }
                        else if (i + 1 < n && s[i] == '*' && s[i + 1] == '/') { depth--; i += 2; }
                        else i++;
                    } while (i < n && depth > 0);
                    pre.Append(' ');
                    continue;
                }
                var t = new Node { Pre = pre.ToString() };
                pre.Clear();
                int st = i;
                if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\''))
                {
                    if (c != '\'') i++;
                    var sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= n) throw new TSqlException(105, "Unclosed quotation mark after the character string '" + sb + "'.");
                        if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                        sb.Append(s[i++]);
                    }
                    t.Kind = TK.Str; t.Text = sb.ToString();
                }
                else if (c == '[' || c == '"')
                {
                    // Double quotes always delimit identifiers here, as under QUOTED_IDENTIFIER
                    // ON; since SET options are dropped, SQL Server's OFF mode, which reads them
                    // as string literals, never applies.
                    char close = c == '[' ? ']' : '"';
                    var sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= n) throw new TSqlException(105, "Unclosed quoted identifier.");
                        if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; }
                        sb.Append(s[i++]);
                    }
                    t.Kind = TK.QIdent; t.Text = sb.ToString();
                }
                else if (c == '@')
                {
                    bool sys = i + 1 < n && s[i + 1] == '@';
                    i += sys ? 2 : 1;
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$' || s[i] == '@')) i++;
                    t.Kind = sys ? TK.SysVar : TK.Param; t.Text = s.Substring(st, i - st);
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X')) { i += 2; while (i < n && Uri.IsHexDigit(s[i])) i++; }
                    else
                    {
                        while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                        if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || ((s[i + 1] == '+' || s[i + 1] == '-') && i + 2 < n && char.IsDigit(s[i + 2]))))
                        { i += 2; while (i < n && char.IsDigit(s[i])) i++; }
                    }
                    t.Kind = TK.Num; t.Text = s.Substring(st, i - st);
                }
                else if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$' || s[i] == '@')) i++;
                    t.Kind = TK.Word; t.Text = s.Substring(st, i - st);
                }
                else
                {
                    i++;
                    switch (c)
                    {
                        case '(': t.Kind = TK.LP; break;
                        case ')': t.Kind = TK.RP; break;
                        case ',': t.Kind = TK.Comma; break;
                        case ';': t.Kind = TK.Semi; break;
                        case '.': t.Kind = TK.Dot; break;
                        default:
                            t.Kind = TK.Op;
                            if (i < n && "<>!=|:+-*/%&^".IndexOf(c) >= 0 && "=<>|:".IndexOf(s[i]) >= 0 && !(c == '=' && s[i] != '=') && !(c == '<' && s[i] == '<')) i++;
                            break;
                    }
                    t.Text = s.Substring(st, i - st);
                    if (t.Text == "!<") t.Text = ">=";
                    if (t.Text == "!>") t.Text = "<=";
                }
                list.Add(t);
            }
            return list;
        }

        public static List<Node> Tree(List<Node> toks)
        {
            var stack = new Stack<List<Node>>();
            var groups = new Stack<Node>();
            var cur = new List<Node>();
            foreach (var t in toks)
            {
                if (t.Kind == TK.LP) { t.Kids = new List<Node>(); cur.Add(t); stack.Push(cur); groups.Push(t); cur = t.Kids; }
                else if (t.Kind == TK.RP)
                {
                    if (groups.Count == 0) throw new TSqlException(102, "Incorrect syntax near ')'.");
                    groups.Pop().ClosePre = t.Pre; cur = stack.Pop();
                }
                else cur.Add(t);
            }
            if (groups.Count > 0) throw new TSqlException(102, "Incorrect syntax near '('.");
            return cur;
        }

        public static string Emit(List<Node> list, List<string> pnames = null)
        {
            var sb = new StringBuilder();
            EmitTo(sb, list, pnames);
            return sb.ToString();
        }

        static void EmitTo(StringBuilder sb, List<Node> list, List<string> pnames)
        {
            foreach (var t in list)
            {
                sb.Append(t.Pre);
                switch (t.Kind)
                {
                    case TK.LP: sb.Append('('); EmitTo(sb, t.Kids, pnames); sb.Append(t.ClosePre).Append(')'); break;
                    case TK.Str: sb.Append('\'').Append(t.Text.Replace("'", "''")).Append('\''); break;
                    case TK.QIdent: sb.Append(Ident(t.Text, false)); break;
                    case TK.Param:
                        if (pnames == null) sb.Append(t.Text);
                        else
                        {
                            string nm = t.Text.ToLowerInvariant();
                            int k = pnames.IndexOf(nm);
                            if (k < 0) { pnames.Add(nm); k = pnames.Count - 1; }
                            sb.Append('$').Append(k + 1);
                        }
                        break;
                    case TK.SysVar:
                        switch (t.Text.ToLowerInvariant())
                        {
                            case "@@spid": sb.Append("pg_backend_pid()"); break;
                            case "@@identity": sb.Append("lastval()"); break;
                            case "@@version": sb.Append("version()"); break;
                            // @@ERROR is always 0 here, whereas SQL Server gives the error number
                            // of the previous statement.
                            case "@@error": sb.Append("0"); break;
                            // Every other system variable, such as @@ROWCOUNT or @@TRANCOUNT,
                            // fails with error 137, though SQL Server defines them.
                            default: throw new TSqlException(137, "Must declare the scalar variable \"" + t.Text + "\".");
                        }
                        break;
                    default: sb.Append(t.Text); break;
                }
            }
        }

        /// <summary>An identifier for PostgreSQL: plain when it folds to itself, else quoted (lower case unless keepCase).</summary>
        static string Ident(string name, bool keepCase)
        {
            bool simple = name.Length > 0 && (char.IsLetter(name[0]) || name[0] == '_') && name.All(ch => char.IsLetterOrDigit(ch) || ch == '_');
            if (simple && !PgReserved.Contains(name) && (!keepCase || name == name.ToLowerInvariant())) return name;
            return "\"" + (keepCase ? name : name.ToLowerInvariant()).Replace("\"", "\"\"") + "\"";
        }

        // ---------------- statements ----------------
        public static List<Stmt> Parse(string batch)
        {
            var nodes = Tree(Tokenize(batch));
            var res = new List<Stmt>();
            int i = 0;
            while (true)
            {
                while (i < nodes.Count && nodes[i].Kind == TK.Semi) i++;
                if (i >= nodes.Count) break;
                res.Add(ParseStmt(nodes, ref i));
            }
            return res;
        }

        static Stmt ParseStmt(List<Node> n, ref int i)
        {
            while (i < n.Count && n[i].Kind == TK.Semi) i++;
            if (i >= n.Count) throw new TSqlException(102, "Incorrect syntax near the end of the batch.");
            Node f = n[i];
            if (f.IsWord("if"))
            {
                i++;
                var cond = new List<Node>();
                while (i < n.Count && !(n[i].IsWordIn(StartKw) && !n[i].IsWord("with"))) cond.Add(n[i++]);
                var st = new Stmt { Kind = SK.If, Original = Emit(cond) };
                var condList = new List<Node> { Node.W("select", "") };
                condList.AddRange(cond);
                st.Cond = MakeSql(condList, SK.Sql);
                st.Then = ParseStmt(n, ref i);
                int j = i;
                while (j < n.Count && n[j].Kind == TK.Semi) j++;
                if (j < n.Count && n[j].IsWord("else")) { i = j + 1; st.Else = ParseStmt(n, ref i); }
                return st;
            }
            if (f.IsWord("begin"))
            {
                if (i + 1 < n.Count && (n[i + 1].IsWord("tran") || n[i + 1].IsWord("transaction")))
                {
                    i += 2;
                    // A transaction name after BEGIN TRAN is consumed and dropped.
                    if (i < n.Count && n[i].Kind == TK.Word && !n[i].IsWordIn(StartKw)) i++;
                    return new Stmt { Kind = SK.BeginTran };
                }
                i++;
                var block = new Stmt { Kind = SK.Block, Body = new List<Stmt>() };
                while (true)
                {
                    while (i < n.Count && n[i].Kind == TK.Semi) i++;
                    if (i >= n.Count) throw new TSqlException(102, "Incorrect syntax: BEGIN without END.");
                    if (n[i].IsWord("end")) { i++; return block; }
                    block.Body.Add(ParseStmt(n, ref i));
                }
            }
            if (f.IsWord("commit") || f.IsWord("rollback"))
            {
                i++;
                if (i < n.Count && (n[i].IsWord("tran") || n[i].IsWord("transaction") || n[i].IsWord("work"))) i++;
                if (i < n.Count && n[i].Kind == TK.Word && !n[i].IsWordIn(StartKw)) i++;
                return new Stmt { Kind = f.IsWord("commit") ? SK.Commit : SK.Rollback };
            }
            if (f.IsWord("else") || f.IsWord("end")) throw new TSqlException(156, "Incorrect syntax near the keyword '" + f.Text.ToUpperInvariant() + "'.");

            // a simple statement: up to ';' or the next statement's first keyword
            var s = new List<Node> { n[i++] };
            string first = f.Kind == TK.Word ? f.Text.ToLowerInvariant() : "";
            bool seenSelect = first == "select", seenSet = false, seenValues = false, seenMain = first != "with";
            int caseDepth = 0;
            for (; i < n.Count; i++)
            {
                Node t = n[i];
                if (t.Kind == TK.Semi) break;
                if (t.IsWord("case")) caseDepth++;
                if (t.Kind == TK.Word && StartKw.Contains(t.Text))
                {
                    string k = t.Text.ToLowerInvariant();
                    Node prev = s[s.Count - 1];
                    bool cont = false;
                    if (k == "end" && caseDepth > 0) { caseDepth--; cont = true; }
                    else if (k == "else" && caseDepth > 0) cont = true;
                    else if (k == "select" && (prev.IsWord("union") || prev.IsWord("all") || prev.IsWord("except") || prev.IsWord("intersect")
                        || (first == "insert" && !seenSelect && !seenValues) || (first == "with" && !seenMain))) { cont = true; seenMain = true; }
                    else if (k == "set" && first == "update" && !seenSet) { cont = true; seenSet = true; }
                    else if ((k == "insert" || k == "update" || k == "delete") && first == "with" && !seenMain) { cont = true; seenMain = true; }
                    else if (k == "with" && (i + 1 >= n.Count || n[i + 1].Kind == TK.LP)) cont = true;
                    if (!cont) break;
                    if (k == "select") seenSelect = true;
                }
                if (t.IsWord("values")) seenValues = true;
                s.Add(t);
            }
            if (first == "set")
            {
                // SET options such as NOCOUNT or ANSI_NULLS become no-ops and change nothing,
                // whereas SQL Server applies them; SET @variable = ... starts with a parameter,
                // not a word, and so is marked Unsupported.
                if (s.Count > 1 && s[1].Kind == TK.Word) return new Stmt { Kind = SK.Noop, Original = Emit(s) };
                return new Stmt { Kind = SK.Unsupported, Original = Emit(s) };
            }
            if (first == "select" || first == "insert" || first == "update" || first == "delete" || first == "with" || first == "truncate"
                || first == "create" || first == "drop" || first == "alter")
                return MakeSql(s, SK.Sql);
            // DECLARE, EXEC, PRINT, WHILE, USE, MERGE and any other statement not listed above are
            // marked Unsupported rather than run as SQL Server would run them.
            return new Stmt { Kind = SK.Unsupported, Original = Emit(s) };
        }

        static Stmt MakeSql(List<Node> s, SK kind)
        {
            var st = new Stmt { Kind = kind, Original = Emit(s) };
            string first = s[0].Kind == TK.Word ? s[0].Text.ToLowerInvariant() : "";
            if (first == "with") first = s.FirstOrDefault(x => x.IsWord("select") || x.IsWord("insert") || x.IsWord("update") || x.IsWord("delete"))?.Text.ToLowerInvariant() ?? "";
            st.CurCmd = first == "select" ? 0xC1 : first == "insert" ? 0xC3 : first == "delete" ? 0xC4 : first == "update" ? 0xC5 : 0;
            if (first == "insert" && s.Count > 1 && !s[1].IsWord("into")) s.Insert(1, Node.W("into"));
            if (first == "delete" && s.Count > 1 && !s[1].IsWord("from")) s.Insert(1, Node.W("from"));
            var list = Rewrite(s, true);
            if (first == "update") StripSetQualifiers(list);
            st.Sql = Emit(list, st.ParamNames).Trim();
            return st;
        }

        // ---------------- rewriting ----------------
        static List<List<Node>> SplitCommas(List<Node> l)
        {
            var res = new List<List<Node>> { new List<Node>() };
            foreach (var t in l) { if (t.Kind == TK.Comma) res.Add(new List<Node>()); else res[res.Count - 1].Add(t); }
            return res;
        }

        static List<Node> JoinCommas(List<List<Node>> items)
        {
            var res = new List<Node>();
            for (int k = 0; k < items.Count; k++)
            {
                if (k > 0) res.Add(new Node { Kind = TK.Comma, Text = "," });
                res.AddRange(items[k]);
            }
            return res;
        }

        public static List<Node> Rewrite(List<Node> l, bool top)
        {
            var o = new List<Node>();
            for (int i = 0; i < l.Count; i++)
            {
                Node t = l[i];
                // db.dbo.x, dbo.x, db..x  ->  x
                if ((t.Kind == TK.Word || t.Kind == TK.QIdent) && i + 1 < l.Count && l[i + 1].Kind == TK.Dot)
                {
                    // Database and dbo qualifiers are dropped, so a name always resolves in the
                    // session's one PostgreSQL database, not in the database the query names as it
                    // would on SQL Server.
                    if (i + 2 < l.Count && string.Equals(t.Text, "dbo", StringComparison.OrdinalIgnoreCase))
                    {
                        if (o.Count > 1 && o[o.Count - 1].Kind == TK.Dot) { t.Pre = o[o.Count - 2].Pre; o.RemoveRange(o.Count - 2, 2); }
                        l[i + 2].Pre = t.Pre; i++; continue;
                    }
                    if (i + 3 < l.Count && l[i + 2].Kind == TK.Dot) { l[i + 3].Pre = t.Pre; i += 2; continue; }
                }
                // table hints: WITH (NOLOCK ...) or (NOLOCK) after a table
                if (t.Kind == TK.LP && t.Kids.Count > 0 && t.Kids.All(k => k.Kind == TK.Comma || k.IsWordIn(Hints)))
                {
                    // Table hints are removed outright, so NOLOCK, UPDLOCK and the like have no
                    // locking effect, unlike on SQL Server.
                    if (o.Count > 0 && o[o.Count - 1].IsWord("with")) { o.RemoveAt(o.Count - 1); continue; }
                    if (o.Count > 0 && (o[o.Count - 1].Kind == TK.Word || o[o.Count - 1].Kind == TK.QIdent)) continue;
                }
                if (t.Kind == TK.LP) { t.Kids = Rewrite(t.Kids, false); }
                // function calls
                if (t.Kind == TK.Word && i + 1 < l.Count && l[i + 1].Kind == TK.LP && (o.Count == 0 || o[o.Count - 1].Kind != TK.Dot))
                {
                    string fn = t.Text.ToLowerInvariant();
                    Node g = l[i + 1];
                    if (fn == "convert" || fn == "cast")
                    {
                        g.Kids = Rewrite(g.Kids, false);
                        List<Node> type, expr, style = null;
                        if (fn == "convert")
                        {
                            var a = SplitCommas(g.Kids);
                            if (a.Count < 2) throw new TSqlException(174, "The convert function requires 2 to 3 arguments.");
                            type = a[0]; expr = a[1]; if (a.Count > 2) style = a[2];
                        }
                        else
                        {
                            int k = g.Kids.FindLastIndex(x => x.IsWord("as"));
                            if (k < 0) throw new TSqlException(102, "Incorrect syntax near 'cast'.");
                            expr = g.Kids.GetRange(0, k); type = g.Kids.GetRange(k + 1, g.Kids.Count - k - 1);
                        }
                        o.AddRange(Conversion(type, expr, style, t.Pre));
                        i++;
                        continue;
                    }
                    if (DateFns.Contains(fn) && g.Kids.Count > 0 && (g.Kids[0].Kind == TK.Word || g.Kids[0].Kind == TK.Str) && (g.Kids.Count == 1 || g.Kids[1].Kind == TK.Comma))
                    {
                        g.Kids[0] = new Node { Kind = TK.Str, Text = g.Kids[0].Text.ToLowerInvariant(), Pre = g.Kids[0].Pre };
                    }
                }
                o.Add(t);
            }
            // SELECT lists and TOP, right to left
            for (int s = o.Count - 1; s >= 0; s--)
                if (o[s].IsWord("select")) SelectRules(o, s, top);
            return o;
        }

        static List<Node> Conversion(List<Node> type, List<Node> expr, List<Node> style, string pre)
        {
            if (type.Count == 0 || (type[0].Kind != TK.Word && type[0].Kind != TK.QIdent)) throw new TSqlException(243, "Type is not a defined system type.");
            string tn = type[0].Text.ToLowerInvariant();
            List<Node> args = type.Count > 1 && type[1].Kind == TK.LP ? type[1].Kids : null;
            string a0 = args != null && args.Count > 0 ? args[0].Text.ToLowerInvariant() : null;
            string a1 = args != null && args.Count > 2 ? args[2].Text : null;
            var inner = new List<Node>(expr);
            if (style != null) { inner.Add(new Node { Kind = TK.Comma, Text = "," }); inner.AddRange(style); }
            var res = new List<Node>();
            Func<string, List<Node>, string, List<Node>> castOf = (fn, arg, pgType) =>
            {
                var l = new List<Node>();
                var kids = new List<Node>();
                if (fn != null) { kids.Add(Node.R(fn, "")); kids.Add(Node.G(arg)); } else kids.AddRange(arg);
                kids.Add(Node.W("as")); kids.Add(Node.R(pgType));
                l.Add(Node.R("cast", pre)); l.Add(Node.G(kids));
                return l;
            };
            switch (tn)
            {
                case "char": case "varchar": case "nchar": case "nvarchar": case "sysname": case "text": case "ntext":
                    string len = tn == "text" || tn == "ntext" || a0 == "max" ? null : tn == "sysname" ? "128" : a0 ?? "30";
                    return castOf("tsql_str", inner, len == null ? "text" : "varchar(" + len + ")");
                case "int": case "integer": case "bigint": case "smallint": case "tinyint":
                    // tinyint and smallint both become integer, so values outside their range do
                    // not overflow as they would on SQL Server.
                    return castOf("tsql_trunc", expr, tn == "bigint" ? "bigint" : "integer");
                case "bit": return castOf("tsql_bit", expr, "integer");
                case "decimal": case "numeric":
                    return castOf(null, expr, "numeric(" + (a0 ?? "18") + "," + (a1 ?? "0") + ")");
                case "money": return castOf(null, expr, "numeric(19,4)");
                case "smallmoney": return castOf(null, expr, "numeric(10,4)");
                case "float": case "real": return castOf(null, expr, tn == "real" ? "real" : "double precision");
                // smalldatetime and datetime2 both become timestamp, so smalldatetime's rounding
                // to the minute is not applied.
                case "datetime": case "smalldatetime": case "datetime2":
                    return castOf("tsql_datetime", inner, "timestamp");
                case "date": return castOf("tsql_datetime", inner, "date");
                case "time": return castOf(null, expr, "time");
                case "uniqueidentifier": return castOf(null, expr, "uuid");
                case "varbinary": case "binary": case "image": return castOf(null, expr, "bytea");
                // Types not listed, such as datetimeoffset, xml or sql_variant, raise error 243,
                // though SQL Server can convert to them.
                default: throw new TSqlException(243, "Type " + tn + " is not a defined system type.");
            }
        }

        static bool IsColumnRef(List<Node> item)
        {
            if (item.Count == 1) return item[0].Kind == TK.Word || item[0].Kind == TK.QIdent || (item[0].Kind == TK.Op && item[0].Text == "*");
            if (item.Count == 3 && item[1].Kind == TK.Dot) return item[2].Kind == TK.Word || item[2].Kind == TK.QIdent || item[2].Text == "*";
            return false;
        }

        static Node AliasNode(Node a, bool top)
        {
            string name = a.Text;
            return Node.R(Ident(name, top), " ");
        }

        static void SelectRules(List<Node> o, int s, bool top)
        {
            int p = s + 1;
            if (p < o.Count && (o[p].IsWord("distinct") || o[p].IsWord("all"))) p++;
            string limit = null;
            if (p < o.Count && o[p].IsWord("top"))
            {
                if (p + 1 >= o.Count) throw new TSqlException(102, "Incorrect syntax near 'TOP'.");
                Node n = o[p + 1];
                limit = n.Kind == TK.LP ? Emit(n.Kids) : Emit(new List<Node> { n });
                int cnt = 2;
                if (p + 2 < o.Count && o[p + 2].IsWord("percent")) throw new TSqlException(102, "TOP PERCENT is not supported by the stand-in.");
                // WITH TIES is removed along with TOP, so exactly the limit in rows comes back,
                // while SQL Server also returns rows that tie with the last one.
                if (p + 3 < o.Count && o[p + 2].IsWord("with") && o[p + 3].IsWord("ties")) cnt = 4;
                if (p + 2 < o.Count) o[p + 2].Pre = o[p].Pre;
                o.RemoveRange(p, cnt);
            }
            int e = p;
            while (e < o.Count && !o[e].IsWordIn(ListEnd) && o[e].Kind != TK.Semi) e++;
            if (limit != null)
            {
                int end = e;
                while (end < o.Count && o[end].Kind != TK.Semi && !o[end].IsWord("union") && !o[end].IsWord("except") && !o[end].IsWord("intersect")) end++;
                o.Insert(end, Node.R("limit " + limit));
            }
            // select list items
            var items = SplitCommas(o.GetRange(p, e - p));
            if (items.Count == 1 && items[0].Count == 0) return;
            for (int k = 0; k < items.Count; k++)
            {
                var it = items[k];
                if (it.Count == 0) continue;
                string pre0 = it[0].Pre;
                if (it.Count > 2 && (it[0].Kind == TK.Word || it[0].Kind == TK.QIdent || it[0].Kind == TK.Str) && it[1].Kind == TK.Op && it[1].Text == "=")
                {
                    // alias = expr  ->  expr AS alias
                    Node alias = it[0];
                    var expr = it.GetRange(2, it.Count - 2);
                    expr[0].Pre = pre0;
                    expr.Add(Node.W("as")); expr.Add(AliasNode(alias, top));
                    items[k] = expr;
                    continue;
                }
                int last = it.Count - 1;
                if (it.Count >= 3 && it[last - 1].IsWord("as") && (it[last].Kind == TK.Str || it[last].Kind == TK.QIdent || it[last].Kind == TK.Word))
                { it[last] = AliasNode(it[last], top); continue; }
                if (it.Count >= 2 && (it[last].Kind == TK.Word || it[last].Kind == TK.QIdent || it[last].Kind == TK.Str) && !it[last].IsWordIn(NotAlias)
                    && it[last - 1].Kind != TK.Op && it[last - 1].Kind != TK.Dot && (it[last - 1].IsWord("end") || !it[last - 1].IsWordIn(NotAlias)))
                {
                    Node a = it[last];
                    it[last] = Node.W("as"); it.Add(AliasNode(a, top)); continue;
                }
                if (!top) continue;
                if (IsColumnRef(it))
                {
                    Node c = it[it.Count - 1];
                    if (c.Text != "*" && c.Text != c.Text.ToLowerInvariant()) { it.Add(Node.W("as")); it.Add(Node.R(Ident(c.Text, true))); }
                }
                else if (!(it.Count == 1 && it[0].Kind == TK.Param)) { it.Add(Node.W("as")); it.Add(Node.R("\"?column?\"")); }
            }
            o.RemoveRange(p, e - p);
            o.InsertRange(p, JoinCommas(items));
        }

        static void StripSetQualifiers(List<Node> o)
        {
            int s = o.FindIndex(x => x.IsWord("set"));
            if (s < 0) return;
            int e = s + 1;
            while (e < o.Count && !o[e].IsWord("from") && !o[e].IsWord("where") && o[e].Kind != TK.Semi) e++;
            for (int k = e - 4; k > s; k--)
                if (o[k].Kind != TK.Dot && o[k + 1].Kind == TK.Dot && o[k + 3].Kind == TK.Op && o[k + 3].Text == "=" && (o[k - 1].Kind == TK.Comma || o[k - 1].IsWord("set")))
                { o[k + 2].Pre = o[k].Pre; o.RemoveRange(k, 2); }
        }
    }
}
