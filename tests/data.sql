-- Rows for the look-up tests; the run starts from these alone.
do $$
declare t record;
begin
    for t in select tablename from pg_tables where schemaname = 'public' loop
        execute 'truncate ' || t.tablename;
    end loop;
end $$;

-- Organs: HQ rate 0, B1 rate 1, R2 rate 2, A3 rate 3, S4 another rate, X9 inactive.
insert into sal_tb_organrate values (0, '总部'), (1, '商业部'), (2, '大区'), (3, '地区'), (4, '门店');
insert into sys_tb_organ values ('HQ', '总部', 0, 1), ('B1', '商业部', 1, 1), ('R2', '大区', 2, 1),
    ('A3', '地区', 3, 1), ('S4', '门店', 4, 1), ('X9', '撤销机构', 4, 0);
insert into sys_tb_organref values ('B1', 'HQ', 11), ('R2', 'HQ', 11), ('B1', 'R2', 13), ('B1', 'A3', 14),
    ('B1', 'X9', 13), ('R2', 'A3', 23), ('A3', 'S4', 30);
insert into et_sys_organ values ('HQ', '总部'), ('B1', '商业部'), ('R2', '大区');

-- Clients
insert into et_mar_clientinfo values ('C1', 'East Trade', 'F1', 1, 1), ('C2', 'South Trade', 'F1', -3, 2),
    ('C3', 'Alpha Trading', 'F2', 0, 2), ('F1', 'Fin One', 'F1', 1, 2), ('F2', 'Fin Two', 'F2', 1, 2);
insert into et_mar_clientreforgan values ('C1', 'B1', 1), ('C2', 'B1', 1), ('C3', 'B1', 0), ('C3', 'R2', 1), ('F1', 'B1', 1);
insert into et_mar_channeltype values (1, '商超'), (2, '电商');
insert into et_mar_clientlogistics values ('C1', 'Chen', '139', '路1号'), ('C1', 'Zhou', '138', '路2号'), ('C2', 'Wu', '137', '路3号');

-- Dictionary
insert into et_sys_syswordbook values (2, '单据状态'), (13, '开票类型'), (20, '业务类型'), (21, '商品等级'), (22, '价格类型'),
    (24, '合同类型'), (27, '品牌'), (36, '状态'), (45, '商品类型'), (46, '商品属性'), (48, '商品状态'), (49, '是否有效期');
insert into et_sys_syswordbookdetail values (2, 3, '已审核', 1), (13, 1, '专用发票', 1),
    (20, -1, '全部', 1), (20, 1, '购销业务', 1), (20, -3, '代销业务', 1), (20, 0, '既购销也代销', 1), (20, 9, '停用业务', 0),
    (21, 1, 'A级', 1), (22, 1, '标准价', 1), (24, 1, '主合同', 1), (24, 2, '临时合同', 1),
    (27, 1, 'BrandA', 1), (27, 2, 'BrandB', 1), (36, 1, '有效', 1), (45, 1, '商品', 1), (45, 2, '非商品', 1),
    (46, 1, '自营', 1), (48, 1, '启用', 1), (48, 0, '停用', 1), (49, 0, '否', 1), (49, 1, '是', 1);

-- Regions
insert into et_sys_province values ('31', '上海'), ('44', '广东');
insert into et_sys_city values ('3101', '上海市', '31'), ('4401', '广州市', '44'), ('4403', '深圳市', '44');
insert into et_sys_country values ('440106', '天河区', '4401');

-- Storages and suppliers
insert into et_mat_storage values ('W1', '一号仓'), ('W2', '二号仓');
insert into et_mat_organrefstorage values ('B1', 'W1', 1), ('B1', 'W2', 1), ('R2', 'W2', 1), ('R2', 'W1', 0);
insert into mat_tb_storage values ('W1', '一号仓', 'Wang', '021-1', '仓库路1号'), ('W2', '二号仓', 'Li', '021-2', '仓库路2号'),
    ('W3', '三号仓', 'Zhao', '021-3', '仓库路3号');
insert into sys_tb_organrefstorage values ('B1', 'W2', 1, 1), ('B1', 'W1', 1, 2), ('B1', 'W3', 0, 3);
insert into et_mat_supplier values ('SP1', '供应商甲'), ('SP2', '供应商乙');
insert into et_mat_supplierreforgan values ('SP1', 'B1'), ('SP1', 'R2'), ('SP2', 'B1');
insert into et_mat_supplierdetail values ('SP1', 1), ('SP2', 1), ('SP2', 2);
insert into et_mat_buyinfo values ('PO001', 'SP1', 3), ('PO002', 'SP1', 3), ('PO101', 'SP2', 3);
insert into et_mat_buyplantatus values ('B1', '202612', 'K1', 100, 10, 110, 20, 5, 85), ('B1', '202612', 'K2', 50, 0, 50, 50, 0, 0),
    ('B1', '202611', 'K1', 1, 1, 1, 1, 1, 1), ('R2', '202612', 'K1', 1, 1, 1, 1, 1, 1);

-- Contracts
insert into et_mar_maincontract values ('HT001', 1, 'C1', 'B1', 3, 1, 1, 45, 10000, '2026-01-01', '2027-12-31'),
    ('HT002', 2, 'C1', 'B1', 3, 1, 1, 30, 5000, '2026-01-01', '2027-12-31'),
    ('HT003', 1, 'C3', 'R2', 1, 1, 1, 60, 800, '2026-01-01', '2027-12-31'),
    ('HT004', 1, 'C2', 'B1', 3, 1, 2, 30, 2000, '2026-01-01', '2027-12-31');
insert into et_mar_maincontractdetail values ('HT001', 1, 'East Trade', '上海', '工商银行', '6222', '9131', '上海路1号', '张三', '021-5', 1);

-- Goods and stock
insert into et_pdm_goodsinfo values
    ('G001', '6901', 'Notebook A4', 'Notebook', 1, 'S1', 1, 1, 0.13, 1, 0, 'A4', '上海', 0.5, 10, 3),
    ('G002', '6902', 'Pen blue', 'Pen', 1, 'S1', 1, 1, null, 1, 0, 'B', '上海', 0.1, 5, 3),
    ('G003', '6903', 'Gift bag', 'Bag', 2, 'S2', 2, 1, 0.13, 1, 1, 'L', '广州', 0.2, 4, 3),
    ('G004', '6904', 'Old pen', 'Old', 1, 'S1', 1, 1, 0.13, 0, 0, 'B', '上海', 0.1, 5, 3),
    ('G005', '6905', 'Draft pen', 'Draft', 1, 'S1', 1, 1, 0.13, 1, 0, 'B', '上海', 0.1, 5, 1);
insert into pdm_tb_goodsinfo values ('G001', '6901', 'Notebook', 1), ('G002', '6902', 'Pen', 1);
insert into et_pdm_goodssort values ('S1', '文具', 1), ('S2', '包装', 1);
insert into et_pdm_goodsreforgan values ('G001', 'B1'), ('G002', 'B1'), ('G003', 'R2');
insert into mat_tb_stockcurrent values ('B1', 'W1', 'G001', 1, 10), ('B1', 'W1', 'G002', 1, 4), ('B1', 'W2', 'G001', 2, 2);
insert into mat_v_currentstock_unable values ('B1', 'W1', 'G001', 1, 3);
insert into et_mat_stockcurrent values ('B1', 'W1', 'G001', 10), ('R2', 'W2', 'G003', 6);

-- Prices: PR002 is valid today only, PR003 ended yesterday.
insert into et_mar_clientpriceinfo values ('PR001', 'HT001', 'B1', 3, current_date - 10, current_date + 30, current_date - 11),
    ('PR002', 'HT004', 'B1', 3, current_date, current_date, current_date - 1),
    ('PR003', 'HT004', 'B1', 3, current_date - 30, current_date - 1, current_date - 31);
insert into et_mar_clientpricedetail values ('PR001', 'HT001', 'G001', 'Notebook A4', 1, 1, 1, 3, 8, 12, 0.13, 0, 9),
    ('PR001', 'HT001', 'G002', 'Pen blue', 1, 1, 1, 3, 1, 2, 0.13, 0, 1.5),
    ('PR002', 'HT004', 'G001', 'Notebook A4', 1, 1, -3, 3, 7, 12, 0.13, 0, 8),
    ('PR003', 'HT004', 'G001', 'Notebook A4', 1, 1, -3, 3, 7, 12, 0.13, 0, 7.5);
insert into sal_tb_maintenancecost values ('HQ', 'G001', 6.5);

-- Deposit accounts
insert into et_mar_depositinfo values ('D1', 'Zhang', 'B1', 1), ('D2', 'Li', 'B1', 1), ('D3', 'Closed', 'B1', 0);
insert into et_mar_clientrefdeposit values ('D1', 'C1', 1), ('D2', 'C2', 1), ('D3', 'C1', 1);
insert into et_fin_depositnowstatus values ('D1', 500), ('D2', 0);

-- Menus
insert into et_sys_module values ('M1', '销售'), ('M2', '财务');
insert into et_sys_page values ('P1', '订单', 'M1', 1, 1), ('P2', '订单明细', 'M1', 1, 0), ('P3', '旧页', 'M1', 0, 1), ('P4', '收款', 'M2', 1, 1);
