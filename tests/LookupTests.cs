/*
 * Checks the look-ups of ShareMethod against the rows that the db collection fixture loads from
 * data.sql before these tests run. Paged look-ups return a Hashtable whose data entry is an
 * ArrayList of row Hashtables and whose total entry counts every matching row. Other look-ups
 * return a DataTable, a list, a dictionary or SQL text run through DbHelperOra. The Column helpers
 * flatten one column into comma-separated text, so each assertion compares a single string.
 * Several tests call one instance twice to show that an earlier call does not spoil a later one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using Maticsoft.DBUtility;
using Xunit;

namespace ShareBLL.Tests
{
    /// <summary>
    /// The look-ups of ShareMethod on the rows of data.sql, each through a new ShareMethod as the
    /// pages call them.
    /// </summary>
    [Collection("db")]
    public class LookupTests
    {
        /// <summary>
        /// A new instance on every read, so no two calls through Share use the same instance.
        /// </summary>
        private static ShareMethod Share
        {
            get { return new ShareMethod(); }
        }

        private static string Column(Hashtable result, string column)
        {
            // Convert.ToString turns a null cell into an empty string, so a null value shows as an
            // empty piece between commas.
            return string.Join(",", ((ArrayList)result["data"]).Cast<Hashtable>().Select(row => Convert.ToString(row[column])));
        }

        /// <summary>
        /// The column's values in sorted order, for statements that set no order.
        /// </summary>
        private static string Sorted(string values)
        {
            // Ordinal order puts B1 before HQ and A3 before S4, so expected strings must be
            // written in that order.
            return string.Join(",", values.Split(',').OrderBy(value => value, StringComparer.Ordinal));
        }

        private static string Column(DataTable table, string column)
        {
            // The same flattening for DataTable results, in row order.
            return string.Join(",", table.Rows.Cast<DataRow>().Select(row => Convert.ToString(row[column])));
        }

        [Fact]
        public void Organs()
        {
            Assert.Equal("HQ", Column(Share.GetFinOrgan("B1"), "ORGANID"));
            Assert.Equal("总部", Column(Share.GetAllFinOrgan(), "ORGANNAME"));
            // The rate comes back as text, and an unknown organ gives an empty string rather than
            // null.
            Assert.Equal("1", Share.GetOrganRate("B1"));
            Assert.Equal("", Share.GetOrganRate("ZZ"));
            Assert.Equal(3, Share.GetOrganList().Rows.Count);
            Assert.Equal(new List<string> { "B1", "R2" }, Share.GetBusOrganForSupplier("SP1"));
            // Here the JSON keys are lower case, while the DataTable and Hashtable results
            // elsewhere are read through upper-case column names.
            Assert.Equal("[{\"organid\":\"B1\",\"organname\":\"商业部\"},{\"organid\":\"R2\",\"organname\":\"大区\"}]",
                JsonCommon.Encode(Share.GetOrganForStorage()));
            // An organ with no match gives null, not a Hashtable with an empty data list.
            Assert.Null(Share.GetFinOrgan("ZZ"));

            // One instance serves one call after another.
            ShareMethod share = new ShareMethod();
            // This first result is discarded; the second call on the same instance must still
            // return HQ.
            share.GetFinOrgan("B1");
            Assert.Equal("HQ", Column(share.GetFinOrgan("B1"), "ORGANID"));
            Assert.Equal("总部", Column(share.GetAllFinOrgan(), "ORGANNAME"));
        }

        [Fact]
        public void BusOrganForEachRateAndFromTheSessionWhenTheOrganHasNone()
        {
            // For HQ and B1 the list starts with a -1 row named 全部 ahead of the organs; for R2, A3
            // and S4 there is no such row.
            Assert.Equal("-1,A3,B1,HQ,R2,S4", Column(Share.GetBusOrgan("HQ"), "ORGANID"));
            Hashtable rate1 = Share.GetBusOrgan("B1");
            Assert.Equal("-1,A3,B1,R2", Column(rate1, "ORGANID"));
            Assert.Equal("全部", ((Hashtable)((ArrayList)rate1["data"])[0])["ORGANNAME"]);
            Assert.Equal("A3", Column(Share.GetBusOrgan("R2"), "ORGANID"));
            // The statement sets no order for A3, so the values are sorted before comparing.
            Assert.Equal("A3,S4", Sorted(Column(Share.GetBusOrgan("A3"), "ORGANID")));
            Assert.Equal("S4", Column(Share.GetBusOrgan("S4"), "ORGANID"));
            ShareMethod share = new ShareMethod();
            share.GetBusOrgan("S4");
            Assert.Equal("S4", Column(share.GetBusOrgan("S4"), "ORGANID"));

            // The ASP.NET host puts the signed-in user's organ into the session.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            // Builds an in-process session and attaches it to the current context, so code reading
            // HttpContext.Current.Session finds ERP_OrganID.
            HttpSessionStateContainer session = new HttpSessionStateContainer("s1", new SessionStateItemCollection(), new HttpStaticObjectsCollection(),
                20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, session);
            try
            {
                // ZZ matches no organ, so the organ is taken from the session; with R2 there, four
                // organs come back.
                HttpContext.Current.Session["ERP_OrganID"] = "R2";
                Assert.Equal("A3,B1,HQ,R2", Sorted(Column(Share.GetBusOrgan("ZZ"), "ORGANID")));
            }
            finally
            {
                // Cleared in finally so that later tests run with no HttpContext, even when an
                // assertion fails.
                HttpContext.Current = null;
            }
        }

        [Fact]
        public void Clients()
        {
            Assert.Equal("Fin One", Column(Share.GetFinClient("C1"), "FINCLIENTNAME"));
            // The two-argument overload filters by the text given, here lower-case trade, and
            // returns two clients.
            Assert.Equal("C1,C2", Column(Share.GetOrganClient("B1", "trade"), "CLIENTID"));
            // The paged overloads take organ, search text, state, page index, page size, sort
            // field and sort order.
            Assert.Equal("C2,F1,C1", Column(Share.GetOrganClient("B1", "", "1", 0, 10, "", ""), "CLIENTID"));
            // A state of -1 lets every state through: with B1 it gives four clients, the three of
            // state 1 plus C3 of state 0.
            Assert.Equal("C2,C3", Column(Share.GetFinOrganClient("B1", "", "-1", 0, 10, "", ""), "CLIENTID"));
            Assert.Equal("C1", Column(Share.GetOrganClientInfo("-1", "1", "Trade", "-1", 0, 10, "", ""), "CLIENTID"));
            Assert.Equal("F1", Column(Share.GetOrganFinClient("B1", "fin"), "FINCLIENTID"));
            Assert.Equal("F2,F1", Column(Share.GetOrganFinClient("B1", "", "-1", 0, 10, "", ""), "FINCLIENTID"));
            // The statement sets no order, so the values are sorted before comparing.
            Assert.Equal("C1,C2,F1", Sorted(Column(Share.GetSalClientByFin("F1", ""), "CLIENTID")));
            Assert.Equal("C3", Column(Share.GetSalClientByFin("F2", "Alpha", "-1", 0, 10, "", ""), "CLIENTID"));
            Assert.Equal("C3", Column(Share.GetClientRate("ALPHA"), "CLIENTID"));
            Assert.Equal("F1,C2,C1", Column(Share.GetAllClientInfo("B1"), "CLIENTID"));
            Assert.Equal(5, Share.GetClientList().Rows.Count);
            // An unknown organ gives null here too.
            Assert.Null(Share.GetOrganClient("ZZ", ""));
        }

        [Fact]
        public void PagedLookUpsPageSortAndFilterByState()
        {
            // Page index 1 with size 3 is the second page: of the four matching rows it holds only
            // the fourth, C3, while total still counts all four.
            Hashtable page = Share.GetOrganClient("B1", "", "-1", 1, 3, "", "");
            Assert.Equal(4, page["total"]);
            Assert.Equal("C3", Column(page, "CLIENTID"));
            // A sort field holding a space leaves the default order C2,F1,C1,C3 in place.
            Assert.Equal("C2,F1,C1,C3", Column(Share.GetOrganClient("B1", "", "-1", 0, 10, "clientid desc", "desc"), "CLIENTID"));
            // With a.clientid, upper-case DESC still gives ascending order, and only lower-case
            // desc on the next line reverses it.
            Assert.Equal("C1,C2,C3,F1", Column(Share.GetOrganClient("B1", "", "-1", 0, 10, "a.clientid", "DESC"), "CLIENTID"));
            Assert.Equal("F1,C3,C2,C1", Column(Share.GetOrganClient("B1", "", "-1", 0, 10, "a.clientid", "desc"), "CLIENTID"));
            // Page 2 of size 3 starts past the fourth row, giving an empty data list rather than
            // null.
            Assert.Equal(0, ((ArrayList)Share.GetOrganClient("B1", "", "-1", 2, 3, "", "")["data"]).Count);
            // State 0 narrows the four clients to C3 alone.
            Assert.Equal("C3", Column(Share.GetOrganClient("B1", "", "0", 0, 10, "", ""), "CLIENTID"));
            // Oracle reads an empty state as null, which matches no row.
            Assert.Null(Share.GetOrganClient("B1", "", "", 0, 10, "", ""));
        }

        [Fact]
        public void DropDowns()
        {
            // The second argument 1 puts a -1 entry before the list, and 0 leaves it out; the
            // order of the other entries stays the same.
            Assert.Equal("1,-3,0", Column(Share.GetWordBook("20", 0), "CONTENTID"));
            Assert.Equal("-1,1,-3,0", Column(Share.GetWordBook("20", 1), "CONTENTID"));
            // The third argument narrows the list from three entries to two.
            Assert.Equal("-3,0", Column(Share.GetWordBook("20", 0, "代销"), "CONTENTID"));
            Assert.Equal("1,-3,0", Column(Share.GetWordBookById("20", 0, 0, ""), "CONTENTID"));
            // An unknown id gives null.
            Assert.Null(Share.GetWordBookById("99", 0, 0, ""));
            // With an empty id, the name in the last argument picks the list; the -1 entry again
            // follows the second argument, as the BusType call without it shows.
            Assert.Equal("-1,0,1,2,3,5,6,11", Column(Share.GetWordBookById("", 1, 1, "OrderState"), "CONTENTID"));
            Assert.Equal("既购销也代销,购销业务,代销业务", Column(Share.GetWordBookById("", 0, 1, "BusType"), "CONTENT"));
            Assert.Equal("商超,电商", Column(Share.GetChannelRate(), "CHANNELTYPENAME"));

            // These enum helpers list the whole enum whatever member they are called on;
            // ToDataTable(1) adds a -1 row named 全部 before the members, and ToDataTable(0) does
            // not.
            Assert.Equal("合作", CooperationState.合作.ToDictionary(0)[1]);
            DataTable table = ContractType.主合同价格.ToDataTable(1);
            Assert.Equal("-1,1,2", Column(table, "CONTENTID"));
            Assert.Equal("全部,主合同价格,临时价格", Column(table, "CONTENT"));
            Assert.Equal("1,2", Column(ContractType.主合同价格.ToDataTable(0), "CONTENTID"));
        }

        [Fact]
        public void Regions()
        {
            Assert.Equal("上海,广东", Column(Share.GetProvinceRate(), "PROVINCENAME"));
            Assert.Equal("4401,4403", Column(Share.GetCityRate("44"), "CITYID"));
            Assert.Equal("天河区", Column(Share.GetCountryRate("4401"), "COUNTRYNAME"));
            // A city with no districts gives null.
            Assert.Null(Share.GetCountryRate("4403"));
            ShareMethod share = new ShareMethod();
            // The province call on this instance must not affect the city filter that follows it.
            share.GetProvinceRate();
            Assert.Equal("4401,4403", Column(share.GetCityRate("44"), "CITYID"));
        }

        [Fact]
        public void StoragesAndSuppliers()
        {
            // JSON keys again come out lower case; the sending units come back with W2 before W1.
            Assert.Equal("[{\"storageid\":\"W1\",\"storagename\":\"一号仓\"},{\"storageid\":\"W2\",\"storagename\":\"二号仓\"}]",
                JsonCommon.Encode(Share.GetStorgeByOrgan("B1")));
            Assert.Equal("[{\"sendunit\":\"W2\",\"sendunitname\":\"二号仓\"},{\"sendunit\":\"W1\",\"sendunitname\":\"一号仓\"}]",
                JsonCommon.Encode(Share.GetSendUnitBySalOrgan("B1")));
            Assert.Equal("[{\"supplierid\":\"SP1\",\"sulyname\":\"供应商甲\"}]", JsonCommon.Encode(Share.GetSupplierByOrgan("R2")));
            // Both look-ups here set no order, so their values are sorted.
            Assert.Equal("W1,W2", Sorted(Column(Share.GetSendStorage("R2"), "STORAGEID")));
            Assert.Equal("SP1,SP2", Sorted(Column(Share.GetYieldRate("1"), "YIELDID")));
            Assert.Equal("供应商乙", Column(Share.GetYieldName("SP2"), "YIELDNAME"));
            // Two orders for SP1, returned with PO002 before PO001, each with its state name
            // beside the state.
            Hashtable orders = Share.GetBuyOrderId("SP1", "", 0, 10, "", "");
            Assert.Equal("PO002,PO001", Column(orders, "REFID"));
            Assert.Equal("已审核,已审核", Column(orders, "ORDERSTATENAME"));
        }

        [Fact]
        public void Contracts()
        {
            // A client with no pay days gives 0 rather than null or an exception.
            Assert.Equal(45, Share.GetClientPayDays("C1"));
            Assert.Equal(0, Share.GetClientPayDays("C3"));
            // The contract id HT00 matches both HT001 and HT002, and each row carries type,
            // business and client-type names.
            Hashtable contracts = Share.GetClientContract("HT00", "", "C1", "B1", "3", 0, 10, "", "");
            Assert.Equal("HT002,HT001", Column(contracts, "CONTRACTID"));
            Assert.Equal("临时合同,主合同", Column(contracts, "CONTRACTTYPENAME"));
            Assert.Equal("购销业务,购销业务", Column(contracts, "BUSTYPENAME"));
            Assert.Equal("小包场,小包场", Column(contracts, "CLIENTTYPENAME"));
            Hashtable detail = Share.GetClientContractDetail("HT001", 0, 10, "", "");
            Assert.Equal("专用发票", Column(detail, "MAKEINVOICETYPENAME"));
            Assert.Equal("有效", Column(detail, "STATENAME"));
        }

        [Fact]
        public void GoodsBrandsAndStock()
        {
            // A seventh argument of noncommodit narrows three goods to G003, and the eighth
            // argument with Pen narrows them to G002.
            Assert.Equal("G003,G002,G001", Column(Share.GetClientGoods("", "", 0, 10, "", ""), "GOODSID"));
            Assert.Equal("G003", Column(Share.GetClientGoods("", "", 0, 10, "", "", "noncommodit"), "GOODSID"));
            Assert.Equal("G002", Column(Share.GetClientGoods("", "Pen", 0, 10, "", "", "", "6902"), "GOODSID"));
            Hashtable stock = Share.GetGoodsStock("1", "B1", "W1", "1", "S1", "", 0, 10, "", "");
            Assert.Equal("G002,G001", Column(stock, "GOODSID"));
            // Decimals keep the scale of the result, so a stock of 4 reads 4.0000, while a RATE of
            // 0 prints as plain 0.
            Assert.Equal("4.0000,7.0000", Column(stock, "STOCKQUANTITY"));
            Assert.Equal("良品,良品", Column(stock, "GOODSSTATENAME"));
            DataTable all = Share.GetAllGoodsInfo("B1", "", "1", "S1", "", "1", "1", "0");
            Assert.Equal("G002,G001", Column(all, "GOODSID"));
            Assert.Equal("0,0.1300", Column(all, "RATE"));
            Assert.Equal("G001", Column(Share.GetGoodsInfo("Note", 0, 10, "", ""), "GOODSID"));
            Hashtable inventory = Share.GetGoodsInventoryInfo("-1", "", "", 0, 10, "", "");
            Assert.Equal("G004,G003,G002,G001", Column(inventory, "GOODSID"));
            // Goods with nothing to return show 0; the state names include a 停用 row for G004.
            Assert.Equal("0,6.0000,0,10.0000", Column(inventory, "CANRTCOUNT"));
            Assert.Equal("停用,启用,启用,启用", Column(inventory, "GOODSSTATENAME"));
            Assert.Equal("G001", Column(Share.GetGoodsInventoryInfo("B1", "W1", "", 0, 10, "", ""), "GOODSID"));
            Assert.Equal("BrandB,BrandA", Column(Share.GetProductBrandInfo("", 0, 10, "", ""), "BRANDNAME"));
            // The page arguments 0 and 1 are not applied: both brands come back and total is 2.
            Hashtable noPage = Share.GetProductBrandInfoNoPage("Brand", 0, 1, "", "");
            Assert.Equal("2,1", Column(noPage, "BRANDID"));
            Assert.Equal(2, noPage["total"]);
            // Brand names are keyed by brand id as text.
            Assert.Equal("BrandA", Share.GetAllProductBrandInfo()["1"]);
        }

        [Fact]
        public void Prices()
        {
            Hashtable contracts = Share.GetClientPriceContractID("", "", "C1", "B1", "3", 0, 10, "", "");
            Assert.Equal("HT001", Column(contracts, "CONTRACTID"));
            Assert.Equal("East Trade", Column(contracts, "CLIENTNAME"));
            Hashtable prices = Share.GetClientPrice("", "HT001", "1", "3", 0, 10, "", "");
            Assert.Equal("G002,G001", Column(prices, "GOODSID"));
            Assert.Equal("1.5000,9.0000", Column(prices, "TAXCONTRACTPRICE"));
            Assert.Equal("A级,A级", Column(prices, "LEVELNAME"));
            // One deposit price row, PR002, with its contract price above its cost price.
            Hashtable deposit = Share.GetClientDepositPrice("", "B1", "C2", "G001", "1", 0, 10, "", "");
            Assert.Equal("PR002", Column(deposit, "ORDERID"));
            Assert.Equal("8.0000", Column(deposit, "CONTRACTPRICE"));
            Assert.Equal("6.5000", Column(deposit, "COSTPRICE"));
        }

        [Fact]
        public void BuyPlanStatus()
        {
            // An empty id list gives an empty dictionary.
            Assert.Empty(Share.GetBuyPlanStatus(new List<string>(), "202612", "B1"));
            // K3 is missing from the keys, so ids with no plan row are left out rather than given
            // zero amounts.
            Dictionary<string, Dictionary<string, decimal>> status = Share.GetBuyPlanStatus(new List<string> { "K1", "K2", "K3" }, "202612", "B1");
            Assert.Equal(new[] { "K1", "K2" }, status.Keys.OrderBy(k => k));
            Assert.Equal(85m, status["K1"]["AVAILMONEY"]);
            Assert.Equal(10m, status["K1"]["BEYONDMONEY"]);
            Assert.Equal(50m, status["K2"]["BEUSEDMONEY"]);
        }

        [Fact]
        public void DepositAccountsAsSqlText()
        {
            // These methods return SQL text, which DbHelperOra runs either through the named-table
            // overload or through Tables[0].
            Assert.Equal("C1,C2", Column(DbHelperOra.Query(Share.GetClientContractedPartyByID("B1", "", "b.clientid", "asc"), "dt"), "CLIENTID"));
            Assert.Equal("C1", Column(DbHelperOra.Query(Share.GetClientContractedPartyByID("B1", "East", "", "")).Tables[0], "CLIENTID"));
            // GetClientInfoByID has five- and six-argument forms, and they match different
            // columns: DUTYMAN here and DEPOSITID next.
            Assert.Equal("Zhang", Column(DbHelperOra.Query(Share.GetClientInfoByID("B1", "Zh", "", "", "")).Tables[0], "DUTYMAN"));
            Assert.Equal("D2", Column(DbHelperOra.Query(Share.GetClientInfoByID("", "B1", "", "South", "", "")).Tables[0], "DEPOSITID"));
            Assert.Equal("500.00", Column(DbHelperOra.Query(Share.GetDutyManMoneyInfo("B1", "", "", "", "", "")).Tables[0], "NOWMONEY"));
            Assert.Equal("C1", Column(DbHelperOra.Query(Share.GetDutyManMoneyInfoNoPage("B1", "D1", "C1")).Tables[0], "CLIENTID"));
            // A name holding a single quote still runs and simply matches no rows.
            Assert.Empty(DbHelperOra.Query(Share.GetClientContractedPartyByID("B1", "O'Neil", "", "")).Tables[0].Rows.Cast<DataRow>());
        }

        [Fact]
        public void Menus()
        {
            Assert.Equal("销售,财务", Column(Share.GetSysModuleRate(), "MODULENAME"));
            Assert.Equal("P1,P2,P4", Sorted(Column(Share.GetSysSonModuleRate(), "PAGENO")));
            Assert.Equal("P1", Column(Share.GetSysPageRate("M1"), "PAGENO"));
            // An empty module id gives P1 and P4, where M1 gives P1 alone.
            Assert.Equal("P1,P4", Column(Share.GetSysPageRate(""), "PAGENO"));
            ShareMethod share = new ShareMethod();
            share.GetSysModuleRate();
            // An earlier GetSysModuleRate call on the same instance leaves the page look-up
            // unchanged.
            Assert.Equal("P1", Column(share.GetSysPageRate("M1"), "PAGENO"));
        }

        [Fact]
        public void ClientLogistics()
        {
            // With the third argument 0, paging is not applied: page 0 of size 1 still returns
            // both consignees.
            Assert.Equal("Zhou,Chen", Column(Share.GetClientLogistics("C1", "0", "0", "", 0, 1, "", ""), "CONSIGNEE"));
            // With the third argument 1, page 1 of size 1 holds only the second row, Chen, while
            // total is 2.
            Hashtable page = Share.GetClientLogistics("C1", "0", "1", "", 1, 1, "", "");
            Assert.Equal("Chen", Column(page, "CONSIGNEE"));
            Assert.Equal(2, page["total"]);
            // An empty id with the second argument 1 returns three consignees.
            Assert.Equal("Zhao,Wang,Li", Column(Share.GetClientLogistics("", "1", "0", "", 0, 1, "", ""), "CONSIGNEE"));
            // W1 with the text Wa narrows the rows to one address.
            Assert.Equal("仓库路1号", Column(Share.GetClientLogistics("W1", "1", "0", "Wa", 0, 1, "", ""), "ADDRESS"));
            // An unknown client gives null.
            Assert.Null(Share.GetClientLogistics("C9", "0", "0", "", 0, 1, "", ""));
        }
    }
}
