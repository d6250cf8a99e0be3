/*
 * Extension methods that list an enum type's members, either as a value-to-name dictionary or as a
 * two-column table with an optional leading "all" row.
 */
using ShareModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ShareBLL
{
    public static class ShareStatic
    {
        #region MyRegion
        /// <summary>
        /// 枚举值转换成数据字典
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, string> ToDictionary(this Enum @enum, int isAll)
        {
            var type = @enum.GetType();

            // Cast<int> succeeds only when the enum's underlying type is int, and two names
            // sharing one value give a duplicate key that makes ToDictionary throw.
            return Enum.GetValues(type)
                .Cast<int>()
                .ToDictionary(e => e, e => Enum.GetName(type, e));
        }
        /// <summary>
        /// 枚举值转换成数据字典，并加上全部
        /// </summary>
        /// <returns></returns>
        public static DataTable ToDataTable(this Enum @enum, int isAll)
        {
            DataTable table = new DataTable();
            table.Columns.Add("CONTENTID");
            table.Columns.Add("CONTENT");
            if (isAll == 1)
            {
                table.Rows.Add("-1", "全部");
            }
            var type = @enum.GetType();
            string[] names = Enum.GetNames(type);
            for (int i = 0; i < names.Length; i++)
            {
                var name = names[i];
                // Format with "d" writes the member's numeric value as text, so a member Red = 2
                // gives the row "2", "Red"; both columns hold strings.
                table.Rows.Add(Enum.Format(type, Enum.Parse(type, name), "d"), name);
            }
            return table;
        }

        #endregion
    }
}
