/*
 * Fetches the VIP type list as a DataTable from the shared RetailGlobal server object.
 */
using JalviNo.eShop.Pos.ApiServiceClient;
using JalviNo.eShop.PosModel;
using fendeVel.Infrastructure;
using System.Data;
using System.Windows.Forms;

namespace fendeVel.EVipManager.BLL
{    public class VipTypeBLL
    {
        public DataTable GetVipTypeList()
        {
            // Returned as received, with no filtering here.
            return RetailGlobal.ServerBll.GetVipType();
        }
    }
}
