using JalviNo.eShop.FrameWorkLib.Autofac;
using JalviNo.eShop.FrameWorkLib.JsonNet;
using System;
using System.Windows.Forms;

namespace fendeVel.AutoPrint
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The container and JSON support are built before any form is created, so forms can
            // resolve services.
            JalviNo.eShop.FrameWorkLib.Configurations.Configuration.Create()
                .UseAutofac()
                .RegisterCommonComponents()
                .UseJsonNet()
                .UseAutofacDefaultRegist()
                .BuildContainer();

            // Visual styles must be set before the first window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmAutoPrint());
        }
    }
}
