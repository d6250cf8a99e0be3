/*
 * Provides shared helpers for a business layer, along with the enums its documents use. Static
 * methods join and split strings and turn a list of objects into a DataTable by reflection.
 * Instance methods read an Excel worksheet through the ACE OLE DB provider, compute month
 * boundaries, and convert between JSON and objects with Json.NET. The helpers keep no shared
 * state, so each call stands alone; the instance methods need a Common object only so that they
 * can be called. The enums map business names to the integer codes carried by documents, stock
 * movements and finance records.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Reflection;
using System.Text;

namespace ShareBLL
{
   public  class Common
    {
        /// <summary>
        /// 通过分隔符连接集合为字符串
        /// </summary>
        /// <param name="list"></param>
        /// <param name="strSplit"></param>
        /// <returns></returns>
        public static string  ToString(List<string> list, string strSplit)
        {
            // Each item is followed by the separator, including the last one, so ["a","b"] with
            // "," gives "a,b," and an empty list gives an empty string; a null list throws when
            // the foreach starts.
            StringBuilder str = new StringBuilder();
            foreach (string strTemp in list)
            {
                str.Append(strTemp + strSplit);
            }
            return str.ToString();
        }

        /// <summary>
        /// /将字符串通过分隔符转换为集合
        /// </summary>
        /// <param name="strSource"></param>
        /// <param name="chaSplit"></param>
        /// <returns></returns>
        public static List<string> ToList(string strSource, char chaSplit)
        {
            // Split keeps empty pieces, so "a,,b" yields three items with an empty middle one and
            // an empty source yields one empty item; a null source throws before any list is
            // built.
            string[] arrTemp = strSource.Split(chaSplit);
            List<string> list = new List<string>();
            foreach (string strTemp in arrTemp)
                list.Add(strTemp);
            return list;
        }

        /// <summary>
        /// Null or empty input throws because the column layout can only be taken from an actual
        /// element.
        /// </summary>
        public static DataTable ToDataTable<T>(List<T> entitys)
        {
            //检查实体集合不能为空  
            if (entitys == null || entitys.Count < 1)
            {
                throw new Exception("需转换的集合为空");
            }
            //取出第一个实体的所有Propertie  
            Type entityType = entitys[0].GetType();
            PropertyInfo[] entityProperties = entityType.GetProperties();

            //生成DataTable的structure  
            DataTable dt = new DataTable();
            for (int i = 0; i < entityProperties.Length; i++)
            {
                // Columns are added by name only, so DataTable gives each of them the string type
                // regardless of the property's type.
                dt.Columns.Add(entityProperties[i].Name);
            }


            //将所有entity添加到DataTable中  
            foreach (T entity in entitys)
            {
                //检查所有的的实体都为同一类型  
                if (entity.GetType() != entityType)
                {
                    throw new Exception("要转换的集合元素类型不一致");
                }

                // Values are gathered in property order so that each position lines up with the
                // column created from the same PropertyInfo.
                object[] entityValues = new object[entityProperties.Length];
                for (int i = 0; i < entityProperties.Length; i++)
                {
                    entityValues[i] = entityProperties[i].GetValue(entity, null);
                }

                dt.Rows.Add(entityValues);
            }

            return dt;
        }

        public DataTable ExportExcelAll(string strFileName,string strSheet)
        {
            DataSet ds = new DataSet();
            //HDR的意思是使用表的第一行为标题（列名）Extended Properties里面的HDR只能对Microsoft.ACE.OLEDB.12.0有效 
            //如果列名为yersu_num类似，不要改为yersu num
            string strConn = "Provider=Microsoft.ACE.OLEDB.12.0;" + "Data Source=" + strFileName + ";" 
                + "Extended Properties='Excel 12.0;" + "HDR=YES'";
            // Any ']' is stripped and '$' is appended, so sheet "Sheet1" becomes SELECT * FROM
            // [Sheet1$]; a null sheet name turns into [$].
            string strExcel = "SELECT * FROM [" + (strSheet ?? "").Replace("]", "") + "$]";
            OleDbConnection conn = new OleDbConnection(strConn);
            try
            {
                // The adapter is built from the connection string, so it creates its own
                // connection, which Fill opens and closes around the query.
                OleDbDataAdapter adapter = new OleDbDataAdapter(strExcel, strConn);
                // The filled table is named after the sheet and is the only table in the new
                // DataSet, which is why Tables[0] is returned.
                adapter.Fill(ds, strSheet);
            }
            finally
            {
                conn.Close();
            }
            return ds.Tables[0];
        }

        //根据文件获取sheet名称
        public DataTable ExportExcelAll(string strFileName)
        {
            DataSet ds = new DataSet();
            string strConn = "Provider=Microsoft.ACE.OLEDB.12.0;" + "Data Source=" + strFileName + ";"
                + "Extended Properties='Excel 12.0;" + "HDR=YES'";

            OleDbConnection conn = new OleDbConnection(strConn);
            // This connection is opened to read the workbook's table list through the schema call
            // below.
            conn.Open();
            DataTable table = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

            // Column 2 of the OLE DB Tables schema rowset is TABLE_NAME, and worksheet names read
            // this way already end in '$', so unlike the other overload nothing is appended. Only
            // the first row the provider returns is used, and a workbook with no tables throws
            // here.
            string strSheet = table.Rows[0][2].ToString().Trim();
            string strExcel = "SELECT * FROM [" + strSheet + "]";

            OleDbConnection conn1 = new OleDbConnection(strConn);
            try
            {
                OleDbDataAdapter adapter = new OleDbDataAdapter(strExcel, strConn);
                // Fill again opens its own connection from the string, separate from the schema
                // connection that the finally block closes.
                adapter.Fill(ds, strSheet);
            }
            finally
            {
                conn1.Close();
                conn.Close();
            }
            return ds.Tables[0];
        }

        #region 常用时间处理
        /// <summary>
        /// 获得当月开始时间
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        public DateTime FirstDayOfMonth(DateTime datetime)
        {
            // Subtracting Day - 1 days lands on day 1 and keeps the time of day, so the 15th at
            // 10:30 becomes the 1st at 10:30.
            return datetime.AddDays(1 - datetime.Day);
        }
        public DateTime LastDayOfMonth(DateTime datetime)
        {
            // Going to day 1 before adding a month avoids AddMonths clamping the day; from the
            // 31st, adding a month first would land on the last day of the next month and then
            // step one day short. From the 1st, one month later minus one day is always the last
            // day, e.g. the 29th for February in a leap year.
            DateTime beginDate = datetime.AddDays(1 - datetime.Day);
            beginDate=beginDate.AddMonths(1);
            return beginDate.AddDays(-1);
        }
        /// <summary>
        /// 获得上月开始时间
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        public DateTime FirstDayOfPreviousMonth(DateTime datetime)
        {
            // Moving to day 1 first means AddMonths(-1) never has to clamp, since every month has
            // a first day; the time of day is kept.
            return datetime.AddDays(1 - datetime.Day).AddMonths(-1);
        }
        /// <summary>
        /// 获得上月结束时间
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        public DateTime LastDayOfPrdviousMonth(DateTime datetime)
        {
           // The day before the first of this month is the last day of the previous one, so
           // AddDays handles month lengths and year changes; the time of day is kept.
           return datetime.AddDays(1 - datetime.Day).AddDays(-1);
        }
        #endregion 常用时间处理

        /// <summary>
        /// 将Json字符串转为对应的Model
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="strJson"></param>
        /// <returns></returns>
        public T GetModel<T>(string strJson)
        {
            // Uses Json.NET's default settings; the result is whatever DeserializeObject returns,
            // with no checks added here.
            T t = JsonConvert.DeserializeObject<T>(strJson);
            return t;
        }

        /// <summary>
        /// 将Model 转换为Json字符 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string GetJsonStr<T>(T obj)
        {
            // Default Json.NET settings apply, so property names and value formats follow its
            // defaults.
            string str = JsonConvert.SerializeObject(obj);
            return str;
        }
    }

    /// <summary>
    /// 前台弹出窗口类型
    /// </summary>
    public enum AlertType
    {
        /// <summary>
        /// No values are given, so the members count up from 0 in declaration order; inserting or
        /// moving one changes the number of every later member.
        /// </summary>
        保存成功,
        保存失败,
        提交成功,
        提交失败,
        审核成功,
        审核失败,
        退回成功,
        退回失败,
        注销成功,
        注销失败
    }
    /// <summary>
    /// 单据状态
    /// </summary>
   public enum OrderState
    {
        /// <summary>
        /// Values are not contiguous: 4 is unused, cancellation is 11, and the logistics and
        /// order-split states take 5 and 6, so a numeric comparison treats 已注销 as the highest
        /// state.
        /// </summary>
        已保存 = 0,
        已提交 = 1,
        审核中 = 2,
        已审核 = 3,
        已注销 = 11,

        物流已处理 = 5,
        划单已处理 = 6
    }

   /// <summary>
   /// 是否是经销商
   /// </summary>
   public enum Cooperater
   {
       无合作关系 = 0,
       有合作关系 = 1
   }

   /// <summary>
   /// 是否与我司有合作
   /// </summary>
   public enum CooperationState
   {
       不合作 = 0,
       合作 = 1
   }
   /// <summary>
   /// 失效合同
   /// </summary>
   public enum ContractState
   {
       失效合同 = 0,
       有效合同 = 1
   }
   /// <summary>
   /// 文件类型
   /// </summary>
   public enum UpFileType
   {
       营业执照复印件 = 0,
       税务登记复印件 =1,
       法人身份证复印件 = 2,
       一般纳税人资格证书盖章复印件 = 3,
       新增客户审批公文 = 4

   }
   /// <summary>
   /// 失效证件
   /// </summary>
   public enum UpfileState
   {
       /// <summary>
       /// This enum differs from UpFileState only by letter case; C# treats them as separate types
       /// with the same members and values, so converting between them needs a cast.
       /// </summary>
       失效证件 = 0,
       有效证件 = 1
   }
   /// <summary>
   /// 失效证件
   /// </summary>
   public enum UpFileState
   {
       失效证件 = 0,
       有效证件 = 1
   }
   /// <summary>
   /// 合同价格类型
   /// </summary>
   
   public enum ContractType
   {   
       /// <summary>
       /// 主合同价格
       /// </summary>
       主合同价格 = 1,
       /// <summary>
       /// 临时价格
       /// </summary>
       临时价格 = 2
   }

    /// <summary>
    /// 余额为负数与负数共存
    /// </summary>
   public enum Differnet
   {
       否=0,
       是=1
   }
   /// <summary>
   /// 收票状况的
   /// </summary>
   public enum DelayState
   {
       不延期 = 1,
       延期 = 2
   }
   public enum PayType
   {
       现金 = 0,
       货物 = 1,
       票扣 = 2,
       账扣 =3
   }
   /// <summary>
   /// 采购付款方式
   /// </summary>
   public enum PayfinType
   {
       先款后货 = 1,
       货到付款 = 2,
       月结 = 3
   }
   /// <summary>
   /// 币种
   /// </summary>
   public enum Currency
   {
       人民币 = 1
   }
   public enum BusType
   {
       购销业务 = 1,
       /// <summary>
       /// Consignment uses -3 and the mixed case uses 0, so the default value of a BusType field is
       /// 既购销也代销.
       /// </summary>
       代销业务 = -3,
       既购销也代销 = 0
   }
   /// <summary>
   /// 是否有效期
   /// </summary>
   public enum ExpirydateState
   {
       否 = 0,
       是 = 1
   }
   /// <summary>
   /// 商品状态
   /// </summary>
   public enum GoodsState
   {
       良品 = 1,
       不良品 = 2
   }
   /// <summary>
   /// 出入库类型
   /// </summary>
   public enum OutInStockType
   {
       /// <summary>
       /// Inbound kinds use positive codes, while several outbound kinds use negative ones written
       /// as 0 - n, e.g. 调拨出库 is -8. Paired codes are not mirrored: 补货入 is 38 while 补货出 is -16, and
       /// 采购退货 is an outbound kind with a positive code.
       /// </summary>
       采购入库 = 11,//采购入库单
       采购退货 = 9,//采购退货出库单
       购销退货 = 19,//购销退货入库单
       购销发货 = 1,//购销发货出库单

       代销退货 = 27,//代销退货入库单
       代销发货 = 0 - 3,//代销发货出库单


       调拨入库 = 32,//调拨入库单
       调拨出库 = 0 - 8,//调拨出库单
       借用返还 = 16,   //借用归还入库
       借用出库 = 6,  //借用出库单
       更改配置入库 = 17, //更改配置入库单
       更改配置出库 = 7,  //更改配置出库单
       样品入库 = 12, //样品入库单
       特殊入库 = 15,  //特殊入库单
       领用出库 = 5,  //领用出库单
       盘盈入库 = 18,  //盘赢入库
       盘亏出库 = 8,  //盘亏出库
       补货入 = 38, //补货入
       补货出 = 0 - 16, //补货出
       上架 = 39, //上架
       下架 = 0 - 17, //下架
       盘点数据初始化 = 40, //盘点数据初始化,
       自盘入库 = 99,
       自盘出库 = 0 - 99,

       小包场发货单 = 0 - 30,//小包场发货单
       小包场退货单 = 30 //小包场退货单
   }
   /// <summary>
   /// 结算业务类型
   /// </summary>
    public enum SettleType
    {
        购销=1,
        代销=2
    } 
   /// <summary>
   /// 商品款式状态
   /// </summary>
    public enum StockType
    {
       当前库存=1,
       渠道库存=2 
    }

   /// <summary>
   /// 财务开单类型
   /// </summary>
    public enum ReceiveType
    {
       发货应收=1,
       对账应收=2,
       预收账款=3,
       对账应收差异=4
    }
    /// <summary>
    /// 多客户价格订单类型
    /// </summary>
    public enum MDOrderType
    {
        多客户价格管理 = 50007,
        多客户代销价格管理 = 50008
    }

    /// <summary>
    /// 小包场订单类型
    /// </summary>
    public enum SDOrderType
    {
        包场发货 = 50001,
        包场退货 = 50002
    }

   /// <summary>
   /// 采购订单类型
   /// </summary>
    public enum MMOrderType
    {
        /// <summary>
        /// Purchase codes sit in the 20xxxx range but are not consecutive; 供应商维护 is 202001 while
        /// the others start with 201.
        /// </summary>
        供应商维护= 202001,//供应商维护
        采购通知=  201003,//采购通知
        采购订单 = 201005,//采购订单
        采购返利单 = 201006,//采购返利单
        采购非商品单 = 201007,//采购非商品单
        采购退货单 = 201009 //采购退货单

    }

    /// <summary>
    /// 小包场结算类型
    /// </summary>
    public enum BZOrderType
    {
        小包场结算配置 = 60001,
        小包场结算 = 60002
        
    }
  
   /// <summary>
   /// 财务费用按客户类型
   /// </summary>
    public enum SettleClientType
    {
        己方 = 1,
        其他方 = 2
    }

    /// <summary>
    /// 财务费用类型
    /// </summary>
    public enum FinanceType
    {
        在账资金 = 1,//进销存记账类型,在账资金的债务
        应收账款 = 2,//进销存记账类型,应收账款的债务
        应付账款 = 3,//进销存记账类型,应付账款的债务
        销售开票 = 4,//进销存记账类型
        费用扣款 = 5,//进销存记账类型
        调整扣款 = 6,//进销存记账类型,调整自动扣款
        费用单   = 7,//进销存记账类型,复合费用单
        保证金   = 8,//进销存记账类型,保证金
        费用 = 9,//费用模块记账类型
        合作方结算 = 10//费用模块记账类型,合作方结算
    }

    /// <summary>
    /// 收款单收款类型
    /// </summary>
    public enum GatherType
    {
        销售回款 = 1,
        预收账款 = 2
    }
    /// <summary>
    /// 收款单收款方式
    /// </summary>
    public enum GatherMode
    {
        现金 = 1,
        其它 = 0
    }

    /// <summary>
    /// 收款抵扣类型
    /// </summary>
    public enum TakeType
    {
        现金 = 0,
        货物 = 1,
        转预付 = 2,
        票折 = 3,
        其他 = 4
    }
    /// <summary>
    /// 抵扣方式
    /// </summary>
    public enum DeductType
    {
        票前 = 0,
        票后 = 1,
        现金及其他 = 2,
        货物 = 3,
        去尾 =4
    }

    /// <summary>
    /// 费用单工单类型
    /// </summary>
    public enum CostType
    {
        自担 = 0,
        代垫 = 1
    }

    /// <summary>
    /// 费用核销状态
    /// </summary>
    public enum CostVerificationType
    {
        /// <summary>
        /// Completion is 0 here, so a default or unset value of this enum reads as 核销完成.
        /// </summary>
        未核销完成 = 1,
        核销完成 = 0
    }

    /// <summary>
    /// 是否全部
    /// </summary>
    public enum IsAll
    {
        非全部 = 0,
        全部 = 1
    }

    /// <summary>
    /// 财务单据类型
    /// </summary>
    public enum FIOrderType
    {
        /// <summary>
        /// Codes run from 40001 to 40020 without gaps in declaration order; the trailing comments
        /// state how each document affects balances and claims.
        /// </summary>
        收款单 = 40001,//账面资金增大
        退款单 = 40002,//账面资金减小
        账款初始化单= 40003,//账款增大，并确认债权
        冲账单 = 40004,//账款账面资金同时增大不涉及债权
        对账应收单 = 40005,//账款增大并确认债权
        代销应收对账 = 40006,//账款增大不涉及债权
        销售开票 = 40007,//账款增大不涉及债权
        费用单 = 40008,//复合单
        多客户费用单 = 40009,//复合单
        发票核销单 = 40010,//核减开票
        对账差异单 = 40011,//增减应收,实现对账差异的页面单据
        //在账资金账款应付账款相互转换单
        应收转在账单=40012,
        销售预开票多客户 =40013,//账款增大不涉及债权
        保证金收取单 = 40014,//账款增大并确认债权
        保证金退款单 = 40015,//账款增大并确认债权
        保证金初始化单 = 40016,//账款增大并确认债权
        特价处理单 = 40017,
        销售上报更改单 = 40018,
        转增保证金单 = 40019,//保证金账户无想债务的组织之间转移，并且在账资金增大
        结算转支付单 =40020
    }

   /// <summary>
   /// 财务费用账款操作类型
   /// </summary>
    public enum FinanaceOrderType
    {
        增加账款 =0,
        减少账款 =1,
        使用账款 =2,
        增加账款不涉及债权 =3
    }

   /// <summary>
   /// 商品大科目
   /// </summary>
    public enum BigSubject
    {
        /// <summary>
        /// No explicit values are given, so these are 0 to 5 by position.
        /// </summary>
        进场费,//进场费
        促销费,//条码费
        人员工资,//人员工资
        其他,//其他
        销售折扣,//销售折扣明细
        财务费用//财务费用
    }

   /// <summary>
   /// 费用项目查询条件
   /// </summary>
    public enum Condition
    {
        明细查询,
        汇总查询
    }
   /// <summary>
   /// 费用项目结算项目
   /// </summary>
   public  enum  Subject
    {
        /// <summary>
        /// These are numbered 0 to 9 by position and are a separate type from BigSubject, even
        /// where names and numbers coincide, as 进场费 is 0 in both.
        /// </summary>
        进场费,
        条码费,
        堆头费,
        海报费,
        物料费,
        人工补贴,
        促销员人工,
        管理费,
        节庆费,
        异常扣款
    }
    /// <summary>
    /// 费用项目查询时间范围
    /// </summary>
    public enum TimeRange
    {
        /// <summary>
        /// Each value is a day count, with a month approximated as 30 days, so 近3个月 is 90 days and
        /// 近1年 is 365.
        /// </summary>
        近1个月=30,
        近3个月=90,
        近6个月=180,
        近1年=365
    }

   
}
