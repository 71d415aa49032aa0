// Stand-in for SQL Server (the real server can't be had here): rewrites the T-SQL dialect that the
// console sends into MariaDB's, for the TSql provider that hands it on to MySqlConnector.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;

namespace TSql
{
    /// <summary>
    /// Rewrites the T-SQL forms the console uses (TOP, ISNULL, GETDATE, [brackets], + on strings,
    /// CONVERT, DATEADD ...) into MariaDB's dialect. Everything else is kept as written.
    /// </summary>
    public static class TSqlRewriter
    {
        private const string Zero = "TIMESTAMP'1900-01-01 00:00:00'";

        /// <summary>A token, or a parenthesised group of them (Items).</summary>
        private sealed class Node
        {
            /// <summary>w word, n number, s string, i quoted name, c comment, space, p punctuation, ( group, x rewritten text.</summary>
            public char Kind;
            public string Text;
            public List<Node> Items;
            /// <summary>What the value is known to be: s string, d date and time, or 0.</summary>
            public char Type;

            public Node(char kind, string text, char type = '\0') { Kind = kind; Text = text; Type = type; }
        }

        /// <summary>
        /// LEN becomes CHAR_LENGTH, which counts trailing spaces, unlike SQL Server's LEN, which
        /// ignores them; NEWID becomes UUID, which MariaDB builds from the time (version 1) rather
        /// than at random as SQL Server does.
        /// </summary>
        private static readonly Dictionary<string, string> Functions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "ISNULL", "IFNULL" }, { "LEN", "CHAR_LENGTH" }, { "NEWID", "UUID" }, { "CHARINDEX", "LOCATE" },
            { "IIF", "IF" }, { "SCOPE_IDENTITY", "LAST_INSERT_ID" },
            // MariaDB wants these right before their parenthesis.
            { "COUNT", "COUNT" }, { "SUM", "SUM" }, { "MIN", "MIN" }, { "MAX", "MAX" }, { "AVG", "AVG" },
            { "SUBSTRING", "SUBSTRING" }, { "TRIM", "TRIM" }
        };

        private static readonly Dictionary<string, string> Units = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "year", "YEAR" }, { "yy", "YEAR" }, { "yyyy", "YEAR" }, { "quarter", "QUARTER" }, { "qq", "QUARTER" }, { "q", "QUARTER" },
            { "month", "MONTH" }, { "mm", "MONTH" }, { "m", "MONTH" }, { "day", "DAY" }, { "dd", "DAY" }, { "d", "DAY" },
            { "dayofyear", "DAYOFYEAR" }, { "dy", "DAYOFYEAR" }, { "y", "DAYOFYEAR" }, { "weekday", "DAYOFWEEK" }, { "dw", "DAYOFWEEK" },
            { "w", "DAYOFWEEK" }, { "week", "WEEK" }, { "wk", "WEEK" }, { "ww", "WEEK" }, { "hour", "HOUR" }, { "hh", "HOUR" },
            { "minute", "MINUTE" }, { "mi", "MINUTE" }, { "n", "MINUTE" }, { "second", "SECOND" }, { "ss", "SECOND" }, { "s", "SECOND" }
        };

        /// <summary>DATEDIFF counts boundaries crossed: both ends are cut down to the unit first.</summary>
        private static readonly Dictionary<string, string> Cuts = new Dictionary<string, string>
        {
            { "YEAR", "%Y-01-01" }, { "MONTH", "%Y-%m-01" }, { "DAY", "%Y-%m-%d" }, { "HOUR", "%Y-%m-%d %H:00:00" },
            { "MINUTE", "%Y-%m-%d %H:%i:00" }, { "SECOND", "%Y-%m-%d %H:%i:%s" }
        };

        /// <summary>CONVERT's date styles.</summary>
        private static readonly Dictionary<int, string> Styles = new Dictionary<int, string>
        {
            { 101, "%m/%d/%Y" }, { 102, "%Y.%m.%d" }, { 103, "%d/%m/%Y" }, { 104, "%d.%m.%Y" }, { 105, "%d-%m-%Y" },
            { 108, "%H:%i:%s" }, { 110, "%m-%d-%Y" }, { 111, "%Y/%m/%d" }, { 112, "%Y%m%d" }, { 23, "%Y-%m-%d" },
            { 20, "%Y-%m-%d %H:%i:%s" }, { 120, "%Y-%m-%d %H:%i:%s" }, { 21, "%Y-%m-%d %H:%i:%s.%f" },
            { 121, "%Y-%m-%d %H:%i:%s.%f" }, { 126, "%Y-%m-%dT%H:%i:%s.%f" }
        };

        /// <summary>Words that end an operand of + or -.</summary>
        private static readonly HashSet<string> Stops = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "FROM", "WHERE", "AND", "OR", "NOT", "THEN", "ELSE", "WHEN", "END", "ON", "AS", "LIKE", "IN", "IS",
            "BETWEEN", "CASE", "ORDER", "GROUP", "BY", "HAVING", "UNION", "ALL", "JOIN", "INNER", "OUTER", "CROSS", "SET",
            "VALUES", "INTO", "ASC", "DESC", "DISTINCT", "WITH", "LIMIT", "OFFSET", "EXISTS", "ESCAPE", "LEFT", "RIGHT"
        };

        /// <summary>Names MariaDB reserves and T-SQL does not; the code uses them bare.</summary>
        private static readonly HashSet<string> Reserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "CONDITION", "DIV", "INTERVAL", "KEYS", "LINES", "MATCH", "MOD", "RELEASE", "REPEAT", "SEPARATOR", "USAGE"
        };

        private static readonly HashSet<string> StringFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "LEFT", "RIGHT", "SUBSTRING", "UPPER", "LOWER", "LTRIM", "RTRIM", "REPLACE", "CONCAT"
        };

        private static readonly HashSet<string> LockHints = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "NOLOCK", "READUNCOMMITTED", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "READPAST"
        };

        public static string Rewrite(string tsql)
        {
            if (string.IsNullOrEmpty(tsql)) return tsql;
            // EXEC[UTE] of a procedure without arguments is a CALL.
            Match exec = Regex.Match(tsql, @"^\s*EXEC(UTE)?\s+([\w.\[\]]+)\s*;?\s*$", RegexOptions.IgnoreCase);
            if (exec.Success) tsql = "CALL " + exec.Groups[2].Value + "()";
            int i = 0;
            List<Node> list = Parse(tsql, ref i, false);
            Rewrite(list);
            return Text(list);
        }

        private static List<Node> Parse(string s, ref int i, bool inGroup)
        {
            List<Node> list = new List<Node>();
            while (i < s.Length)
            {
                char c = s[i];
                int start = i;
                if (c == ')' && inGroup)
                {
                    i++;
                    return list;
                }
                if (c == '(')
                {
                    i++;
                    list.Add(new Node('(', null) { Items = Parse(s, ref i, true) });
                    continue;
                }
                if (char.IsWhiteSpace(c))
                {
                    while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                    list.Add(new Node(' ', s.Substring(start, i - start)));
                }
                else if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
                {
                    while (i < s.Length && s[i] != '\n') i++;
                    string comment = s.Substring(start + 2, i - start - 2);
                    // MariaDB takes -- as a comment only when whitespace follows it, so a space is
                    // put in; SQL Server needs none.
                    list.Add(new Node('c', "-- " + comment.TrimStart(' ')));
                }
                else if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
                {
                    int end = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? s.Length : end + 2;
                    list.Add(new Node('c', s.Substring(start, i - start)));
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\''))
                {
                    if (c != '\'') start = ++i;
                    i = Close(s, i, '\'');
                    // T-SQL strings have no escapes; MariaDB's treat a backslash as one, so it is doubled.
                    list.Add(new Node('s', s.Substring(start, i - start).Replace("\\", "\\\\"), 's'));
                }
                else if (c == '[' || c == '"')
                {
                    i = Close(s, i, c == '[' ? ']' : '"');
                    string name = s.Substring(start + 1, Math.Max(0, i - start - 2)).Replace(c == '[' ? "]]" : "\"\"", c == '[' ? "]" : "\"");
                    list.Add(new Node('i', "`" + name.Replace("`", "``") + "`"));
                }
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$')
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$'
                        || (char.IsDigit(c) && s[i] == '.'))) i++;
                    list.Add(new Node(char.IsDigit(c) ? 'n' : 'w', s.Substring(start, i - start)));
                }
                else
                {
                    i++;
                    if (i < s.Length && "<>!".IndexOf(c) >= 0 && "=<>".IndexOf(s[i]) >= 0 && !(c == '>' && s[i] == '<')) i++;
                    list.Add(new Node('p', s.Substring(start, i - start)));
                }
            }
            return list;
        }

        /// <summary>Index just past the closing quote at s[i]'s pair; a doubled quote stays inside.</summary>
        private static int Close(string s, int i, char close)
        {
            for (i++; i < s.Length; i++)
                if (s[i] == close)
                {
                    if (i + 1 < s.Length && s[i + 1] == close) i++;
                    else return i + 1;
                }
            return s.Length;
        }

        private static void Rewrite(List<Node> list)
        {
            foreach (Node group in list.Where(n => n.Kind == '('))
            {
                Rewrite(group.Items);
                List<Node> inside = Trim(group.Items);
                if (inside.Count == 1) group.Type = inside[0].Type;
            }
            List<Node> done = Calls(list);
            list.Clear();
            list.AddRange(done);
            Limits(list);
            List<int> cuts = new List<int> { -1 };
            for (int i = 0; i < list.Count; i++)
                if (Stop(list, i)) cuts.Add(i);
            cuts.Add(list.Count);
            for (int c = cuts.Count - 1; c > 0; c--) Operators(list, cuts[c - 1] + 1, cuts[c]);
        }

        /// <summary>Names, functions, lock hints and SET NOCOUNT.</summary>
        private static List<Node> Calls(List<Node> l)
        {
            List<Node> o = new List<Node>();
            for (int i = 0; i < l.Count; i++)
            {
                Node n = l[i];
                string u = Upper(n);
                int j = Next(l, i);
                Node call = n.Kind == 'w' && j < l.Count && l[j].Kind == '(' ? l[j] : null;
                string name;
                Node done;
                if ((u == "DBO" || u == "`DBO`") && i + 1 < l.Count && l[i + 1].Text == ".") i++;
                // COLLATE DATABASE_DEFAULT or a SQL Server collation: MariaDB compares in the database's own.
                else if (u == "COLLATE" && j < l.Count && l[j].Kind == 'w') i = j;
                else if (u == "@@IDENTITY") o.Add(new Node('x', "LAST_INSERT_ID()"));
                else if (u == "@@ROWCOUNT") o.Add(new Node('x', "ROW_COUNT()"));
                else if (u == "SET" && Upper(l, j) == "NOCOUNT")
                {
                    i = Next(l, j);
                    if (Next(l, i) < l.Count && l[Next(l, i)].Text == ";") i = Next(l, i);
                    while (i + 1 < l.Count && l[i + 1].Kind == ' ') i++;
                }
                else if (n.Kind == '(' && n.Items.Any(x => LockHints.Contains(x.Text)) && n.Items.All(x => x.Kind == ' ' || x.Text == "," || LockHints.Contains(x.Text)))
                {
                    // The hint group, and a WITH before it, is dropped, so the statement runs
                    // under MariaDB's session isolation: NOLOCK or READUNCOMMITTED reads no
                    // uncommitted rows and UPDLOCK or HOLDLOCK takes no extra locks, unlike SQL
                    // Server.
                    Drop(o);
                    if (o.Count > 0 && Upper(o[o.Count - 1]) == "WITH")
                    {
                        o.RemoveAt(o.Count - 1);
                        Drop(o);
                    }
                }
                else if (call != null && (u == "GETDATE" || u == "GETUTCDATE"))
                {
                    o.Add(new Node('x', u == "GETDATE" ? "NOW(3)" : "UTC_TIMESTAMP(3)", 'd'));
                    i = j;
                }
                else if (call != null && Functions.TryGetValue(u, out name))
                {
                    o.Add(new Node('w', name));
                    i = j - 1;
                }
                else if (call != null && (done = Call(u, Split(call.Items))) != null)
                {
                    o.Add(done);
                    i = j;
                }
                else if (n.Kind == 'w' && call == null && Reserved.Contains(n.Text)) o.Add(new Node('i', "`" + n.Text + "`"));
                else o.Add(n);
            }
            return o;
        }

        /// <summary>DATEADD, DATEDIFF, DATEPART, CONVERT and CAST; null when the form is not known.</summary>
        private static Node Call(string u, List<List<Node>> a)
        {
            string unit;
            if (u == "DATEADD" && a.Count == 3 && Units.TryGetValue(Text(a[0]).Trim(), out unit))
            {
                if (unit.StartsWith("DAYOF")) unit = "DAY";
                return new Node('x', "TIMESTAMPADD(" + unit + ", " + Text(a[1]).Trim() + ", " + Date(a[2], true) + ")", 'd');
            }
            if (u == "DATEDIFF" && a.Count == 3 && Units.TryGetValue(Text(a[0]).Trim(), out unit))
            {
                string cut;
                if (unit.StartsWith("DAYOF")) unit = "DAY";
                // WEEK and QUARTER have no cut, so TIMESTAMPDIFF counts whole weeks or quarters
                // elapsed, unlike SQL Server's DATEDIFF, which counts boundaries crossed: from a
                // Saturday to the next day it gives 0 weeks here and 1 in SQL Server.
                if (!Cuts.TryGetValue(unit, out cut)) return new Node('x', "TIMESTAMPDIFF(" + unit + ", " + Date(a[1]) + ", " + Date(a[2]) + ")");
                return new Node('x', "TIMESTAMPDIFF(" + unit + ", DATE_FORMAT(" + Date(a[1]) + ", '" + cut + "'), DATE_FORMAT(" + Date(a[2]) + ", '" + cut + "'))");
            }
            if (u == "DATEPART" && a.Count == 2 && Units.TryGetValue(Text(a[0]).Trim(), out unit))
            {
                if (unit.StartsWith("DAYOF")) return new Node('x', unit + "(" + Date(a[1]) + ")");
                return new Node('x', "EXTRACT(" + unit + " FROM " + Date(a[1]) + ")");
            }
            if (u == "CONVERT" && (a.Count == 2 || a.Count == 3))
            {
                int length, style;
                string type = Type(a[0], out length), format;
                if (a.Count == 3 && int.TryParse(Text(a[2]).Trim(), out style) && Styles.TryGetValue(style, out format))
                {
                    if (type.StartsWith("DATE")) return new Node('x', "STR_TO_DATE(" + Text(a[1]).Trim() + ", '" + format + "')", 'd');
                    if (type.StartsWith("CHAR"))
                    {
                        string text = "DATE_FORMAT(" + Text(a[1]).Trim() + ", '" + format + "')";
                        // Style 126 always keeps its three fraction digits here, unlike SQL
                        // Server, which leaves out the .mmm part when the milliseconds are 0.
                        int cut = format.EndsWith("%f") ? 23 : int.MaxValue;
                        if (length > 0 && length < cut) cut = length;
                        return new Node('x', cut == int.MaxValue ? text : "LEFT(" + text + ", " + cut + ")", 's');
                    }
                }
                // Any other style, such as 0 or 100, is ignored, so a date becomes MariaDB's
                // yyyy-mm-dd hh:mi:ss text, unlike SQL Server, whose default style gives mon dd
                // yyyy hh:miAM.
                return Cast(Text(a[1]).Trim(), type);
            }
            if (u == "CAST" && a.Count == 1)
            {
                int at = a[0].FindLastIndex(n => Upper(n) == "AS"), length;
                if (at > 0) return Cast(Text(a[0].GetRange(0, at)).Trim(), Type(a[0].GetRange(at + 1, a[0].Count - at - 1), out length));
            }
            return null;
        }

        private static Node Cast(string value, string type)
        {
            return new Node('x', "CAST(" + value + " AS " + type + ")", type.StartsWith("CHAR") ? 's' : type.StartsWith("DATE") ? 'd' : '\0');
        }

        /// <summary>A date argument: T-SQL's 0 is 1900-01-01; cast makes a string or parameter a date and time.</summary>
        private static string Date(List<Node> arg, bool cast = false)
        {
            List<Node> t = Trim(arg);
            string text = Text(t);
            if (text == "0") return Zero;
            return cast && t.Count == 1 && (t[0].Kind == 's' || text.StartsWith("@")) ? "CAST(" + text + " AS DATETIME)" : text;
        }

        /// <summary>MariaDB's CAST type for a T-SQL type; length is a character type's length, or 0.</summary>
        private static string Type(List<Node> type, out int length)
        {
            List<Node> t = Trim(type);
            string size = t.Count > 1 && t[t.Count - 1].Kind == '(' ? Text(t[t.Count - 1].Items).Trim() : null;
            length = 0;
            switch (t.Count > 0 ? Upper(t[0]) : "")
            {
                case "VARCHAR": case "NVARCHAR": case "CHAR": case "NCHAR": case "TEXT": case "NTEXT": case "SYSNAME":
                    // A character type with no length becomes CHAR with no limit, unlike SQL
                    // Server, which cuts CAST and CONVERT to 30 characters when no length is
                    // given.
                    return int.TryParse(size, out length) ? "CHAR(" + length + ")" : "CHAR";
                case "INT": case "BIGINT": case "SMALLINT": case "TINYINT":
                    // Every integer type becomes SIGNED, MariaDB's 64-bit integer, so a value
                    // outside the INT, SMALLINT or TINYINT range is kept, where SQL Server gives
                    // an overflow error.
                    return "SIGNED";
                case "BIT":
                    // CAST(5 AS BIT) gives 5 here, and 1 in SQL Server, which turns any nonzero
                    // value into 1.
                    return "UNSIGNED";
                case "DATETIME": case "SMALLDATETIME": case "DATETIME2":
                    return "DATETIME";
                case "DATE":
                    return "DATE";
                case "FLOAT": case "REAL":
                    return "DOUBLE";
                case "MONEY": case "SMALLMONEY":
                    return "DECIMAL(19,4)";
                case "DECIMAL": case "NUMERIC":
                    return "DECIMAL(" + (size ?? "18,0") + ")";
                case "UNIQUEIDENTIFIER":
                    return "CHAR(36)";
            }
            return Text(t);
        }

        /// <summary>TOP, OFFSET ... FETCH and DELETE without FROM.</summary>
        private static void Limits(List<Node> l)
        {
            for (int i = 0; i < l.Count; i++)
            {
                string u = Upper(l[i]);
                if (u == "SELECT")
                {
                    int j = Next(l, i);
                    if (Upper(l, j) == "DISTINCT" || Upper(l, j) == "ALL") j = Next(l, j);
                    int k = Next(l, j);
                    if (Upper(l, j) != "TOP" || k >= l.Count) continue;
                    string count = Value(l[k]);
                    int last = Upper(l, Next(l, k)) == "PERCENT" ? Next(l, k) : k, end = last + 1;
                    while (end < l.Count && l[end].Kind == ' ') end++;
                    l.RemoveRange(j, end - j);
                    // TOP n PERCENT is removed with no LIMIT in its place, so every row comes
                    // back, unlike SQL Server, which returns that share of the rows.
                    if (last != k) continue;
                    end = i;
                    while (end < l.Count && l[end].Text != ";") end++;
                    while (end > i && (l[end - 1].Kind == ' ' || l[end - 1].Kind == 'c')) end--;
                    l.InsertRange(end, Limit(count));
                }
                else if (u == "OFFSET")
                {
                    int[] k = new int[7];
                    k[0] = Next(l, i);
                    for (int n = 1; n < 7; n++) k[n] = Next(l, k[n - 1]);
                    if (k[1] >= l.Count || !Upper(l[k[1]]).StartsWith("ROW")) continue;
                    bool fetch = Upper(l, k[2]) == "FETCH" && Upper(l, k[6]) == "ONLY";
                    int last = fetch ? k[6] : k[1];
                    string text = (fetch ? Value(l[k[4]]) : "18446744073709551615") + " OFFSET " + Value(l[k[0]]);
                    l.RemoveRange(i, last - i + 1);
                    l.InsertRange(i, Limit(text).Skip(1));
                }
                else if (u == "DELETE")
                {
                    int j = Next(l, i), end = j;
                    if (j >= l.Count || (l[j].Kind != 'w' && l[j].Kind != 'i') || Upper(l[j]) == "FROM" || Upper(l[j]) == "TOP") continue;
                    while (end + 2 < l.Count && l[end + 1].Text == ".") end += 2;
                    end = Next(l, end);
                    if (end >= l.Count || l[end].Text == ";" || Upper(l[end]) == "WHERE") l.InsertRange(i + 1, new[] { new Node(' ', " "), new Node('w', "FROM") });
                }
            }
        }

        private static Node[] Limit(string count)
        {
            return new[] { new Node(' ', " "), new Node('w', "LIMIT"), new Node(' ', " "), new Node('x', count) };
        }

        /// <summary>
        /// One stretch between stops: + with a string operand becomes CONCAT of the whole chain, and
        /// date arithmetic with GETDATE() counts days, or gives a date and time after 1900-01-01.
        /// </summary>
        private static void Operators(List<Node> l, int from, int to)
        {
            List<Node> part = Trim(l.GetRange(from, to - from));
            List<List<Node>> operands = new List<List<Node>> { new List<Node>() };
            string ops = "";
            foreach (Node n in part)
                if (n.Kind == 'p' && (n.Text == "+" || n.Text == "-"))
                {
                    ops += n.Text;
                    operands.Add(new List<Node>());
                }
                else operands[operands.Count - 1].Add(n);
            if (ops.Length == 0) return;
            operands = operands.Select(Trim).ToList();
            if (operands.Any(o => o.Count == 0)) return;
            char[] types = operands.Select(o => o.Count == 1 ? o[0].Type
                : o.Count == 2 && o[1].Kind == '(' && StringFunctions.Contains(o[0].Text) ? 's' : '\0').ToArray();
            Node done = null;
            if (!ops.Contains("-") && types.Contains('s'))
                done = new Node('x', "CONCAT(" + string.Join(", ", operands.Select(Text)) + ")", 's');
            else if (ops.Length == 1 && types.Contains('d'))
            {
                int date = types[0] == 'd' ? 0 : 1;
                string other = Text(operands[1 - date]);
                if (operands[1 - date].Count == 1 && operands[1 - date][0].Kind == 'n')
                    done = new Node('x', "TIMESTAMPADD(DAY, " + (ops == "-" ? "-" : "") + other + ", " + Text(operands[date]) + ")", 'd');
                else if (ops == "-")
                    done = new Node('x', "TIMESTAMPADD(SECOND, TIMESTAMPDIFF(SECOND, " + Text(operands[1]) + ", " + Text(operands[0]) + "), " + Zero + ")", 'd');
            }
            if (done == null) return;
            int first = l.IndexOf(part[0], from);
            l.RemoveRange(first, l.IndexOf(part[part.Count - 1], from) - first + 1);
            l.Insert(first, done);
        }

        private static bool Stop(List<Node> l, int i)
        {
            Node n = l[i];
            if (n.Kind == 'p') return n.Text != "+" && n.Text != "-" && n.Text != "." && n.Text != "*" && n.Text != "/" && n.Text != "%";
            return n.Kind == 'w' && Stops.Contains(n.Text) && !(i + 1 < l.Count && l[i + 1].Kind == '(');
        }

        /// <summary>Drops whitespace and comments at the end of o.</summary>
        private static void Drop(List<Node> o)
        {
            while (o.Count > 0 && (o[o.Count - 1].Kind == ' ' || o[o.Count - 1].Kind == 'c')) o.RemoveAt(o.Count - 1);
        }

        private static List<Node> Trim(List<Node> l)
        {
            int a = 0, b = l.Count;
            while (a < b && (l[a].Kind == ' ' || l[a].Kind == 'c')) a++;
            while (b > a && (l[b - 1].Kind == ' ' || l[b - 1].Kind == 'c')) b--;
            return l.GetRange(a, b - a);
        }

        private static List<List<Node>> Split(List<Node> items)
        {
            List<List<Node>> args = new List<List<Node>> { new List<Node>() };
            foreach (Node n in items)
                if (n.Kind == 'p' && n.Text == ",") args.Add(new List<Node>());
                else args[args.Count - 1].Add(n);
            return args;
        }

        /// <summary>Index of the next node after i that is neither whitespace nor a comment.</summary>
        private static int Next(List<Node> l, int i)
        {
            for (i++; i < l.Count; i++)
                if (l[i].Kind != ' ' && l[i].Kind != 'c') return i;
            return l.Count;
        }

        private static string Upper(Node n)
        {
            return n.Kind == 'w' || n.Kind == 'i' ? n.Text.ToUpperInvariant() : "";
        }

        private static string Upper(List<Node> l, int i)
        {
            return i < l.Count ? Upper(l[i]) : "";
        }

        /// <summary>A count for LIMIT: a group gives its content.</summary>
        private static string Value(Node n)
        {
            return n.Kind == '(' ? Text(n.Items).Trim() : n.Text;
        }

        private static string Text(List<Node> list)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Node n in list)
                sb.Append(n.Kind == '(' ? "(" + Text(n.Items) + ")" : n.Text);
            return sb.ToString();
        }
    }
}
