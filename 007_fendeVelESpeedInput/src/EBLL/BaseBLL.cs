/*
 * Looks up basic reference data for documents: suppliers, item categories and brands, all read
 * through the shared DbHelper.Instance. Each kind has a fuzzy search that returns a DataTable of
 * code and name rows, and an exact lookup that writes the name into a ref string and returns
 * whether a row was found. The class keeps no state. Each method runs one parameterized query on
 * its own, so the calls need no particular order.
 */
using System.Data;
using System.Data.SqlClient;
using fendeVel.Infrastructure;

namespace fendeVel.ESpeedInput.EBLL
{
	/// <summary>
	/// 单据基础资料方法类
	/// </summary>
    public class BaseBLL
    {

        #region 获取供应商所有可用信息==== + DataTable GetSupCustInfo(string supcust_no)
        /// <summary> 
        /// 获取供应商所有可用信息====
        /// </summary>  
        /// <param name="supcust_no"></param>  
        /// <returns></returns> 
        public DataTable GetSupCustInfo(string supcust_no)
        {
            DataTable dt;
            // Wrapping the input in % turns it into a contains match. Empty or null input becomes
            // "%%" and matches every supplier row. Characters such as % or _ in the input keep
            // their LIKE meaning.
            supcust_no = "%" + supcust_no + "%";
            //供应商（supcust_no），供应商名称（sup_name）,地址(sup_addr), 
            string strSql = @"select supcust_no,sup_name,sup_addr FROM t_bd_supcust_info " +
                           " WHERE  supcust_flag = @supcust_flag And (supcust_no like @supcust_no or sup_name like @supcust_no or sub_no like @supcust_no) ";

            DbHelper dbHelper = DbHelper.Instance;
            dt = dbHelper.GetData(strSql, new SqlParameter("@supcust_flag", "S"),
                         new SqlParameter("@supcust_no", supcust_no));

            return dt;
        }
        #endregion

        #region 获取供应商名称 + bool GetSupCustInfoByID(string supcust_no, ref string sup_name)
        /// <summary>
        /// 获取供应商名称
        /// </summary>
        /// <param name="supcust_no"></param>
        /// <param name="sup_name"></param>
        /// <returns></returns>
        public bool GetSupCustInfoByID(string supcust_no, ref string sup_name)
        {
            // The result starts false, so a missing code returns false and leaves the caller's
            // sup_name as it was passed in.
            bool retValue = false;
            string strSql = @"select sup_name FROM t_bd_supcust_info WHERE supcust_flag = 'S' and supcust_no = @supcust_no ";

            DbHelper dbHelper = DbHelper.Instance;

            using (SqlDataReader sdr = dbHelper.GetReader(strSql, new SqlParameter("@supcust_no", supcust_no)))
            {

                // Only the first row is read. If the code matches more than one row, the rest are
                // ignored.
                if (sdr.Read())
                {
                    // A NULL name still counts as found, because DBNull.ToString() gives an empty
                    // string.
                    sup_name = sdr["sup_name"].ToString();
                    retValue = true;
                }

                sdr.Close();
            }
            return retValue;
        }

        #endregion

        #region 获取品类的相关信息++ DataTable GetItemCls(string itemNo)

        /// <summary>
        /// 获取品类的相关信息++ 
        /// </summary> 
        /// <param name="itemNo"></param> 
        /// <returns></returns>
        public DataTable GetItemCls(string itemNo)
        {
            DataTable dt;
            // The pattern matches on the category code only, not the name. For example, "01"
            // becomes "%01%", which matches both "0101" and "201".
            itemNo = "%" + itemNo + "%";
            //编码(item_clsno),名称(item_clsname)
            string strSql = @"select item_clsno,item_clsname  FROM t_bd_item_cls where item_clsno like @item_clsno";

            DbHelper dbHelper = DbHelper.Instance;
            dt = dbHelper.GetData(strSql, new SqlParameter("@item_clsno", itemNo));

            return dt;
        }
        #endregion

        #region 获取品类名称 + bool GetItemClsByID(string item_no, ref string item_name)
        /// <summary>
        /// 获取品类名称
        /// </summary>
        /// <param name="item_no"></param>
        /// <param name="item_name"></param>
        /// <returns></returns>
        public bool GetItemClsByID(string item_no, ref string item_name)
        {
            // A false return means no category has exactly this code, and item_name is left
            // unchanged.
            bool retValue = false;
            string strSql = @"select item_clsname  FROM t_bd_item_cls WHERE item_clsno = @item_clsno ";

            DbHelper dbHelper = DbHelper.Instance;

            using (SqlDataReader sdr = dbHelper.GetReader(strSql, new SqlParameter("@item_clsno", item_no)))
            {

                // The first matching row sets the name and the found flag. Any further rows are
                // not read.
                if (sdr.Read())
                {
                    item_name = sdr["item_clsname"].ToString();
                    retValue = true;
                }

                sdr.Close();
            }
            return retValue;
        }

        #endregion

        #region 获取品牌的相关信息++ DataTable GetBrand(string brand)

        /// <summary>
        /// 获取品牌的相关信息++ 
        /// </summary> 
        /// <param name="brand"></param> 
        /// <returns></returns>
        public DataTable GetBrand(string brand)
        {
            DataTable dt;
            // Like the category search, this matches a substring of the brand code only. Empty
            // input returns all brands.
            brand = "%" + brand + "%";
            //编码(item_brand), 名称(item_brandname)
            string strSql = @"select item_brand, item_brandname  from dbo.t_bd_item_brand " +
                        " where item_brand like @item_brand";

            DbHelper dbHelper = DbHelper.Instance;
            dt = dbHelper.GetData(strSql, new SqlParameter("@item_brand", brand));

            return dt;
        }

        #region 获取品牌名称 + bool GetBrandByID(string item_brand, ref string brand_name)
        /// <summary>
        /// 获取品牌名称
        /// </summary>
        /// <param name="item_brand"></param>
        /// <param name="brand_name"></param>
        /// <returns></returns>
        public bool GetBrandByID(string item_brand, ref string brand_name)
        {
            // The same exact-match pattern as the other ID lookups: brand_name changes only when a
            // row exists, and the return value tells the caller which case occurred.
            bool retValue = false;
            string strSql = @"select item_brandname  from dbo.t_bd_item_brand " +
                                " WHERE item_brand = @item_brand ";

            DbHelper dbHelper = DbHelper.Instance;

            using (SqlDataReader sdr = dbHelper.GetReader(strSql,
                                                    new SqlParameter("@item_brand", item_brand)))
            {

                // A NULL brand name becomes an empty string but still returns true.
                if (sdr.Read())
                {
                    brand_name = sdr["item_brandname"].ToString();
                    retValue = true;
                }

                sdr.Close();
            }
            return retValue;
        }
        #endregion

        #endregion 

    }
}
