/*
 * Builds a read-only, two-level supplier tree from the proxy's QuerySupcusts call made with
 * supcust_flag "S". Fetch takes rows with an empty or NULL supcust_parent as roots. For each root
 * it selects the rows whose supcust_parent equals its supcust_no and passes both to ItemSupInfo.
 * ItemSupInfo stores supcust_no, supcust_name and supcust_parent under its brand-named properties
 * and adds the children through AddItemClsForSon. GetChild queries again and returns one
 * supplier's direct children.
 */
using System;
using System.Linq;
using System.Data;
using MivinorCommon;
using fendeVel.NordeVel.DataAccess;

namespace fendeVel.NordeVel
{
	/// <summary>
	/// ItemSupInfos (read only list).<br/>
	/// This is a generated <see cref="ItemSupInfos"/> business object.
	/// </summary>
    [Serializable()]
    public class ItemSupInfos : Csla.ReadOnlyListBase<ItemSupInfos, ItemSupInfo>
    {
        #region Factory Methods

        private ItemSupInfos()
        { /* Require use of factory methods */ }

        internal static ItemSupInfos NewItemSupInfos() 
        {
          return new ItemSupInfos();
        }
        
        /// <summary>
        /// Factory method. Loads a <see cref="ItemSupInfos"/> collection.
        /// </summary>
        /// <returns>A reference to the fetched <see cref="ItemSupInfos"/> collection.</returns>
        public static ItemSupInfos GetProjectList()
        {
          return Csla.DataPortal.Fetch<ItemSupInfos>();
        }

        /// <summary>
        /// ItemSupInfo calls this for each child row, and the list is read-only again after the
        /// add.
        /// </summary>
        internal void AddItemClsForSon(ItemSupInfo currentRow)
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
        /// Loads a <see cref="ItemSupInfos"/> collection from the database.
        /// </summary>
        private void Fetch()
        {
            this.RaiseListChangedEvents = false;
            DataTable data = new DataTable();
            IServiceProxy proxy = AppServiceFactory.CreateProxy();
            // GetChild sets the same flag, so both paths read the same set of rows.
            QuerySupcustsRequest query = new QuerySupcustsRequest();
            query.supcust_flag = "S";
            data = proxy.QuerySupcusts(query);

            IsReadOnly = false;
            DataRow[] rows = data.Select(" supcust_parent='' OR supcust_parent is NULL ");
            for (int i = 0; i < rows.Length; i++)
            {
                // Quotes in supcust_no are doubled so the filter stays a valid literal; for
                // example, A'B gives supcust_parent='A''B'.
                DataRow[] childrenRow = data.Select(" supcust_parent='" + ((string)(utility.GetValidateData(TypeCode.String, rows[i]["supcust_no"], "")) ?? "").Replace("'", "''") + "'");
                this.Add(new ItemSupInfo(rows[i], childrenRow));
            }
            IsReadOnly = true;
            this.RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Children are built with the single-row constructor, so they carry no children of their
        /// own. A null clsno matches empty parents, not NULL ones.
        /// </summary>
        public static ItemSupInfos GetChild(string clsno)
        {
            ItemSupInfos currntChildrenRows = new ItemSupInfos();

            DataTable data = new DataTable();
            IServiceProxy proxy = AppServiceFactory.CreateProxy();
            QuerySupcustsRequest query = new QuerySupcustsRequest();
            query.supcust_flag = "S";
            data = proxy.QuerySupcusts(query);

            DataRow[] childrenRow = data.Select(" supcust_parent='" + (clsno ?? "").Replace("'", "''") + "' ");
            currntChildrenRows.IsReadOnly = false;
            foreach (var item in childrenRow)
            {
                currntChildrenRows.Add(new ItemSupInfo(item));
            }

            return currntChildrenRows;
        }
        #endregion
    }
}
