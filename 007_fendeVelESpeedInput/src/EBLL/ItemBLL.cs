/*
 * Reads and writes item master data through DbHelper.Instance with parameterized SQL. The lookups
 * turn a missing row into an empty string or false rather than null. Insert and Update build their
 * SQL from one shared column list. ModelParameters fills a parameter for each column by reading
 * the same-named property of t_bd_item_info through reflection, so the list, the model and the
 * table columns must stay in step.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using fendeVel.Infrastructure;
using fendeVel.ESpeedInput.EMOD;

namespace fendeVel.ESpeedInput.EBLL
{
    /// <summary>
    /// 商品录入的数据方法类
    /// </summary>
    public class ItemBLL
    {
        #region 供应商经营方式 + string selSupFlag(string supcust_no)
        /// <summary>
        /// 供应商的经营方式名称(t_bd_supcust_info.sale_way: A购销 B代销 C联营 D租赁 E自产 F扣率代销), 无则空串
        /// </summary>
        public string selSupFlag(string supcust_no)
        {
            object obj = DbHelper.Instance.GetSingle("select sale_way FROM t_bd_supcust_info WHERE supcust_no = @supcust_no",
                new SqlParameter("@supcust_no", supcust_no));
            // A missing supplier gives null, and an unknown or empty code falls to the default;
            // Trim lets a padded code such as "A " still match.
            switch (obj == null ? "" : obj.ToString().Trim())
            {
                case "A": return "购销";
                case "B": return "代销";
                case "C": return "联营";
                case "D": return "租赁";
                case "E": return "自产";
                case "F": return "扣率代销";
                default: return "";
            }
        }
        #endregion

        #region 系统参数 + string GetSystemValue(string sys_var_id)
        /// <summary>
        /// 读取 t_sys_system 中的系统参数值, 无则空串
        /// </summary>
        public string GetSystemValue(string sys_var_id)
        {
            object obj = DbHelper.Instance.GetSingle("select sys_var_value FROM t_sys_system WHERE sys_var_id = @sys_var_id",
                new SqlParameter("@sys_var_id", sys_var_id));
            // No row gives an empty string.
            return obj == null ? "" : obj.ToString();
        }
        #endregion

        #region 属性代码列表 + DataTable GetLeaguerTypeItemList(string type_no)
        /// <summary>
        /// 基础代码(t_bd_base_code)某类型的代码列表 (code_id, code_name)
        /// </summary>
        public DataTable GetLeaguerTypeItemList(string type_no)
        {
            return DbHelper.Instance.GetData("select code_id,code_name FROM t_bd_base_code WHERE type_no = @type_no order by code_id",
                new SqlParameter("@type_no", type_no));
        }
        #endregion

        #region 重复检查
        /// <summary>
        /// 货号是否已存在
        /// </summary>
        public bool ExistItemNo(string item_no)
        {
            object obj = DbHelper.Instance.GetSingle("select count(1) FROM t_bd_item_info WHERE item_no = @item_no",
                new SqlParameter("@item_no", item_no));
            // count(1) returns a row even when nothing matches; the ?? 0 only covers a null result
            // from GetSingle.
            return Convert.ToInt32(obj ?? 0) > 0;
        }

        /// <summary>
        /// 商品名称是否已存在
        /// </summary>
        public bool ExistItemName(string item_name)
        {
            object obj = DbHelper.Instance.GetSingle("select count(1) FROM t_bd_item_info WHERE item_name = @item_name",
                new SqlParameter("@item_name", item_name));
            return Convert.ToInt32(obj ?? 0) > 0;
        }
        #endregion

        /// <summary>
        /// 商品名称的助记码(拼音首字母)
        /// </summary>
        public string ChineseCap(string item_name)
        {
            return StringHelper.ChineseCap(item_name);
        }

        #region 保存
        /// <summary>
        /// Each name is both a table column and a property of t_bd_item_info; Update leaves
        /// item_no, build_date and new_oper_id out of its SET list.
        /// </summary>
        private static readonly string[] columns = new string[] {
            "item_no", "item_name", "item_subno", "item_rem", "item_subname", "item_clsno", "item_brand", "combine_sta",
            "vip_acc_flag", "main_supcust", "item_stock", "pro_code1", "pro_code2", "pro_code3", "pro_code4", "pro_code5",
            "pro_code6", "item_size", "unit_no", "product_area", "dpfm_type", "new_oper_id", "modify_oper_id",
            "measure_flag", "base_sn_flag", "sale_flag", "en_dis", "change_price", "item_sup_flag", "other1", "memo",
            "price", "sale_price", "base_price", "vip_price", "sale_min_price", "scheme_price", "return_rate",
            "vip_acc_num", "purchase_tax", "sale_tax", "valid_days", "purchase_spec", "po_cycle", "build_date", "modify_date" };

        /// <summary>
        /// 新增商品
        /// </summary>
        public void Insert(t_bd_item_info model)
        {
            // Yields e.g. insert into t_bd_item_info (item_no,item_name,...) values
            // (@item_no,@item_name,...).
            string strSql = "insert into t_bd_item_info (" + string.Join(",", columns) + ") values (@" + string.Join(",@", columns) + ")";
            DbHelper.Instance.ExecuteSql(strSql, ModelParameters(model));
        }

        /// <summary>
        /// 修改商品(建档日期和建档人不变)
        /// </summary>
        public void Update(t_bd_item_info model)
        {
            string strSql = "update t_bd_item_info set ";
            foreach (string col in columns)
            {
                // item_no stays out of the SET list because it is the key matched in the WHERE
                // clause.
                if (col != "item_no" && col != "build_date" && col != "new_oper_id")
                {
                    strSql += col + "=@" + col + ",";
                }
            }
            // TrimEnd drops the comma after the last assignment, giving
            // ...,modify_date=@modify_date WHERE item_no = @item_no.
            strSql = strSql.TrimEnd(',') + " WHERE item_no = @item_no";
            // ModelParameters also supplies parameters for the excluded columns; this statement
            // simply does not reference them.
            DbHelper.Instance.ExecuteSql(strSql, ModelParameters(model));
        }

        private static SqlParameter[] ModelParameters(t_bd_item_info model)
        {
            SqlParameter[] parms = new SqlParameter[columns.Length];
            for (int i = 0; i < columns.Length; i++)
            {
                // A column name with no matching property leaves prop null, and GetValue then
                // throws.
                System.Reflection.PropertyInfo prop = typeof(t_bd_item_info).GetProperty(columns[i]);
                object value = prop.GetValue(model, null);
                if (value == null)
                {
                    // Null strings are stored as empty text, while null nullable numbers go in as
                    // database NULL.
                    value = prop.PropertyType == typeof(string) ? (object)"" : DBNull.Value;
                }
                parms[i] = new SqlParameter("@" + columns[i], value);
            }
            return parms;
        }
        #endregion
    }
}
