/*
 * Builds a read-only CSLA object for one item brand from a DataRow, optionally with its child
 * brands. The two-argument constructor fills this brand's fields and then wraps each child row
 * with the one-argument constructor. As a result only one level of children is loaded, and a brand
 * built from a single row has null children.
 */
using System;
using Csla;
using System.Data;
using MivinorCommon;

namespace fendeVel.NordeVel
{
    [Serializable]
    public class ItemBrandInfo : ReadOnlyBase<ItemBrandInfo>
    {
        private string _item_brand;
        private string _item_brandname;
        private string _brand_parent;
        private ItemBrandInfos _children;

        public string item_brand
        {
            get { return _item_brand; }
        }

        public string item_brandname
        {
            get { return _item_brandname; }
        }

        public string brand_parent
        {
            get { return _brand_parent; }
        }

        public ItemBrandInfos children
        {
            get { return _children; }
        }

        private ItemBrandInfo()
        {
            // Only this private constructor always creates the children list; the internal
            // constructors leave it null unless child rows are given.
            _children = ItemBrandInfos.NewItemBrandInfos();
        }

        internal ItemBrandInfo(DataRow dataReader, DataRow[] childrenRow)
        {
            SetItemBrandInfo(dataReader);
            if (childrenRow == null || childrenRow.Length == 0)
            {
                return;
            }
            if (_children == null)
            {
                _children = ItemBrandInfos.NewItemBrandInfos();
            }
            for (var i = 0; i < childrenRow.Length; i++)
            {
                _children.AddItemClsForSon(new ItemBrandInfo(childrenRow[i]));
            }
        }

        internal ItemBrandInfo(DataRow dataReader)
        {
            SetItemBrandInfo(dataReader);
        }

        private void SetItemBrandInfo(DataRow dataReader)
        {
            // Each column goes through utility.GetValidateData with TypeCode.String and an
            // empty-string fallback argument, then is cast to string.
            _item_brand = (String)utility.GetValidateData(TypeCode.String, dataReader["item_brand"], "");
            _item_brandname = (String)utility.GetValidateData(TypeCode.String, dataReader["item_brandname"], "");
            _brand_parent = (String)utility.GetValidateData(TypeCode.String, dataReader["brand_parent"], "");
        }

        protected override object GetIdValue()
        {
            // The brand code is the identity value reported to CSLA.
            return _item_brand;
        }
    }
}
