/*
 * Looks up reference and business data in an Oracle database for the UI layer: organisations,
 * clients, contracts, prices, goods, stock, dictionaries and menus. Each public method builds a
 * SELECT, adds optional filters as bound parameters made by CreateParameter, and runs the query
 * through DbHelperOra. The Hashtable-returning methods convert rows with MinUICommon.ToArrayList
 * and store the list under "data"; the paged ones also slice the full result in memory and add
 * "total", and these return null when the query yields no rows. Caller-chosen ORDER BY columns
 * must pass the IsSafeSortField pattern, and a few methods return finished SQL text built with
 * QuoteLiteral instead of rows. Nearly every call overwrites the strSql and arrSql fields,
 * including nested calls such as GetBusOrgan calling GetOrganRate, so one instance should serve
 * one call at a time.
 */
namespace ShareBLL
{
    using Maticsoft.DBUtility;
    using Newtonsoft.Json;
    using ShareModel;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.OracleClient;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Web;

    /// <summary>
    /// Apart from the two SQL buffers below the class keeps no state, so methods can be called in
    /// any order; the one rule is that a method reading strSql must finish before another call
    /// rewrites it.
    /// </summary>
    public class ShareMethod
    {
        /// <summary>
        /// Scratch builder that several methods clear and refill with strSql just before querying.
        /// The text sent to DbHelperOra is its ToString, which equals strSql at that moment, so
        /// nothing in it outlives a single call.
        /// </summary>
        private StringBuilder arrSql = new StringBuilder();
        /// <summary>
        /// Working SQL text for the current call: a method assigns a base statement and then
        /// appends filter and ORDER BY clauses. A nested call (GetWordBookById into GetWordBook,
        /// GetBusOrgan into GetOrganRate) replaces whatever the caller had built, which is why
        /// GetBusOrgan calls GetOrganRate before writing its own text.
        /// </summary>
        private string strSql = "";

        //1.取当前登陆用户的管理区域。传入参数：（机构）
        public Hashtable GetFinOrgan(string strOrganId)
        {
            // Follows typeid '11' links in sys_tb_organref from the given organ (organid1) to the
            // related organs (organid2) and returns their ids and names under "data". An organ
            // with no such link gives null, not an empty list.
            strSql = @"select b.organid,b.organname
                        from sys_tb_organref a
                        join sys_tb_organ b on a.organid2=b.organid
                        where a.organid1=:ORGANID and a.typeid='11'";

            OracleParameter[] parameters =  {
					        new OracleParameter(":ORGANID", OracleType.VarChar,20)};
            parameters[0].Value = strOrganId;
            arrSql.Clear().Append(strSql);

            DataSet ds = DbHelperOra.Query(arrSql.ToString(), parameters);
            // Callers must test the result for null before reading "data", because no match
            // returns null rather than an empty list.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ArrayList list = MinUICommon.ToArrayList(ds.Tables[0]);
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = list;
                return hashtable;
            }
            else
            {
                return null;
            }

        }

        //1.取当前登陆用户的管理区域。传入参数：（机构）
        public Hashtable GetAllFinOrgan()
        {
            // Uses the same typeid '11' relation without a starting organ, giving every organ that
            // is the target of any such link. distinct removes the repeats that appear when
            // several source organs point at the same target.
            strSql = @"select distinct b.organid,b.organname
                        from sys_tb_organref a
                        join sys_tb_organ b on a.organid2=b.organid
                        where     a.typeid='11'";

            arrSql.Clear().Append(strSql);
            DataSet ds = DbHelperOra.Query(arrSql.ToString(), new OracleParameter());
            if (ds.Tables[0].Rows.Count > 0)
            {
                ArrayList list = MinUICommon.ToArrayList(ds.Tables[0]);
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = list;
                return hashtable;
            }
            else
            {
                return null;
            }

        }

        //1.取当前登录人的管理区域
        public Hashtable GetFinClient(string strClientId)
        {
            // Self-joins et_mar_clientinfo: alias a is the requested client and alias b is the
            // client named by its finclientid, so finclientname is that linked client's name. The
            // join is inner, so a client whose finclientid is empty or points at no row returns
            // nothing and the method returns null.
            strSql = @"  select a.clientid,a.clientname,a.finclientid,b.clientname finclientname
            from et_mar_clientinfo a 
            join et_mar_clientinfo b on a.finclientid=b.clientid
            where a.clientid=:CLIENTID";

            OracleParameter[] parameters =  {
					        new OracleParameter(":CLIENTID", OracleType.VarChar,20)};
            parameters[0].Value = strClientId;
            arrSql.Clear().Append(strSql);

            DataSet ds = DbHelperOra.Query(arrSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ArrayList list = MinUICommon.ToArrayList(ds.Tables[0]);
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = list;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        //1.取当前登录人的管理区域
        public Hashtable GetOrganClient(string strOrganId, string strClientName)
        {
            // Loads every active (state=1) client linked to the organ, ordered by client id. The
            // name filter is applied afterwards in memory and never reaches the SQL.
            strSql = @"select a.clientid,b.clientname
                        from et_mar_clientreforgan a
                        join et_mar_clientinfo b on a.clientid=b.clientid
                        where a.state=1 and a.organid=:ORGANID order by a.clientid ";
            OracleParameter[] parameters =  {
					        new OracleParameter(":ORGANID", OracleType.VarChar,20)};
            parameters[0].Value = strOrganId;
            arrSql.Clear().Append(strSql);

            DataSet ds = DbHelperOra.Query(arrSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ArrayList list = MinUICommon.ToArrayList(ds.Tables[0]);
                ArrayList newList = new ArrayList();
                // Case-insensitive substring match done with ToLower on both sides: strClientName
                // "ab" keeps a client named "xABy". A null or empty strClientName keeps every row.
                // A DBNull name converts to "" and is dropped by any non-empty filter. When the
                // query has rows but none match, the result holds an empty "data" list, not null.
                for (int i = 0; i < list.Count; i++)
                {
                    var ht = (Hashtable)list[i];
                    var clientName = Convert.ToString(ht["CLIENTNAME"]);
                    if (string.IsNullOrEmpty(strClientName) || clientName.ToLower().IndexOf(strClientName.ToLower()) != -1)
                    {
                        newList.Add(ht);
                    }
                }
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = newList;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        //1.取当前登录人的管理区域
        public Hashtable GetOrganClient(string strOrganId, string strClientName, string strState, int pageIndex, int pageSize, string sortField, string sortOrder)
        {
            // Paged overload: the link state comes from strState instead of being fixed at 1, and
            // the name match runs in SQL with LIKE. A % or _ typed by the user therefore still
            // acts as a wildcard.
            strSql = @"select a.clientid,b.clientname
                        from et_mar_clientreforgan a
                        join et_mar_clientinfo b on a.clientid=b.clientid
                        where a.organid=:ORGANID";
            List<OracleParameter> paramList = new List<OracleParameter>();
            paramList.Add(CreateParameter(":ORGANID", strOrganId));
            if (!string.IsNullOrEmpty(strClientName))
            {
                strSql = strSql + " and b.clientname like '%' || :CLIENTNAME || '%' ";
                paramList.Add(CreateParameter(":CLIENTNAME", strClientName));
            }
            // "-1" means no state filter. Any other value adds the comparison, including null:
            // that binds DBNull, and a comparison with null matches no row.
            if (!(strState == "-1"))
            {
                strSql = strSql + " and a.state = :STATEID ";
                paramList.Add(CreateParameter(":STATEID", strState));
            }

            // sortField is spliced into the text, so it is used only when it fits the
            // IsSafeSortField pattern, as "b.clientname" does; "clientname desc" fails and the
            // default ordering applies. sortOrder is compared exactly, so "DESC" or null becomes
            // "asc".
            if (!String.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
            {
                if (sortOrder != "desc") sortOrder = "asc";
                strSql = strSql + " order by " + sortField + " " + sortOrder;
            }
            else strSql += " order by b.clientname desc";

            OracleParameter[] parameters = paramList.ToArray();
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            ArrayList list = new ArrayList();
            if (dt.Rows.Count > 0)
            {
                list = MinUICommon.ToArrayList(dt);
                ArrayList newList = new ArrayList();

                // Zero-based paging over the full result. pageIndex 2 with pageSize 10 gives
                // iindex 20 and imaxindex 30, so rows 20 to 29 are kept. A page past the end gives
                // an empty "data" list while "total" still counts every fetched row.
                int iindex = pageIndex * pageSize;
                int imaxindex = iindex + pageSize;

                // A null entry is skipped but still takes up its index, so it leaves a gap in the
                // page instead of pulling the next row forward.
                for (int i = 0, j = list.Count; i < j; i++)
                {
                    var item = (Hashtable)list[i];
                    if (item == null) continue;
                    if (iindex <= i && i < imaxindex)
                    {
                        newList.Add(item);
                    }
                }
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = newList;
                // total is the count before slicing, which lets callers work out the number of
                // pages.
                hashtable["total"] = list.Count;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        //1.取当前登录人的管理区域
        public Hashtable GetFinOrganClient(string strOrganId, string strClientName, string strState, int pageIndex, int pageSize, string sortField, string sortOrder)
        {
            // Same query and paging as the paged GetOrganClient, plus one fixed condition: clients
            // whose bustype is 1 are excluded.
            strSql = @"select a.clientid,b.clientname
                        from et_mar_clientreforgan a
                        join et_mar_clientinfo b on a.clientid=b.clientid
                        where a.organid=:ORGANID and b.bustype!=1";
            List<OracleParameter> paramList = new List<OracleParameter>();
            paramList.Add(CreateParameter(":ORGANID", strOrganId));
            if (!string.IsNullOrEmpty(strClientName))
            {
                strSql = strSql + " and b.clientname like '%' || :CLIENTNAME || '%' ";
                paramList.Add(CreateParameter(":CLIENTNAME", strClientName));
            }
            if (!(strState == "-1"))
            {
                strSql = strSql + " and a.state = :STATEID ";
                paramList.Add(CreateParameter(":STATEID", strState));
            }

            if (!String.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
            {
                if (sortOrder != "desc") sortOrder = "asc";
                strSql = strSql + " order by " + sortField + " " + sortOrder;
            }
            else strSql += " order by b.clientname desc";

            OracleParameter[] parameters = paramList.ToArray();
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            ArrayList list = new ArrayList();
            if (dt.Rows.Count > 0)
            {
                list = MinUICommon.ToArrayList(dt);
                ArrayList newList = new ArrayList();

                int iindex = pageIndex * pageSize;
                int imaxindex = iindex + pageSize;

                for (int i = 0, j = list.Count; i < j; i++)
                {
                    var item = (Hashtable)list[i];
                    if (item == null) continue;
                    if (iindex <= i && i < imaxindex)
                    {
                        newList.Add(item);
                    }
                }
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = newList;
                hashtable["total"] = list.Count;
                return hashtable;
            }
            else
            {
                return null;
            }
        }
        //1.取机构管理客户（用于客户浏览器）
        public Hashtable GetOrganClientInfo(string strOrganId, string strClientType, string strClientName, string strState, int pageIndex, int pageSize, string sortField, string sortOrder)
        {
            // Starts from where 1=1 so every optional filter can be appended the same way with
            // "and". With strOrganId "-1", null or empty, the organ filter is dropped, and a
            // client linked to several organs then appears once per link.
            strSql = @"select a.clientid,b.clientname
                        from et_mar_clientreforgan a
                        join et_mar_clientinfo b on a.clientid=b.clientid
                        where 1=1";
            List<OracleParameter> paramList = new List<OracleParameter>();
            if (strOrganId != "-1" && !string.IsNullOrEmpty(strOrganId))
            {
                strSql = strSql + " and a.organid = :ORGANID";
                paramList.Add(CreateParameter(":ORGANID", strOrganId));
            }
            // The client type filter is exact and optional: an empty value means any type.
            if (!string.IsNullOrEmpty(strClientType))
            {
                strSql = strSql + " and b.clienttype=:CLIENTTYPE";
                paramList.Add(CreateParameter(":CLIENTTYPE", strClientType));
            }

            if (!string.IsNullOrEmpty(strClientName))
            {
                strSql = strSql + " and b.clientname like '%' || :CLIENTNAME || '%' ";
                paramList.Add(CreateParameter(":CLIENTNAME", strClientName));
            }
            if (!(strState == "-1"))
            {
                strSql = strSql + " and a.state = :STATEID ";
                paramList.Add(CreateParameter(":STATEID", strState));
            }

            if (!String.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
            {
                if (sortOrder != "desc") sortOrder = "asc";
                strSql = strSql + " order by " + sortField + " " + sortOrder;
            }
            else strSql += " order by b.clientname desc";

            OracleParameter[] parameters = paramList.ToArray();
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            ArrayList list = new ArrayList();
            if (dt.Rows.Count > 0)
            {
                list = MinUICommon.ToArrayList(dt);
                ArrayList newList = new ArrayList();

                int iindex = pageIndex * pageSize;
                int imaxindex = iindex + pageSize;

                for (int i = 0, j = list.Count; i < j; i++)
                {
                    var item = (Hashtable)list[i];
                    if (item == null) continue;
                    if (iindex <= i && i < imaxindex)
                    {
                        newList.Add(item);
                    }
                }
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = newList;
                hashtable["total"] = list.Count;
                return hashtable;
            }
            else
            {
                return null;
            }
        }
        //1.取当前机构客户的**客户
        public Hashtable GetOrganFinClient(string strOrganId, string strClientName)
        {
            // Walks from the organ to its active clients (b) and then to the client each one names
            // in finclientid (c), returning the distinct c clients. distinct is needed because
            // many clients of one organ can share one finclientid. The in-memory name filter then
            // reads FINCLIENTNAME, which is the alias of c.clientname.
            strSql = @"select distinct c.clientid finclientid,c.clientname finclientname
                        from et_mar_clientreforgan a
                        join et_mar_clientinfo b on a.clientid=b.clientid
                        join et_mar_clientinfo c on b.finclientid=c.clientid
                        where a.state=1 and a.organid=:ORGANID";
            OracleParameter[] parameters =  {
					        new OracleParameter(":ORGANID", OracleType.VarChar,20)};
            parameters[0].Value = strOrganId;
            arrSql.Clear().Append(strSql);

            DataSet ds = DbHelperOra.Query(arrSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ArrayList list = MinUICommon.ToArrayList(ds.Tables[0]);
                ArrayList newList = new ArrayList();
                for (int i = 0; i < list.Count; i++)
                {
                    var ht = (Hashtable)list[i];
                    var clientName = Convert.ToString(ht["FINCLIENTNAME"]);
                    if (string.IsNullOrEmpty(strClientName) || clientName.ToLower().IndexOf(strClientName.ToLower()) != -1)
                    {
                        newList.Add(ht);
                    }
                }
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = newList;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        //1.取当前机构客户的**客户
        public Hashtable GetOrganFinClient(string strOrganId, string strClientName, string strState, int pageIndex, int pageSize, string sortField, string sortOrder)
        {
            // Paged variant: state comes from strState instead of being fixed at 1, the name
            // filter runs in SQL against c.clientname, and the default order is by that name,
            // descending.
            strSql = @"select distinct c.clientid finclientid,c.clientname finclientname
                        from et_mar_clientreforgan a
                        join et_mar_clientinfo b on a.clientid=b.clientid
                        join et_mar_clientinfo c on b.finclientid=c.clientid
                        where a.organid=:ORGANID";
            List<OracleParameter> paramList = new List<OracleParameter>();
            paramList.Add(CreateParameter(":ORGANID", strOrganId));
            if (!string.IsNullOrEmpty(strClientName))
            {
                strSql = strSql + " and c.clientname like '%' || :CLIENTNAME || '%' ";
                paramList.Add(CreateParameter(":CLIENTNAME", strClientName));
            }
            if (!(strState == "-1"))
            {
                strSql = strSql + " and a.state = :STATEID ";
                paramList.Add(CreateParameter(":STATEID", strState));
            }

            if (!String.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
            {
                if (sortOrder != "desc") sortOrder = "asc";
                strSql = strSql + " order by " + sortField + " " + sortOrder;
            }
            else strSql += " order by c.clientname desc";

            OracleParameter[] parameters = paramList.ToArray();
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            ArrayList list = new ArrayList();
            if (dt.Rows.Count > 0)
            {
                list = MinUICommon.ToArrayList(dt);
                ArrayList newList = new ArrayList();

                int iindex = pageIndex * pageSize;
                int imaxindex = iindex + pageSize;

                for (int i = 0, j = list.Count; i < j; i++)
                {
                    var item = (Hashtable)list[i];
                    if (item == null) continue;
                    if (iindex <= i && i < imaxindex)
                    {
                        newList.Add(item);
                    }
                }
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = newList;
                hashtable["total"] = list.Count;
                return hashtable;
            }
            else
            {
                return null;
            }
        }
        //1.取对应**客户的客户
        public Hashtable GetSalClientByFin(string strFinClientId, string strClientName)
        {
            // Returns clients that have at least one active organ link, limited to those whose
            // finclientid equals strFinClientId when that value is given; an empty strFinClientId
            // returns them all. distinct collapses the one row per organ link that the join
            // produces. Name filtering then runs in memory as in GetOrganClient.
            strSql = @"select distinct a.clientid,a.clientname,a.finclientid
                        from et_mar_clientinfo a 
                        join et_mar_clientreforgan b on a.clientid=b.clientid
                        where b.state=1 ";
            List<OracleParameter> paramList = new List<OracleParameter>();
            if (!string.IsNullOrEmpty(strFinClientId))
            {
                strSql = strSql + " and a.finclientid = :FINCLIENTID ";
                paramList.Add(CreateParameter(":FINCLIENTID", strFinClientId));
            }

            OracleParameter[] parameters = paramList.ToArray();
            DataSet ds = DbHelperOra.Query(strSql, parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ArrayList list = MinUICommon.ToArrayList(ds.Tables[0]);
                ArrayList newList = new ArrayList();
                for (int i = 0; i < list.Count; i++)
                {
                    var ht = (Hashtable)list[i];
                    var clientName = Convert.ToString(ht["CLIENTNAME"]);
                    if (string.IsNullOrEmpty(strClientName) || clientName.ToLower().IndexOf(strClientName.ToLower()) != -1)
                    {
                        newList.Add(ht);
                    }
                }
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = newList;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        //1.取对应**客户的客户
        public Hashtable GetSalClientByFin(string strFinClientId, string strClientName, string strState, int pageIndex, int pageSize, string sortField, string sortOrder)
        {
            // Paged variant starting from where 1=1. With strState "-1", clients are listed
            // whatever their link state; any other value is tested against the organ link
            // (b.state).
            strSql = @"select distinct a.clientid,a.clientname,a.finclientid
                        from et_mar_clientinfo a 
                        join et_mar_clientreforgan b on a.clientid=b.clientid
                        where 1=1 ";
            List<OracleParameter> paramList = new List<OracleParameter>();
            if (!string.IsNullOrEmpty(strFinClientId))
            {
                strSql = strSql + " and a.finclientid = :FINCLIENTID ";
                paramList.Add(CreateParameter(":FINCLIENTID", strFinClientId));
            }
            if (!string.IsNullOrEmpty(strClientName))
            {
                strSql = strSql + " and a.clientname like '%' || :CLIENTNAME || '%' ";
                paramList.Add(CreateParameter(":CLIENTNAME", strClientName));
            }
            if (!(strState == "-1"))
            {
                strSql = strSql + " and b.state = :STATEID ";
                paramList.Add(CreateParameter(":STATEID", strState));
            }

            if (!String.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
            {
                if (sortOrder != "desc") sortOrder = "asc";
                strSql = strSql + " order by " + sortField + " " + sortOrder;
            }
            else strSql += " order by a.clientname desc";

            OracleParameter[] parameters = paramList.ToArray();
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            ArrayList list = new ArrayList();
            if (dt.Rows.Count > 0)
            {
                list = MinUICommon.ToArrayList(dt);
                ArrayList newList = new ArrayList();

                int iindex = pageIndex * pageSize;
                int imaxindex = iindex + pageSize;

                for (int i = 0, j = list.Count; i < j; i++)
                {
                    var item = (Hashtable)list[i];
                    if (item == null) continue;
                    if (iindex <= i && i < imaxindex)
                    {
                        newList.Add(item);
                    }
                }
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = newList;
                hashtable["total"] = list.Count;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        //2.取当前登陆用户的管理大区。传入参数：（机构）
        public Hashtable GetBusOrgan(string strOrganId)
        {
            // This call must come before strSql is built here, because GetOrganRate overwrites
            // strSql. Its result selects the query: "" when the organ has no row joined to
            // sal_tb_organrate, otherwise the organ's organrateid.
            string strOrganRate = GetOrganRate(strOrganId);
            if (strOrganRate != "")
            {
                // Rate "0" lists every active organ, ordered by organrateid, and this text
                // contains no bind variable.
                if (strOrganRate == "0")
                {
                    strSql = @" select ORGANID,ORGANNAME from sys_tb_organ a where  state=1  order by organrateid ";
                }
                else if (strOrganRate == "1")
                {
                    // Rate "1" gives the organ itself plus the active organs it reaches through
                    // typeid 13 or 14 links. union removes duplicates.
                    strSql = @" select a.ORGANID,a.ORGANNAME from sys_tb_organ a  inner join SYS_TB_ORGANREF b on a.organid=b.organid2  where b.organid1=:ORGANID and b.typeid=13 and a.state=1  union select a.ORGANID,a.ORGANNAME from sys_tb_organ a where a.organid=:ORGANID union  select a.ORGANID,a.ORGANNAME from sys_tb_organ a  inner join SYS_TB_ORGANREF b on a.organid=b.organid2  where b.organid1=:ORGANID and b.typeid=14  and a.state=1 ";
                }
                else if (strOrganRate == "2")
                {
                    // Rate "2" gives only the active organs reached through typeid 23 links; the
                    // organ itself is not included.
                    strSql = @" select a.ORGANID,a.ORGANNAME from sys_tb_organ a  inner join SYS_TB_ORGANREF b on a.organid=b.organid2  where b.organid1=:ORGANID and b.typeid=23 and a.state=1 ";
                }
                else if (strOrganRate == "3")
                {
                    // Rate "3" gives the organ itself if it is active, plus the active organs
                    // reached through typeid 30 links.
                    strSql = @" select ORGANID,ORGANNAME from sys_tb_organ where ORGANID=:ORGANID and state=1  union  select a.ORGANID,a.ORGANNAME from sys_tb_organ a  inner join SYS_TB_ORGANREF b on a.organid=b.organid2  where b.organid1=:ORGANID and b.typeid=30  and a.state=1 ";
                }
                else
                {
                    // Any other rate gives just the organ itself, when it is active.
                    strSql = @" select ORGANID,ORGANNAME from sys_tb_organ where ORGANID=:ORGANID and state=1  ";
                }
            }
            else
            {
                // When no rate is found, the given id is replaced by the ERP_OrganID session
                // value. This needs a current HTTP request whose session holds that key; without
                // one, this line throws.
                strOrganId = System.Web.HttpContext.Current.Session["ERP_OrganID"].ToString();
                // Builds the set from the session organ's typeid 13/14 links. It collects the
                // other children of its parents (excluding those parents and the organ itself),
                // the organid1 side of every 13/14 link in which the organ appears on either side
                // (its parents, and the organ itself when it is a parent), and the organ itself.
                // The union removes duplicates, and the set is joined to active organs to get
                // their names.
                strSql = @" select b.organid,b.organname from " +
                //源机构 商业部 地区商业*  地区总部* 地区运营*    源机构  
                " (select distinct a.organid2 organid from sys_tb_organref a  where a.organid1 in(select distinct organid1 from sys_tb_organref where  organid2=:ORGANID " +
                " and typeid in(13,14)) and a.organid2 not in(select distinct organid1 from sys_tb_organref where  organid2=:ORGANID and typeid in(13,14) union select :ORGANID from dual ) " +
                " union " +
                //商业部 地区商业*  地区总部* 地区运营* 
                //     商业部a                        商业部b，地区商业总公司1     商业部c，地区商业总部2
                " select distinct organid1 from sys_tb_organref where  (organid2=:ORGANID or organid1=:ORGANID) and typeid in(13,14) " +
                //表机构e
                " union select :ORGANID from dual)a inner join sys_tb_organ b on a.organid=b.organid and b.state=1 ";


            }

            // Every query except rate "0" references :ORGANID, in some cases several times, and
            // one parameter is added for it. The rate "0" text has no bind variable, so no
            // parameter is added there. In the session branch, strOrganId already holds the
            // session value at this point.
            List<OracleParameter> paramList = new List<OracleParameter>();
            if (strOrganRate != "0")
            {
                paramList.Add(CreateParameter(":ORGANID", strOrganId));
            }
            OracleParameter[] parameters = paramList.ToArray();
            arrSql.Clear().Append(strSql);

            DataSet ds = DbHelperOra.Query(arrSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataTable dtTemp = new DataTable();
                if (strOrganRate == "1" || strOrganRate == "0")
                {
                    // For rates "0" and "1", a row with id "-1" and the label 全部 is appended, and
                    // the view is sorted by organid. The two-value Add relies on the result having
                    // exactly the two selected columns.
                    ds.Tables[0].Rows.Add("-1", "全部");
                    ds.Tables[0].DefaultView.Sort = "organid";
                }
                // ToTable copies rows in view order, so only the rate "0" and "1" results are
                // sorted here; all other cases keep the order the database returned.
                dtTemp = ds.Tables[0].DefaultView.ToTable();
                ArrayList list = MinUICommon.ToArrayList(dtTemp);
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = list;
                return hashtable;
            }
            else
            {
                return null;
            }

        }

        //3.取渠道类型
        public Hashtable GetChannelRate()
        {
            // Returns every column of every channel type row. The empty parameter array marks a
            // query with no bind variables.
            strSql = " select * from et_mar_channeltype a ";

            OracleParameter[] parameters =  {
					        };
            arrSql.Clear().Append(strSql);

            DataSet ds = DbHelperOra.Query(arrSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ArrayList list = MinUICommon.ToArrayList(ds.Tables[0]);
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = list;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        //取商业大区 transid 供应商id
        public List<string> GetBusOrganForSupplier(string strsupplierid)
        {
            // Collects the organ ids linked to a supplier as strings. No rows give an empty list,
            // never null. Column 0 is read by position, and it is a.organid.
            List<string> organlist = new List<string>();
            string sql = "select a.organid from et_mat_supplierreforgan a where a.supplierid=:SUPPLIERID  ";
            DataTable dt = DbHelperOra.Query(sql, CreateParameter(":SUPPLIERID", strsupplierid)).Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                organlist.Add(dt.Rows[i][0].ToString());
            }
            return organlist;
        }

        //4.根据选择的大区取机构级别（总部固定传0）
        public string GetOrganRate(string strOrganId)
        {
            // Uses an inner join to sal_tb_organrate, so an organ with no matching rate row
            // returns "", the same as an unknown organ. Only the first row's organrateid is
            // returned.
            strSql = " select a.organrateid,b.organratename from sys_tb_organ a inner join sal_tb_organrate b  on a.organrateid=b.organrateid where a.organid=:ORGANID ";

            DataSet ds = DbHelperOra.Query(strSql, CreateParameter(":ORGANID", strOrganId));
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["organrateid"].ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 获取机构列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetOrganList()
        {
            // Unfiltered id and name list of organs, returned as the raw DataTable rather than
            // converted to a Hashtable with null on empty.
            strSql = "select a.organid,a.organname from et_sys_organ a";
            OracleParameter[] parameters =  {
					        };
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            return dt;
        }
        /// <summary>
        /// 获取客户列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetClientList()
        {
            // Unfiltered id and name list of clients, returned as the raw DataTable in the same
            // way as GetOrganList.
            strSql = "select a.clientid,a.clientname from et_mar_clientinfo a";
            OracleParameter[] parameters =  {
					        };
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            return dt;
        }

        //5.取字典值-绑定下拉列表。传入参数大类别id、是否全部
        public Hashtable GetWordBookById(string strCodingId, int isAll, int isEnum, string strEnumName, string content = "")
        {
            // Supplies dropdown entries from one of two sources. With isEnum 1 they come from an
            // enum in this namespace read by reflection: each row holds the numeric value as
            // CONTENTID and its Description text (or its name) as CONTENT. Otherwise the
            // dictionary table is queried through GetWordBook. isAll 1 adds the "-1" entry,
            // explicitly for enums and for the table by keeping its stored "-1" rows.
            Hashtable list = new Hashtable();
            if (isEnum == 1)
            {
                // strEnumName is a simple name that gets the "ShareBLL." prefix. Type.GetType
                // without an assembly name searches only the calling assembly and the core
                // library, and an unresolved name gives null, which makes GetEnumValues throw.
                Type t = Type.GetType("ShareBLL." + strEnumName);
                Array arr = t.GetEnumValues();
                DataTable tableTemp = new DataTable();
                tableTemp.Columns.Add("CONTENTID");
                tableTemp.Columns.Add("CONTENT");
                if (isAll == 1)
                {
                    tableTemp.Rows.Add("-1", "全部");
                }
                for (int i = 0; i < arr.Length; i++)
                {
                    string strValue = arr.GetValue(i).ToString();
                    // Each value is turned into its name and parsed back to get the number; the
                    // cast to int requires the enum's underlying type to be int. Example: a member
                    // Done with value 3 gives strValue "Done", id 3, and a row of 3 and its
                    // description.
                    int id = (int)Enum.Parse(t, strValue);
                    var description = this.GetDescription(t, id);
                    tableTemp.Rows.Add(id, description);

                }

                var retList = MinUICommon.ToArrayList(tableTemp);
                list["data"] = retList;
            }
            else
            {
                // GetWordBook returns null when no rows match, so this path can return null; the
                // enum path never does.
                list = (Hashtable)GetWordBook(strCodingId, isAll, content);
            }
            return list;
        }

        /// <summary>
        /// Lists organs that have at least one active storage link, one row per organ because of
        /// the group by. The left join keeps a link whose organ has no et_sys_organ row, giving a
        /// null id and name. The result is a list of anonymous objects with members organid and
        /// organname, returned as Object.
        /// </summary>
        public Object GetOrganForStorage()
        {
            string sql = @"select b.organid,b.organname  from et_mat_organrefstorage a 
            left join et_sys_organ b on a.organid = b.organid
            where a.state =1 group by b.organid,b.organname ";
            OracleParameter[] parameters =  {
					        };
            DataTable dt = DbHelperOra.Query(sql, "dt", parameters);
            var data = dt.AsEnumerable().Select(obj => new
            {
                organid = obj["organid"],
                organname = obj["organname"]
            }).ToList();
            return data;
        }

        /// <summary>
        /// Lists the active storages of one organ. Because of the left join, storagename is DBNull
        /// when the storage id has no et_mat_storage row. Only storageid and storagename are
        /// projected.
        /// </summary>
        public Object GetStorgeByOrgan(string organ)
        {
            string sql = @"select a.organid,a.storageid,b.storagename from et_mat_organrefstorage a 
            left join et_mat_storage b on a.storageid = b.storageid
            where a.organid =:ORGANID and a.state =1";
            OracleParameter[] parameters =  {
					CreateParameter(":ORGANID", organ)};
            DataTable dt = DbHelperOra.Query(sql, "dt", parameters);
            var data = dt.AsEnumerable().Select(obj => new
            {
                storageid = obj["storageid"],
                storagename = obj["storagename"]
            }).ToList();
            return data;
        }

        /// <summary>
        /// Same kind of lookup over sys_tb_organrefstorage and mat_tb_storage: the active storages
        /// of an organ in sequenceno order, exposed as sendunit and sendunitname. The list keeps
        /// the query order.
        /// </summary>
        public Object GetSendUnitBySalOrgan(string organ)
        {
            string sql = @"select a.organid sendorgan,a.storageid sendunit,b.storagename sendunitname from sys_tb_organrefstorage a 
            left join mat_tb_storage b on a.storageid = b.storageid
            where a.organid =:ORGANID and a.state =1 order by a.sequenceno asc ";
            OracleParameter[] parameters =  {
					CreateParameter(":ORGANID", organ)};
            DataTable dt = DbHelperOra.Query(sql, "dt", parameters);
            var data = dt.AsEnumerable().Select(obj => new
            {
                sendunit = obj["sendunit"],
                sendunitname = obj["sendunitname"]
            }).ToList();
            return data;
        }
        /// <summary>
        /// Lists the suppliers linked to an organ, with no state condition on the link. sulyname
        /// keeps its column name in the projection.
        /// </summary>
        public Object GetSupplierByOrgan(string organ)
        {
            string sql = @" select b.supplierid,b.sulyname from et_mat_supplierreforgan a 
            left join et_mat_supplier b on a.supplierid = b.supplierid
            where  a.organid =:ORGANID";
            OracleParameter[] parameters =  {
					CreateParameter(":ORGANID", organ)};
            DataTable dt = DbHelperOra.Query(sql, "dt", parameters);
            var data = dt.AsEnumerable().Select(obj => new
            {
                supplierid = obj["supplierid"],
                sulyname = obj["sulyname"]
            }).ToList();
            return data;
        }


        //6.取字典值
        public Hashtable GetWordBook(string strCodingId, int isAll, string content = "")
        {
            // Reads active dictionary detail rows joined to their header by coding. All filters
            // are optional: a content fragment, a coding, and whether rows with contentid '-1' are
            // kept.
            strSql = @"select a.coding,a.contentid,a.content
                        from et_sys_syswordbookdetail a 
                        join et_sys_syswordbook b on a.coding=b.coding
                        where a.state=1 ";
            List<OracleParameter> paramList = new List<OracleParameter>();
            // A null, empty or single-space content adds no content filter.
            if (!string.IsNullOrEmpty(content) && !content.Equals(" "))
            {
                strSql = strSql + " and content like '%' || :WORDCONTENT || '%' ";
                paramList.Add(CreateParameter(":WORDCONTENT", content));
            }
            if (!string.IsNullOrEmpty(strCodingId))
            {
                strSql = strSql + " and a.coding = :CODING ";
                paramList.Add(CreateParameter(":CODING", strCodingId));
            }
            // Rows whose contentid is '-1' are kept only when isAll is 1.
            if (isAll != 1)
            {
                strSql = strSql + " and a.contentid != '-1' ";
            }

            OracleParameter[] parameters = paramList.ToArray();
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);

            if (dt.Rows.Count > 0)
            {
                ArrayList list = MinUICommon.ToArrayList(dt);
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = list;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 根据枚举获取字典
        /// </summary>
        /// <param name="t"></param>
        /// <param name="v"></param>
        /// <returns></returns>
        private string GetDescription(Type t, object v)
        {
            try
            {
                // Resolves the member name with GetName, then reads its DescriptionAttribute; a
                // member without one falls back to its name. Any failure returns 未知. That includes
                // a value that matches no member: GetName returns null there, and GetField then
                // throws on the null name.
                FieldInfo fi = t.GetField(GetName(t, v));
                DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
                return (attributes.Length > 0) ? attributes[0].Description : GetName(t, v);
            }
            catch
            {
                return "未知";
            }
        }

        /// <summary>
        /// 根据枚举获取字典
        /// </summary>
        /// <param name="t"></param>
        /// <param name="v"></param>
        /// <returns></returns>
        private string GetName(Type t, object v)
        {
            try
            {
                // Enum.GetName returns null for a value with no member and throws for a null or
                // mismatched argument. The throw is also turned into null, so callers see null in
                // both cases.
                return Enum.GetName(t, v);
            }
            catch
            {
                return null;
            }
        }

        //7.取客户。  （无查询条件）
        public Hashtable GetClientRate(string strClientName)
        {
            // Loads every client and filters by name in memory with the same case-insensitive
            // substring rule as GetOrganClient. An empty strClientName returns all clients.
            strSql = @"select a.clientid,a.clientname from ET_MAR_CLIENTINFO a where 1=1";
            OracleParameter[] parameters =  {
					        };
            arrSql.Clear().Append(strSql);

            DataSet ds = DbHelperOra.Query(arrSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ArrayList list = MinUICommon.ToArrayList(ds.Tables[0]);
                ArrayList newList = new ArrayList();
                for (int i = 0; i < list.Count; i++)
                {
                    var ht = (Hashtable)list[i];
                    var clientName = Convert.ToString(ht["CLIENTNAME"]);
                    if (string.IsNullOrEmpty(strClientName) || clientName.ToLower().IndexOf(strClientName.ToLower()) != -1)
                    {
                        newList.Add(ht);
                    }
                }
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = newList;
                return hashtable;
            }
            else
            {
                return null;
            }

        }


        /// <summary>
        /// Returns active organ-client links with client names, highest client id first. An empty
        /// strOrganId lists the links of every organ. The left join leaves clientname null for a
        /// link whose client row is missing, and the DataTable is returned as is.
        /// </summary>
        public DataTable GetAllClientInfo(string strOrganId)
        {
            strSql = @"select a.organid,a.clientid,b.clientname from et_mar_clientreforgan a 
                       left join et_mar_clientinfo b on a.clientid=b.clientid
                       where a.state=1";
            List<OracleParameter> paramList = new List<OracleParameter>();
            if (!string.IsNullOrEmpty(strOrganId))
            {
                strSql = strSql + " and a.organid = :ORGANID ";
                paramList.Add(CreateParameter(":ORGANID", strOrganId));
            }

            strSql += " order by a.clientid desc";

            OracleParameter[] parameters = paramList.ToArray();
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            return dt;
        }

        //8.取省。  （无查询条件）
        public Hashtable GetProvinceRate()
        {
            // First level of a cascade: provinces here, then GetCityRate by provinceid, then
            // GetCountryRate by cityid. Every column is returned.
            strSql = " select * from ET_SYS_PROVINCE a ";

            OracleParameter[] parameters =  {
					        };
            arrSql.Clear().Append(strSql);

            DataSet ds = DbHelperOra.Query(arrSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ArrayList list = MinUICommon.ToArrayList(ds.Tables[0]);
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = list;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        //9.取城市。  （无查询条件）
        public Hashtable GetCityRate(string strProvinceId)
        {
            // Returns the cities of one province, or null when the province id matches none.
            strSql = @"select * from ET_SYS_CITY a
                        where a.provinceid=:PROVINCEID ";
            OracleParameter[] parameters =  {
					        new OracleParameter(":PROVINCEID", OracleType.VarChar,20)};
            parameters[0].Value = strProvinceId;
            arrSql.Clear().Append(strSql);

            DataSet ds = DbHelperOra.Query(arrSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ArrayList list = MinUICommon.ToArrayList(ds.Tables[0]);
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = list;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        //10.取区县。  （无查询条件）
        public Hashtable GetCountryRate(string strCityId)
        {
            // Returns the ET_SYS_COUNTRY rows for one city id, or null when none exist.
            strSql = @"select * from ET_SYS_COUNTRY a
                        where a.cityid=:CITYID ";
            OracleParameter[] parameters =  {
					        new OracleParameter(":CITYID", OracleType.VarChar,20)};
            parameters[0].Value = strCityId;
            arrSql.Clear().Append(strSql);

            DataSet ds = DbHelperOra.Query(arrSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ArrayList list = MinUICommon.ToArrayList(ds.Tables[0]);
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = list;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        //11.取客户账期天数
        public int GetClientPayDays(string strClientID)
        {
            // Reads dynamictime, aliased paydays, from the client's contract with orderstate 3,
            // contractstate 1 and contracttype 1. The query has no ORDER BY, so when several
            // contracts qualify, the first row the database returns is used.
            int daynum = 0;
            strSql = @" select a.clientid,a.settletype,a.dynamictime paydays,a.summoney,a.contractstate,a.begindate,a.enddate,a.contractid from et_mar_maincontract a where a.orderstate=3 and a.contractstate=1 and a.contracttype=1 and a.clientid=:CLIENTID";

            OracleParameter[] parameters =  {
					CreateParameter(":CLIENTID", strClientID)};

            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);

            // Two failures are caught and leave the result at 0: a missing row (Rows[0] throws)
            // and a DBNull or non-integer value (Convert throws on the empty or non-numeric text).
            // A caller therefore cannot tell 0 days from no contract.
            try
            {
                daynum = Convert.ToInt32(dt.Rows[0]["paydays"].ToString());
            }
            catch (Exception)
            {
            }
            return daynum;
        }

        //12. 从业务客户合同表上取,
        //strKey，合同号/客户编码/客户名称
        public Hashtable GetClientContract(string strKey, string strContractID, string strClientID, string strOrganID, string strState, int pageIndex, int pageSize, string sortField, string sortOrder)
        {
            // Lists contracts with client, organ and dictionary labels: coding 24 names the
            // contract type and coding 20 the business type. clienttypename is a fixed label for
            // client types 1 and 2 and null for any other value. The left joins keep a contract
            // whose client, labels or organ are missing.
            strSql = @"select a.contractid,a.contracttype,c.content contracttypename,a.clientid,b.clientname,a.organid,e.organname,b.bustype,d.content bustypename,
                       case b.clienttype when 1 then '小包场' when 2 then '其他' end as clienttypename
                       from et_mar_maincontract a
                       left join et_mar_clientinfo b on  a.clientid=b.clientid
                       left join et_sys_syswordbookdetail c on a.contracttype=c.contentid and c.coding=24
                       left join et_sys_syswordbookdetail d on b.bustype=d.contentid and d.coding=20
                       left join et_sys_organ e on a.organid=e.organid
                       where 1=1";
            List<OracleParameter> paramList = new List<OracleParameter>();
            // strKey matches any part of the contract id and nothing else. strContractID matches
            // the id exactly, and both filters can apply together.
            if (!string.IsNullOrEmpty(strKey))
            {
                strSql = strSql + " and a.contractid like '%' || :SEARCHKEY || '%' ";
                paramList.Add(CreateParameter(":SEARCHKEY", strKey));
            }
            if (!string.IsNullOrEmpty(strContractID))
            {
                strSql = strSql + " and a.contractid = :CONTRACTID ";
                paramList.Add(CreateParameter(":CONTRACTID", strContractID));
            }
            if (!string.IsNullOrEmpty(strClientID))
            {
                strSql = strSql + " and a.clientid = :CLIENTID ";
                paramList.Add(CreateParameter(":CLIENTID", strClientID));
            }

            // An organ id of "-1", null or empty means all organs.
            if (strOrganID != "-1" && !string.IsNullOrEmpty(strOrganID))
            {
                strSql = strSql + " and a.organid = :ORGANID ";
                paramList.Add(CreateParameter(":ORGANID", strOrganID));
            }

            // The state filter tests a.orderstate on the contract.
            if (!(strState == "-1"))
            {
                strSql = strSql + " and a.orderstate = :STATEID ";
                paramList.Add(CreateParameter(":STATEID", strState));
            }

            if (!String.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
            {
                if (sortOrder != "desc") sortOrder = "asc";
                strSql = strSql + " order by " + sortField + " " + sortOrder;
            }
            else strSql += " order by a.contractid desc";

            OracleParameter[] parameters = paramList.ToArray();
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            ArrayList list = new ArrayList();
            if (dt.Rows.Count > 0)
            {
                list = MinUICommon.ToArrayList(dt);
                ArrayList newList = new ArrayList();

                int iindex = pageIndex * pageSize;
                int imaxindex = iindex + pageSize;

                for (int i = 0, j = list.Count; i < j; i++)
                {
                    var item = (Hashtable)list[i];
                    if (item == null) continue;
                    if (iindex <= i && i < imaxindex)
                    {
                        newList.Add(item);
                    }
                }
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = newList;
                hashtable["total"] = list.Count;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        //13.取客户合同详细信息
        public Hashtable GetClientContractDetail(string strContractID, int pageIndex, int pageSize, string sortField, string sortOrder)
        {
            // Returns the detail lines of one contract. The inner joins to dictionary codings 13
            // and 36 supply the invoice type and state names, and drop any line whose code has no
            // entry there. The contract id is required, because a null value binds DBNull and
            // matches nothing.
            strSql = @"select a.contractid,a.makeinvoicetype,
                       b.content makeinvoicetypename,a.makeinvoicename,a.managearea,
                       a.bankname,a.aaccount,a.taxcode,a.kpaddress,a.kpaccepter,a.kpphone,a.state,c.content statename
                       from ET_MAR_MAINCONTRACTDETAIL a
                       join ET_SYS_SYSWORDBOOKDETAIL b on a.makeinvoicetype=b.contentid and b.coding=13
                       join ET_SYS_SYSWORDBOOKDETAIL c on a.state=c.contentid and c.coding=36
                       where 1=1 and a.contractid=:CONTRACTID";

            if (!String.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
            {
                if (sortOrder != "desc") sortOrder = "asc";
                strSql = strSql + " order by " + sortField + " " + sortOrder;
            }
            else strSql += " order by a.contractid desc";

            OracleParameter[] parameters =  {
					CreateParameter(":CONTRACTID", strContractID)};
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            ArrayList list = new ArrayList();
            if (dt.Rows.Count > 0)
            {
                list = MinUICommon.ToArrayList(dt);
                ArrayList newList = new ArrayList();

                int iindex = pageIndex * pageSize;
                int imaxindex = iindex + pageSize;

                for (int i = 0, j = list.Count; i < j; i++)
                {
                    var item = (Hashtable)list[i];
                    if (item == null) continue;
                    if (iindex <= i && i < imaxindex)
                    {
                        newList.Add(item);
                    }
                }
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = newList;
                hashtable["total"] = list.Count;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 取品牌物料浏览器
        /// </summary>
        /// <param name="strBrandId"></param>
        /// <param name="strKey"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="sortField"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        public Hashtable GetClientGoods(string strBrandId, string strKey, int pageIndex, int pageSize, string sortField, string sortOrder, string goodsType = "", string goodscode = "")
        {
            // Lists goods with goodsstate 1 and state 3, labelled with their brand from dictionary
            // coding '27'. The left join leaves brandname null for an unknown brand.
            strSql = @"select a.goodsid,a.goodscode,a.goodssname,b.content brandname from et_pdm_goodsinfo a 
                       left join et_sys_syswordbookdetail b on a.brandid=b.contentid and b.coding='27'
                       where 1=1 and  a.goodsstate=1 and a.state=3";
            List<OracleParameter> paramList = new List<OracleParameter>();
            // Only the exact value "noncommodit" excludes goodstype 1; any other goodsType adds no
            // condition.
            if (!string.IsNullOrEmpty(goodsType) && goodsType.Equals("noncommodit"))
            {
                strSql = strSql + " and a.goodstype !=1 ";
            }
            if (!string.IsNullOrEmpty(goodscode))
            {
                strSql = strSql + " and a.goodscode  =:GOODSCODE ";
                paramList.Add(CreateParameter(":GOODSCODE", goodscode));
            }
            if (!string.IsNullOrEmpty(strKey))
            {
                // One :SEARCHKEY parameter is referenced three times, so the key may match any
                // part of the name, the id or the code.
                strSql = strSql + " and (a.goodsname like '%' || :SEARCHKEY || '%' or a.goodsid like '%' || :SEARCHKEY || '%' or a.goodscode like '%' || :SEARCHKEY || '%') ";
                paramList.Add(CreateParameter(":SEARCHKEY", strKey));
            }
            if (!string.IsNullOrEmpty(strBrandId))
            {
                strSql = strSql + " and a.brandid=:BRANDID";
                paramList.Add(CreateParameter(":BRANDID", strBrandId));
            }

            if (!String.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
            {
                if (sortOrder != "desc") sortOrder = "asc";
                strSql = strSql + " order by " + sortField + " " + sortOrder;
            }
            else strSql += " order by a.goodsid desc";

            OracleParameter[] parameters = paramList.ToArray();
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            ArrayList list = new ArrayList();
            if (dt.Rows.Count > 0)
            {
                list = MinUICommon.ToArrayList(dt);
                ArrayList newList = new ArrayList();

                int iindex = pageIndex * pageSize;
                int imaxindex = iindex + pageSize;

                for (int i = 0, j = list.Count; i < j; i++)
                {
                    var item = (Hashtable)list[i];
                    if (item == null) continue;
                    if (iindex <= i && i < imaxindex)
                    {
                        newList.Add(item);
                    }
                }
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = newList;
                hashtable["total"] = list.Count;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Joins current stock rows to goods and their brand and sort labels. stockquantity
        /// subtracts the matching mat_v_currentstock_unable row (same organ, storage, goods and
        /// goods state) from the current quantity, with nvl turning a missing side into 0. Example:
        /// current 50 and unavailable 8 give 42, and no unavailable row gives 50. quantity is the
        /// constant 1 on every row, and goodsstate 1 is labelled 良品 while any other value is 不良品.
        /// </summary>
        public Hashtable GetGoodsStock(string strBrandId, string strOrganID, string strStorageID, string strGoodsState, string strSortName, string strKey, int pageIndex, int pageSize, string sortField, string sortOrder)
        {
            strSql = @" select a.goodsid,b.goodscode,b.goodssname,c.content brandname,b.sortid,d.sortname,
                        a.goodsstate,case a.goodsstate when 1 then '良品' else '不良品' end as goodsstatename,
                        1 quantity,a.quantity currentquantity,nvl(a.quantity,0)-nvl(k.quantity,0) stockquantity
                        from mat_tb_stockcurrent a 
                        inner join et_pdm_goodsinfo b on a.goodsid = b.goodsid
                        left join et_sys_syswordbookdetail c on b.brandid=c.contentid and c.coding='27'
                        left join et_pdm_goodssort d on b.sortid = d.sortid and d.state = 1 
                        left join (select  * from mat_v_currentstock_unable) k 
                        on a.organid=k.sendorgan and a.storageid=k.sendstorage 
                        and  a.goodsid=k.goodsid  
                        and a.goodsstate=k.goodsstate 
                        where 1=1 and b.state=3  ";
            List<OracleParameter> paramList = new List<OracleParameter>();
            if (!string.IsNullOrEmpty(strKey))
            {
                strSql = strSql + @" and (b.goodsname like '%' || :SEARCHKEY || '%' or a.goodsid like '%' || :SEARCHKEY || '%' or b.goodscode like '%' || :SEARCHKEY || '%') ";
                paramList.Add(CreateParameter(":SEARCHKEY", strKey));
            }
            if (!string.IsNullOrEmpty(strBrandId))
            {
                strSql = strSql + " and b.brandid=:BRANDID";
                paramList.Add(CreateParameter(":BRANDID", strBrandId));
            }
            if (!string.IsNullOrEmpty(strOrganID))
            {
                strSql = strSql + " and a.organid=:ORGANID";
                paramList.Add(CreateParameter(":ORGANID", strOrganID));
            }
            if (!string.IsNullOrEmpty(strStorageID))
            {
                strSql = strSql + " and a.storageid=:STORAGEID";
                paramList.Add(CreateParameter(":STORAGEID", strStorageID));
            }
            if (!string.IsNullOrEmpty(strGoodsState))
            {
                strSql = strSql + " and a.goodsstate=:GOODSSTATE";
                paramList.Add(CreateParameter(":GOODSSTATE", strGoodsState));
            }
            // strSortName is compared with b.sortid, so it carries a sort id.
            if (!string.IsNullOrEmpty(strSortName))
            {
                strSql = strSql + " and b.sortid=:SORTID";
                paramList.Add(CreateParameter(":SORTID", strSortName));
            }

            if (!String.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
            {
                if (sortOrder != "desc") sortOrder = "asc";
                strSql = strSql + " order by " + sortField + " " + sortOrder;
            }
            else strSql += " order by a.goodsid desc";

            OracleParameter[] parameters = paramList.ToArray();
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            ArrayList list = new ArrayList();
            if (dt.Rows.Count > 0)
            {
                list = MinUICommon.ToArrayList(dt);
                ArrayList newList = new ArrayList();

                int iindex = pageIndex * pageSize;
                int imaxindex = iindex + pageSize;

                for (int i = 0, j = list.Count; i < j; i++)
                {
                    var item = (Hashtable)list[i];
                    if (item == null) continue;
                    if (iindex <= i && i < imaxindex)
                    {
                        newList.Add(item);
                    }
                }
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = newList;
                hashtable["total"] = list.Count;
                return hashtable;
            }
            else
            {
                return null;
            }
        }


        //产品品牌
        public Hashtable GetProductBrandInfo(string strKey, int pageIndex, int pageSize, string sortField, string sortOrder)
        {
            // Brands are the dictionary entries with coding 27, exposed as brandid and brandname.
            // The key filters the name by substring.
            strSql = @"select a.contentid brandid,a.content brandname from et_sys_syswordbookdetail a where a.coding=27 ";
            List<OracleParameter> paramList = new List<OracleParameter>();
            if (!string.IsNullOrEmpty(strKey))
            {
                strSql = strSql + " and a.content like '%' || :SEARCHKEY || '%' ";
                paramList.Add(CreateParameter(":SEARCHKEY", strKey));
            }

            if (!string.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
            {
                if (sortOrder != "desc") sortOrder = "asc";
                strSql = strSql + " order by " + sortField + " " + sortOrder;
            }
            else strSql += " order by a.contentid desc";

            OracleParameter[] parameters = paramList.ToArray();
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            ArrayList list = new ArrayList();
            if (dt.Rows.Count > 0)
            {
                list = MinUICommon.ToArrayList(dt);
                ArrayList newList = new ArrayList();

                int iindex = pageIndex * pageSize;
                int imaxindex = iindex + pageSize;

                for (int i = 0, j = list.Count; i < j; i++)
                {
                    var item = (Hashtable)list[i];
                    if (item == null) continue;
                    if (iindex <= i && i < imaxindex)
                    {
                        newList.Add(item);
                    }
                }
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = newList;
                hashtable["total"] = list.Count;
                return hashtable;
            }
            else
            {
                return null;
            }
        }
        //产品品牌
        public Hashtable GetProductBrandInfoNoPage(string strKey, int pageIndex, int pageSize, string sortField, string sortOrder)
        {
            // Same query as GetProductBrandInfo, but every matching row is returned in "data",
            // with "total" equal to its count.
            strSql = @"select a.contentid brandid,a.content brandname from et_sys_syswordbookdetail a where a.coding=27 ";
            List<OracleParameter> paramList = new List<OracleParameter>();
            if (!string.IsNullOrEmpty(strKey))
            {
                strSql = strSql + " and a.content like '%' || :SEARCHKEY || '%' ";
                paramList.Add(CreateParameter(":SEARCHKEY", strKey));
            }

            if (!string.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
            {
                if (sortOrder != "desc") sortOrder = "asc";
                strSql = strSql + " order by " + sortField + " " + sortOrder;
            }
            else strSql += " order by a.contentid desc";

            OracleParameter[] parameters = paramList.ToArray();
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            ArrayList list = new ArrayList();
            if (dt.Rows.Count > 0)
            {
                list = MinUICommon.ToArrayList(dt);
                ArrayList newList = new ArrayList();

                for (int i = 0, j = list.Count; i < j; i++)
                {
                    var item = (Hashtable)list[i];
                    if (item == null) continue;
                    newList.Add(item);
                }
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = newList;
                hashtable["total"] = list.Count;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        //产品品牌
        public Dictionary<string, string> GetAllProductBrandInfo()
        {
            // Maps brand id to brand name for lookups. Dictionary.Add throws when two rows share a
            // brandid, and an empty result gives an empty dictionary.
            strSql = @"select a.contentid brandid,a.content brandname from et_sys_syswordbookdetail a where a.coding=27 ";

            OracleParameter[] parameters =  {
					        };
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dic.Add(dt.Rows[i]["brandid"].ToString(), dt.Rows[i]["brandname"].ToString());
            }

            return dic;


        }

        /// <summary>
        /// For each code in codes, returns the six money columns of its ET_MAT_BUYPLANTATUS row for
        /// the organ and month, keyed by CODEID; the month is bound as POLICYNUM. A code with no
        /// row is simply absent from the result.
        /// </summary>
        public Dictionary<string, Dictionary<string, decimal>> GetBuyPlanStatus(List<string> codes, string month, string organid)
        {
            Dictionary<string, Dictionary<string, decimal>> upData = new Dictionary<string, Dictionary<string, decimal>>();
            string strcodes = string.Empty;
            List<OracleParameter> paramList = new List<OracleParameter>();
            codes.ForEach(code =>
            {
                // Each name is numbered from the list size before the add, giving :CODE0, :CODE1
                // and so on; the trailing comma is removed below. Example: codes "A" and "B"
                // produce "in (:CODE0,:CODE1)", with A and B bound in that order.
                string name = ":CODE" + paramList.Count;
                strcodes += name + ",";
                paramList.Add(CreateParameter(name, code));
            });
            // An empty codes list returns the empty dictionary without querying, because "in ()"
            // is not valid SQL.
            if (string.IsNullOrEmpty(strcodes)) return upData;
            strcodes = strcodes.Substring(0, strcodes.Length - 1);
            string strSQL = "select * from ET_MAT_BUYPLANTATUS a where a.ORGANID=:ORGANID  and a.POLICYNUM=:POLICYNUM and a.CODEID in (" + strcodes + ")";
            paramList.Add(CreateParameter(":ORGANID", organid));
            paramList.Add(CreateParameter(":POLICYNUM", month));
            OracleParameter[] parameters = paramList.ToArray();
            DataTable mainTable = DbHelperOra.Query(strSQL, "dt", parameters);
            for (int i=0;i<mainTable.Rows.Count;i++)
            {
                Dictionary<string, decimal> dicValue = new Dictionary<string, decimal>();
                // Each value is converted through its text form. A DBNull column becomes "" and
                // makes Convert.ToDecimal throw, so all six money columns must be non-null.
                dicValue.Add("NORMALMONEY", Convert.ToDecimal(mainTable.Rows[i]["NORMALMONEY"].ToString()));
                dicValue.Add("BEYONDMONEY", Convert.ToDecimal(mainTable.Rows[i]["BEYONDMONEY"].ToString()));
                dicValue.Add("SUMMONEY", Convert.ToDecimal(mainTable.Rows[i]["SUMMONEY"].ToString()));
                dicValue.Add("BEUSEDMONEY", Convert.ToDecimal(mainTable.Rows[i]["BEUSEDMONEY"].ToString()));
                dicValue.Add("ENGROSSMONEY", Convert.ToDecimal(mainTable.Rows[i]["ENGROSSMONEY"].ToString()));
                dicValue.Add("AVAILMONEY", Convert.ToDecimal(mainTable.Rows[i]["AVAILMONEY"].ToString()));
                // Add throws when two rows share a CODEID, so each code may have at most one row
                // per organ and month.
                upData.Add(mainTable.Rows[i]["CODEID"].ToString(), dicValue);
            }
            return upData;
        }

        /// <summary>
        /// Lists the suppliers registered for a brand through et_mat_supplierdetail, exposed as
        /// yieldid and yieldname. The brand must exist as a coding '27' dictionary entry or nothing
        /// is returned. An existing brand with no supplier still yields one row with a null id and
        /// name, because of the left joins.
        /// </summary>
        public Hashtable GetYieldRate(string strBrandId)
        {
            strSql = @"select b.supplierid yieldid,c.sulyname yieldname from et_sys_syswordbookdetail a 
                       left join et_mat_supplierdetail b on a.contentid=b.brandid
                       left join et_mat_supplier c on b.supplierid=c.supplierid
                       where a.coding='27' and a.contentid=:CONTENTID ";

            OracleParameter[] parameters =  {
					        new OracleParameter(":CONTENTID", OracleType.VarChar,20)};
            parameters[0].Value = strBrandId;
            arrSql.Clear().Append(strSql);

            DataSet ds = DbHelperOra.Query(arrSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ArrayList list = MinUICommon.ToArrayList(ds.Tables[0]);
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = list;
                return hashtable;
            }
            else
            {
                return null;
            }

        }

        //返回指定供应商
        public Hashtable GetYieldName(string strYieldId)
        {
            // Looks up one supplier by id under the same yieldid and yieldname aliases, so its
            // rows have the same columns as GetYieldRate's.
            strSql = @"select a.supplierid yieldid,a.sulyname yieldname from et_mat_supplier a 
                       where a.supplierid=:SUPPLIERID ";

            OracleParameter[] parameters =  {
					        new OracleParameter(":SUPPLIERID", OracleType.VarChar,20)};
            parameters[0].Value = strYieldId;
            arrSql.Clear().Append(strSql);

            DataSet ds = DbHelperOra.Query(arrSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ArrayList list = MinUICommon.ToArrayList(ds.Tables[0]);
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = list;
                return hashtable;
            }
            else
            {
                return null;
            }

        }

        //15.取客户价格合同。统一采购合同和浏览器
        //strKey，合同号/客户编码/客户名称
        public Hashtable GetClientPriceContractID(string strKey, string strContractID, string strClientID, string strOrganID, string strState, int pageIndex, int pageSize, string sortField, string sortOrder)
        {
            // Lists client price records with the client and organ of their contract.
            // et_mar_maincontract is left-joined with contractstate=1, but the b.contracttype=1
            // test in the where clause removes rows whose contract is missing or inactive, because
            // a null value fails that test. strKey matches the client name by substring.
            strSql = @"select a.contractid,b.clientid,c.clientname,a.organid,e.organname,c.bustype,d.content bustypename,
                       case c.clienttype when 1 then '小包场' when 2 then '其他' end as clienttypename from et_mar_clientpriceinfo a
                       left join et_mar_maincontract b on a.contractid=b.contractid and b.contractstate=1 
                       left join et_mar_clientinfo c on b.clientid=c.clientid
                       left join et_sys_syswordbookdetail d on c.bustype=d.contentid and d.coding=20
                       left join et_sys_organ e on a.organid=e.organid
                       where 1=1 and b.contracttype=1";
            List<OracleParameter> paramList = new List<OracleParameter>();
            if (!string.IsNullOrEmpty(strClientID))
            {
                strSql = strSql + " and b.clientid = :CLIENTID";
                paramList.Add(CreateParameter(":CLIENTID", strClientID));
            }
            if (!string.IsNullOrEmpty(strKey))
            {
                strSql = strSql + " and c.clientname like '%' || :SEARCHKEY || '%' ";
                paramList.Add(CreateParameter(":SEARCHKEY", strKey));
            }
            if (!string.IsNullOrEmpty(strContractID))
            {
                strSql = strSql + " and a.contractid = :CONTRACTID ";
                paramList.Add(CreateParameter(":CONTRACTID", strContractID));
            }

            if (strOrganID != "-1" && !string.IsNullOrEmpty(strOrganID))
            {
                strSql = strSql + " and a.organid = :ORGANID ";
                paramList.Add(CreateParameter(":ORGANID", strOrganID));
            }

            // The state filter tests the price record's own orderstate (a.orderstate).
            if (!(strState == "-1"))
            {
                strSql = strSql + " and a.orderstate = :STATEID ";
                paramList.Add(CreateParameter(":STATEID", strState));
            }

            if (!String.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
            {
                if (sortOrder != "desc") sortOrder = "asc";
                strSql = strSql + " order by " + sortField + " " + sortOrder;
            }
            else strSql += " order by a.contractid desc";

            OracleParameter[] parameters = paramList.ToArray();
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            ArrayList list = new ArrayList();
            if (dt.Rows.Count > 0)
            {
                list = MinUICommon.ToArrayList(dt);
                ArrayList newList = new ArrayList();

                int iindex = pageIndex * pageSize;
                int imaxindex = iindex + pageSize;

                for (int i = 0, j = list.Count; i < j; i++)
                {
                    var item = (Hashtable)list[i];
                    if (item == null) continue;
                    if (iindex <= i && i < imaxindex)
                    {
                        newList.Add(item);
                    }
                }
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = newList;
                hashtable["total"] = list.Count;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        //16.取客户合同价格详情。统一采购合同和浏览器
        //strKey，物料编码/物料名称
        public Hashtable GetClientPrice(string strKey, string strContractID, string strBusType, string strState, int pageIndex, int pageSize, string sortField, string sortOrder)
        {
            // Lists the price lines of price contracts, with goods code and name from
            // pdm_tb_goodsinfo and three dictionary labels: brand (coding '27'), goods level
            // ('21') and price type ('22'). All joins are inner, so a line whose goods or any of
            // those codes is missing is dropped.
            strSql = @"select a.goodsid,b.goodscode,b.goodssname,c.content brandname,a.goodslevel,d.content levelname,a.taxsettleprice,
                               a.taxretailprice,a.rate,a.pricetype,e.content typename,a.bucklepoint,a.bustype,a.taxcontractprice 
                               from ET_MAR_CLIENTPRICEDETAIL a
                               join pdm_tb_goodsinfo b on a.goodsid=b.goodsid
                               join et_sys_syswordbookdetail c on b.brandid=c.contentid and c.coding='27'
                               join et_sys_syswordbookdetail d on a.goodslevel=d.contentid and d.coding='21'
                               join et_sys_syswordbookdetail e on a.pricetype=e.contentid and e.coding='22'
                               where 1=1";
            List<OracleParameter> paramList = new List<OracleParameter>();
            if (!string.IsNullOrEmpty(strContractID))
            {
                strSql = strSql + " and a.contractid=:CONTRACTID";
                paramList.Add(CreateParameter(":CONTRACTID", strContractID));
            }
            if (!string.IsNullOrEmpty(strBusType))
            {
                strSql = strSql + " and a.bustype=:BUSTYPE";
                paramList.Add(CreateParameter(":BUSTYPE", strBusType));
            }
            if (!string.IsNullOrEmpty(strKey))
            {
                strSql = strSql + " and a.goodsname like '%' || :SEARCHKEY || '%' ";
                paramList.Add(CreateParameter(":SEARCHKEY", strKey));
            }
            if (!(strState == "-1"))
            {
                strSql = strSql + " and a.orderstate = :STATEID ";
                paramList.Add(CreateParameter(":STATEID", strState));
            }

            if (!String.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
            {
                if (sortOrder != "desc") sortOrder = "asc";
                strSql = strSql + " order by " + sortField + " " + sortOrder;
            }
            else strSql += " order by a.goodsid desc";



            OracleParameter[] parameters = paramList.ToArray();
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            ArrayList list = new ArrayList();
            if (dt.Rows.Count > 0)
            {
                list = MinUICommon.ToArrayList(dt);
                ArrayList newList = new ArrayList();

                int iindex = pageIndex * pageSize;
                int imaxindex = iindex + pageSize;

                for (int i = 0, j = list.Count; i < j; i++)
                {
                    var item = (Hashtable)list[i];
                    if (item == null) continue;
                    if (iindex <= i && i < imaxindex)
                    {
                        newList.Add(item);
                    }
                }
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = newList;
                hashtable["total"] = list.Count;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        //17.取客户合同价格详情。销售备案申请-保证金申请
        //strKey，物料编码/物料名称
        public Hashtable GetClientDepositPrice(string strKey, string strOrgan, string strClientID, string GoodsID, string strContractType, int pageIndex, int pageSize, string sortField, string sortOrder)
        {
            // Finds one goods' contract price for one client and organ. It reads audited price
            // records (orderstate 3) on active, audited contracts with e.bustype -3. The cost
            // price comes from sal_tb_maintenancecost for the organ reached through the organ's
            // typeid 11 link, the relation GetFinOrgan uses, and is null when no cost row exists
            // because that join is left. Today's date is embedded in the text: a record qualifies
            // when it begins on or before today at 23:59:59 and ends on or after today at
            // 00:00:00. A record running from the first to the tenth of a month therefore
            // qualifies on each of those ten days.
            strSql = @" select b.orderid,e.taxcontractprice contractprice,h.prices costprice,e.goodsid,f.clientid,a.contracttype,c.content contracttypename
                                    from et_mar_maincontract a 
                                    join et_mar_clientpriceinfo b on a.contractid=b.contractid and a.organid = b.organid
                                    join (select * from et_sys_syswordbookdetail t where t.coding=24) c on a.contracttype=c.contentid
                                    join et_mar_clientpricedetail e on b.orderid=e.orderid
                                    join et_mar_clientinfo f on a.clientid=f.clientid
                                    join et_mar_clientreforgan t1 on f.clientid=t1.clientid and b.organid = t1.organid
                                    join sys_tb_organref g on b.organid=g.organid1 and g.typeid=11
                                    left join sal_tb_maintenancecost h on g.organid2=h.organid and e.goodsid=h.goodsid
                                    where a.contractstate=1 and a.orderstate=3 and e.bustype=-3 and b.orderstate=3
                                    and t1.organid=:ORGANID and f.clientid=:CLIENTID and e.goodsid=:GOODSID
                                    and b.begindate<=to_date('" + System.DateTime.Now.ToString("yyyy-MM-dd") + @" 23:59:59','yyyy-mm-dd hh24.mi.ss') and b.enddate>=to_date('" + System.DateTime.Now.ToString("yyyy-MM-dd") + @" 00:00:00','yyyy-mm-dd hh24.mi.ss')";
            List<OracleParameter> paramList = new List<OracleParameter>();
            // ORGANID, CLIENTID and GOODSID are always bound, so all three are required: a null
            // one binds DBNull and no row matches.
            paramList.Add(CreateParameter(":ORGANID", strOrgan));
            paramList.Add(CreateParameter(":CLIENTID", strClientID));
            paramList.Add(CreateParameter(":GOODSID", GoodsID));
            if (!string.IsNullOrEmpty(strKey))
            {
                strSql = strSql + " and b.orderid like '%' || :SEARCHKEY || '%' ";
                paramList.Add(CreateParameter(":SEARCHKEY", strKey));
            }
            if (!string.IsNullOrEmpty(strContractType))
            {
                strSql = strSql + " and a.contracttype = :CONTRACTTYPE ";
                paramList.Add(CreateParameter(":CONTRACTTYPE", strContractType));
            }

            if (!String.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
            {
                if (sortOrder != "desc") sortOrder = "asc";
                strSql = strSql + " order by " + sortField + " " + sortOrder;
            }
            else
            {
                strSql = strSql + " order by b.auditdate desc";
            }

            OracleParameter[] parameters = paramList.ToArray();
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            ArrayList list = new ArrayList();
            if (dt.Rows.Count > 0)
            {
                list = MinUICommon.ToArrayList(dt);
                ArrayList newList = new ArrayList();

                // Every matching row is returned, so "total" equals the size of "data".
                for (int i = 0, j = list.Count; i < j; i++)
                {
                    var item = (Hashtable)list[i];
                    if (item == null) continue;
                    newList.Add(item);
                }
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = newList;
                hashtable["total"] = list.Count;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        //18.取物料资料。根据机构ID，关键字，品牌ID，排序，商品属性ID，状态ID
        public DataTable GetAllGoodsInfo(string strOrganId, string strGoods, string strBrand, string strSort, string strGoodsType, string strNature, string strState, string strExpiry)
        {
            // Lists approved goods (state 3) with labels from dictionary codings 27, 45, 46, 48
            // and 49 and their sort name. Each of those joins is inner, so a goods lacking any
            // label is left out. The goods-organ link is left-joined: without strOrganId, a goods
            // appears once per organ link (or once when it has none), and with strOrganId only
            // goods linked to that organ remain. rate goes through nvl, giving 0 when empty.
            strSql = @"          select a.goodsid,a.goodscode,a.goodssname,a.brandid,b.content brandname,a.sortid,c.sortname,a.goodstype,d.content goodstypename,a.nature,e.content naturename
                                ,nvl(a.rate,0) rate,a.goodsstate goodstate,f.content goodstatename,a.isexpiry,g.content isexpiryname
                              ,a.ftype,a.oforigin,a.grossweight,a.boxgrossweight
                         from et_pdm_goodsinfo a
                         join (select * from et_sys_syswordbookdetail t where t.coding=27) b on a.brandid=b.contentid
                         join et_pdm_goodssort c on a.sortid=c.sortid
                         join (select * from et_sys_syswordbookdetail t where t.coding=45) d on a.goodstype=d.contentid
                         join (select * from et_sys_syswordbookdetail t where t.coding=46) e on a.nature=e.contentid
                         join (select * from et_sys_syswordbookdetail t where t.coding=48) f on a.goodsstate=f.contentid
                         join (select * from et_sys_syswordbookdetail t where t.coding=49) g on a.isexpiry=g.contentid
                         left join et_pdm_goodsreforgan h on a.goodsid=h.goodsid
                         where a.state=3";
            List<OracleParameter> paramList = new List<OracleParameter>();
            if (!string.IsNullOrEmpty(strOrganId))
            {
                strSql = strSql + " and h.organid = :ORGANID ";
                paramList.Add(CreateParameter(":ORGANID", strOrganId));
            }

            if (!string.IsNullOrEmpty(strGoods))
            {
                strSql = strSql + " and (a.goodssname like '%' || :SEARCHKEY || '%' or a.goodsid like '%' || :SEARCHKEY || '%' or a.goodscode like '%' || :SEARCHKEY || '%') ";
                paramList.Add(CreateParameter(":SEARCHKEY", strGoods));
            }
            if (!string.IsNullOrEmpty(strBrand))
            {
                strSql = strSql + " and a.brandid = :BRANDID ";
                paramList.Add(CreateParameter(":BRANDID", strBrand));
            }
            if (!string.IsNullOrEmpty(strSort))
            {
                strSql = strSql + " and a.sortid = :SORTID ";
                paramList.Add(CreateParameter(":SORTID", strSort));
            }
            if (!string.IsNullOrEmpty(strNature))
            {
                strSql = strSql + " and a.nature = :NATURE ";
                paramList.Add(CreateParameter(":NATURE", strNature));
            }
            if (!string.IsNullOrEmpty(strState))
            {
                strSql = strSql + " and a.goodsstate = :GOODSSTATE ";
                paramList.Add(CreateParameter(":GOODSSTATE", strState));
            }
            if (!string.IsNullOrEmpty(strExpiry))
            {
                strSql = strSql + " and a.isexpiry = :EXPIRY ";
                paramList.Add(CreateParameter(":EXPIRY", strExpiry));
            }
            strSql += " order by a.goodsid desc";

            OracleParameter[] parameters = paramList.ToArray();
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            return dt;
        }
        //19.取物料资料。根据机构ID，关键字，品牌ID，排序，商品属性ID，状态ID
        public Hashtable GetGoodsInfo(string strKey, int pageIndex, int pageSize, string sortField, string sortOrder)
        {
            // Same goods and labels as GetAllGoodsInfo but without the organ link, so each goods
            // appears once; adds key search and paging. rate is returned as stored, without nvl.
            strSql = @"select a.goodsid,a.goodscode,a.goodssname,a.brandid,b.content brandname,a.sortid,c.sortname,a.goodstype,d.content goodstypename,a.nature,e.content naturename
                                ,a.rate,a.goodsstate goodstate,f.content goodstatename,a.isexpiry,g.content isexpiryname
                                ,a.ftype,a.oforigin,a.grossweight,a.boxgrossweight
                         from et_pdm_goodsinfo a
                         join (select * from et_sys_syswordbookdetail t where t.coding=27) b on a.brandid=b.contentid
                         join et_pdm_goodssort c on a.sortid=c.sortid
                         join (select * from et_sys_syswordbookdetail t where t.coding=45) d on a.goodstype=d.contentid
                         join (select * from et_sys_syswordbookdetail t where t.coding=46) e on a.nature=e.contentid
                         join (select * from et_sys_syswordbookdetail t where t.coding=48) f on a.goodsstate=f.contentid
                         join (select * from et_sys_syswordbookdetail t where t.coding=49) g on a.isexpiry=g.contentid
                         where a.state=3";
            List<OracleParameter> paramList = new List<OracleParameter>();
            if (!string.IsNullOrEmpty(strKey))
            {
                strSql = strSql + " and (a.goodssname like '%' || :SEARCHKEY || '%' or a.goodsid like '%' || :SEARCHKEY || '%' or a.goodscode like '%' || :SEARCHKEY || '%') ";
                paramList.Add(CreateParameter(":SEARCHKEY", strKey));
            }

            if (!String.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
            {
                if (sortOrder != "desc") sortOrder = "asc";
                strSql = strSql + " order by " + sortField + " " + sortOrder;
            }
            else strSql += " order by a.goodsid desc";

            OracleParameter[] parameters = paramList.ToArray();
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            ArrayList list = new ArrayList();
            if (dt.Rows.Count > 0)
            {
                list = MinUICommon.ToArrayList(dt);
                ArrayList newList = new ArrayList();

                int iindex = pageIndex * pageSize;
                int imaxindex = iindex + pageSize;

                for (int i = 0, j = list.Count; i < j; i++)
                {
                    var item = (Hashtable)list[i];
                    if (item == null) continue;
                    if (iindex <= i && i < imaxindex)
                    {
                        newList.Add(item);
                    }
                }
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = newList;
                hashtable["total"] = list.Count;
                return hashtable;
            }
            else
            {
                return null;
            }
        }


        //20.取物料资料。物料库存查询浏览器
        public Hashtable GetGoodsInventoryInfo(string strOrganId, string strStorageId, string strKey, int pageIndex, int pageSize, string sortField, string sortOrder)
        {
            // Lists goods with their current stock quantity as canrtcount. Without organ or
            // storage filters, the left join keeps goods with no stock row (canrtcount 0) and
            // repeats a goods once per stock row. An organ or storage condition on b removes goods
            // that have no matching stock row. goodsstate 1 shows 启用, 0 shows 停用, and any other
            // value gives null.
            strSql = @"select a.goodsid,a.goodscode,a.goodssname,case a.goodsstate when 1 then '启用' when 0 then '停用' end as goodsstatename,
                       nvl(b.quantity,0) canrtcount from et_pdm_goodsinfo a 
                       left join et_mat_stockcurrent b on a.goodsid=b.goodsid
                       where 1=1 and a.state=3";
            List<OracleParameter> paramList = new List<OracleParameter>();
            // An organ of "-1", null or empty means no organ filter; the storage filter is skipped
            // only for null or empty.
            if (!(strOrganId == "-1") && !string.IsNullOrEmpty(strOrganId))
            {
                strSql = strSql + " and b.organid=:ORGANID";
                paramList.Add(CreateParameter(":ORGANID", strOrganId));
            }
            if (!string.IsNullOrEmpty(strStorageId))
            {
                strSql = strSql + " and b.storageid=:STORAGEID";
                paramList.Add(CreateParameter(":STORAGEID", strStorageId));
            }
            if (!string.IsNullOrEmpty(strKey))
            {
                strSql = strSql + " and (a.goodssname like '%' || :SEARCHKEY || '%' or a.goodsid like '%' || :SEARCHKEY || '%' or a.goodscode like '%' || :SEARCHKEY || '%')";
                paramList.Add(CreateParameter(":SEARCHKEY", strKey));
            }

            if (!String.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
            {
                if (sortOrder != "desc") sortOrder = "asc";
                strSql = strSql + " order by " + sortField + " " + sortOrder;
            }
            else strSql += " order by a.goodsid desc";

            OracleParameter[] parameters = paramList.ToArray();
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            ArrayList list = new ArrayList();
            if (dt.Rows.Count > 0)
            {
                list = MinUICommon.ToArrayList(dt);
                ArrayList newList = new ArrayList();

                int iindex = pageIndex * pageSize;
                int imaxindex = iindex + pageSize;

                for (int i = 0, j = list.Count; i < j; i++)
                {
                    var item = (Hashtable)list[i];
                    if (item == null) continue;
                    if (iindex <= i && i < imaxindex)
                    {
                        newList.Add(item);
                    }
                }
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = newList;
                hashtable["total"] = list.Count;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        //1.取当前登陆用户的管理仓库区域。传入参数：（机构）20.取发货方
        public Hashtable GetSendStorage(string strOrganId)
        {
            // Lists the storages linked to an organ. Unlike GetStorgeByOrgan, it applies no state
            // condition to the link.
            strSql = @"select a.storageid,b.storagename
                        from et_mat_organrefstorage a
                        join et_mat_storage b on a.storageid=b.storageid
                        where 1=1 and a.organid=:ORGANID";
            OracleParameter[] parameters =  {
					        new OracleParameter(":ORGANID", OracleType.VarChar,20)};
            parameters[0].Value = strOrganId;
            arrSql.Clear().Append(strSql);

            DataSet ds = DbHelperOra.Query(arrSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ArrayList list = MinUICommon.ToArrayList(ds.Tables[0]);
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = list;
                return hashtable;
            }
            else
            {
                return null;
            }
        }
        //21.取采购单号
        public Hashtable GetBuyOrderId(string strSupplierId, string strKey, int pageIndex, int pageSize, string sortField, string sortOrder)
        {
            // Lists purchase order ids, returned as refid, with their state label from dictionary
            // coding 2. The left join leaves the label null for an unknown state, and an empty
            // supplier id lists the orders of every supplier.
            strSql = @"select a.orderid refid,b.content orderstatename from et_mat_buyinfo a
                       left join et_sys_syswordbookdetail b on a.orderstate=b.contentid and b.coding=2
                       where 1=1 ";
            List<OracleParameter> paramList = new List<OracleParameter>();
            if (!string.IsNullOrEmpty(strSupplierId))
            {
                strSql = strSql + " and a.supplierid=:SUPPLIERID";
                paramList.Add(CreateParameter(":SUPPLIERID", strSupplierId));
            }
            if (!string.IsNullOrEmpty(strKey))
            {
                strSql = strSql + " and a.orderid like '%' || :SEARCHKEY || '%' ";
                paramList.Add(CreateParameter(":SEARCHKEY", strKey));
            }

            if (!string.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
            {
                if (sortOrder != "desc") sortOrder = "asc";
                strSql = strSql + " order by " + sortField + " " + sortOrder;
            }
            else strSql += " order by a.orderid desc";

            OracleParameter[] parameters = paramList.ToArray();
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            ArrayList list = new ArrayList();
            if (dt.Rows.Count > 0)
            {
                list = MinUICommon.ToArrayList(dt);
                ArrayList newList = new ArrayList();

                int iindex = pageIndex * pageSize;
                int imaxindex = iindex + pageSize;

                for (int i = 0, j = list.Count; i < j; i++)
                {
                    var item = (Hashtable)list[i];
                    if (item == null) continue;
                    if (iindex <= i && i < imaxindex)
                    {
                        newList.Add(item);
                    }
                }
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = newList;
                hashtable["total"] = list.Count;
                return hashtable;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Runs no query: it returns the finished SQL text for clients attached to active deposit
        /// accounts (depositstate 1 with active client links). Each row carries the client's
        /// finclientid name and the deposit's id and name as dutymanid and dutyman, and the left
        /// join keeps clients with no finclientid match. Caller values go into quoted literals
        /// through QuoteLiteral instead of being bound.
        /// </summary>
        public string GetClientContractedPartyByID(string strOrganID, string strKey, string sortField, string sortOrder)
        {
            strSql = @" select a.organid,e.organname,b.clientid,c.clientname,c.finclientid,d.clientname finclientname,a.deposit dutyman,a.depositid dutymanid
                        from et_mar_depositinfo a
                        join et_mar_clientrefdeposit b on a.depositid=b.depositid and b.state=1
                        join et_mar_clientinfo c on b.clientid=c.clientid
                        left join et_mar_clientinfo d on c.finclientid = d.clientid 
                        inner join et_sys_organ e on a.organid = e.organid
                        where a.depositstate =1 ";
            if (!string.IsNullOrEmpty(strOrganID))
            {
                strSql = strSql + " and a.organid='" + QuoteLiteral(strOrganID) + "'";
            }
            if (!string.IsNullOrEmpty(strKey))
            {
                // A % or _ in strKey still acts as a LIKE wildcard, because QuoteLiteral only
                // doubles quotes.
                strSql = strSql + " and (c.clientid like '%" + QuoteLiteral(strKey) + "%' or c.clientname like '%" + QuoteLiteral(strKey) + "%') ";
            }
            if (!String.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
            {
                if (sortOrder != "desc") sortOrder = "asc";
                strSql = strSql + " order by " + sortField + " " + sortOrder;
            }
            else strSql += " order by a.organid desc";
            // The caller runs this text; strSql holds the same text until the next method call on
            // this instance overwrites it.
            return strSql;
        }
        /// <summary>
        /// Same statement as GetClientContractedPartyByID, plus an optional filter that matches
        /// strDutymanID as a substring of either the deposit id or the deposit name.
        /// </summary>
        public string GetClientInfoByID(string strOrganID, string strDutymanID, string strKey, string sortField, string sortOrder)
        {
            strSql = @" select a.organid,e.organname,b.clientid,c.clientname,c.finclientid,d.clientname finclientname,a.deposit dutyman,a.depositid dutymanid
                        from et_mar_depositinfo a
                        join et_mar_clientrefdeposit b on a.depositid=b.depositid and b.state=1
                        join et_mar_clientinfo c on b.clientid=c.clientid
                        left join et_mar_clientinfo d on c.finclientid = d.clientid 
                        inner join et_sys_organ e on a.organid = e.organid
                        where a.depositstate =1 ";
            if (!string.IsNullOrEmpty(strOrganID))
            {
                strSql = strSql + " and a.organid='" + QuoteLiteral(strOrganID) + "'";
            }
            if (!string.IsNullOrEmpty(strDutymanID))
            {
                strSql = strSql + " and (a.depositid like '%" + QuoteLiteral(strDutymanID) + "%' or a.deposit like '%" + QuoteLiteral(strDutymanID) + "%')";
            }
            if (!string.IsNullOrEmpty(strKey))
            {
                strSql = strSql + " and (c.clientid like '%" + QuoteLiteral(strKey) + "%' or c.clientname like '%" + QuoteLiteral(strKey) + "%') ";
            }
            if (!String.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
            {
                if (sortOrder != "desc") sortOrder = "asc";
                strSql = strSql + " order by " + sortField + " " + sortOrder;
            }
            else strSql += " order by a.organid desc";
            return strSql;
        }

        /// <summary>
        /// Its select list exposes the deposit as depositid and depositname instead of dutymanid
        /// and dutyman; the filters and default ordering match the five-argument overload.
        /// </summary>
        public string GetClientInfoByID(string type,string strOrganID, string strDutymanID, string strKey, string sortField, string sortOrder)
        {
            strSql = @" select a.organid,e.organname,b.clientid,c.clientname,c.finclientid,d.clientname finclientname,a.depositid,a.deposit depositname
                        from et_mar_depositinfo a
                        join et_mar_clientrefdeposit b on a.depositid=b.depositid and b.state=1
                        join et_mar_clientinfo c on b.clientid=c.clientid
                        left join et_mar_clientinfo d on c.finclientid = d.clientid 
                        join et_sys_organ e on a.organid = e.organid
                        where a.depositstate =1 ";
            if (!string.IsNullOrEmpty(strOrganID))
            {
                strSql = strSql + " and a.organid='" + QuoteLiteral(strOrganID) + "'";
            }
            if (!string.IsNullOrEmpty(strDutymanID))
            {
                strSql = strSql + " and (a.depositid like '%" + QuoteLiteral(strDutymanID) + "%' or a.deposit like '%" + QuoteLiteral(strDutymanID) + "%')";
            }
            if (!string.IsNullOrEmpty(strKey))
            {
                strSql = strSql + " and (c.clientid like '%" + QuoteLiteral(strKey) + "%' or c.clientname like '%" + QuoteLiteral(strKey) + "%') ";
            }
            if (!String.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
            {
                if (sortOrder != "desc") sortOrder = "asc";
                strSql = strSql + " order by " + sortField + " " + sortOrder;
            }
            else strSql += " order by a.organid desc";
            return strSql;
        }

        /// <summary>
        /// 获取责任人账户信息
        /// </summary>
        /// <returns></returns>
        public string GetDutyManMoneyInfo(string strOrganID, string strDutymanID,string strClientID, string strKey, string sortField, string sortOrder)
        {
            // Builds SQL text for deposit balances above zero, with availmoney repeated as
            // nowmoney. d is an active organ link of the client's finclientid client, not of the
            // client itself. So strOrganID filters by that linked client's organ, and a client
            // appears once per such link.
            strSql = @" select a.*,a.availmoney nowmoney,b.deposit dutyman,c.clientid,c.clientname,d.organid from et_fin_depositnowstatus a
                        inner join et_mar_depositinfo b on a.dutymanid = b.depositid and b.depositstate = 1
                        inner join et_mar_clientrefdeposit cc on a.dutymanid=cc.depositid and cc.state=1
                        inner join et_mar_clientinfo c on cc.clientid = c.clientid 
                        inner join et_mar_clientreforgan d on c.finclientid = d.clientid
                        where 1=1 and a.availmoney > 0 and d.state = 1  ";
            if (!string.IsNullOrEmpty(strOrganID))
            {
                strSql = strSql + " and d.organid='" + QuoteLiteral(strOrganID) + "'";
            }
            if (!string.IsNullOrEmpty(strDutymanID))
            {
                // The deposit id and client id are matched exactly, while strKey matches the
                // client name or deposit name by substring.
                strSql = strSql + " and b.depositid = '" + QuoteLiteral(strDutymanID) + "'";
            }
            if (!string.IsNullOrEmpty(strClientID))
            {
                strSql = strSql + " and c.clientid = '" + QuoteLiteral(strClientID) + "'";
            }
            if (!string.IsNullOrEmpty(strKey))
            {
                strSql = strSql + " and (c.clientname like '%" + QuoteLiteral(strKey) + "%' or b.deposit like '%" + QuoteLiteral(strKey) + "%') ";
            }
            if (!String.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
            {
                if (sortOrder != "desc") sortOrder = "asc";
                strSql = strSql + " order by " + sortField + " " + sortOrder;
            }
            else strSql += " order by d.organid desc";
            return strSql;
        }

        /// <summary>
        /// 获取责任人账户信息
        /// </summary>
        /// <returns></returns>
        public string GetDutyManMoneyInfoNoPage(string strOrganID, string strDutymanID, string strClientID)
        {
            // Same statement and exact filters as GetDutyManMoneyInfo, without the key search or
            // an ORDER BY, so row order is left to the database.
            strSql = @" select a.*,a.availmoney nowmoney,b.deposit dutyman,c.clientid,c.clientname,d.organid from et_fin_depositnowstatus a
                        inner join et_mar_depositinfo b on a.dutymanid = b.depositid and b.depositstate = 1
                        inner join et_mar_clientrefdeposit cc on a.dutymanid=cc.depositid and cc.state=1
                        inner join et_mar_clientinfo c on cc.clientid = c.clientid 
                        inner join et_mar_clientreforgan d on c.finclientid = d.clientid
                        where 1=1 and a.availmoney > 0 and d.state = 1  ";
            if (!string.IsNullOrEmpty(strOrganID))
            {
                strSql = strSql + " and d.organid='" + QuoteLiteral(strOrganID) + "'";
            }
            if (!string.IsNullOrEmpty(strClientID))
            {
                strSql = strSql + " and c.clientid = '" + QuoteLiteral(strClientID) + "'";
            }
            if (!string.IsNullOrEmpty(strDutymanID))
            {
                strSql = strSql + " and b.depositid = '" + QuoteLiteral(strDutymanID) + "'";
            }
            return strSql;
        }

        /// <summary>
        /// 取系统模块
        /// </summary>
        /// <returns></returns>
        public Hashtable GetSysModuleRate()
        {
            // Returns every column of every module row, or null when there are none.
            strSql = " select * from et_sys_module a ";

            OracleParameter[] parameters =  {
					        };
            arrSql.Clear().Append(strSql);

            DataSet ds = DbHelperOra.Query(arrSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ArrayList list = MinUICommon.ToArrayList(ds.Tables[0]);
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = list;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 取子模块
        /// </summary>
        /// <returns></returns>
        public Hashtable GetSysSonModuleRate()
        {
            // Returns active pages joined to their parent module on parentpageno = moduleno;
            // select * brings the columns of both tables.
            strSql = @" select * from et_sys_page a
                       join et_sys_module b on a.parentpageno=b.moduleno where 1=1 and a.state=1";

            OracleParameter[] parameters =  {
					        };
            arrSql.Clear().Append(strSql);

            DataSet ds = DbHelperOra.Query(arrSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ArrayList list = MinUICommon.ToArrayList(ds.Tables[0]);
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = list;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 取菜单
        /// </summary>
        /// <returns></returns>
        public Hashtable GetSysPageRate(string strModuleNo)
        {
            // Returns active pages flagged ismunu=1, limited to one parent module number when
            // strModuleNo is given.
            strSql = @" select * from et_sys_page a where a.state=1 and a.ismunu=1 ";
            List<OracleParameter> paramList = new List<OracleParameter>();
            if (!string.IsNullOrEmpty(strModuleNo))
            {
                strSql = strSql + " and a.parentpageno=:MODULENO";
                paramList.Add(CreateParameter(":MODULENO", strModuleNo));
            }
            OracleParameter[] parameters = paramList.ToArray();
            arrSql.Clear().Append(strSql);

            DataSet ds = DbHelperOra.Query(arrSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ArrayList list = MinUICommon.ToArrayList(ds.Tables[0]);
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = list;
                return hashtable;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// strType "0" reads client delivery contacts from et_mar_clientlogistics. Any other value
        /// reads storages from mat_tb_storage and renames storageid, dutyman and addr to clientid,
        /// consignee and address, so both branches share most column names; the phone column is
        /// consigneetele in one and tele in the other.
        /// </summary>
        public Hashtable GetClientLogistics(string strClientId, string strType, String isPage, string strKey, int pageIndex, int pageSize, string sortField, string sortOrder)
        {
            List<OracleParameter> paramList = new List<OracleParameter>();
            if (strType == "0")
            {
                strSql = @"select a.clientid,a.consignee,a.consigneetele,a.address from et_mar_clientlogistics a where 1=1";
                if (!string.IsNullOrEmpty(strKey))
                {
                    strSql = strSql + " and a.consignee like '%' || :SEARCHKEY || '%' ";
                    paramList.Add(CreateParameter(":SEARCHKEY", strKey));
                }
                if (!string.IsNullOrEmpty(strClientId))
                {
                    strSql = strSql + " and a.clientid=:CLIENTID";
                    paramList.Add(CreateParameter(":CLIENTID", strClientId));
                }
                if (!String.IsNullOrEmpty(sortField) && IsSafeSortField(sortField))
                {
                    if (sortOrder != "desc") sortOrder = "asc";
                    strSql = strSql + " order by " + sortField + " " + sortOrder;
                }
                else strSql += " order by a.consignee desc";
            }
            else
            {
                strSql = @"select b.storageid clientid,b.dutyman consignee,b.tele,b.addr address from mat_tb_storage b where 1=1";
                if (!string.IsNullOrEmpty(strKey))
                {
                    strSql = strSql + " and b.dutyman like '%' || :SEARCHKEY || '%' ";
                    paramList.Add(CreateParameter(":SEARCHKEY", strKey));
                }
                // In this branch strClientId is a storage id. The dutyman ordering is appended
                // only when no id is given, and sortField and sortOrder are not consulted here.
                if (!string.IsNullOrEmpty(strClientId))
                {
                    strSql = strSql + " and b.storageid=:CLIENTID";
                    paramList.Add(CreateParameter(":CLIENTID", strClientId));
                }
                else strSql += " order by b.dutyman desc";
            }

            OracleParameter[] parameters = paramList.ToArray();
            DataTable dt = DbHelperOra.Query(strSql, "dt", parameters);
            ArrayList list = new ArrayList();
            if (dt.Rows.Count > 0)
            {
                list = MinUICommon.ToArrayList(dt);
                Hashtable hashtable = new Hashtable();
                // Only isPage "1" slices the result; any other value returns every row. In both
                // cases "total" counts all rows.
                if (isPage == "1")
                {
                    ArrayList newList = new ArrayList();

                    int iindex = pageIndex * pageSize;
                    int imaxindex = iindex + pageSize;

                    for (int i = 0, j = list.Count; i < j; i++)
                    {
                        var item = (Hashtable)list[i];
                        if (item == null) continue;
                        if (iindex <= i && i < imaxindex)
                        {
                            newList.Add(item);
                        }
                    }
                    hashtable["data"] = newList;
                    hashtable["total"] = list.Count;
                }
                else
                {
                    hashtable["data"] = list;
                    hashtable["total"] = list.Count;
                }

                return hashtable;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 取物流信息
        /// </summary>
        /// <returns></returns>
        public Hashtable GetLogRefOrder(string strOrderId)
        {
            // Returns every traffic row of one order id, or null when none exist.
            strSql = @"select * from mat_tb_trafficinfo a where 1=1 and a.orderid=:ORDERID";
            OracleParameter[] parameters =  {
					        new OracleParameter(":ORDERID", OracleType.VarChar,20)};
            parameters[0].Value = strOrderId;
            arrSql.Clear().Append(strSql);

            DataSet ds = DbHelperOra.Query(arrSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ArrayList list = MinUICommon.ToArrayList(ds.Tables[0]);
                Hashtable hashtable = new Hashtable();
                hashtable["data"] = list;
                return hashtable;
            }
            else
            {
                return null;
            }
        }



        /// <summary>
        /// Static pass-through: the statements collected in the caller's StringBuilder go to
        /// DbHelperOra.ExecuteSqlTran, which sets strError by reference and supplies the returned
        /// flag. strError starts empty so the out value is always assigned. The parameter shadows
        /// the instance field of the same name.
        /// </summary>
        public static bool ExecuteSql(StringBuilder arrSql, out string strError)
        {
            strError = string.Empty;
            return DbHelperOra.ExecuteSqlTran(arrSql, ref strError);
        }

        /// <summary>
        /// Every bind variable is typed VarChar here, including ids and states compared with
        /// numeric columns, and the database does the conversion. A null value is bound as
        /// DBNull.Value, so an equality condition built from it matches no row.
        /// </summary>
        private static OracleParameter CreateParameter(string name, string value)
        {
            OracleParameter parameter = new OracleParameter(name, OracleType.VarChar);
            parameter.Value = (object)value ?? DBNull.Value;
            return parameter;
        }

        /// <summary>
        /// Accepts strings made of ASCII letters, digits, underscores and dots. "a.goodsid" and
        /// "GOODSCODE" pass, while "goodsid desc", "a.x,b.y" or text with quotes or parentheses
        /// fail, and the caller falls back to its default ordering. Regex.IsMatch throws on null,
        /// which is why every caller tests IsNullOrEmpty first.
        /// </summary>
        private static bool IsSafeSortField(string sortField)
        {
            return Regex.IsMatch(sortField, @"^[A-Za-z0-9_\.]+$");
        }

        /// <summary>
        /// Doubles every single quote so the value stays inside its surrounding '...' literal:
        /// O'Neil becomes O''Neil. Null passes through unchanged and concatenates as an empty
        /// string, although the callers already skip null or empty values.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

    }
}
