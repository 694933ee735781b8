 



/*
 * Carries a WeChat order's status and refund status as plain strings.
 */
namespace JalviNo.eShop.PosModel.Weixin
{
    /// <summary>
    /// 查询微信订单状态结果
    /// </summary>
    public class QueryOrderStateResultDto
    {
        public string Status { get; set; }
        public string refundStatus { get; set; }

    }
}
