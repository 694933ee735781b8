/*
 * Looks up planned prices for a list of items at one branch on one day through the CSLA data
 * portal. Both static entry points run the same command. DataPortal_Execute asks the service proxy
 * for a price table, keeps that table as SpecPrice, and also reduces its price column to a list of
 * distinct decimals in Princes. GetItemPrices returns the list, and GetItemPriceAndDate returns
 * the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Csla;
using fendeVel.NordeVel.DataAccess;

namespace fendeVel.NordeVel
{
    [Serializable()]
    public class PriceGet : CommandBase
    {
        private string _branchNo;
        private List<string> _itemNos;
        private List<decimal> _princes;
        private DateTime _useTime;
        public List<decimal> Princes
        {
            get { return _princes; }
        }
        private DataTable _specPrice;
        public DataTable SpecPrice
        {
            get { return _specPrice; }
        }
        public static List<decimal> GetItemPrices(string branchno, List<string> itemnos,DateTime useTime)
        {
            PriceGet cmd = DataPortal.Execute(new PriceGet(branchno, itemnos, useTime));
            return cmd.Princes;
        }
        public static DataTable GetItemPriceAndDate(string branchno, List<string> itemnos, DateTime useTime)
        {
            PriceGet cmd = DataPortal.Execute(new PriceGet(branchno, itemnos, useTime));
            return cmd.SpecPrice;
        }
        private PriceGet(string branchno, List<string> itemnos, DateTime useTime)
        {
            _branchNo = branchno;
            _itemNos = itemnos;
            _useTime = useTime;
        }

        protected override void DataPortal_Execute()
        {
            _princes = new List<decimal>();
            string branchno = _branchNo;
		    string useTime = _useTime.ToString("yyyy-MM-dd");
            List<string> itemnos = _itemNos;
            IServiceProxy proxy = AppServiceFactory.CreateProxy();
             

            QueryPlanPriceRequest request = new QueryPlanPriceRequest();
            request.item_no = itemnos;           
            request.branch_no = branchno;
            request.use_date = useTime;

            DataTable princes = proxy.QueryPlanPriceAndDate(request);
		    _princes.Clear();
		    foreach (DataRow drprince in princes.Rows)
		    {
		        // A null price, or a value that fails to parse, stays 0, because TryParse sets its
		        // output to 0 on failure.
		        decimal princeDecimal =0;
                if (!DBNull.Value.Equals(drprince["price"]))
                {
                    Decimal.TryParse(drprince["price"].ToString(), out princeDecimal);
                }
			    // Duplicates are dropped, so the list holds each price once, in order of first
			    // appearance, and is not aligned with itemnos; rows priced 5, 5 and 0 give [5, 0].
			    if (!_princes.Contains(princeDecimal))
			    {
				    _princes.Add(princeDecimal);
			    }
		    }
		    _specPrice = princes;
        }
    }
}
