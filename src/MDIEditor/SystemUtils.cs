using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MDIEditor
{
    public static class SystemUtils
    {
        /// <summary>
        /// The last value typed for each bind placeholder, kept while the program runs.
        /// </summary>
        private static readonly Dictionary<string, string> paramValues = new Dictionary<string, string>();

        private static readonly string ProgramFolder = Path.GetDirectoryName(typeof(SystemUtils).Assembly.Location);

        public static string ToBase64(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        public static string DecodeBase64(string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }

        public static Image Base64ToImage(string base64)
        {
            // The stream stays open for the image's lifetime, as Image.FromStream requires.
            return Image.FromStream(new MemoryStream(Convert.FromBase64String(base64)));
        }

        public static string[] fndTables()
        {
            return File.ReadAllLines(Path.Combine(ProgramFolder, "FusionTables.txt"));
        }

        public static string[] fndViews()
        {
            return File.ReadAllLines(Path.Combine(ProgramFolder, "FusionViews.txt"));
        }

        /// <summary>
        /// The query's bind placeholders (":NAME"), once each; string literals and comments are
        /// not searched.
        /// </summary>
        public static string[] splitParam(string query)
        {
            string code = Regex.Replace(query, @"'[^']*'|--[^\n]*|/\*.*?\*/", " ", RegexOptions.Singleline);
            return Regex.Matches(code, @":[A-Za-z_][\w$#]*").Cast<Match>().Select(m => m.Value).Distinct().ToArray();
        }

        /// <summary>
        /// The SQL with each whole placeholder name replaced by value, so ":P_1" leaves ":P_10" as
        /// it is.
        /// </summary>
        public static string replaceParam(string sql, string name, string value)
        {
            return Regex.Replace(sql, Regex.Escape(name) + @"(?![\w$#])", m => value);
        }

        /// <summary>
        /// The text cut into consecutive pieces of size characters; the last one may be shorter.
        /// </summary>
        public static List<string> newSplit(string text, int size)
        {
            List<string> pieces = new List<string>();
            for (int i = 0; i < text.Length; i += size)
            {
                pieces.Add(text.Substring(i, Math.Min(size, text.Length - i)));
            }
            return pieces;
        }

        public static void saveParamValue(string name, string value)
        {
            paramValues[name] = value;
        }

        public static string getParamValue(string name)
        {
            string value;
            return paramValues.TryGetValue(name, out value) ? value : string.Empty;
        }

        /// <summary>
        /// The report's CSV as a DataTable; the first row holds the column names, and a field may
        /// be quoted with '"' ('""' inside). With fromFile the second argument is a file's path.
        /// </summary>
        public static DataTable ConvertCSVtoDataTable(bool fromFile, string csv)
        {
            if (fromFile) csv = File.ReadAllText(csv);
            DataTable table = new DataTable();
            List<List<string>> rows = ParseCsv(csv);
            if (rows.Count == 0)
            {
                return table;
            }
            foreach (string name in rows[0])
            {
                table.Columns.Add(name);
            }
            foreach (List<string> fields in rows.Skip(1))
            {
                table.Rows.Add(fields.ToArray());
            }
            return table;
        }

        private static List<List<string>> ParseCsv(string csv)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < csv.Length; i++)
            {
                char c = csv[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < csv.Length && csv[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\n')
                {
                    fields.Add(field.ToString());
                    field.Clear();
                    rows.Add(fields);
                    fields = new List<string>();
                }
                else if (c != '\r')
                {
                    field.Append(c);
                }
            }
            if (field.Length > 0 || fields.Count > 0)
            {
                fields.Add(field.ToString());
                rows.Add(fields);
            }
            return rows;
        }

        /// <summary>
        /// Keeps letters, digits, '_' and '.', as a column name needs.
        /// </summary>
        public static string RemoveSpecialCharacters(string text)
        {
            return Regex.Replace(text, @"[^\p{L}\p{Nd}_.]", "");
        }

        public static void printLog(string text)
        {
            Console.WriteLine(text);
        }

        public static void DoubleBuffered(this DataGridView grid, bool setting)
        {
            typeof(DataGridView).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(grid, setting, null);
        }
    }
}
