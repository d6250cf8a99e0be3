-- ShareBLL: the tables and views that the library's SQL reads and writes.
-- Plain SQL that Oracle and PostgreSQL both accept. A column compared with LIKE is varchar; a
-- column compared with a number, and every column joined to it, is integer.

-- Organs
create table sys_tb_organ (organid varchar(20), organname varchar(100), organrateid integer, state integer);
create table sal_tb_organrate (organrateid integer, organratename varchar(100));
create table sys_tb_organref (organid1 varchar(20), organid2 varchar(20), typeid integer);
create table et_sys_organ (organid varchar(20), organname varchar(100));

-- Clients
create table et_mar_clientinfo (clientid varchar(20), clientname varchar(100), finclientid varchar(20), bustype integer, clienttype integer);
create table et_mar_clientreforgan (clientid varchar(20), organid varchar(20), state integer);
create table et_mar_channeltype (channeltypeid integer, channeltypename varchar(100));
create table et_mar_clientlogistics (clientid varchar(20), consignee varchar(50), consigneetele varchar(30), address varchar(200));

-- Dictionary
create table et_sys_syswordbook (coding integer, codingname varchar(100));
create table et_sys_syswordbookdetail (coding integer, contentid integer, content varchar(100), state integer);

-- Regions
create table et_sys_province (provinceid varchar(20), provincename varchar(50));
create table et_sys_city (cityid varchar(20), cityname varchar(50), provinceid varchar(20));
create table et_sys_country (countryid varchar(20), countryname varchar(50), cityid varchar(20));

-- Storages and suppliers
create table et_mat_storage (storageid varchar(20), storagename varchar(100));
create table et_mat_organrefstorage (organid varchar(20), storageid varchar(20), state integer);
create table mat_tb_storage (storageid varchar(20), storagename varchar(100), dutyman varchar(50), tele varchar(30), addr varchar(200));
create table sys_tb_organrefstorage (organid varchar(20), storageid varchar(20), state integer, sequenceno integer);
create table et_mat_supplier (supplierid varchar(20), sulyname varchar(100));
create table et_mat_supplierreforgan (supplierid varchar(20), organid varchar(20));
create table et_mat_supplierdetail (supplierid varchar(20), brandid integer);
create table et_mat_buyinfo (orderid varchar(30), supplierid varchar(20), orderstate integer);
create table et_mat_buyplantatus (organid varchar(20), policynum varchar(20), codeid varchar(30),
    normalmoney numeric(18,2), beyondmoney numeric(18,2), summoney numeric(18,2),
    beusedmoney numeric(18,2), engrossmoney numeric(18,2), availmoney numeric(18,2));

-- Contracts
create table et_mar_maincontract (contractid varchar(30), contracttype integer, clientid varchar(20), organid varchar(20),
    orderstate integer, contractstate integer, settletype integer, dynamictime integer, summoney numeric(18,2),
    begindate timestamp(0), enddate timestamp(0));
create table et_mar_maincontractdetail (contractid varchar(30), makeinvoicetype integer, makeinvoicename varchar(100),
    managearea varchar(100), bankname varchar(100), aaccount varchar(50), taxcode varchar(50), kpaddress varchar(200),
    kpaccepter varchar(50), kpphone varchar(30), state integer);

-- Goods and stock
create table et_pdm_goodsinfo (goodsid varchar(30), goodscode varchar(30), goodsname varchar(200), goodssname varchar(100),
    brandid integer, sortid varchar(20), goodstype integer, nature integer, rate numeric(6,4), goodsstate integer,
    isexpiry integer, ftype varchar(50), oforigin varchar(100), grossweight numeric(18,4), boxgrossweight numeric(18,4), state integer);
create table pdm_tb_goodsinfo (goodsid varchar(30), goodscode varchar(30), goodssname varchar(100), brandid integer);
create table et_pdm_goodssort (sortid varchar(20), sortname varchar(100), state integer);
create table et_pdm_goodsreforgan (goodsid varchar(30), organid varchar(20));
create table mat_tb_stockcurrent (organid varchar(20), storageid varchar(20), goodsid varchar(30), goodsstate integer, quantity numeric(18,4));
-- The quantity of current stock that is not available, by send organ, storage, goods and state.
create table mat_v_currentstock_unable (sendorgan varchar(20), sendstorage varchar(20), goodsid varchar(30), goodsstate integer, quantity numeric(18,4));
create table et_mat_stockcurrent (organid varchar(20), storageid varchar(20), goodsid varchar(30), quantity numeric(18,4));

-- Prices
create table et_mar_clientpriceinfo (orderid varchar(30), contractid varchar(30), organid varchar(20), orderstate integer,
    begindate timestamp(0), enddate timestamp(0), auditdate timestamp(0));
create table et_mar_clientpricedetail (orderid varchar(30), contractid varchar(30), goodsid varchar(30), goodsname varchar(200),
    goodslevel integer, pricetype integer, bustype integer, orderstate integer, taxsettleprice numeric(18,4),
    taxretailprice numeric(18,4), rate numeric(6,4), bucklepoint numeric(18,4), taxcontractprice numeric(18,4));
create table sal_tb_maintenancecost (organid varchar(20), goodsid varchar(30), prices numeric(18,4));

-- Deposit accounts
create table et_mar_depositinfo (depositid varchar(20), deposit varchar(100), organid varchar(20), depositstate integer);
create table et_mar_clientrefdeposit (depositid varchar(20), clientid varchar(20), state integer);
create table et_fin_depositnowstatus (dutymanid varchar(20), availmoney numeric(18,2));

-- Menus
create table et_sys_module (moduleno varchar(20), modulename varchar(100));
create table et_sys_page (pageno varchar(20), pagename varchar(100), parentpageno varchar(20), state integer, ismunu integer);

-- Delivery info
create table mat_tb_trafficinfo (orderid varchar(30), address varchar(200), linkman varchar(50), mobile varchar(30),
    feeloan varchar(20), method varchar(50), senddate timestamp(0), arrdate timestamp(0), hours varchar(20), addressid varchar(20));
