/*
 * Builds the framework container with Autofac, common components and Json.NET, then sets WinForms
 * rendering defaults. It then runs Gfunc.InitVar. On failure it shows the returned message and
 * exits; on success it runs FrmAutoPrint as the main form.
 */
using JalviNo.eShop.FrameWorkLib.Autofac;
using JalviNo.eShop.FrameWorkLib.JsonNet;
using fendeVel.Infrastructure;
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
            JalviNo.eShop.FrameWorkLib.Configurations.Configuration.Create()
                .UseAutofac()
                .RegisterCommonComponents()
                .UseJsonNet()
                .UseAutofacDefaultRegist()
                .BuildContainer();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string message = string.Empty;
            if (!Gfunc.InitVar(ref message))
            {
                MessageBox.Show(message, "初始化失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Application.Run(new FrmAutoPrint());
        }
    }
}
