using System;
using System.Collections;
using System.Data;

namespace ShareBLL
{
    /// <summary>
    /// MiniUI表格数据转换
    /// </summary>
    public class MinUICommon
    {
        /// <summary>
        /// One Hashtable per row, keyed by column name, for the grids; DBNull becomes null.
        /// </summary>
        public static ArrayList ToArrayList(DataTable data)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow row in data.Rows)
            {
                Hashtable record = new Hashtable();
                foreach (DataColumn column in data.Columns)
                {
                    object value = row[column];
                    record[column.ColumnName] = value == DBNull.Value ? null : value;
                }
                list.Add(record);
            }
            return list;
        }
    }
}
