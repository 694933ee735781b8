-- Part of the SQL Server stand-in: the tables and columns the parts' SQL uses (public schema; the
-- rewriter drops "dbo."), the database's own functions they call, and a small seed. Loaded after
-- tsql_compat.sql into a fresh database on each start (stubs/start.sh).
-- Branches: '0000' head office (4 characters: sees every branch), '0001'/'0002' areas, and the stores,
-- 6 characters, whose first 4 name their area ('000101', '000102', '000201').

-- ---------------------------------------------------------------- base data
CREATE TABLE t_bd_branch_info (
  branch_no varchar(20) PRIMARY KEY, branch_name varchar(100), branch_clsno varchar(20), branch_man varchar(40),
  branch_tel varchar(40), branch_addr varchar(200), property varchar(2), status varchar(1) DEFAULT '1',
  isSupVisible varchar(1) DEFAULT '1', shop_id varchar(40), memo varchar(200));

CREATE TABLE t_sys_operator (oper_id varchar(20) PRIMARY KEY, oper_name varchar(40), oper_pw varchar(40), branch_no varchar(20), oper_status varchar(1) DEFAULT '1');

CREATE TABLE t_bd_item_cls (item_clsno varchar(20) PRIMARY KEY, item_clsname varchar(100), cls_parent varchar(20), item_flag varchar(1) DEFAULT '0');
CREATE TABLE t_bd_item_brand (item_brand varchar(20) PRIMARY KEY, item_brandname varchar(100), brand_parent varchar(20));
CREATE TABLE t_bd_supcust_info (
  supcust_no varchar(20) PRIMARY KEY, sup_name varchar(100), supcust_flag varchar(1), sub_no varchar(20), sup_addr varchar(200),
  sup_tel varchar(40), sup_man varchar(40), sale_way varchar(2), region_no varchar(20), status varchar(1) DEFAULT '1');
CREATE TABLE t_bd_base_code (type_no varchar(10), code_id varchar(20), code_name varchar(100), memo varchar(200), PRIMARY KEY (type_no, code_id));
CREATE TABLE t_bd_color_code (color_id varchar(20) PRIMARY KEY, color_name varchar(60), color_code varchar(20));
CREATE TABLE t_bd_size_code (size_id varchar(20) PRIMARY KEY, size_name varchar(60), size_code varchar(20));
CREATE TABLE t_bd_color_group (color_group_id varchar(20) PRIMARY KEY, color_group_name varchar(60));
CREATE TABLE t_bd_color_group_detail (color_group_id varchar(20), color_id varchar(20), sort_no int DEFAULT 0, PRIMARY KEY (color_group_id, color_id));
CREATE TABLE t_bd_size_group (size_group_id varchar(20) PRIMARY KEY, size_group_name varchar(60));
CREATE TABLE t_bd_size_group_detail (size_group_id varchar(20), size_id varchar(20), sort_no int DEFAULT 0, PRIMARY KEY (size_group_id, size_id));
CREATE TABLE t_bd_fabric_code (fabric_id varchar(20) PRIMARY KEY, fabric_name varchar(60));
CREATE TABLE t_bd_lining_code (lining_id varchar(20) PRIMARY KEY, lining_name varchar(60));
CREATE TABLE t_bd_fabric_component (item_no varchar(40), fabric_id varchar(20), fabric_rate numeric(16,4), memo varchar(100));
CREATE TABLE t_bd_lining_component (item_no varchar(40), lining_id varchar(20), lining_rate numeric(16,4), memo varchar(100));
CREATE TABLE t_bd_season_code (season_id varchar(20) PRIMARY KEY, season_name varchar(60));
CREATE TABLE t_bd_counter_info (counter_id varchar(20) PRIMARY KEY, counter_name varchar(60), status varchar(1) DEFAULT '1');

CREATE TABLE t_bd_item_info (
  item_no varchar(40) PRIMARY KEY, item_subno varchar(40), item_name varchar(100), item_subname varchar(100),
  item_clsno varchar(20), item_brand varchar(20), item_brandname varchar(100), item_rem varchar(40),
  item_size varchar(60), item_level varchar(20), item_supcust varchar(20), main_supcust varchar(20), unit_no varchar(20),
  build_date timestamp DEFAULT localtimestamp(3), modify_date timestamp DEFAULT localtimestamp(3), status varchar(1) DEFAULT '1',
  memo varchar(200), metrial_no varchar(20), inside_metrial varchar(60), fabric_no varchar(20), lining_no varchar(20),
  season_no varchar(20), year_no varchar(10), model varchar(60), product_area varchar(60), exec_standard varchar(60),
  safe_standard varchar(60), purchase_spec numeric(16,4) DEFAULT 1, shipment_spec numeric(16,4) DEFAULT 1,
  measure_flag varchar(1) DEFAULT '0', sale_flag varchar(1) DEFAULT '0', tags_price numeric(16,4), valid_days int DEFAULT 0,
  vip_acc_flag varchar(1) DEFAULT '1', online_code varchar(40),
  pro_code1 varchar(20), pro_code2 varchar(20), pro_code3 varchar(20), pro_code4 varchar(20), pro_code5 varchar(20),
  pro_code6 varchar(20), pro_code7 varchar(20), pro_code8 varchar(20), pro_code9 varchar(20),
  price numeric(16,4) DEFAULT 0, sale_price numeric(16,4) DEFAULT 0, base_price numeric(16,4) DEFAULT 0,
  vip_price numeric(16,4) DEFAULT 0, vip_price2 numeric(16,4) DEFAULT 0, vip_price3 numeric(16,4) DEFAULT 0,
  vip_price4 numeric(16,4) DEFAULT 0, vip_price5 numeric(16,4) DEFAULT 0, sale_min_price numeric(16,4) DEFAULT 0,
  trans_price numeric(16,4) DEFAULT 0, return_rate numeric(16,4) DEFAULT 0, sup_ly_rate numeric(16,4) DEFAULT 0,
  vip_acc_num numeric(16,4) DEFAULT 0, purchase_tax numeric(16,4) DEFAULT 0, sale_tax numeric(16,4) DEFAULT 0,
  po_cycle int DEFAULT 0, code_order varchar(20), combine_sta varchar(1) DEFAULT '0', item_counter varchar(20),
  item_stock varchar(1) DEFAULT '1', dpfm_type varchar(20), direct varchar(20), build_man varchar(20),
  last_modi_man varchar(20), other1 varchar(100), color_group_id varchar(20), size_group_id varchar(20));
CREATE TABLE t_bd_item_barcode (
  item_no varchar(40), item_barcode varchar(40), color_code varchar(20), size_code varchar(20), color_id varchar(20),
  size_id varchar(20), PRIMARY KEY (item_no, item_barcode));
CREATE TABLE t_bd_branch_mainsup (branch_no varchar(20), item_no varchar(40), supcust_no varchar(20));
CREATE TABLE t_bd_auto_subno (item_clsno varchar(20), auto_num int, num1 int DEFAULT 0, PRIMARY KEY (item_clsno, auto_num));
CREATE TABLE t_bd_payment_info (pay_way varchar(10) PRIMARY KEY, pay_name varchar(40), pay_flag varchar(1) DEFAULT '0', rate numeric(16,4) DEFAULT 1, pay_memo varchar(100));

-- branch prices and sale flags override the item's own
CREATE TABLE t_pc_branch_price (
  branch_no varchar(20), item_no varchar(40), price numeric(16,4), sale_price numeric(16,4), base_price numeric(16,4),
  vip_price numeric(16,4), vip_price2 numeric(16,4), vip_price3 numeric(16,4), vip_price4 numeric(16,4), vip_price5 numeric(16,4),
  sale_flag varchar(1), PRIMARY KEY (branch_no, item_no));
CREATE TABLE t_im_stock_target (branch_no varchar(20), item_no varchar(40), min_qty numeric(16,4), max_qty numeric(16,4));

-- ---------------------------------------------------------------- sheets
CREATE TABLE t_pc_price_flow_master (
  sheet_no varchar(40) PRIMARY KEY, trans_no varchar(4), branch_no varchar(20), branch_flag varchar(1), branch_list varchar(2000),
  approve_flag varchar(1) DEFAULT '0', work_date timestamp, oper_date timestamp, oper_id varchar(20), confirm_man varchar(20), other1 varchar(200), memo varchar(200));
CREATE TABLE t_pc_price_flow_detail (
  sheet_no varchar(40), item_no varchar(40), old_price numeric(16,4), new_price numeric(16,4), new_price1 numeric(16,4),
  new_price2 numeric(16,4), new_price3 numeric(16,4), new_vip2 numeric(16,4), new_vip3 numeric(16,4), new_vip4 numeric(16,4),
  new_vip5 numeric(16,4), memo varchar(200));

CREATE TABLE t_pm_sheet_master (
  sheet_no varchar(40) PRIMARY KEY, trans_no varchar(4), branch_no varchar(20), d_branch_no varchar(20), supcust_no varchar(20),
  approve_flag varchar(1) DEFAULT '0', work_date timestamp, oper_date timestamp, oper_id varchar(20), memo varchar(200), other1 varchar(200));
CREATE TABLE t_pm_sheet_detail (sheet_no varchar(40), item_no varchar(40), real_qty numeric(16,4), large_qty numeric(16,4), qty numeric(16,4), price numeric(16,4));
CREATE TABLE t_wm_sheet_master (LIKE t_pm_sheet_master INCLUDING ALL);
CREATE TABLE t_wm_sheet_detail (LIKE t_pm_sheet_detail);
CREATE TABLE t_im_sheet_master (LIKE t_pm_sheet_master INCLUDING ALL);
CREATE TABLE t_im_sheet_detail (LIKE t_pm_sheet_detail);
CREATE TABLE t_im_sheet_barcode_qty (sheet_no varchar(40), item_no varchar(40), item_barcode varchar(40), qty numeric(16,4));
CREATE TABLE t_im_check_master (LIKE t_pm_sheet_master INCLUDING ALL);
CREATE TABLE t_im_check_detail (sheet_no varchar(40), item_no varchar(40), real_qty numeric(16,4), recheck_qty numeric(16,4), large_qty numeric(16,4));
CREATE TABLE t_im_pdjin (sheet_no varchar(40), branch_no varchar(20), item_no varchar(40), check_qty numeric(16,4), sheet_flag varchar(1) DEFAULT '0', iPDANo varchar(20), oper_date timestamp DEFAULT localtimestamp(3));

CREATE TABLE t_dm_sheet_master (
  sheet_no varchar(40) PRIMARY KEY, trans_no varchar(4), approve_flag varchar(1) DEFAULT '0', start_date timestamp, end_date timestamp,
  oper_date timestamp, oper_man varchar(20), memo varchar(200));
CREATE TABLE t_dm_sheet_detail (sheet_no varchar(40), item_no varchar(40), spec_saleprice numeric(16,4), limit_qty numeric(16,4), stop_flag varchar(1) DEFAULT '0');
CREATE TABLE t_dm_sheet_branch (sheet_no varchar(40), branch_no varchar(20));

CREATE TABLE t_rm_plan_master (
  plan_no varchar(40) PRIMARY KEY, rule_no varchar(10), approve_flag varchar(1) DEFAULT '0', begin_date timestamp, end_date timestamp,
  oper_date timestamp, oper_man varchar(20), plan_memo varchar(200), range_flag varchar(1), week varchar(7) DEFAULT '1111111');
CREATE TABLE t_rm_plan_detail (plan_no varchar(40), row_id int, rule_para varchar(20), rule_val varchar(60), stop_flag varchar(1) DEFAULT '0');
CREATE TABLE t_rm_plan_branch (plan_no varchar(40), branch_no varchar(20));

CREATE TABLE t_rm_vip_plusmaster (sheet_no varchar(40) PRIMARY KEY, approve_flag varchar(1) DEFAULT '0', branch_clsno varchar(20), start_date timestamp, end_date timestamp, oper_date timestamp, oper_man varchar(20), memo varchar(200));
CREATE TABLE t_rm_vip_plusdetail (sheet_no varchar(40), item_no varchar(40), plus_price numeric(16,4));
CREATE TABLE t_rm_vip_plusmaster_branch (sheet_no varchar(40), branch_no varchar(20));

CREATE TABLE t_rm_vip_speprice_master (sheet_no varchar(40) PRIMARY KEY, approve_flag varchar(1) DEFAULT '0', begin_date timestamp, end_date timestamp, oper_date timestamp, oper_man varchar(20), sheet_memo varchar(200));
CREATE TABLE t_rm_vip_speprice_detail (sheet_no varchar(40), item_no varchar(40), sale_price numeric(16,4), vip_sheet_qty numeric(16,4));
CREATE TABLE t_rm_vip_speprice_branch (sheet_no varchar(40), branch_no varchar(20));

CREATE TABLE t_ipad_pos_pricetag_master (sheet_no varchar(40) PRIMARY KEY, branch_no varchar(20), oper_date timestamp, use_flag varchar(1) DEFAULT '0', print_flag varchar(1) DEFAULT '0');
CREATE TABLE t_ipad_pos_pricetag_detail (sheet_no varchar(40), flow_id int, item_no varchar(40), real_qty numeric(16,4), large_qty numeric(16,4), valid_price numeric(16,4));

-- sheets marked for automatic price-tag printing (009 Model AutoPrintDTO)
CREATE TABLE t_sys_autoprint (
  sheet_no varchar(40), trans_no varchar(4), branch_no varchar(20), print_flag varchar(1) DEFAULT '0', printed_num int DEFAULT 0,
  create_date timestamp DEFAULT localtimestamp(3), oper_date timestamp DEFAULT localtimestamp(3), PRIMARY KEY (sheet_no, branch_no));

-- ---------------------------------------------------------------- members
CREATE TABLE t_rm_vip_type (type_id varchar(10) PRIMARY KEY, type_name varchar(40), saving_flag varchar(1) DEFAULT '0', acc_flag varchar(1) DEFAULT '1', discount numeric(16,4) DEFAULT 1, sale_way varchar(2) DEFAULT '0', price_type varchar(2) DEFAULT '0');
CREATE TABLE t_rm_vip_info (
  card_id varchar(40) PRIMARY KEY, card_no varchar(40), card_type varchar(10), vip_name varchar(60), vip_sex varchar(4), vip_add varchar(200),
  vip_zip varchar(20), vip_tel varchar(40), vip_email varchar(60), vip_tax numeric(16,4) DEFAULT 0, card_status varchar(1) DEFAULT '0',
  oper_id varchar(20), oper_date timestamp DEFAULT localtimestamp(3), vip_start_date timestamp, vip_end_date timestamp, use_num int DEFAULT 0,
  birthday timestamp, social_id varchar(40), save_amt numeric(16,4) DEFAULT 0, residual_amt varchar(40), consum_amt numeric(16,4) DEFAULT 0,
  consum_count int DEFAULT 0, company varchar(100), duty varchar(40), degree varchar(40), mobile varchar(40), homeplace varchar(100),
  reg_place varchar(100), live_place varchar(100), marriage varchar(10), salary_level varchar(20), nation varchar(20), height varchar(10),
  weight varchar(10), blood_type varchar(10), favor varchar(100), acc_num numeric(16,4) DEFAULT 0, dec_num numeric(16,4) DEFAULT 0,
  pass varchar(40), modify_date timestamp, com_flag varchar(1) DEFAULT '0', photo bytea, memo varchar(200), father_card varchar(40),
  item_amt numeric(16,4) DEFAULT 0, branch_no varchar(20), sav_start_date timestamp, sav_end_date timestamp, source_card_id varchar(40),
  vip_add1 varchar(200), vip_add2 varchar(200), annex_property1 varchar(100), annex_property2 varchar(100), annex_property3 varchar(100),
  annex_property4 varchar(100), annex_property5 varchar(100), annex_property6 varchar(100), annex_property7 varchar(100),
  annex_property8 varchar(100), annex_property9 varchar(100), annex_property10 varchar(100), picture_type varchar(10),
  vip_spec_date1 timestamp, vip_spec_date2 timestamp, vip_spec_date3 timestamp, bth_flag varchar(1) DEFAULT '0',
  vip_credentials varchar(40), vip_work varchar(60), vip_intent varchar(100), pur_hobbies varchar(100), characteristics varchar(100), num3 numeric(16,4));
CREATE TABLE t_rm_vip_amt_set (low_amt numeric(16,4), high_amt numeric(16,4), favourable_amt numeric(16,4));
CREATE TABLE t_rm_vip_savelist (
  card_id varchar(40), card_no varchar(40), card_type varchar(10), branch_no varchar(20), flow_no varchar(40), db_flag varchar(1),
  consum_amt numeric(16,4), remain_amt numeric(16,4), oper_des varchar(100), oper_type varchar(2), oper_id varchar(20),
  ope_date timestamp, real_amt numeric(16,4), fav_amt numeric(16,4), memo varchar(200));
CREATE TABLE t_rm_payflow (
  flow_id int, flow_no varchar(40), sale_amount numeric(16,4), branch_no varchar(20), pay_way varchar(10), sell_way varchar(2),
  card_no varchar(40), coin_no varchar(10), coin_rate numeric(16,4), pay_amount numeric(16,4), oper_id varchar(20),
  oper_date timestamp, memo varchar(200), voucher_no varchar(40), shift_no varchar(10));

-- ---------------------------------------------------------------- system
CREATE TABLE t_sys_system (sys_var_id varchar(60) PRIMARY KEY, sys_var_name varchar(100), sys_var_value varchar(200), branch_no varchar(20));
CREATE TABLE t_sys_sheetno_flow (sheet_id varchar(10), branch_no varchar(20), sheet_value int DEFAULT 0, temp_value int DEFAULT 0, last_time timestamp, PRIMARY KEY (sheet_id, branch_no));

-- ---------------------------------------------------------------- functions
-- Price of an item by price column name (price, sale_price, base_price, vip_price, vip_price2..5);
-- a branch's own price in t_pc_branch_price wins over the item's. The 4th argument is kept for its callers.
CREATE FUNCTION fn_get_item_price(p_item text, p_kind text, p_branch text, p_flag text DEFAULT '0') RETURNS numeric
LANGUAGE plpgsql STABLE AS $$
DECLARE k text := lower(trim(p_kind)); v numeric;
BEGIN
  IF k NOT IN ('price', 'sale_price', 'base_price', 'vip_price', 'vip_price2', 'vip_price3', 'vip_price4', 'vip_price5') THEN
    RAISE EXCEPTION 'fn_get_item_price: unknown price kind %', p_kind;
  END IF;
  EXECUTE format('SELECT %I FROM t_pc_branch_price WHERE item_no = $1 AND branch_no = $2', k) INTO v USING p_item, p_branch;
  IF v IS NULL THEN
    EXECUTE format('SELECT %I FROM t_bd_item_info WHERE item_no = $1', k) INTO v USING p_item;
  END IF;
  RETURN v;
END$$;
CREATE FUNCTION fn_get_branch_price(p_item text, p_kind text, p_branch text) RETURNS numeric
LANGUAGE sql STABLE AS 'SELECT fn_get_item_price($1, $2, $3, ''0'')';
-- Sale flag of an item at a branch (the branch's flag wins).
CREATE FUNCTION fn_get_item_saleflag(p_item text, p_kind text, p_branch text) RETURNS varchar
LANGUAGE sql STABLE AS $$
  SELECT coalesce((SELECT sale_flag FROM t_pc_branch_price WHERE item_no = $1 AND branch_no = $3),
                  (SELECT sale_flag FROM t_bd_item_info WHERE item_no = $1))$$;
CREATE FUNCTION fn_get_item_name(p_item text) RETURNS varchar LANGUAGE sql STABLE AS 'SELECT item_name FROM t_bd_item_info WHERE item_no = $1';
CREATE FUNCTION fn_get_color_name(p_code text) RETURNS varchar LANGUAGE sql STABLE AS
  'SELECT coalesce((SELECT color_name FROM t_bd_color_code WHERE color_id = $1), (SELECT min(color_name) FROM t_bd_color_code WHERE color_code = $1))';
CREATE FUNCTION fn_get_size_name(p_code text) RETURNS varchar LANGUAGE sql STABLE AS
  'SELECT coalesce((SELECT size_name FROM t_bd_size_code WHERE size_id = $1), (SELECT min(size_name) FROM t_bd_size_code WHERE size_code = $1))';
CREATE FUNCTION fn_get_oper_name(p_oper text) RETURNS varchar LANGUAGE sql STABLE AS
  'SELECT coalesce((SELECT oper_name FROM t_sys_operator WHERE oper_id = $1), $1)';
-- split('a,b', ',') -> rows of column col
CREATE FUNCTION split(p_text text, p_sep text) RETURNS TABLE (col varchar) LANGUAGE sql IMMUTABLE AS
  'SELECT trim(x)::varchar FROM unnest(string_to_array($1, $2)) AS x WHERE trim(x) <> ''''';
-- Help code: the pinyin initial of each Chinese character (by the GB2312 level-1 code ranges, which are
-- in pinyin order), letters and digits kept in upper case, everything else left out.
CREATE FUNCTION f_get_zjm(p_text text) RETURNS varchar LANGUAGE plpgsql IMMUTABLE AS $$
DECLARE
  res text := ''; ch text; b bytea; code int; i int;
  starts int[] := ARRAY[x'B0A1'::int, x'B0C5'::int, x'B2C1'::int, x'B4EE'::int, x'B6EA'::int, x'B7A2'::int, x'B8C1'::int,
                        x'B9FE'::int, x'BBF7'::int, x'BFA6'::int, x'C0AC'::int, x'C2E8'::int, x'C4C3'::int, x'C5B6'::int,
                        x'C5BE'::int, x'C6DA'::int, x'C8BB'::int, x'C8F6'::int, x'CBFA'::int, x'CDDA'::int, x'CEF4'::int,
                        x'D1B9'::int, x'D4D1'::int, x'D7FA'::int];
  letters text := 'ABCDEFGHJKLMNOPQRSTWXYZ';
BEGIN
  IF p_text IS NULL THEN RETURN NULL; END IF;
  FOR i IN 1 .. length(p_text) LOOP
    ch := substr(p_text, i, 1);
    IF ch ~ '^[A-Za-z0-9]$' THEN res := res || upper(ch); CONTINUE; END IF;
    BEGIN
      b := convert_to(ch, 'GBK');
    EXCEPTION WHEN others THEN CONTINUE;
    END;
    IF length(b) <> 2 THEN CONTINUE; END IF;
    code := get_byte(b, 0) * 256 + get_byte(b, 1);
    FOR k IN 1 .. 23 LOOP
      IF code >= starts[k] AND code < starts[k + 1] THEN res := res || substr(letters, k, 1); EXIT; END IF;
    END LOOP;
  END LOOP;
  RETURN res;
END$$;

-- ---------------------------------------------------------------- seed
INSERT INTO t_bd_branch_info (branch_no, branch_name, branch_clsno, property, isSupVisible, shop_id) VALUES
 ('0000', '总部', '00', '0', '1', 'S0000'), ('0001', '华东区', '01', '1', '1', 'S0001'), ('0002', '华南区', '02', '1', '0', 'S0002'),
 ('000101', '上海一店', '0101', '2', '1', 'S000101'), ('000102', '上海二店', '0101', '2', '1', 'S000102'), ('000201', '广州一店', '0201', '2', '0', 'S000201');
INSERT INTO t_sys_operator VALUES ('1001', '管理员', '', '0000', '1'), ('1002', '张店长', '', '000101', '1');

INSERT INTO t_bd_item_cls VALUES ('01', '服装', '', '0'), ('0101', '上衣', '01', '0'), ('0102', '裤装', '01', '0'), ('02', '食品', '', '0'), ('0201', '饮料', '02', '0');
INSERT INTO t_bd_item_brand VALUES ('B01', '凡德威', ''), ('B02', '清泉', '');
INSERT INTO t_bd_supcust_info (supcust_no, sup_name, supcust_flag, sub_no, sup_addr, sup_tel, sup_man, sale_way) VALUES
 ('S001', '杭州服饰有限公司', 'S', '01', '杭州市西湖区文三路1号', '0571-88880001', '王经理', 'A'),
 ('S002', '广州饮品贸易公司', 'S', '02', '广州市天河区体育西路2号', '020-66660002', '李经理', 'B'),
 ('C001', '散客', 'C', '', '', '', '', '');
INSERT INTO t_bd_base_code VALUES
 ('CO', '01', '红色', ''), ('CO', '02', '蓝色', ''), ('SI', '01', 'M', ''), ('SI', '02', 'L', ''), ('ME', '01', '纯棉', ''),
 ('S1', '01', '休闲', ''), ('S1', '02', '商务', ''), ('S2', '01', '春夏', ''), ('S3', '01', '合格', ''),
 ('S4', '01', 'A类', ''), ('S5', '01', '常规', ''), ('S6', '01', '国产', '');
INSERT INTO t_bd_color_code VALUES ('01', '红色', 'R'), ('02', '蓝色', 'B'), ('03', '黑色', 'K');
INSERT INTO t_bd_size_code VALUES ('01', 'M', 'M'), ('02', 'L', 'L'), ('03', 'XL', 'XL');
INSERT INTO t_bd_color_group VALUES ('G1', '基础色'), ('G2', '深色');
INSERT INTO t_bd_color_group_detail VALUES ('G1', '01', 1), ('G1', '02', 2), ('G2', '03', 1);
INSERT INTO t_bd_size_group VALUES ('Z1', '男装尺码'), ('Z2', '大码');
INSERT INTO t_bd_size_group_detail VALUES ('Z1', '01', 1), ('Z1', '02', 2), ('Z2', '03', 1);
INSERT INTO t_bd_fabric_code VALUES ('F01', '棉'), ('F02', '涤纶');
INSERT INTO t_bd_lining_code VALUES ('L01', '真丝'), ('L02', '棉布');
INSERT INTO t_bd_fabric_component VALUES ('1001', 'F01', 95, ''), ('1001', 'F02', 5, '');
INSERT INTO t_bd_lining_component VALUES ('1001', 'L02', 100, '');
INSERT INTO t_bd_season_code VALUES ('01', '春季'), ('02', '夏季'), ('03', '秋季'), ('04', '冬季');
INSERT INTO t_bd_counter_info VALUES ('C01', '一号柜', '1'), ('C02', '二号柜', '1'), ('C09', '停用柜', '0');

INSERT INTO t_bd_item_info (item_no, item_subno, item_name, item_subname, item_clsno, item_brand, item_brandname, item_rem, item_size,
  item_supcust, main_supcust, unit_no, build_date, status, memo, metrial_no, fabric_no, lining_no, season_no, year_no, model,
  product_area, exec_standard, safe_standard, measure_flag, sale_flag, tags_price, vip_acc_flag, online_code,
  pro_code1, pro_code2, pro_code3, pro_code4, pro_code5, pro_code6,
  price, sale_price, base_price, vip_price, vip_price2, vip_price3, vip_price4, vip_price5) VALUES
 ('1001', '6901001', '纯棉T恤', 'T恤', '0101', 'B01', '凡德威', 'TX', 'M-XL', 'S001', 'S001', '件', localtimestamp(3) - interval '3 day', '1', '',
  '01', 'F01', 'L02', '02', '2024', 'FDW-T01', '浙江杭州', 'GB/T 22849', 'B类', '0', '0', 99.00, '1', 'ON1001',
  '01', '01', '01', '01', '01', '01', 45.00, 99.00, 70.00, 89.00, 85.00, 80.00, 75.00, 70.00),
 ('1002', '6901002', '休闲长裤', '长裤', '0102', 'B01', '凡德威', 'XXK', '29-34', 'S001', 'S001', '条', localtimestamp(3) - interval '40 day', '1', '',
  '01', 'F02', 'L01', '03', '2024', 'FDW-K02', '浙江杭州', 'FZ/T 81007', 'B类', '0', '0', 199.00, '1', 'ON1002',
  '02', '01', '01', '01', '01', '01', 90.00, 199.00, 150.00, 179.00, 170.00, 160.00, 150.00, 140.00),
 ('2001', '6902001', '矿泉水550ml', '矿泉水', '0201', 'B02', '清泉', 'KQS', '550ml', 'S002', 'S002', '瓶', localtimestamp(3) - interval '1 day', '1', '',
  '', '', '', '', '2024', '', '广东广州', 'GB 8537', '', '0', '0', 2.00, '1', 'ON2001',
  '', '', '', '', '', '', 0.80, 2.00, 1.50, 1.80, 1.80, 1.80, 1.80, 1.80),
 ('2002', '6902002', '散装咖啡豆', '咖啡豆', '0201', 'B02', '清泉', 'SZKFD', '500g', 'S002', 'S002', '千克', localtimestamp(3) - interval '2 day', '1', '',
  '', '', '', '', '2024', '', '云南', 'GB/T 18007', '', '1', '3', 120.00, '0', 'ON2002',
  '', '', '', '', '', '', 60.00, 120.00, 100.00, 110.00, 110.00, 110.00, 110.00, 110.00);
INSERT INTO t_bd_item_barcode (item_no, item_barcode, color_code, size_code, color_id, size_id) VALUES
 ('1001', '6901001', '', '', '', ''), ('1001', '69010010101', '01', '01', '01', '01'), ('1001', '69010010102', '01', '02', '01', '02'),
 ('1001', '69010010201', '02', '01', '02', '01'), ('1002', '6901002', '', '', '', ''), ('1002', '69010020303', '03', '03', '03', '03'),
 ('2001', '6902001', '', '', '', ''), ('2002', '6902002', '', '', '', '');
INSERT INTO t_bd_branch_mainsup VALUES ('000101', '1001', 'S001'), ('000101', '2001', 'S002');
INSERT INTO t_bd_auto_subno VALUES ('0101', 1, 1001), ('0101', 2, 6901001);
INSERT INTO t_pc_branch_price (branch_no, item_no, price, sale_price, vip_price, sale_flag) VALUES
 ('000101', '1001', NULL, 95.00, 85.00, '0'), ('000102', '2001', NULL, NULL, NULL, '2');
INSERT INTO t_im_stock_target VALUES ('000101', '1001', 5, 50), ('000101', '2001', 24, 240);
INSERT INTO t_bd_payment_info VALUES
 ('RMB', '人民币', '0', 1, '系统默认'), ('ZFB', '支付宝', '0', 1, '系统默认'), ('WXF', '微信支付', '0', 1, '系统默认'),
 ('CRD', '银行卡', '0', 1, '系统默认'), ('WZF', '网站支付', '0', 1, '系统默认'), ('QUA', '购物券', '0', 1, '商场券'), ('OLD', '停用方式', '1', 1, '');

-- one approved sheet of each type the price print lists, dated yesterday
INSERT INTO t_pc_price_flow_master VALUES
 ('PX000101000001', 'PX', '0000', '1', '000101,000102', '1', localtimestamp(0) - interval '1 day', localtimestamp(3) - interval '1 day', '1001', '1001', '夏季调价', '');
INSERT INTO t_pc_price_flow_detail VALUES
 ('PX000101000001', '1001', 99.00, 89.00, 60.00, 40.00, 79.00, 78.00, 77.00, 76.00, 75.00, ''),
 ('PX000101000001', '2001', 2.00, 2.50, 1.60, 0.90, 2.20, 2.20, 2.20, 2.20, 2.20, '');
INSERT INTO t_pm_sheet_master VALUES
 ('PI000101000001', 'PI', '000101', '000101', 'S001', '1', localtimestamp(0) - interval '1 day', localtimestamp(3) - interval '1 day', '1001', '采购入库', '采购入库'),
 ('PO000101000001', 'PO', '000101', '000101', 'S002', '1', localtimestamp(0) - interval '1 day', localtimestamp(3) - interval '1 day', '1001', '采购订单', '采购订单');
INSERT INTO t_pm_sheet_detail VALUES ('PI000101000001', '1001', 3, 0, 3, 45.00), ('PI000101000001', '2001', 24, 1, 24, 0.80),
 ('PO000101000001', '2001', 48, 2, 48, 0.80), ('PO000101000001', '2002', 2.5, 0, 2.5, 60.00);
INSERT INTO t_im_sheet_master VALUES
 ('MI000101000001', 'MI', '0001', '000101', '', '1', localtimestamp(0) - interval '1 day', localtimestamp(3) - interval '1 day', '1001', '调入', '调入'),
 ('DI000101000001', 'DI', '000101', '000101', '', '1', localtimestamp(0) - interval '1 day', localtimestamp(3) - interval '1 day', '1001', '配送入库', '配送入库'),
 ('MO000101000001', 'MO', '000101', '000102', '', '1', localtimestamp(0) - interval '1 day', localtimestamp(3) - interval '1 day', '1001', '调出', '调出'),
 ('DO000101000001', 'DO', '000101', '000102', '', '1', localtimestamp(0) - interval '1 day', localtimestamp(3) - interval '1 day', '1001', '配送出库', '配送出库');
INSERT INTO t_im_sheet_detail VALUES
 ('MI000101000001', '1001', 2, 0, 2, 45.00), ('DI000101000001', '1002', 4, 0, 4, 90.00), ('DI000101000001', '2001', 12, 0, 12, 0.80),
 ('MO000101000001', '1001', 1, 0, 1, 45.00), ('DO000101000001', '2001', 6, 0, 6, 0.80);
INSERT INTO t_im_sheet_barcode_qty VALUES
 ('PI000101000001', '1001', '69010010101', 2), ('PI000101000001', '1001', '69010010201', 1), ('MI000101000001', '1001', '69010010102', 2),
 ('DI000101000001', '1002', '69010020303', 4), ('MO000101000001', '1001', '69010010101', 1), ('DO000101000001', '2001', '6902001', 6);
INSERT INTO t_im_check_master VALUES
 ('CR000101000001', 'CR', '000101', '000101', '', '1', localtimestamp(0) - interval '1 day', localtimestamp(3) - interval '1 day', '1001', '月末盘点', '月末盘点');
INSERT INTO t_im_check_detail VALUES ('CR000101000001', '1001', 10, 10, 0), ('CR000101000001', '2001', 30, 29, 1);
INSERT INTO t_wm_sheet_master VALUES
 ('SO000101000001', 'SO', '000101', '000101', 'C001', '1', localtimestamp(0) - interval '1 day', localtimestamp(3) - interval '1 day', '1001', '批发出库', '批发出库');
INSERT INTO t_wm_sheet_detail VALUES ('SO000101000001', '1002', 5, 0, 5, 150.00);
INSERT INTO t_im_pdjin VALUES ('I000101000001', '000101', '1001', 8, '0', 'PDA01', localtimestamp(3) - interval '1 day'),
 ('I000101000001', '000101', '2001', 20, '0', 'PDA01', localtimestamp(3) - interval '1 day');
INSERT INTO t_dm_sheet_master VALUES
 ('DM000101000001', 'DM', '1', localtimestamp(0) - interval '2 day', localtimestamp(0) + interval '10 day', localtimestamp(3) - interval '1 day', '1001', '周末特价');
INSERT INTO t_dm_sheet_detail VALUES ('DM000101000001', '1001', 79.00, 2, '0'), ('DM000101000001', '2001', 1.50, 10, '0');
INSERT INTO t_dm_sheet_branch VALUES ('DM000101000001', '000101'), ('DM000101000001', '000102');
INSERT INTO t_rm_plan_master VALUES
 ('PS000101000001', 'PS', '1', localtimestamp(0) - interval '2 day', localtimestamp(0) + interval '10 day', localtimestamp(3) - interval '1 day', '1001', '会员限时特价', '1', '1111111');
INSERT INTO t_rm_plan_detail VALUES
 ('PS000101000001', 1, 'ITEM1', '1001', '0'), ('PS000101000001', 1, 'T2', '5', '0'), ('PS000101000001', 1, 'R1', '69.00', '0'),
 ('PS000101000001', 2, 'ITEM1', '2001', '0'), ('PS000101000001', 2, 'T2', '20', '0'), ('PS000101000001', 2, 'R1', '1.20', '0');
INSERT INTO t_rm_plan_branch VALUES ('PS000101000001', '000101'), ('PS000101000001', '000102');
INSERT INTO t_rm_vip_plusmaster VALUES
 ('VP000101000001', '1', '0101', localtimestamp(0) - interval '2 day', localtimestamp(0) + interval '10 day', localtimestamp(3) - interval '1 day', '1001', '会员加价购');
INSERT INTO t_rm_vip_plusdetail VALUES ('VP000101000001', '1001', 10.00), ('VP000101000001', '2001', 0.50);
INSERT INTO t_rm_vip_plusmaster_branch VALUES ('VP000101000001', '000101');
INSERT INTO t_rm_vip_speprice_master VALUES
 ('VS000101000001', '1', localtimestamp(0) - interval '2 day', localtimestamp(0) + interval '10 day', localtimestamp(3) - interval '1 day', '1001', '会员特价');
INSERT INTO t_rm_vip_speprice_detail VALUES ('VS000101000001', '1002', 159.00, 3), ('VS000101000001', '2002', 99.00, 5);
INSERT INTO t_rm_vip_speprice_branch VALUES ('VS000101000001', '000101');
INSERT INTO t_ipad_pos_pricetag_master VALUES ('IP000101000001', '000101', localtimestamp(3) - interval '1 day', '0', '0');
INSERT INTO t_ipad_pos_pricetag_detail VALUES ('IP000101000001', 1, '1001', 2, 0, 99.00), ('IP000101000001', 2, '2001', 5, 0, 2.00);

INSERT INTO t_sys_autoprint (sheet_no, trans_no, branch_no, print_flag, printed_num, create_date, oper_date) VALUES
 ('PX000101000001', 'PX', '000101', '0', 0, localtimestamp(3) - interval '1 day', localtimestamp(3) - interval '1 day'),
 ('PI000101000001', 'PI', '000101', '0', 0, localtimestamp(3) - interval '1 day', localtimestamp(3) - interval '1 day'),
 ('DM000101000001', 'DM', '000101', '1', 1, localtimestamp(3) - interval '1 day', localtimestamp(3) - interval '1 hour'),
 ('PX000101000001', 'PX', '000102', '0', 0, localtimestamp(3) - interval '1 day', localtimestamp(3) - interval '1 day'),
 ('DO000101000001', 'DO', '000102', '0', 0, localtimestamp(3) - interval '1 day', localtimestamp(3) - interval '1 day');

-- members: residual_amt holds the amount scrambled as 015 ComFunc.EncryptMoney writes it
-- ('86420.1' = 500, '@>::869280-' = 1280.50, ',' = 0)
INSERT INTO t_rm_vip_type VALUES ('01', '普通卡', '0', '1', 1), ('02', '储值卡', '1', '1', 0.95), ('03', '金卡', '1', '1', 0.9);
INSERT INTO t_rm_vip_info (card_id, card_no, card_type, vip_name, vip_sex, vip_tel, mobile, card_status, oper_id, oper_date,
  vip_start_date, vip_end_date, birthday, save_amt, residual_amt, consum_amt, consum_count, acc_num, com_flag, branch_no, memo) VALUES
 ('88000001', '88000001', '02', '陈小明', '男', '021-55550001', '13800000001', '0', '1001', localtimestamp(3) - interval '100 day',
  localtimestamp(0) - interval '100 day', localtimestamp(0) + interval '265 day', timestamp '1990-05-01', 500, '86420.1', 0, 0, 120, '0', '000101', ''),
 ('88000002', '88000002', '03', '刘丽', '女', '021-55550002', '13800000002', '0', '1002', localtimestamp(3) - interval '50 day',
  localtimestamp(0) - interval '50 day', localtimestamp(0) + interval '315 day', timestamp '1985-11-20', 1500, '@>::869280-', 219.50, 3, 219, '1', '000101', ''),
 ('88000003', '88000003', '01', '王强', '男', '', '13800000003', '0', '1001', localtimestamp(3) - interval '10 day',
  localtimestamp(0) - interval '10 day', localtimestamp(0) + interval '355 day', NULL, 0, ',', 0, 0, 0, '0', '000102', '');
INSERT INTO t_rm_vip_amt_set VALUES (100, 499.99, 10), (500, 999.99, 60), (1000, 99999999, 150);
INSERT INTO t_rm_vip_savelist (card_id, card_no, card_type, branch_no, flow_no, db_flag, consum_amt, remain_amt, oper_des, oper_type, oper_id, ope_date, real_amt, fav_amt, memo) VALUES
 ('88000001', '88000001', '02', '000101', 'CZ000101000001', 'D', 500, 500, '充值', '1', '1001', localtimestamp(3) - interval '100 day', 500, 0, '');
INSERT INTO t_rm_payflow (flow_id, flow_no, sale_amount, branch_no, pay_way, sell_way, card_no, coin_no, coin_rate, pay_amount, oper_id, oper_date, memo, voucher_no, shift_no) VALUES
 (1, 'CZ000101000001', 500, '000101', 'RMB', 'A', '88000001', 'RMB', 1, 500, '1001', localtimestamp(3) - interval '100 day', '会员充值', '', '1');

INSERT INTO t_sys_system (sys_var_id, sys_var_name, sys_var_value, branch_no) VALUES
 ('TradeVersions', '行业版本', 'F', ''),
 ('Query_Day', '单据查询天数', '30', ''),
 ('bi_auto_new_set', '新品定义(建档天数)', '1/30', ''),
 ('bi_auto_new_set_pi', '新品定义(首次进货天数)', '1/30', ''),
 ('item_pro_code1', '商品属性1', '1/风格', ''), ('item_pro_code2', '商品属性2', '1/季节', ''), ('item_pro_code3', '商品属性3', '1/等级', ''),
 ('item_pro_code4', '商品属性4', '0/类别', ''), ('item_pro_code5', '商品属性5', '0/系列', ''), ('item_pro_code6', '商品属性6', '0/产地', ''),
 ('Is_GetGoodsInfo', '取商品信息', '1', ''),
 ('bd_inprc_saleprc', '进价不能大于售价', '1', ''), ('bd_need_supplier', '商品必须有供应商', '1', ''),
 ('bd_repeat_itemname', '允许商品名称重复', '1', ''), ('bi_auto_itemno_set', '自动生成货号', '0', ''),
 ('bi_auto_subno_set', '自动生成自编码', '0', ''), ('bi_sub_have_set', '自编码必须输入', '0', ''), ('verify_plu', '校验PLU码', '0', ''),
 ('vip_sav_favouramt', '储值赠送', '1', ''), ('vip_manage_by_area', '会员按区域管理', '0', ''),
 ('pos_save_card_type', '储值卡类型', 'IC卡', ''), ('pos_save_ictype', 'IC卡类型', 'M1', ''),
 ('pos_save_Read_type', '读卡器类型', 'MW', ''), ('pos_save_Read_s', '读卡器波特率', '9600', ''), ('pos_save_Read_Coe', '读卡器端口', 'COM1', ''),
 ('pos_key_input_sav', '储值允许手输卡号', '0', ''), ('pos_sav_plus', '储值赠送比例', '0', '');
INSERT INTO t_sys_sheetno_flow VALUES ('CZ', '000101', 1, 0, localtimestamp(3) - interval '100 day');

-- ---------------------------------------------------------------- 007 商品录入 (item-entry plug-in), added by its helper:
-- the t_bd_item_info columns 007's EBLL.ItemBLL saves that nothing else uses.
ALTER TABLE t_bd_item_info ADD COLUMN scheme_price numeric(16,4) DEFAULT 0, ADD COLUMN new_oper_id varchar(20),
  ADD COLUMN modify_oper_id varchar(20), ADD COLUMN base_sn_flag varchar(1) DEFAULT '0', ADD COLUMN en_dis varchar(1) DEFAULT '1',
  ADD COLUMN change_price varchar(1) DEFAULT '1', ADD COLUMN item_sup_flag varchar(1);
