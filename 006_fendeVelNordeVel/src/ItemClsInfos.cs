/*
 * Loads item classes from QueryItemCls into a read-only tree two levels deep. Roots are rows with
 * an empty or NULL cls_parent. For each root, the rows whose cls_parent equals its item_clsno
 * become children, which the ItemClsInfo constructor adds through AddItemClsForSon. Rows further
 * down are never attached. GetChild returns one class's direct children from a fresh query.
 */
using System;
using System.Linq;
using System.Data;
using MivinorCommon;
using fendeVel.NordeVel.DataAccess;

namespace fendeVel.NordeVel
{
	/// <summary>
	/// ItemClsInfos (read only list).<br/>
	/// This is a generated <see cref="ItemClsInfos"/> business object.
	/// </summary>
    [Serializable()]
    public class ItemClsInfos : Csla.ReadOnlyListBase<ItemClsInfos, ItemClsInfo>
    {
        #region Factory Methods

        private ItemClsInfos()
        { /* Require use of factory methods */ }

        internal static ItemClsInfos NewItemClsInfos() 
        {
          return new ItemClsInfos();
        }
        
        /// <summary>
        /// Factory method. Loads a <see cref="ItemClsInfos"/> collection.
        /// </summary>
        /// <returns>A reference to the fetched <see cref="ItemClsInfos"/> collection.</returns>
        public static ItemClsInfos GetProjectList()
        {
          return Csla.DataPortal.Fetch<ItemClsInfos>();
        }

        /// <summary>
        /// ItemClsInfo calls this for each child row. The list is reopened for a single Add and
        /// relocked, with change events muted during the add.
        /// </summary>
        internal void AddItemClsForSon(ItemClsInfo currentRow)
        {
            this.RaiseListChangedEvents = false;
            IsReadOnly = false;
            Add(currentRow);
          
            IsReadOnly = true;
            this.RaiseListChangedEvents = true;
        }
        #endregion

        #region Data Access

        private void DataPortal_Fetch()
        {
            Fetch();
        }

        /// <summary>
        /// Loads a <see cref="ItemClsInfos"/> collection from the database.
        /// </summary>
        private void Fetch()
        {
            // Events stay off until loading ends, so no ListChanged event fires for each added
            // row.
            this.RaiseListChangedEvents = false;
            DataTable data = new DataTable();
            IServiceProxy proxy = AppServiceFactory.CreateProxy();
            data = proxy.QueryItemCls();

            IsReadOnly = false;
            // Each child lookup below scans the whole table again, once per root.
            DataRow[] rows = data.Select(" cls_parent='' OR cls_parent is NULL ");
            for (int i = 0; i < rows.Length; i++)
            {
                DataRow[] childrenRow = data.Select(" cls_parent='" + ((string)(utility.GetValidateData(TypeCode.String, rows[i]["item_clsno"], "")) ?? "").Replace("'", "''") + "'");
                this.Add(new ItemClsInfo(rows[i], childrenRow));
            }
            IsReadOnly = true;
            this.RaiseListChangedEvents = true;
        }

        public static ItemClsInfos GetChild(string clsno)
        {
            ItemClsInfos currntChildrenRows = new ItemClsInfos();

            DataTable data = new DataTable();
            IServiceProxy proxy = AppServiceFactory.CreateProxy();
            data = proxy.QueryItemCls();

            // Doubling quotes keeps a clsno such as A'B a valid literal: cls_parent='A''B'. A null
            // clsno becomes empty and matches only empty parents, not NULL ones.
            DataRow[] childrenRow = data.Select(" cls_parent='" + (clsno ?? "").Replace("'", "''") + "' ");
            currntChildrenRows.IsReadOnly = false;
            foreach (var item in childrenRow)
            {
                currntChildrenRows.Add(new ItemClsInfo(item));
            }

            return currntChildrenRows;
        }
        #endregion
    }
}
