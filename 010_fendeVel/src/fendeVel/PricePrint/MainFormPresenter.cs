/*
 * Sits between the main form and the template Store: each call reads from the store and pushes the
 * result to the view through IMainForm, and returns nothing itself.
 */
using fendeVel.Printe;

namespace fendeVel.PricePrint
{
    /// <summary>
    /// 主界面的控制类：从模板存储(Store)读取模板列表和模板，通过 IMainForm 的 SetPrintList / SetPrintRepeat 交回界面
    /// </summary>
    public class MainFormPresenter
    {
        private readonly IMainForm view;
        private readonly Store store = new Store();

        public MainFormPresenter(IMainForm view)
        {
            this.view = view;
        }

        /// <summary>
        /// 获取某一打印类型的模板列表（模板名 → 文件全路径）；列表文件不存在时先按模板目录生成
        /// </summary>
        public void GetPrintStyleList(PrintType printType)
        {
            // Runs before every read of the list, so the list is rebuilt or checked each time it
            // is requested.
            store.initList();
            view.SetPrintList(store.GetRepeaterNameListByType(printType));
        }

        /// <summary>
        /// 按模板名（不带后缀）获取模板，文件不存在时交回 null
        /// </summary>
        public void GetRepeaterByName(string repeaterName, PrintType printType)
        {
            view.SetPrintRepeat(store.GetRepeaterByName(repeaterName, printType));
        }

        /// <summary>
        /// 按模板文件全路径获取模板
        /// </summary>
        public void GetRepaterByFileName(string fileName)
        {
            // Uses the single-argument overload, which takes a full file path instead of a name
            // plus print type.
            view.SetPrintRepeat(store.GetRepeaterByName(fileName));
        }
    }
}
