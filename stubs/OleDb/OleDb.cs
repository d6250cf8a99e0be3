// Stand-in for System.Data.OleDb with Microsoft's ACE provider, which exist on Windows only (under
// Mono every OleDb call throws NotImplementedException). It holds only the members that
// Common.ExportExcelAll calls and reads the workbook named by the connection string's Data Source
// with ExcelDataReader: each worksheet is a table named after the sheet plus "$", and its first
// row gives the column names, as HDR=YES asks. Like the provider, it lists the sheets sorted by
// name without regard to case, not in workbook order, and finds a sheet whatever the case of its
// name.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace System.Data.OleDb
{
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    public sealed class OleDbConnection
    {
        private readonly string connectionString;

        public OleDbConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void Open()
        {
        }

        public void Close()
        {
        }

        /// <summary>
        /// One row per worksheet, sorted by name without regard to case; column 2 (TABLE_NAME)
        /// holds the sheet name plus "$".
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            DataTable table = new DataTable("Tables");
            foreach (string column in new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" })
                table.Columns.Add(column);
            List<string> sheets = new List<string>();
            using (IExcelDataReader reader = OpenWorkbook(connectionString))
            {
                do
                {
                    sheets.Add(reader.Name);
                } while (reader.NextResult());
            }
            sheets.Sort(StringComparer.OrdinalIgnoreCase);
            foreach (string sheet in sheets)
                table.Rows.Add(null, null, sheet + "$", "TABLE");
            return table;
        }

        internal static IExcelDataReader OpenWorkbook(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            return ExcelReaderFactory.CreateReader(File.OpenRead((string)builder["Data Source"]));
        }
    }

    public sealed class OleDbDataAdapter
    {
        private readonly string selectCommandText;
        private readonly string selectConnectionString;

        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
        {
            this.selectCommandText = selectCommandText;
            this.selectConnectionString = selectConnectionString;
        }

        /// <summary>
        /// Reads the sheet that "SELECT * FROM [name$]" names into a table called srcTable.
        /// </summary>
        public int Fill(DataSet dataSet, string srcTable)
        {
            string sheet = Regex.Match(selectCommandText, @"\[(.*)\$\]").Groups[1].Value;
            using (IExcelDataReader reader = OleDbConnection.OpenWorkbook(selectConnectionString))
            {
                while (!string.Equals(reader.Name, sheet, StringComparison.OrdinalIgnoreCase))
                {
                    if (!reader.NextResult())
                        throw new InvalidOperationException("'" + sheet + "$' is not a valid name.");
                }
                DataTable table = new DataTable(srcTable);
                if (reader.Read())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // A header cell left empty gets the provider's name F1, F2 ...
                        object name = reader.GetValue(i);
                        table.Columns.Add(name == null ? "F" + (i + 1) : name.ToString(), typeof(object));
                    }
                    while (reader.Read())
                    {
                        object[] values = new object[table.Columns.Count];
                        for (int i = 0; i < values.Length; i++)
                            values[i] = reader.GetValue(i) ?? DBNull.Value;
                        table.Rows.Add(values);
                    }
                }
                dataSet.Tables.Add(table);
                return table.Rows.Count;
            }
        }
    }
}
