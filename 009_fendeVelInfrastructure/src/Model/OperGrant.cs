using System;

namespace fendeVel.Infrastructure.Model
{
    /// <summary>
    /// 操作权限
    /// </summary>
    [Serializable]
    public enum OperGrant
    {
        /// <summary>
        /// 进货价
        /// </summary>
        Price,
        /// <summary>
        /// 销售价格
        /// </summary>
        SalePrice = 2,

        /// <summary>
        /// WMS价格
        /// </summary>
        WmsPrice = 3,

        /// <summary>
        /// 会员价格
        /// </summary>
        VipPrice = 4,

        /// <summary>
        /// 方案价格
        /// </summary>
        SchemePrice = 5
    }
}
