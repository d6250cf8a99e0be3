/*
 * Checks the helpers of Common and JsonCommon that need no database: reading worksheets from
 * book.xlsx, encoding and decoding JSON, turning lists into text and tables, and moving dates to
 * month boundaries. Each test creates its own Common, so no state passes from one test to the
 * next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using ShareModel;
using Xunit;

namespace ShareBLL.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// Resolved against the run directory, so book.xlsx has to sit beside the test assembly.
        /// </summary>
        private static readonly string Book = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "book.xlsx");

        [Fact]
        public void ExcelImportReadsTheNamedSheetInAnyCaseOrTheFirstByNameUnderItsHeaderNames()
        {
            // The lower-case name still finds the sheet named Orders, and that sheet's header row
            // supplies the ORDERID and QTY column names.
            DataTable orders = new Common().ExportExcelAll(Book, "orders");
            Assert.Equal(2, orders.Rows.Count);
            Assert.Equal("SO2", orders.Rows[1]["ORDERID"].ToString());
            // The cells sit in columns typed object, so the quantity is converted before comparing
            // instead of being matched as one numeric type.
            Assert.Equal(5, Convert.ToInt32(orders.Rows[1]["QTY"]));

            // The workbook holds Orders, then Goods; the provider lists its sheets by name.
            DataTable first = new Common().ExportExcelAll(Book);
            // Goods sorts before Orders, so the call with no sheet name reads Goods and its single
            // row.
            Assert.Equal(1, first.Rows.Count);
            Assert.Equal("G1", first.Rows[0]["GOODSID"].ToString());
            Assert.Equal("笔记本", first.Rows[0]["GOODSNAME"].ToString());

            // A read that fails throws its own error.
            Assert.Contains("'Missing$'", Assert.Throws<InvalidOperationException>(() => new Common().ExportExcelAll(Book, "Missing")).Message);
        }

        [Fact]
        public void JsonRoundTripGivesHashtablesArrayListsAndDates()
        {
            string json = JsonCommon.Encode(new { order = new { id = "SO1" }, lines = new[] { 1, 2 }, date = new DateTime(2026, 12, 14, 9, 30, 5) });
            Hashtable ht = (Hashtable)JsonCommon.Decode(json);
            Assert.Equal("SO1", ((Hashtable)ht["order"])["id"]);
            // Whole JSON numbers decode as long inside an ArrayList, hence 1L and 2L.
            Assert.Equal(new ArrayList { 1L, 2L }, (ArrayList)ht["lines"]);
            Assert.Equal(new DateTime(2026, 12, 14, 9, 30, 5), ht["date"]);
            // The date is written as text with no zone and decodes back to an equal DateTime.
            Assert.Contains("\"2026-12-14T09:30:05\"", json);

            Assert.Equal(new[] { 1, 2 }, (int[])JsonCommon.Decode("[1,2]", typeof(int[])));
            // A JSON string whose text is itself JSON is decoded a second time into a Hashtable,
            // while the plain string two lines below stays a string.
            Assert.Equal("SO1", ((Hashtable)JsonCommon.Decode("\"{\\\"id\\\":\\\"SO1\\\"}\""))["id"]);
            Assert.Null(JsonCommon.Encode(null));
            Assert.Equal("as is", JsonCommon.Encode("as is"));
            Assert.Equal("", JsonCommon.Decode(""));
            Assert.Equal("plain text", JsonCommon.Decode("\"plain text\""));

            Common common = new Common();
            // A round trip through GetJsonStr and GetModel keeps SENDDATE as the same text.
            TrafficInfoMdl model = common.GetModel<TrafficInfoMdl>(common.GetJsonStr(new TrafficInfoMdl { ORDERID = "SO1", SENDDATE = "2026-12-14 09:30:00" }));
            Assert.Equal("SO1", model.ORDERID);
            Assert.Equal("2026-12-14 09:30:00", model.SENDDATE);
        }

        [Fact]
        public void ListsAndTables()
        {
            // ToString puts the separator after every item, the last included; ToList keeps each
            // empty piece, even the one after the final comma.
            Assert.Equal("a,b,", Common.ToString(new List<string> { "a", "b" }, ","));
            Assert.Equal(new List<string> { "a", "", "b", "" }, Common.ToList("a,,b,", ','));

            DataTable dt = Common.ToDataTable(new List<TrafficInfoMdl> { new TrafficInfoMdl { ORDERID = "SO1" }, new TrafficInfoMdl { ORDERID = "SO2", HOURS = "4" } });
            // One column per TrafficInfoMdl property, ten in all; a property left null becomes
            // DBNull in its cell.
            Assert.Equal(10, dt.Columns.Count);
            Assert.Equal("SO2", dt.Rows[1]["ORDERID"]);
            Assert.Equal("4", dt.Rows[1]["HOURS"]);
            Assert.Equal(DBNull.Value, dt.Rows[0]["HOURS"]);

            // Assert.Throws matches the exact type, so both calls must throw Exception itself, not
            // a subclass of it.
            Assert.Throws<Exception>(() => Common.ToDataTable(new List<TrafficInfoMdl>()));
            Assert.Throws<Exception>(() => Common.ToDataTable(new List<Exception> { new Exception(), new ArgumentException() }));
        }

        [Fact]
        public void MonthDatesKeepTheTimeOfDayAndCopeWithLeapYears()
        {
            Common common = new Common();
            // A leap-year February with a 14:00 time: every result keeps the time of day, and the
            // month ends on day 29.
            DateTime february = new DateTime(2024, 2, 15, 14, 0, 0);
            Assert.Equal(new DateTime(2024, 2, 1, 14, 0, 0), common.FirstDayOfMonth(february));
            Assert.Equal(new DateTime(2024, 2, 29, 14, 0, 0), common.LastDayOfMonth(february));
            Assert.Equal(new DateTime(2024, 1, 1, 14, 0, 0), common.FirstDayOfPreviousMonth(february));
            Assert.Equal(new DateTime(2024, 1, 31, 14, 0, 0), common.LastDayOfPrdviousMonth(february));

            // From the last day of March, the previous month ends on day 29, a day February has in
            // this year.
            DateTime march = new DateTime(2024, 3, 31);
            Assert.Equal(new DateTime(2024, 3, 1), common.FirstDayOfMonth(march));
            Assert.Equal(new DateTime(2024, 3, 31), common.LastDayOfMonth(march));
            Assert.Equal(new DateTime(2024, 2, 1), common.FirstDayOfPreviousMonth(march));
            Assert.Equal(new DateTime(2024, 2, 29), common.LastDayOfPrdviousMonth(march));
        }
    }
}
