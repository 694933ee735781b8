using System;
using System.Windows.Forms;

namespace fendeVel.ToolsUpdate
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。参数：最新版本号、本地版本号、升级包地址。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmMain(args));
        }
    }
}
