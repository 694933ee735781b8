using System;
using System.Data;
using System.Data.SqlClient;
using fendeVel.Infrastructure;
using fendeVel.SpeedInput.MOD;

namespace fendeVel.SpeedInput.BLL
{
    /// <summary>
    /// 商品(款式)录入的数据方法: 下拉资料、花色尺码组、子码生成、保存
    /// </summary>
    public class ItemBLL
    {
        /// <summary>
        /// 按状态获取专柜 (counter_id, counter_name); 状态 "正常" 即 status '1', "停用" 即 '0'
        /// </summary>
        public DataTable GetNormalCounterByStatus(string status)
        {
            // Any other status is passed as is, so "1" and "0" work too.
            string flag = status == "正常" ? "1" : (status == "停用" ? "0" : status);
            string sql = "select counter_id,counter_name FROM t_bd_counter_info WHERE status = @status order by counter_id";
            return DbHelper.Instance.GetData(sql, new SqlParameter("@status", flag));
        }

        /// <summary>
        /// 品牌 (code_id, code_nameText)
        /// </summary>
        public DataTable GetItemBrand()
        {
            DataTable dt = DbHelper.Instance.GetData("select item_brand as code_id,item_brandname as code_name FROM t_bd_item_brand order by item_brand");
            return AddText(dt, "code_nameText", "code_id", "code_name");
        }

        /// <summary>
        /// 季节 (code_id, code_nameText)
        /// </summary>
        public DataTable GetItemSeason()
        {
            DataTable dt = DbHelper.Instance.GetData("select season_id as code_id,season_name as code_name FROM t_bd_season_code order by season_id");
            return AddText(dt, "code_nameText", "code_id", "code_name");
        }

        /// <summary>
        /// 面料(基础代码 ME) (code_id, code_nameText)
        /// </summary>
        public DataTable GetItemMater()
        {
            DataTable dt = DbHelper.Instance.GetData("select code_id,code_name FROM t_bd_base_code WHERE type_no = @type_no order by code_id",
                new SqlParameter("@type_no", "ME"));
            return AddText(dt, "code_nameText", "code_id", "code_name");
        }

        /// <summary>
        /// 花色组 (color_group_id, text)
        /// </summary>
        public DataTable GetColorGroup()
        {
            DataTable dt = DbHelper.Instance.GetData("select color_group_id,color_group_name FROM t_bd_color_group order by color_group_id");
            return AddText(dt, "text", "color_group_id", "color_group_name");
        }

        /// <summary>
        /// 尺码组 (size_group_id, text)
        /// </summary>
        public DataTable GetSizeGroup()
        {
            DataTable dt = DbHelper.Instance.GetData("select size_group_id,size_group_name FROM t_bd_size_group order by size_group_id");
            return AddText(dt, "text", "size_group_id", "size_group_name");
        }

        /// <summary>
        /// 里料 (lining_id, displaytext)
        /// </summary>
        public DataTable Getlining()
        {
            DataTable dt = DbHelper.Instance.GetData("select lining_id,lining_name FROM t_bd_lining_code order by lining_id");
            return AddText(dt, "displaytext", "lining_id", "lining_name");
        }

        /// <summary>
        /// 花色组明细 (color_id, color_name, sort_no)
        /// </summary>
        public DataTable GetColorGroupDetail(string colorGroupId)
        {
            // LEFT JOIN keeps group rows whose colour code is missing, with color_name as DBNull.
            // sort_no sets the order of the generated barcodes.
            string sql = "select d.color_id,c.color_name,d.sort_no FROM t_bd_color_group_detail d "
                       + "LEFT JOIN t_bd_color_code c ON c.color_id = d.color_id "
                       + "WHERE d.color_group_id = @color_group_id order by d.sort_no,d.color_id";
            return DbHelper.Instance.GetData(sql, new SqlParameter("@color_group_id", colorGroupId));
        }

        /// <summary>
        /// 尺码组明细 (size_no, size_name, sort_no)
        /// </summary>
        public DataTable GetSizeGroupDetail(string sizeGroupId)
        {
            // size_id is returned as size_no, the name GetBarCodeFromColorAndSize reads.
            string sql = "select d.size_id as size_no,s.size_name,d.sort_no FROM t_bd_size_group_detail d "
                       + "LEFT JOIN t_bd_size_code s ON s.size_id = d.size_id "
                       + "WHERE d.size_group_id = @size_group_id order by d.sort_no,d.size_id";
            return DbHelper.Instance.GetData(sql, new SqlParameter("@size_group_id", sizeGroupId));
        }

        /// <summary>
        /// 按子码规则(EBarcodeRule 的值)由款号、已选花色和尺码生成子码表
        /// (item_barcode, color_id, color_name, size_id, size_name).
        /// 规则未知或花色/尺码表尚无(窗体加载时)返回 null, 花色或尺码未选时返回空表.
        /// 款号+尺码 取第一个花色, 款号+花色 取第一个尺码, 款号 取第一个花色和尺码.
        /// </summary>
        public DataTable GetBarCodeFromColorAndSize(string rule, string itemNo, DataTable colors, DataTable sizes)
        {
            int iRule;
            // rule is the numeric value of EBarcodeRule as text. A non-number or undefined value
            // gives null, as do null tables.
            if (!int.TryParse(rule, out iRule) || !Enum.IsDefined(typeof(EBarcodeRule), iRule) || colors == null || sizes == null)
            {
                return null;
            }
            DataTable dt = new DataTable();
            dt.Columns.AddRange(new DataColumn[] {
                new DataColumn("item_barcode"), new DataColumn("color_id"), new DataColumn("color_name"),
                new DataColumn("size_id"), new DataColumn("size_name") });
            // An empty selection gives an empty table with the five columns, not null.
            if (colors.Rows.Count == 0 || sizes.Rows.Count == 0)
            {
                return dt;
            }
            EBarcodeRule barcodeRule = (EBarcodeRule)iRule;
            foreach (DataRow c in colors.Rows)
            {
                string colorId = c["color_id"].ToString().Trim();
                foreach (DataRow s in sizes.Rows)
                {
                    // Size rows must use the size_no alias that GetSizeGroupDetail returns; colour
                    // rows need color_id and color_name.
                    string sizeId = s["size_no"].ToString().Trim();
                    string barcode;
                    switch (barcodeRule)
                    {
                        // Example with item "A100", colour "01" and size "M": ColorSize gives
                        // "A10001M" and SizeColor gives "A100M01". Colour and size ids are
                        // trimmed; itemNo is not.
                        case EBarcodeRule.ItmeNoColorSize: barcode = itemNo + colorId + sizeId; break;
                        case EBarcodeRule.ItmeNoSizeColor: barcode = itemNo + sizeId + colorId; break;
                        case EBarcodeRule.ItmeNoSize: barcode = itemNo + sizeId; break;
                        case EBarcodeRule.ItmeNoColor: barcode = itemNo + colorId; break;
                        default: barcode = itemNo; break;
                    }
                    dt.Rows.Add(barcode, colorId, c["color_name"], sizeId, s["size_name"]);
                    // With ItmeNoColor or ItmeNo, the inner loop stops after the first size,
                    // giving one row per colour.
                    if (barcodeRule == EBarcodeRule.ItmeNoColor || barcodeRule == EBarcodeRule.ItmeNo)
                    {
                        break;
                    }
                }
                // With ItmeNoSize or ItmeNo, the outer loop stops after the first colour, giving
                // one row per size; ItmeNo ends with a single row.
                if (barcodeRule == EBarcodeRule.ItmeNoSize || barcodeRule == EBarcodeRule.ItmeNo)
                {
                    break;
                }
            }
            return dt;
        }

        /// <summary>
        /// 款号是否已存在
        /// </summary>
        public bool ExistItemNo(string itemNo)
        {
            object obj = DbHelper.Instance.GetSingle("select count(1) FROM t_bd_item_info WHERE item_no = @item_no",
                new SqlParameter("@item_no", itemNo));
            // count(1) always returns one row; ?? 0 only covers a null result.
            return Convert.ToInt32(obj ?? 0) > 0;
        }

        /// <summary>
        /// 商品名称是否已存在
        /// </summary>
        public bool ExistItemName(string itemName)
        {
            object obj = DbHelper.Instance.GetSingle("select count(1) FROM t_bd_item_info WHERE item_name = @item_name",
                new SqlParameter("@item_name", itemName));
            return Convert.ToInt32(obj ?? 0) > 0;
        }

        /// <summary>
        /// 商品名称的助记码(拼音首字母)
        /// </summary>
        public string ChineseCap(string itemName)
        {
            return StringHelper.ChineseCap(itemName);
        }

        /// <summary>
        /// 新增商品及其子码(同一事务)
        /// </summary>
        public void Insert(t_bd_item_info model, DataTable barcodes)
        {
            // Gives "insert into t_bd_item_info (item_no,item_name,...) values
            // (@item_no,@item_name,...)".
            string sql = "insert into t_bd_item_info (" + string.Join(",", InsertColumns) + ") values (@"
                       + string.Join(",@", InsertColumns) + ")";
            Save(model.item_no, sql, ModelParameters(model), barcodes);
        }

        /// <summary>
        /// 修改商品, 子码按当前表重写(同一事务)
        /// </summary>
        public void Update(t_bd_item_info model, DataTable barcodes)
        {
            string sql = "update t_bd_item_info set ";
            foreach (string col in InsertColumns)
            {
                // The key and creation fields are kept on update. @item_no is still supplied by
                // ModelParameters for the WHERE clause.
                if (col == "item_no" || col == "build_date" || col == "build_man")
                {
                    continue;
                }
                sql += col + "=@" + col + ",";
            }
            sql = sql.TrimEnd(',') + " WHERE item_no = @item_no";
            Save(model.item_no, sql, ModelParameters(model), barcodes);
        }

        /// <summary>
        /// Each entry must be both a column of t_bd_item_info and a public property of the model
        /// with the same name. GetProperty returns null otherwise, and ModelParameters throws.
        /// </summary>
        private static readonly string[] InsertColumns = new string[] {
            "item_no", "item_name", "item_subno", "item_rem", "item_subname", "code_order", "item_clsno", "item_brand",
            "combine_sta", "season_no", "metrial_no", "main_supcust", "item_counter", "item_stock", "item_size",
            "safe_standard", "unit_no", "year_no", "product_area", "exec_standard", "dpfm_type", "inside_metrial",
            "direct", "model", "vip_acc_flag", "build_man", "last_modi_man", "other1", "memo", "price", "sale_price",
            "base_price", "vip_price", "sale_min_price", "trans_price", "return_rate", "sup_ly_rate", "vip_acc_num",
            "purchase_spec", "purchase_tax", "sale_tax", "po_cycle", "build_date", "modify_date" };

        private static SqlParameter[] ModelParameters(t_bd_item_info model)
        {
            SqlParameter[] parms = new SqlParameter[InsertColumns.Length];
            for (int i = 0; i < InsertColumns.Length; i++)
            {
                object value = typeof(t_bd_item_info).GetProperty(InsertColumns[i]).GetValue(model, null);
                // Null properties are sent as an empty string, never as DBNull.
                parms[i] = new SqlParameter("@" + InsertColumns[i], value ?? "");
            }
            return parms;
        }

        private static void Save(string itemNo, string itemSql, SqlParameter[] itemParms, DataTable barcodes)
        {
            using (SqlConnection conn = new SqlConnection(Database.eltaFenFsConnection))
            {
                conn.Open();
                using (SqlTransaction tran = conn.BeginTransaction())
                {
                    try
                    {
                        // The item row, the barcode delete and the barcode inserts share one
                        // transaction, so any failure also rolls back the item row.
                        Execute(conn, tran, itemSql, itemParms);
                        // All existing barcodes of the item are deleted and the table is written
                        // again; a null or empty table leaves the item with none.
                        Execute(conn, tran, "delete from t_bd_item_barcode WHERE item_no = @item_no",
                            new SqlParameter("@item_no", itemNo));
                        if (barcodes != null)
                        {
                            foreach (DataRow row in barcodes.Rows)
                            {
                                Execute(conn, tran, "insert into t_bd_item_barcode (item_no,item_barcode,color_id,size_id) "
                                    + "values (@item_no,@item_barcode,@color_id,@size_id)",
                                    new SqlParameter("@item_no", itemNo),
                                    new SqlParameter("@item_barcode", row["item_barcode"].ToString()),
                                    new SqlParameter("@color_id", row["color_id"].ToString()),
                                    new SqlParameter("@size_id", row["size_id"].ToString()));
                            }
                        }
                        tran.Commit();
                    }
                    catch
                    {
                        tran.Rollback();
                        // Rethrows with the original stack trace after the rollback.
                        throw;
                    }
                }
            }
        }

        private static void Execute(SqlConnection conn, SqlTransaction tran, string sql, params SqlParameter[] parms)
        {
            using (SqlCommand cmd = new SqlCommand(sql, conn, tran))
            {
                cmd.Parameters.AddRange(parms);
                cmd.ExecuteNonQuery();
                // A SqlParameter can belong to only one parameter collection; clearing releases
                // these.
                cmd.Parameters.Clear();
            }
        }

        /// <summary>
        /// 加一列 "[编码]名称" 作为下拉显示文字
        /// </summary>
        private static DataTable AddText(DataTable dt, string textColumn, string idColumn, string nameColumn)
        {
            // Columns.Add throws if the table already has textColumn. An id of " 01 " with the
            // name "Wool" gives "[01]Wool", and DBNull values give "[]".
            dt.Columns.Add(textColumn, typeof(string));
            foreach (DataRow row in dt.Rows)
            {
                row[textColumn] = "[" + row[idColumn].ToString().Trim() + "]" + row[nameColumn].ToString().Trim();
            }
            return dt;
        }
    }
}
