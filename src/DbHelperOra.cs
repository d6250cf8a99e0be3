/*
 * Runs SQL against the database named by the ConnectionString app setting, opening and disposing
 * of a new connection in every call. Query fills a DataSet, and its overload renames and returns
 * that DataSet's first table. ExecuteSqlTran runs a backtick-separated batch in one transaction
 * that commits only when every statement succeeds.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OracleClient;
using System.Text;

namespace Maticsoft.DBUtility
{
    /// <summary>
    /// 数据访问类(Oracle)
    /// </summary>
    public static class DbHelperOra
    {
        /// <summary>
        /// Read once, when the class is first used; the test fixture opens its own connection with
        /// this same value.
        /// </summary>
        public static string connectionString = ConfigurationManager.AppSettings["ConnectionString"];

        /// <summary>
        /// 执行查询语句，返回DataSet；Tables[0] holds the rows.
        /// </summary>
        public static DataSet Query(string SQLString, params OracleParameter[] cmdParms)
        {
            using (OracleConnection connection = new OracleConnection(connectionString))
            {
                connection.Open();
                OracleCommand cmd = new OracleCommand();
                cmd.Connection = connection;
                cmd.CommandText = SQLString;
                // Called with no parameters, params yields an empty array and nothing is added.
                cmd.Parameters.AddRange(cmdParms);
                DataSet ds = new DataSet();
                new OracleDataAdapter(cmd).Fill(ds, "ds");
                return ds;
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataTable
        /// </summary>
        public static DataTable Query(string SQLString, string tableName, params OracleParameter[] cmdParms)
        {
            // Takes the ds table that Query filled and only renames it.
            DataTable dt = Query(SQLString, cmdParms).Tables[0];
            dt.TableName = tableName;
            return dt;
        }

        /// <summary>
        /// 执行多条SQL语句，实现数据库事务。Statements are separated by a backtick and blank
        /// pieces are skipped; on a failure all are rolled back and the message goes to strError.
        /// </summary>
        public static bool ExecuteSqlTran(StringBuilder sql, ref string strError)
        {
            using (OracleConnection conn = new OracleConnection(connectionString))
            {
                conn.Open();
                OracleTransaction tx = conn.BeginTransaction();
                OracleCommand cmd = new OracleCommand();
                cmd.Connection = conn;
                cmd.Transaction = tx;
                try
                {
                    // Example: "insert a`update b`" splits into three pieces; the last is empty,
                    // fails the Trim test and is skipped, so two statements run.
                    foreach (string strSql in sql.ToString().Split('`'))
                    {
                        if (strSql.Trim().Length > 0)
                        {
                            cmd.CommandText = strSql;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    // Reached only after every piece ran; an exception from Open or
                    // BeginTransaction is thrown outside the try and goes to the caller instead of
                    // into strError.
                    tx.Commit();
                    return true;
                }
                catch (Exception ex)
                {
                    tx.Rollback();
                    strError = ex.Message;
                    return false;
                }
            }
        }
    }
}
