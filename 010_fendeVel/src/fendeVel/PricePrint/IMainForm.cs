using System.Collections.Generic;

namespace fendeVel.PricePrint
{
    /// <summary>
    /// 关联主界面的接口
    /// </summary>
    public interface IMainForm
    {
        /// <summary>
        /// 设置打印列表
        /// </summary>
        /// <param name="printNames"></param>
        void SetPrintList(Dictionary<string, string> printNames);

        /// <summary>
        /// 设置打印模板
        /// </summary>
        /// <param name="repeatName"></param>
        void SetPrintRepeat(fendeVel.Printe.Repeater repeatName);
 
    }
}
