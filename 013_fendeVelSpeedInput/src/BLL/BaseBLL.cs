/*
 * Looks up supplier records and item category records through the shared DbHelper.Instance. Each
 * kind has two forms: a partial-code search that returns a DataTable, and an exact-code lookup
 * that writes the matching name into a ref argument and returns whether a row was found. Caller
 * input always reaches SQL as a parameter, and supplier queries only consider rows whose
 * supcust_flag is 'S'.
 */
using fendeVel.Infrastructure;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;

namespace fendeVel.SpeedInput.BLL
{
    public class BaseBLL
    {
        /// <summary>
        /// 获取供应商选择信息
        /// </summary>
        public DataTable GetSupCustInfo(string supcust_no)
        {
            // Wrapping in % makes LIKE a contains-match, so "01" becomes "%01%" and matches
            // "A0123"; any % or _ typed by the caller also acts as a wildcard.
            supcust_no = "%" + supcust_no + "%";
            string sql = "select supcust_no,sup_name,sup_addr FROM t_bd_supcust_info "
                        + "WHERE  supcust_flag = @supcust_flag " 
                        + "And supcust_no like @supcust_no ";

            // The 'S' flag goes in as a parameter here but as a literal in GetSupCustInfoByID, so
            // both methods filter the same rows.
            return DbHelper.Instance.GetData(sql,
                       new SqlParameter("@supcust_flag", "S"),
                       new SqlParameter("@supcust_no", supcust_no));        
        }

        /// <summary>
        /// 根据编号获取供应商名称
        /// </summary>
        public bool GetSupCustInfoByID(string supcust_no, ref string sup_name)
        {
            bool result = false;

            string sql = "select sup_name FROM t_bd_supcust_info "
                        + "WHERE supcust_flag = 'S' and supcust_no = @supcust_no ";

            // Only the first row is read; if none matches, sup_name keeps the caller's value and
            // false is returned.
            using (SqlDataReader dr = DbHelper.Instance.GetReader(sql,
                       new SqlParameter("@supcust_no", supcust_no)))
            {
                if (dr.Read())
                {
                    sup_name = dr["sup_name"].ToString();
                    result = true;
                }
                dr.Close();
            }
            return result;
        }

        /// <summary>
        /// 获取商品大类信息
        /// </summary>
        public DataTable GetItemCls(string itemNo)
        {
            // Same contains-match wrapping as the supplier search, applied to the category code.
            itemNo = "%" + itemNo + "%";
            string sql = "select item_clsno,item_clsname " 
                        + " FROM t_bd_item_cls where item_clsno like @item_clsno";

            return DbHelper.Instance.GetData(sql,
                        new SqlParameter("@item_clsno", itemNo));
        }

        /// <summary>
        /// 根据编号获取商品大类信息
        /// </summary>
        public bool GetItemClsByID(string item_no, ref string item_name)
        {
            bool result = false;

            string sql = "select item_clsname " 
                        + " FROM t_bd_item_cls WHERE item_clsno = @item_clsno ";

            using (SqlDataReader dr = DbHelper.Instance.GetReader(sql,
                new SqlParameter("@item_clsno", item_no)))
            {
                // On no match item_name is left untouched, so callers should check the returned
                // flag rather than the name.
                if (dr.Read())
                {
                    item_name = dr["item_clsname"].ToString();
                    result = true;
                }
                dr.Close();
            }
            return result;
        }
    }
}
