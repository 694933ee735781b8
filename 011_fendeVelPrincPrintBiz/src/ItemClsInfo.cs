/*
 * Read-only CSLA object for one row of t_bd_item_cls, holding the category code, name and parent
 * code. Its children list is filled only by the two-argument constructor, which ItemClsInfos.Fetch
 * uses for top-level categories with their direct child rows. Each child is built with the
 * one-argument constructor, so the tree built this way is at most two levels deep. GetIdValue
 * returns the category code as the object's identity.
 */
using System;
using System.Data;

using SqlConnection = System.Data.SqlClient.SqlConnection;
using SqlCommand = System.Data.SqlClient.SqlCommand;
using SqlDataAdapter = System.Data.SqlClient.SqlDataAdapter;

using Csla;

using fendeVel.Infrastructure;

using MivinorCommon;

namespace fendeVel.PrincPrintBiz
{
    /// <summary>
    /// 类别信息
    /// </summary>
    [Serializable]
    public class ItemClsInfo : ReadOnlyBase<ItemClsInfo>
    {
        #region 属性
        private string _item_clsno;
        private string _item_clsname;
        private string _cls_parent;
        private ItemClsInfos _children;

        /// <summary>
        /// 类别代码
        /// </summary>
        public string item_clsno
        {
            get { return _item_clsno; }
        }
        /// <summary>
        /// 类别名称
        /// </summary>
        public string item_clsname
        {
            get { return _item_clsname; }
        }
        /// <summary>
        ///父类别
        /// </summary>
        public string cls_parent
        {
            get { return _cls_parent; }
        }

        /// <summary>
        /// 子类的类别
        /// </summary>
        public ItemClsInfos children
        {
            get
            {
                return _children;
            }
        }

        #endregion

        #region 构造函数
        /// <summary>
        /// 子类除外的构造函数
        /// </summary>
        private ItemClsInfo()
        {
            // Gives an empty children list, but neither internal constructor calls this one.
            _children =ItemClsInfos.NewItemClsInfos();
        }
        /// <summary>
        /// 含子类的构造函数
        /// </summary>
        /// <param name="dataReader"></param>
        /// <param name="childrenRow"></param>
        internal ItemClsInfo(DataRow dataReader, DataRow[] childrenRow)
        {
            // Fields are set from the row before any children are attached.
            SetItemClsInfo(dataReader);
            // With no child rows, the function returns early and _children stays null, so callers
            // must check children for null.
            if (((childrenRow == null)|| (childrenRow.Length==0))) return;

            // _children is always null at this point, because this constructor does not run the
            // private one.
            if (((_children == null)))
                _children =ItemClsInfos.NewItemClsInfos();

            for (int itemRow = 0; itemRow < childrenRow.Length; itemRow++)
            {
                // Children are built with the one-argument constructor and get no children of
                // their own.
                _children.AddItemClsForSon(new ItemClsInfo(childrenRow[itemRow]));
            }
        }
        /// <summary>
        /// 只含子类的构造函数
        /// </summary>
        /// <param name="dataReader"></param>
        internal ItemClsInfo(DataRow dataReader)
        {
            // Leaves _children null, so such an object reports no children.
            SetItemClsInfo(dataReader);
        }
        #endregion

        #region 设置信息
        private void SetItemClsInfo(DataRow dataReader)
        {
            // GetValidateData is given "" as its default, so missing values are presumably stored
            // as empty strings.
            _item_clsname = (string)utility.GetValidateData(TypeCode.String, dataReader["item_clsname"], "");
            _cls_parent= (string)utility.GetValidateData(TypeCode.String, dataReader["cls_parent"], "");
            _item_clsno= (string)utility.GetValidateData(TypeCode.String, dataReader["item_clsno"], "");
        }
        #endregion

   

        /// <summary>
        /// The category code is the identity value CSLA uses for this object.
        /// </summary>
        protected override object GetIdValue()
        {
            return _item_clsno;
        }
    }

}
