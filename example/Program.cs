using System;
using System.Text;
using ShareBLL;
using ShareModel;

namespace Example
{
    /// <summary>
    /// Saves a delivery record for an order, reads it back and prints it with the OrderState
    /// drop-down, as the pages do.
    /// </summary>
    class Program
    {
        static int Main()
        {
            TrafficInfoMdl model = new TrafficInfoMdl
            {
                ORDERID = "SO20261214001", ADDRESS = "上海市浦东新区世纪大道100号", LINKMAN = "张三", MOBILE = "13800000000",
                FEELOAN = "20", METHOD = "快递", SENDDATE = "2026-12-14 09:30:00", ARRDATE = "2026-12-16 18:00:00", HOURS = "48", ADDRESSID = "1"
            };
            string strError;
            if (!ShareMethod.ExecuteSql(new StringBuilder(new TrafficInfo().Save(model)), out strError))
            {
                Console.WriteLine(strError);
                return 1;
            }
            Console.WriteLine(JsonCommon.Encode(new ShareMethod().GetLogRefOrder(model.ORDERID)));
            Console.WriteLine(JsonCommon.Encode(new ShareMethod().GetWordBookById("", 1, 1, "OrderState")));
            return 0;
        }
    }
}
