using System;
using Csla;
using System.Data;
using MivinorCommon;

namespace fendeVel.NordeVel
{
    /// <summary>
    /// ItemSupInfo (read only object).<br/>
    /// This is a generated <see cref="ItemSupInfo"/> business object.
    /// </summary>
    /// <remarks>
    /// This class is a root object.
    /// </remarks>
    [Serializable()]
    public class ItemSupInfo : ReadOnlyBase<ItemSupInfo>
    {
        #region Business Properties

        /// <summary>
        /// These fields are named after brands but hold supplier data; the mapping is in
        /// SetItemSupInfo.
        /// </summary>
        private string _item_brand;
        /// <summary>
        /// Maintains metadata about <see cref="item_brand"/> property.
        /// </summary>
        public string item_brand
        {
            get { return _item_brand; }
        }

        private string _item_brandname;
        /// <summary>
        /// Maintains metadata about <see cref="item_brandname"/> property.
        /// </summary>
        public string item_brandname
        {
            get { return _item_brandname; }
        }

        private string _brand_parent;
        /// <summary>
        /// Brand_parent
        /// </summary>
        public string brand_parent
        {
            get { return _brand_parent; }
        }

        private ItemSupInfos _children;
        /// <summary>
        /// children不支持修改
        /// </summary>

        public ItemSupInfos children
        {
            get { return _children; }
        }

        #endregion

        #region Factory Methods

        private ItemSupInfo()
        {
            _children = ItemSupInfos.NewItemSupInfos();
            /* require use of factory method */
        }

        /// <summary>
        /// Builds a supplier node with one level of children. The children are single-row nodes
        /// without grandchildren.
        /// </summary>
        internal ItemSupInfo(DataRow dataReader, DataRow[] childrenRow)
        {
            SetItemSupInfo(dataReader);
            // When there are no child rows, _children remains null on this path.
            if (childrenRow == null || childrenRow.Length == 0) return;
            if (this._children == null)
            {
                this._children = ItemSupInfos.NewItemSupInfos();
            }
            for (int i = 0; i < childrenRow.Length; i++)
            {
                this._children.AddItemClsForSon(new ItemSupInfo(childrenRow[i]));
            }
        }
        internal ItemSupInfo(DataRow dataReader)
        {
            SetItemSupInfo(dataReader);
        }

        /// <summary>
        /// Maps supcust_no, supcust_name and supcust_parent into the brand-named fields. Null
        /// values become empty strings.
        /// </summary>
        private void SetItemSupInfo(DataRow dataReader)
        {
            _item_brand = (string)(utility.GetValidateData(TypeCode.String, dataReader["supcust_no"], ""));//supcust_no
            _item_brandname = (string)(utility.GetValidateData(TypeCode.String, dataReader["supcust_name"], ""));//supcust_name
            _brand_parent = (string)(utility.GetValidateData(TypeCode.String, dataReader["supcust_parent"], ""));//supcust_parent
        }


        #endregion
        /// <summary>
        /// The supplier number is the identity of the object.
        /// </summary>
        protected override object GetIdValue()
        {
            return _item_brand;
        }

    }
}
