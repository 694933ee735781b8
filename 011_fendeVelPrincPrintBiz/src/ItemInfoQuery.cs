/*
 * Returns item master rows with per-branch prices as a DataTable, narrowed by an optional class
 * prefix, an optional list of item numbers or an optional keyword. Each static entry point builds
 * a private instance holding the filters and passes it to the CSLA data portal, which runs
 * DataPortal_Execute, then reads ItemInfos from the instance Execute returns. DataPortal_Execute
 * picks one of four base SELECTs from the colour flag and the configured "version" value. It then
 * appends the optional filters, always adds the status filter, and binds the branch used by every
 * price call. The fields are set only by the constructors and are read afterwards.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using fendeVel.Infrastructure;
using Csla;
using System.Collections.Generic;

namespace fendeVel.PrincPrintBiz
{
    /// <summary>
    /// Serializable lets the CSLA data portal carry the command, with its filters and its filled
    /// table, between client and server.
    /// </summary>
    [Serializable()]
    public class ItemInfoQuery : CommandBase
    {
        /// <summary>
        /// Item class number used as a LIKE prefix; null, empty or whitespace-only means no class
        /// filter.
        /// </summary>
        private string _classname;
        /// <summary>
        /// True selects the queries that read the barcode table, giving one row per barcode with
        /// colour and size names; false gives one row per item, using the item number as its
        /// barcode.
        /// </summary>
        private bool _isgetcolor = false;
        /// <summary>
        /// Set only by the list constructor; null or empty adds no item filter, otherwise each
        /// entry is bound as its own parameter inside one OR group.
        /// </summary>
        List<string> itemno;
        /// <summary>
        /// Null until DataPortal_Execute runs, then a new table filled by that run.
        /// </summary>
        private DataTable _iteminfos;
        /// <summary>
        /// Set only by the keyword constructor; null or empty skips the keyword filter.
        /// </summary>
        private string _keyWord;
        private string _branch_no;//店号

        #region "属性"
        /// <summary>
        /// Holds the rows from the last DataPortal_Execute on this instance, and null if it never
        /// ran.
        /// </summary>
        public DataTable ItemInfos
        {
            get
            {
                return _iteminfos;
            }
        }
        /// <summary>
        /// No item list and no keyword, so only the class prefix and the status filter restrict the
        /// rows.
        /// </summary>
        public static DataTable GetItemInfos(string className,bool isGetColor,string branch_no)
        {
            ItemInfoQuery q = DataPortal.Execute<ItemInfoQuery>(new ItemInfoQuery(className,isGetColor, branch_no));
            return q.ItemInfos;
        }
        /// <summary>
        /// The listed item numbers are ANDed with the class prefix; an empty or null list gives the
        /// same result as the overload without a list.
        /// </summary>
        public static DataTable GetItemInfos(string className, bool isGetColor, List<string> itemno,string branch_no)
        {
            ItemInfoQuery q = DataPortal.Execute<ItemInfoQuery>(new ItemInfoQuery(className,isGetColor,itemno,branch_no));
            return q.ItemInfos;
        }

        #endregion
        #region "重载"
        /// <summary>
        /// Leaves the item list and the keyword null, so neither filter is added.
        /// </summary>
        private ItemInfoQuery(string className ,bool isGetColor,string branch_no)
        {
            _classname = className;
            _isgetcolor = isGetColor;
            _branch_no = branch_no;
        }
        /// <summary>
        /// Leaves the item list null, so only the class prefix, the status filter and the keyword
        /// narrow the rows.
        /// </summary>
        private ItemInfoQuery(string className, bool isGetColor, string keyWord, string branch_no)
        {
            _classname = className;
            _isgetcolor = isGetColor;
            _keyWord = keyWord;
            _branch_no = branch_no;
        }
        /// <summary>
        /// The keyword is matched as a substring of item number, sub-number, name, sub-name or
        /// remark.
        /// </summary>
        public static DataTable ItemInfoQueryByKeyWord(string className, bool isGetColor, string keyWord, string branch_no)
        {

            ItemInfoQuery q = DataPortal.Execute<ItemInfoQuery>(new ItemInfoQuery(className, isGetColor, keyWord, branch_no));
            return q.ItemInfos;
        }
        /// <summary>
        /// Chains to the three-argument constructor for class, colour flag and branch, then keeps
        /// the list, which is read only when DataPortal_Execute runs.
        /// </summary>
        private ItemInfoQuery(string className, bool isGetColor, List<String> itemnos, string branch_no):this(className,isGetColor,branch_no)
        {
            itemno = itemnos;
        }
        #endregion
        /// <summary>
        /// Builds the SQL text and its parameters on one SqlCommand and fills a new DataTable from
        /// it. The using blocks dispose the adapter, command and connection in reverse order, even
        /// if Fill throws.
        /// </summary>
        protected override void DataPortal_Execute()
        {

            using (SqlConnection cn = new SqlConnection(Database.eltaFenFsConnection))
            {
                cn.Open();
                using (SqlCommand cm = cn.CreateCommand())
                {
                    // The adapter wraps the same SqlCommand object, so Fill runs whatever text and
                    // parameters are on cm at the moment of the call, even though they are set
                    // below.
                    using (SqlDataAdapter da = new SqlDataAdapter(cm))
                    {
                        cm.CommandType = CommandType.Text;
                        string strSql = "";
                        // Read on every run; only an exact match to one fixed string switches to
                        // the queries that use the separate colour, size, lining and fabric code
                        // tables, and any other value, including the "" default, keeps the default
                        // queries.
                        string version = Gfunc.GetConfigValue("version", "");
                        if (_isgetcolor == true)
                        {
                            // Comma joins with the barcode and class tables are inner joins, so
                            // items without a barcode row or a matching class are dropped.
                            // DISTINCT collapses repeated rows. Colour and size names come from
                            // t_bd_base_code with type CO and SI, and style 121 cut to 10
                            // characters gives yyyy-mm-dd. print_num is fixed at 1 and spec_price
                            // at 0.00.
                            strSql = @"	SELECT distinct
         CONVERT(varchar(10),a.build_date,121) as build_date,
		 CONVERT(varchar(10),GETDATE(),121) as print_date,
         a.item_clsno as item_clsno,
         c.item_clsname as  item_clsname,   
         RTRIM(a.item_no) as item_no,   
         a.item_subno as item_subno,
         a.item_name as item_name,   
         item_barcode = ltrim(rtrim(b.item_barcode)),
         color_code = (select code_name from t_bd_base_code 
                    where code_id = b.color_code
                    and type_no='CO'), --花色
         size_code = (select code_name from t_bd_base_code 
                    where code_id = b.size_code
                    and type_no='SI'), --尺码  
   
         a.unit_no as unit_no,   
         a.item_size as item_size,   
         pifajz_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
         price = dbo.fn_get_item_price(a.item_no,'price',@branch_no,'0'),  
         base_price = dbo.fn_get_item_price(a.item_no,'base_price',@branch_no,'0'),  
         sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),  
         a.item_brand as brand_type,   
         a.item_brandname as brand_name, 
	        a.item_subname as item_subname,   
	        a.status,
	        a.item_rem,
         a.purchase_spec,   
         a.shipment_spec,
	       -- a.main_supcust,
(select top 1 sup_name from t_bd_supcust_info where supcust_no=a.main_supcust) as main_supcust,
a.main_supcust as supcust_no,
a.product_area,
a.inside_metrial,
a.item_level,
a.exec_standard,
a.safe_standard,
a.model,
a.year_no,'' as memo,
item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=a.item_brand),
(select code_name from t_bd_base_code where type_no='ME' and code_id=a.metrial_no) as metrial_no,
print_num = 1,
spec_price = 0.00,
vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0')
      FROM t_bd_item_info a,t_bd_item_barcode b,t_bd_item_cls c
      where a.item_no = b.item_no and a.item_clsno=c.item_clsno ";
                            //welmera
                            if (version == "思迅eShop服装管理系统5")
                            {
                                // LEFT JOINs keep items that have no barcode or class row, with
                                // nulls in those columns. Colour, size, lining and fabric names
                                // come from their own code tables. The trailing "where 1=1" lets
                                // each appended filter begin with "and".
                                strSql = @"SELECT distinct
                                     CONVERT(varchar(10),a.build_date,121) as build_date,
		                             CONVERT(varchar(10),GETDATE(),121) as print_date,
                                     a.item_clsno as item_clsno,
                                     c.item_clsname as  item_clsname,   
                                     RTRIM(a.item_no) as item_no,   
                                     a.item_subno as item_subno,
                                     a.item_name as item_name,   
                                     item_barcode = ltrim(rtrim(b.item_barcode)),
                                     color_code =cc.color_name, --花色
                                     size_code =sc.size_name, --尺码  
                                     a.unit_no as unit_no,   
                                     a.item_size as item_size,   
                                     pifajz_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                     price = dbo.fn_get_item_price(a.item_no,'price',@branch_no,'0'),  
                                     base_price = dbo.fn_get_item_price(a.item_no,'base_price',@branch_no,'0'),  
                                     sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),  
                                     a.item_brand as brand_type,   
                                     a.item_brandname as brand_name, 
	                                    a.item_subname as item_subname,   
	                                    a.status,
	                                    a.item_rem,
                                     a.purchase_spec,   
                                     a.shipment_spec,
	                                   -- a.main_supcust,
                            (select top 1 sup_name from t_bd_supcust_info where supcust_no=a.main_supcust) as main_supcust,
                            a.main_supcust as supcust_no,
                            a.product_area,
                            lc.lining_name AS inside_metrial,
                            a.item_level,
                            a.exec_standard,
                            a.safe_standard,
                            a.model,
                            a.year_no,'' as memo,
                            item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=a.item_brand),
                            fc.fabric_name as metrial_no,
                            print_num = 1,
                            spec_price = 0.00,
                            vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0')
                                  FROM t_bd_item_info a
	                             LEFT JOIN t_bd_item_barcode b ON a.item_no = b.item_no
	                             LEFT JOIN t_bd_item_cls c ON c.item_clsno=a.item_clsno
	                             LEFT JOIN dbo.t_bd_lining_code lc ON lc .lining_id=a.lining_no
	                             LEFT JOIN dbo.t_bd_fabric_code fc ON fc.fabric_id= a.fabric_no
	                             LEFT JOIN t_bd_color_code cc ON cc.color_id=b.color_id
	                             LEFT JOIN t_bd_size_code sc ON sc.size_id=b.size_id
                                    where 1=1 ";
                            }
                        }
                        else
                        {
                            // Non-colour query: one row per item, item_barcode is the trimmed item
                            // number, and colour and size are empty strings. The outer join keeps
                            // items with no class row. Neither this query nor its version-specific
                            // variant returns an item_name or a supcust_no column, unlike the
                            // colour queries.
                            strSql = @"
                            SELECT distinct
                                     CONVERT(varchar(10),a.build_date,121) as build_date,
		                             CONVERT(varchar(10),GETDATE(),121) as print_date,
                                     a.item_clsno as item_clsno,
                                     c.item_clsname as item_clsname,    
                                     RTRIM(a.item_no) as item_no,   
                                     a.item_subno as item_subno,   
                                     item_barcode = RTRIM(a.item_no),
                                     color_code = '', --花色
                                     size_code = '', --尺码
                                     a.unit_no as unit_no,   
                                     a.item_size as item_size,   
                                     pifajz_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                     price = dbo.fn_get_item_price(a.item_no,'price',@branch_no,'0'),  
                                     base_price = dbo.fn_get_item_price(a.item_no,'base_price',@branch_no,'0'),  
                                     sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),  
                                     a.item_brand as brand_type,   
                                     a.item_brandname as brand_name, 
	                                    a.item_subname as item_subname,   
	                                    a.status,
	                                    a.item_rem,
                                     a.purchase_spec,   
                                     a.shipment_spec,
	                                   -- a.main_supcust,
                            (select top 1 sup_name from t_bd_supcust_info where supcust_no=a.main_supcust) as main_supcust,
                            a.product_area,
                            a.inside_metrial,
                            a.item_level,
                            a.exec_standard,
                            a.safe_standard,
                            a.model,
                            a.year_no,'' as memo,
                            item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=a.item_brand),
                            (select code_name from t_bd_base_code where type_no='ME' and code_id=a.metrial_no) as metrial_no,
                            print_num = 1,
                            spec_price = 0.00,
                            vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0')
                                  FROM t_bd_item_info a left outer join t_bd_item_cls c on a.item_clsno=c.item_clsno
                                  where  1=1 ";
                            // Same column shape as the default non-colour query, but the lining
                            // and fabric names come from their code tables through LEFT JOINs.
                            if (version == "思迅eShop服装管理系统5")
                            {
                                strSql = @" SELECT distinct
                                     CONVERT(varchar(10),a.build_date,121) as build_date,
		                             CONVERT(varchar(10),GETDATE(),121) as print_date,
                                     a.item_clsno as item_clsno,
                                     c.item_clsname as item_clsname,    
                                     RTRIM(a.item_no) as item_no,   
                                     a.item_subno as item_subno,   
                                     item_barcode = RTRIM(a.item_no),
                                     color_code = '', --花色
                                     size_code = '', --尺码
                                     a.unit_no as unit_no,   
                                     a.item_size as item_size,   
                                     pifajz_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0'),
                                     price = dbo.fn_get_item_price(a.item_no,'price',@branch_no,'0'),  
                                     base_price = dbo.fn_get_item_price(a.item_no,'base_price',@branch_no,'0'),  
                                     sale_price = dbo.fn_get_item_price(a.item_no,'sale_price',@branch_no,'0'),  
                                     a.item_brand as brand_type,   
                                     a.item_brandname as brand_name, 
	                                    a.item_subname as item_subname,   
	                                    a.status,
	                                    a.item_rem,
                                     a.purchase_spec,   
                                     a.shipment_spec,
	                                   -- a.main_supcust,
                            (select top 1 sup_name from t_bd_supcust_info where supcust_no=a.main_supcust) as main_supcust,
                            a.product_area,
                            lc.lining_name inside_metrial,
                            a.item_level,
                            a.exec_standard,
                            a.safe_standard,
                            a.model,
                            a.year_no,'' as memo,
                            item_brandname=(select s.item_brandname from  t_bd_item_brand s where s.item_brand=a.item_brand),
                            fc.fabric_name metrial_no,
                            print_num = 1,
                            spec_price = 0.00,
                            vip_price = dbo.fn_get_item_price(a.item_no,'vip_price',@branch_no,'0')
                                  FROM t_bd_item_info a left outer join t_bd_item_cls c on a.item_clsno=c.item_clsno
								  LEFT JOIN dbo.t_bd_lining_code lc ON lc .lining_id=a.lining_no
	                             LEFT JOIN dbo.t_bd_fabric_code fc ON fc.fabric_id= a.fabric_no
                                  where  1=1 ";
                            }
                        }

                        // Null is treated as empty, and whitespace alone skips the filter, but the
                        // untrimmed value is the one bound. For example, "01" becomes LIKE '01%',
                        // which matches classes 01, 0101 and 01A.
                        if ((_classname ?? "").Trim().Length > 0)
                        {
                            strSql = strSql + @" and   ( a.item_clsno like @itemclsno + '%' )   ";
                            cm.Parameters.AddWithValue("@itemclsno", _classname);
                        }
                        // Appended on every run, so only rows with status '1' or '0' come back,
                        // whatever other filters apply.
                        strSql = strSql + " and ( a.status in ('1','0') )";

                        // Builds one parenthesised OR group so that it combines with the earlier
                        // conditions as a single AND term. For example, ["A","B"] yields "and (
                        // a.item_no = @item_no0 or  a.item_no = @item_no1 )" with two bound
                        // parameters.
                        if (itemno != null && itemno.Count > 0)
                        {

                            strSql = strSql + " and (";
                            for (int i = 0; i < itemno.Count; i++)
                            {
                                // The first term gets no leading "or", so the group always starts
                                // with a comparison.
                                if (i > 0)
                                {
                                    strSql = strSql + " or ";
                                }
                                strSql = strSql + " a.item_no = @item_no" + i;
                                // A null entry is bound as an empty string, so it matches only an
                                // item whose number is empty.
                                cm.Parameters.AddWithValue("@item_no" + i, itemno[i] ?? "");
                            }

                            strSql = strSql + " )";
                        }
                        // The % wildcards are joined in SQL around the bound value, so a keyword
                        // containing % or _ keeps its LIKE meaning.
                        if (!String.IsNullOrEmpty(_keyWord))
                        {
                            strSql += @"AND (a.item_no LIKE '%' + @keyWord + '%' OR a.item_subno LIKE '%' + @keyWord + '%' OR a.item_name LIKE '%' + @keyWord + '%' or a.item_subname like '%' + @keyWord + '%' or a.item_rem like '%' + @keyWord + '%' )";
                            cm.Parameters.AddWithValue("@keyWord", _keyWord);
                        }
                        // Added unconditionally because every base query uses it in its price
                        // calls. If _branch_no is null, the parameter has no value, and SqlClient
                        // reports it as not supplied when the command runs.
                        cm.Parameters.AddWithValue("@branch_no", _branch_no);
                        cm.CommandText = strSql;
                        // A new table on each run, so no rows carry over from an earlier
                        // execution.
                        _iteminfos = new DataTable();
                        da.Fill(_iteminfos);
                    }

                }
            }
            
            
        }
    
    }
}
