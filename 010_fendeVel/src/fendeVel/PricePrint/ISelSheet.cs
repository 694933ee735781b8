/*
 * Declares the sheet-selection contract, where request methods are paired with setters that take
 * DataTable results, plus an enum of sheet kinds.
 */
using System.Data;

namespace fendeVel.PricePrint
{
    /// <summary>
    /// 选择单据接口
    /// </summary>
    public interface ISelSheet
    {
        void GetSheet();
        void SetSheetTable(DataTable sheetNo);
        /// <summary>
        /// 选择明细，并返回
        /// </summary>
        void GetItemInfos();
        /// <summary>
        /// 设置返回的数据
        /// </summary>
        /// <param name="itemInfos"></param>
        void SetItemInfos(DataTable itemInfos);
    }
    /// <summary>
    /// Values are explicit and consecutive from 0 to 7, so the numbers stay fixed even if members
    /// are reordered.
    /// </summary>
    public enum SelSheetEmnu
    {
            PC = 0,
            PI = 1,
            MI = 2,
            MO = 3,
            DI = 4,
            DO = 5,
            CR = 6,
            SO = 7
    }

}
