using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MDIEditor
{
    public static class ExportHelper
    {
        /// <summary>
        /// The grid's columns and rows as a DataTable, the headers as column names.
        /// </summary>
        public static DataTable DataGridView_To_Datatable(DataGridView grid)
        {
            DataTable table = new DataTable();
            foreach (DataGridViewColumn column in grid.Columns)
            {
                table.Columns.Add(column.HeaderText);
            }
            foreach (DataGridViewRow row in grid.Rows)
            {
                table.Rows.Add(row.Cells.Cast<DataGridViewCell>().Select(cell => cell.Value).ToArray());
            }
            return table;
        }

        /// <summary>
        /// A header row, then the rows; a field holding a comma, a quote or a line break is quoted.
        /// </summary>
        public static void ToCSV(DataTable table, string path)
        {
            using (StreamWriter writer = new StreamWriter(path))
            {
                writer.WriteLine(string.Join(",", table.Columns.Cast<DataColumn>().Select(column => Quote(column.ColumnName))));
                foreach (DataRow row in table.Rows)
                {
                    writer.WriteLine(string.Join(",", row.ItemArray.Select(value => Quote(value.ToString()))));
                }
            }
        }

        private static string Quote(string field)
        {
            return field.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? field : "\"" + field.Replace("\"", "\"\"") + "\"";
        }
    }
}
