/*
 * Checks that delivery details turned into SQL by TrafficInfo.Save and run by
 * ShareMethod.ExecuteSql can be read back per order through GetLogRefOrder. Saving one order twice
 * leaves one row with the later values, and an unparsable date fails the batch without changing
 * the earlier row.
 */
using System;
using System.Collections;
using System.Text;
using ShareModel;
using Xunit;

namespace ShareBLL.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, which these database writes need.
    /// </summary>
    [Collection("db")]
    public class TrafficInfoTests
    {
        /// <summary>
        /// Asserts that ExecuteSql reported no error text, so callers only need to check the
        /// returned flag.
        /// </summary>
        private static bool Save(string orderId, string address, string sendDate)
        {
            TrafficInfoMdl model = new TrafficInfoMdl
            {
                ORDERID = orderId, ADDRESS = address, LINKMAN = "O'Neil", MOBILE = "13800000000", FEELOAN = "12.5",
                METHOD = "快递", SENDDATE = sendDate, ARRDATE = "2026-12-03 17:45:00", HOURS = "48", ADDRESSID = "A1"
            };
            string strError;
            bool ok = ShareMethod.ExecuteSql(new StringBuilder(new TrafficInfo().Save(model)), out strError);
            Assert.Equal("", strError);
            return ok;
        }

        [Fact]
        public void SavingAgainReplacesTheOrdersDeliveryAndKeepsTheTimeOfDay()
        {
            Assert.True(Save("T001", "上海路1号", "2026-12-01 08:30:15"));
            Assert.True(Save("T001", "北京路2号", "2026-12-02 09:05:30"));

            ArrayList data = (ArrayList)new ShareMethod().GetLogRefOrder("T001")["data"];
            Hashtable row = (Hashtable)Assert.Single(data);
            Assert.Equal("北京路2号", row["ADDRESS"]);
            Assert.Equal("O'Neil", row["LINKMAN"]);
            // Dates come back as DateTime values with seconds kept, such as 09:05:30 from the
            // second save.
            Assert.Equal(new DateTime(2026, 12, 2, 9, 5, 30), row["SENDDATE"]);
            Assert.Equal(new DateTime(2026, 12, 3, 17, 45, 0), row["ARRDATE"]);
            // An order with no saved delivery gives null, not an empty list.
            Assert.Null(new ShareMethod().GetLogRefOrder("T999"));
        }

        [Fact]
        public void AFailingStatementRollsTheWholeBatchBack()
        {
            Assert.True(Save("T002", "上海路1号", "2026-12-01 08:30:15"));
            // Only SENDDATE is invalid here, and the other fields stay unset.
            TrafficInfoMdl model = new TrafficInfoMdl { ORDERID = "T002", SENDDATE = "not a date", ARRDATE = "2026-12-03 17:45:00" };

            string strError;
            Assert.False(ShareMethod.ExecuteSql(new StringBuilder(new TrafficInfo().Save(model)), out strError));
            Assert.NotEmpty(strError);
            Hashtable row = (Hashtable)Assert.Single((ArrayList)new ShareMethod().GetLogRefOrder("T002")["data"]);
            Assert.Equal("上海路1号", row["ADDRESS"]);
        }
    }
}
