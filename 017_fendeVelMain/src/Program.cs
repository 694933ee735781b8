/*
 * Entry point: builds the dependency container, runs Gfunc.InitVar, shows the login dialog, and
 * only then runs FrmMain. A failed init or a login closed without OK ends the program before the
 * main window opens.
 */
using JalviNo.eShop.FrameWorkLib.Autofac;
using JalviNo.eShop.FrameWorkLib.JsonNet;
using fendeVel.Infrastructure;
using System;
using System.Windows.Forms;

namespace fendeVel.Main
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The container is built before any plug-in resolves the web-API client.
            JalviNo.eShop.FrameWorkLib.Configurations.Configuration.Create()
                .UseAutofac()
                .RegisterCommonComponents()
                .UseJsonNet()
                .UseAutofacDefaultRegist()
                .BuildContainer();

            Application.EnableVisualStyles();
            // WinForms requires this before the first window is created, so it stays ahead of the
            // error box and the login form.
            Application.SetCompatibleTextRenderingDefault(false);
            string message = string.Empty;
            // On failure InitVar fills message, and that text is what the error box shows.
            if (!Gfunc.InitVar(ref message))
            {
                MessageBox.Show(message, "初始化失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The using block disposes the login form before the main form starts.
            using (FrmLogin login = new FrmLogin())
            {
                if (login.ShowDialog() != DialogResult.OK) return;
            }
            Application.Run(new FrmMain());
        }
    }
}
