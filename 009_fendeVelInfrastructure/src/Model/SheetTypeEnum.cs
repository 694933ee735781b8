namespace fendeVel.Infrastructure.Model
{
    /// <summary>
    /// Values are fixed explicitly from 1 to 15 with no zero member, so a default or uninitialised
    /// value matches no sheet type. Stored or exchanged numbers depend on these assignments, so
    /// adding a type should take a new number rather than renumbering existing members.
    /// </summary>
    public enum SheetTypeEnum
    {
        /// <summary>
        /// 客户退货
        /// </summary>
        CR = 1,
        /// <summary>
        /// 分公司配送
        /// </summary>
        DI = 2,
        /// <summary>
        /// 退配送商
        /// </summary>
        DM = 3,
        /// <summary>
        /// 配送商出库
        /// </summary>
        DO = 4,
        /// <summary>
        /// IPAD单据
        /// </summary>
        IPAD = 5,
        /// <summary>
        /// 销售出库
        /// </summary>
        MI = 6,
        /// <summary>
        /// POS退货
        /// </summary>
        MO = 7,
        /// <summary>
        /// PMC计划
        /// </summary>
        PC = 8,
        /// <summary>
        /// 盘点调整
        /// </summary>
        PDJ = 9,
        /// <summary>
        /// 采购入库
        /// </summary>
        PI = 10,
        /// <summary>
        /// 决策计划
        /// </summary>
        PLAN = 11,
        /// <summary>
        /// 退仓库
        /// </summary>
        PO = 12,
        /// <summary>
        /// 报损
        /// </summary>
        PS = 13,
        /// <summary>
        /// 即时销售
        /// </summary>
        SO = 14,
        /// <summary>
        /// 销售小票
        /// </summary>
        VS = 15

    }
}
