/*
 * Answers two edition questions from database system values and caches each answer in a static
 * int, where -1 means not read yet, 0 means false and 1 means true.
 */
using fendeVel.Infrastructure;

namespace fendeVel.EVipManager.BLL
{
    public class Config
    {
        /// <summary>
        /// Stays -1 until a TradeVersions value of "S" is seen. The non-"S" path returns false
        /// without storing anything, so it queries the database again on every call.
        /// </summary>
        private static int isIsoliateMode = -1;
        public static bool isXNVipIsolate()
        {
            if (isIsoliateMode != -1)
            {
                return isIsoliateMode == 1 ? true : false;
            }
            string versionFlag = RetailGlobal.ServerBll.GetDBSystemValue("TradeVersions", "");
            if (versionFlag == "S")
            {
                // An empty offline-key value means not isolated (0). Any other value means
                // isolated (1).
                isIsoliateMode = RetailGlobal.ServerBll.GetDBSystemValue("Vip_Offline_Key", "") == string.Empty ? 0 : 1;
                return isIsoliateMode == 1 ? true : false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 是否为供销平台版本
        /// </summary>
        /// <returns></returns>
        public static bool isXnProduct()
        {
            if (_isXnProduct != -1)
            {
                return _isXnProduct == 1 ? true : false;
            }
            string versionFlag = RetailGlobal.ServerBll.GetDBSystemValue("TradeVersions", "");
            // A null TradeVersions counts as false. The result is cached in both cases, unlike
            // isXNVipIsolate.
            _isXnProduct = versionFlag == null ? 0 : versionFlag.ToString() == "S" ? 1 : 0;

            return _isXnProduct == 1 ? true : false;
        }

        private static int _isXnProduct = -1;
    }
}
