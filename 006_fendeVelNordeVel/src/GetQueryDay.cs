/*
 * Reads the Query_Day system setting through the data portal and returns it as an int, passing 30
 * as the lookup's second argument.
 */
using Csla;
using Csla.Data;
using fendeVel.NordeVel.DataAccess;

namespace fendeVel.NordeVel
{
    /// <summary>
    /// 取得参数表中打印商品的查询天数
    /// </summary>
    public class GetQueryDay : CommandBase
    {
        private int _mqueryDays;
        public int QueryDays
        {
            get { return _mqueryDays; }
        }

        private readonly int defaultDay = 30;

        public static int GetQueryDayCommand()
        {
            var result =
                DataPortal.Execute<GetQueryDay>(new GetQueryDay());
            return result.QueryDays;
        }

        private GetQueryDay()
        { }

        protected override void DataPortal_Execute()
        {
            var proxy = AppServiceFactory.CreateProxy();
             string query_day = proxy.QuerySettingValById("Query_Day",defaultDay.ToString());
             // If the returned string is not a valid integer, TryParse leaves QueryDays at 0, not
             // 30.
             int.TryParse(query_day, out _mqueryDays);
        }
    }
}
