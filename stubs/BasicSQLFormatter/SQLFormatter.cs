// A small replacement for the BasicSQLFormatter library, written for this program.
// It has only the members the editor calls: SQLFormatter(string) and Format().
using System;
using System.Collections.Generic;
using System.Text;

namespace BasicSQLFormatter
{
    public class SQLFormatter
    {
        // Clause keywords that start a new line; longer phrases come before their prefixes.
        private static readonly string[] Clauses =
        {
            "SELECT", "FROM", "WHERE", "GROUP BY", "ORDER BY", "HAVING", "UNION ALL", "UNION", "INTERSECT",
            "MINUS", "EXCEPT", "JOIN", "INNER JOIN", "LEFT OUTER JOIN", "LEFT JOIN", "RIGHT OUTER JOIN",
            "RIGHT JOIN", "FULL OUTER JOIN", "FULL JOIN", "CROSS JOIN", "INSERT INTO", "VALUES", "UPDATE",
            "SET", "DELETE FROM", "DELETE", "WITH"
        };

        // One level of parentheses; Sub is true for the whole text and for subqueries.
        private class Frame
        {
            public int Base, Open;
            public bool Sub, Between;
            public string Clause = "";
        }

        private readonly string sql;
        private readonly StringBuilder output = new StringBuilder(), line = new StringBuilder();
        private int indent, pending = -1;
        private bool hasText;

        public SQLFormatter(string sql)
        {
            this.sql = sql ?? "";
        }

        public string Format()
        {
            try
            {
                return Run();
            }
            catch (Exception)
            {
                return sql;
            }
        }

        private string Run()
        {
            List<string> toks = Tokenize(sql);
            var stack = new List<Frame> { new Frame { Sub = true } };
            bool space = false, newline = false;
            for (int i = 0; i < toks.Count; i++)
            {
                string t = toks[i], u = t.ToUpperInvariant();
                Frame f = stack[stack.Count - 1];
                int end = i;
                string clause = f.Sub && IsWord(t[0]) ? MatchClause(toks, i, out end) : null;
                if (char.IsWhiteSpace(t[0]))
                {
                    space = true;
                    newline = t.Contains("\n");
                    continue;
                }
                if (t.StartsWith("--") || t.StartsWith("/*"))
                {
                    // A comment on its own line stays on its own line; otherwise it ends the current one.
                    int keep = pending;
                    pending = !newline ? -1 : hasText && pending < 0 ? indent : pending;
                    Put(t, space);
                    int after = t[0] != '-' ? -1 : f.Sub && f.Clause == "SELECT" ? f.Base + 7 : indent;
                    pending = !newline && keep >= 0 ? keep : after;
                }
                else if (clause != null && (clause != "WITH" || f.Clause == ""))
                {
                    pending = f.Base;
                    Put(clause, false);
                    f.Clause = clause;
                    f.Between = false;
                    i = end;
                    space = true;
                    newline = false;
                    continue;
                }
                else if (f.Sub && (u == "ON" || u == "BETWEEN"))
                {
                    Put(u == "ON" ? u : t, space);
                    f.Clause = u == "ON" ? u : f.Clause;
                    f.Between = u == "BETWEEN";
                }
                else if (f.Sub && (u == "AND" || u == "OR") && (f.Clause == "WHERE" || f.Clause == "ON" || f.Clause == "HAVING"))
                {
                    if (u == "OR" || !f.Between)
                        pending = f.Base + 4;
                    f.Between = false;
                    Put(u, space);
                }
                else if (t == "(")
                {
                    Put(t, space);
                    string next = MatchClause(toks, i + 1, out end);
                    bool sub = next == "SELECT" || next == "WITH";
                    stack.Add(new Frame { Sub = sub, Open = indent, Base = indent + 4 });
                }
                else if (t == ")" && stack.Count > 1)
                {
                    stack.RemoveAt(stack.Count - 1);
                    if (f.Sub)
                        pending = f.Open;
                    Put(t, space);
                }
                else
                {
                    Put(t, space);
                    if (t == "," && f.Sub && f.Clause == "SELECT")
                        pending = f.Base + 7;
                    else if (t == ";")
                        f.Clause = "";
                }
                space = false;
                newline = false;
            }
            NewLine(0);
            return output.ToString();
        }

        private static bool IsWord(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#' || c == '@';
        }

        // Splits into whitespace runs, comments, quoted strings/names, words and single characters.
        private static List<string> Tokenize(string s)
        {
            var toks = new List<string>();
            for (int i = 0, j; i < s.Length; i = j)
            {
                char c = s[i];
                j = i + 1;
                if (char.IsWhiteSpace(c))
                    while (j < s.Length && char.IsWhiteSpace(s[j])) j++;
                else if (c == '-' && j < s.Length && s[j] == '-')
                    while (j < s.Length && s[j] != '\r' && s[j] != '\n') j++;
                else if (c == '/' && j < s.Length && s[j] == '*')
                {
                    j = s.IndexOf("*/", j + 1, StringComparison.Ordinal) + 2;
                    j = j < 2 ? s.Length : j;
                }
                else if (c == '\'' || c == '"')
                {
                    // A doubled quote stays inside; an unclosed string runs to the end.
                    while (j < s.Length)
                    {
                        if (s[j++] != c)
                            continue;
                        if (j >= s.Length || s[j] != c)
                            break;
                        j++;
                    }
                }
                else if (IsWord(c))
                    while (j < s.Length && IsWord(s[j])) j++;
                toks.Add(s.Substring(i, j - i));
            }
            return toks;
        }

        // The clause phrase starting at token i (words apart only by whitespace), or null.
        private static string MatchClause(List<string> toks, int i, out int end)
        {
            var words = new List<string>();
            var ends = new List<int>();
            for (int k = i; k < toks.Count && words.Count < 3 && (IsWord(toks[k][0]) || char.IsWhiteSpace(toks[k][0])); k++)
            {
                if (IsWord(toks[k][0]))
                {
                    words.Add(toks[k].ToUpperInvariant());
                    ends.Add(k);
                }
            }
            end = i;
            foreach (string c in Clauses)
            {
                int n = c.Split(' ').Length;
                if (n <= words.Count && string.Join(" ", words.GetRange(0, n)) == c)
                {
                    end = ends[n - 1];
                    return c;
                }
            }
            return null;
        }

        private void Put(string t, bool space)
        {
            if (pending >= 0)
                NewLine(pending);
            else if (space && hasText)
                line.Append(' ');
            line.Append(t);
            hasText = true;
        }

        private void NewLine(int ind)
        {
            if (hasText)
                output.Append(output.Length > 0 ? Environment.NewLine : "").Append(line.ToString().TrimEnd());
            line.Clear().Append(' ', ind);
            indent = ind;
            hasText = false;
            pending = -1;
        }
    }
}
