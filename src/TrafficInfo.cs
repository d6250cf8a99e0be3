/*
 * Builds, but does not run, the SQL that replaces one order's delivery record: a delete of any
 * existing row for the order, then an insert of the model's values, each statement ended by a
 * backtick so the caller can split them.
 */
using ShareModel;
using System;
using System.Text;

namespace ShareBLL
{
   public class TrafficInfo
    {
        /// <summary>
        /// Kept across calls, so a second Save on the same instance also returns the first call's
        /// statements.
        /// </summary>
        StringBuilder arrSql = new StringBuilder();
        string strSql = "";


        /// <summary>
        /// 保存配送信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public string Save(TrafficInfoMdl model)
        {
            strSql = " delete from mat_tb_trafficinfo a where a.orderid='" + Quote(model.ORDERID) + "'";
            arrSql.Append(strSql + "`");
            // SENDDATE and ARRDATE must be text matching yyyy-mm-dd HH24:MI:SS for to_date to
            // accept them.
            strSql = " insert into mat_tb_trafficinfo(orderid,address,linkman,mobile,feeloan,method,senddate,arrdate,hours,addressid) values \r\n                     ('" + Quote(model.ORDERID) + "','" + Quote(model.ADDRESS) + "','" + Quote(model.LINKMAN) + "','" + Quote(model.MOBILE) + "','" + Quote(model.FEELOAN) + "','" + Quote(model.METHOD) + "',to_date('" + Quote(model.SENDDATE) + "','yyyy-mm-dd HH24:MI:SS'),to_date('" + Quote(model.ARRDATE) + "','yyyy-mm-dd HH24:MI:SS'),'" + Quote(model.HOURS) + "','" + Quote(model.ADDRESSID) + "')";
            arrSql.Append(strSql + "`");


            return arrSql.ToString();
        }

        private static string Quote(object value)
        {
            // Doubling single quotes keeps a value such as it's inside its SQL literal; null
            // becomes an empty literal.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }


    }
}
