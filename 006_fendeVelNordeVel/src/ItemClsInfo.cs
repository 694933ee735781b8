using System;
using Csla;
using System.Data;
using MivinorCommon;

namespace fendeVel.NordeVel
{
    /// <summary>
    /// ItemClsInfo (read only object).<br/>
    /// This is a generated <see cref="ItemClsInfo"/> business object.
    /// </summary>
    /// <remarks>
    /// This class is a root object.
    /// </remarks>
    [Serializable()]
    public class ItemClsInfo : ReadOnlyBase<ItemClsInfo>
    {
        #region Business Properties

        private string _item_clsno;
        /// <summary>
        /// Maintains metadata about <see cref="item_clsno"/> property.
        /// </summary>
        public string item_clsno
        {
            get { return _item_clsno; }
        }

        private string _item_clsname;
        /// <summary>
        /// Maintains metadata about <see cref="item_clsname"/> property.
        /// </summary>
        public string item_clsname
        {
            get { return _item_clsname; }
        }

        private string _cls_parent;
        /// <summary>
        /// Maintains metadata about <see cref="cls_parent"/> property.
        /// </summary>
        public string cls_parent
        {
            get { return _cls_parent; }
        }

        private ItemClsInfos _children;
        /// <summary>
        /// children不支持修改
        /// </summary>
       
        public ItemClsInfos children
        {
            get { return _children; }
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// The private constructor starts with an empty children list. The DataRow constructors do
        /// not call it.
        /// </summary>
        private ItemClsInfo()
        {
            _children = ItemClsInfos.NewItemClsInfos();
            /* require use of factory method */ 
        }

        /// <summary>
        /// Builds a two-level node. Each child is created with the single-row constructor, so the
        /// tree never goes deeper than one level below this row.
        /// </summary>
        internal ItemClsInfo(DataRow dataReader, DataRow[] childrenRow)
        {
            SetItemClsInfo(dataReader);
            // With no child rows, _children stays null on this path, so callers must allow for
            // children being null.
            if (childrenRow == null || childrenRow.Length == 0) return;
            if (this._children == null)
            {
                this._children = ItemClsInfos.NewItemClsInfos();
            }
            for (int i = 0; i < childrenRow.Length; i++)
            {
                // AddItemClsForSon is used because the children list is read-only from outside.
                this._children.AddItemClsForSon(new ItemClsInfo(childrenRow[i]));
            }
        }
        internal ItemClsInfo(DataRow dataReader)
        {
            SetItemClsInfo(dataReader);
        }

        /// <summary>
        /// Each column is read through GetValidateData with an empty-string default, so the
        /// properties come back as empty strings rather than DBNull.
        /// </summary>
        private void SetItemClsInfo(DataRow dataReader)
        {
            _item_clsname = (string)(utility.GetValidateData(TypeCode.String,dataReader["item_clsname"],""));
            _cls_parent = (string)(utility.GetValidateData(TypeCode.String, dataReader["cls_parent"], ""));
            _item_clsno = (string)(utility.GetValidateData(TypeCode.String, dataReader["item_clsno"], ""));
        }


        #endregion
        /// <summary>
        /// The class number is the identity used for equality, so two rows with the same item_clsno
        /// count as the same object.
        /// </summary>
        protected override object GetIdValue()
        {
            return _item_clsno;
        }

    }
}
