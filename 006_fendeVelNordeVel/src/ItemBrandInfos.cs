/*
 * Builds a two-level, read-only brand tree from the table returned by the service proxy's
 * QueryItemBrands call, and can also return one brand's direct children. Fetch picks the root
 * rows, those whose brand_parent is empty or NULL. For each root it selects the rows whose
 * brand_parent equals that root's item_brand and passes both to an ItemBrandInfo. Every change to
 * the list happens between IsReadOnly false and true, and with RaiseListChangedEvents off, so no
 * ListChanged event fires per added row.
 */
using System;
using System.Linq;
using System.Data;
using MivinorCommon;
using fendeVel.NordeVel.DataAccess;

namespace fendeVel.NordeVel
{
	/// <summary>
	/// ItemBrandInfos (read only list).<br/>
	/// This is a generated <see cref="ItemBrandInfos"/> business object.
	/// </summary>
    [Serializable()]
    public class ItemBrandInfos : Csla.ReadOnlyListBase<ItemBrandInfos, ItemBrandInfo>
    {
        #region Factory Methods

        private ItemBrandInfos()
        { /* Require use of factory methods */ }

        /// <summary>
        /// Creates an empty list without calling the service.
        /// </summary>
        internal static ItemBrandInfos NewItemBrandInfos() 
        {
          return new ItemBrandInfos();
        }
        
        /// <summary>
        /// Factory method. Loads a <see cref="ItemBrandInfos"/> collection.
        /// </summary>
        /// <returns>A reference to the fetched <see cref="ItemBrandInfos"/> collection.</returns>
        public static ItemBrandInfos GetProjectList()
        {
          return Csla.DataPortal.Fetch<ItemBrandInfos>();
        }

        /// <summary>
        /// Lifts the read-only lock for a single Add and then locks the list again, whatever its
        /// state was before.
        /// </summary>
        internal void AddItemClsForSon(ItemBrandInfo currentRow)
        {
            this.RaiseListChangedEvents = false;
            IsReadOnly = false;
            Add(currentRow);
          
            IsReadOnly = true;
            this.RaiseListChangedEvents = true;
        }
        #endregion

        #region Data Access

        /// <summary>
        /// Csla.DataPortal.Fetch in GetProjectList reaches this method.
        /// </summary>
        private void DataPortal_Fetch()
        {
            Fetch();
        }

        /// <summary>
        /// Loads a <see cref="ItemBrandInfos"/> collection from the database.
        /// </summary>
        private void Fetch()
        {
            this.RaiseListChangedEvents = false;
            DataTable data = new DataTable();
            IServiceProxy proxy = AppServiceFactory.CreateProxy();
            data = proxy.QueryItemBrands();

            IsReadOnly = false;
            DataRow[] rows = data.Select(" brand_parent='' OR brand_parent is NULL ");
            for (int i = 0; i < rows.Length; i++)
            {
                // Quotes are doubled for DataTable filter syntax: an item_brand of A'B gives
                // brand_parent='A''B'.
                DataRow[] childrenRow = data.Select(" brand_parent='" + ((string)(utility.GetValidateData(TypeCode.String,rows[i]["item_brand"],"")) ?? "").Replace("'", "''") + "'");
                this.Add(new ItemBrandInfo(rows[i], childrenRow));
            }
            IsReadOnly = true;
            this.RaiseListChangedEvents = true;
        }


        /// <summary>
        /// Reloads the full brand table on every call and keeps only rows whose brand_parent equals
        /// clsno. A null clsno matches rows with an empty parent but not NULL ones. The children
        /// are built without children of their own.
        /// </summary>
        public static ItemBrandInfos GetChild(string clsno)
        {
            ItemBrandInfos currntChildrenRows = new ItemBrandInfos();
            DataTable data = new DataTable();
            IServiceProxy proxy = AppServiceFactory.CreateProxy();
            data = proxy.QueryItemBrands();

            DataRow[] childrenRow = data.Select(" brand_parent='" + (clsno ?? "").Replace("'", "''") + "' ");
            currntChildrenRows.IsReadOnly = false;
            foreach (var item in childrenRow)
            {
                currntChildrenRows.Add(new ItemBrandInfo(item));
            }

            return currntChildrenRows;
        }
        #endregion
    }
}
