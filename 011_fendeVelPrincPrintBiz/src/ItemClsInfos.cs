/*
 * Read-only CSLA list of ItemClsInfo categories from t_bd_item_cls. GetProjectList goes through
 * DataPortal.Fetch to Fetch, which reads the whole table and adds one entry per top-level
 * category. A category counts as top-level when cls_parent is empty or NULL, and each top-level
 * entry carries its direct children. GetChild reads the table again and returns the direct
 * children of one code as a flat list. AddItemClsForSon lets ItemClsInfo append children to a list
 * that is otherwise read-only.
 */
using System;
using System.Data;

using SqlConnection = System.Data.SqlClient.SqlConnection;
using SqlCommand = System.Data.SqlClient.SqlCommand;
using SqlDataAdapter = System.Data.SqlClient.SqlDataAdapter;

using Csla;
using Csla.Data;

using fendeVel.Infrastructure;

using MivinorCommon;

namespace fendeVel.PrincPrintBiz
{
    [Serializable]
    public class ItemClsInfos : ReadOnlyListBase<ItemClsInfos, ItemClsInfo>
    {
        #region 构造函数
        //设置为private禁止外部对对象的初始化操作
        private ItemClsInfos()
        {

        }
        /// <summary>
        /// 内部调用的new 对象的工厂方法
        /// </summary>
        /// <returns></returns>
        internal static ItemClsInfos NewItemClsInfos()
        {
            return new ItemClsInfos();
        }

        #endregion

        #region 工厂方法
        public static ItemClsInfos GetProjectList()
        {
            return DataPortal.Fetch<ItemClsInfos>();
        }

        /// <summary>
        /// 增加子类别
        /// </summary>
        /// <param name="currentRow"></param>
        internal void AddItemClsForSon(ItemClsInfo currentRow)
        {
            // Turns off change events and the read-only flag only for the Add, then restores both
            // so the list is read-only again afterwards.
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            Add(currentRow);
            IsReadOnly = true;
            RaiseListChangedEvents = true;
        }
        #endregion

        #region 服务器端取数据

        private void DataPortal_Fetch()
        {
            Fetch();
        }

        private void Fetch()
        {           
            // Events stay off during loading, so no change notice fires per added category.
            RaiseListChangedEvents = false;
            DataTable dataReader = new DataTable();
             
            using (SqlConnection myconnection =
              new SqlConnection(Database.eltaFenFsConnection))
            {
                myconnection.Open();
                using (SqlCommand cmd = myconnection.CreateCommand())
                {
                    using (SqlDataAdapter myAdapter = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = "select item_clsno,item_clsname,cls_parent from t_bd_item_cls";
                        myAdapter.Fill(dataReader);
                    }
                }
            }
            IsReadOnly = false;
            // Only these rows become list entries. A category whose parent code matches no row is
            // neither a top-level entry nor anyone's child.
            var topRows = dataReader.Select(" cls_parent='' OR cls_parent is NULL ");
            foreach (DataRow dr in topRows)
            {
                // Direct children of this category. Deeper descendants are not attached.
                var topRowsItemTop = dataReader.Select(" cls_parent='" + (string)utility.GetValidateData(TypeCode.String, dr["item_clsno"], "") + "'");                
                Add(new ItemClsInfo(dr,topRowsItemTop));
            }
            IsReadOnly = true;
            RaiseListChangedEvents = true;
        }

        public static ItemClsInfos GetChild(string clsno)
        {
            // Built directly, without DataPortal, and filled on the calling side.
            ItemClsInfos result = new ItemClsInfos() ;

            DataTable dataReader = new DataTable();
            using (SqlConnection myconnection =
              new SqlConnection(Database.eltaFenFsConnection))
            {
                myconnection.Open();
                using (SqlCommand cmd = myconnection.CreateCommand())
                {
                    using (SqlDataAdapter myAdapter = new SqlDataAdapter(cmd))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = "select item_clsno,item_clsname,cls_parent from t_bd_item_cls";
                        myAdapter.Fill(dataReader);
                    }
                }
            }

            // Doubling apostrophes keeps a quote in clsno inside the filter string literal. A null
            // clsno becomes '', which matches only parents stored as empty strings, not NULL.
            var bottomRows = dataReader.Select(" cls_parent='" + (clsno ?? "").Replace("'", "''") + "' ");
            // Opened so that Add is allowed. The returned list is left with IsReadOnly false.
            result.IsReadOnly = false;
            foreach (DataRow dr in bottomRows)
            {
                result.Add(new ItemClsInfo(dr));
            }

            return result;
        }
        #endregion
    }

}
