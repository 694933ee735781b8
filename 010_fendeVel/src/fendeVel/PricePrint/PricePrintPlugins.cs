/*
 * Three plugins that differ only in the PrintType they pass to MainForm. PluginName is the enum
 * member's own name from ToString, so renaming a PrintType member changes the name the host lists.
 */
using fendeVel.Infrastructure;

namespace fendeVel.PricePrint
{
    /// <summary>
    /// 条码打印插件：主程序按插件名列出，打开条码类型的价格标签窗口
    /// （主程序为读插件名会创建每个插件，构造函数不做任何事）
    /// </summary>
    public class BarcodePrintPlugin : IPlugin
    {
        public void LoadPlugin()
        {
            // ShowDialog blocks until the window closes, and the using block then disposes the
            // form.
            using (MainForm frm = new MainForm(PrintType.条码))
            {
                frm.ShowDialog();
            }
        }

        public string PluginName
        {
            get { return PrintType.条码.ToString(); }
        }
    }

    /// <summary>
    /// 价签打印插件
    /// </summary>
    public class PricePrintPlugin : IPlugin
    {
        public void LoadPlugin()
        {
            using (MainForm frm = new MainForm(PrintType.价签))
            {
                frm.ShowDialog();
            }
        }

        public string PluginName
        {
            get { return PrintType.价签.ToString(); }
        }
    }

    /// <summary>
    /// 吊牌打印插件
    /// </summary>
    public class TagPrintPlugin : IPlugin
    {
        public void LoadPlugin()
        {
            using (MainForm frm = new MainForm(PrintType.吊牌))
            {
                frm.ShowDialog();
            }
        }

        public string PluginName
        {
            get { return PrintType.吊牌.ToString(); }
        }
    }
}
