namespace fendeVel.VipManager
{
    using System;
    using System.Windows.Forms;
    using JalviNo.eShop.FrameWorkLib.Autofac;
    using JalviNo.eShop.FrameWorkLib.JsonNet;
    using fendeVel.EVipManager;
    using fendeVel.Infrastructure;

    internal static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // As the host does: the container first (the web-API client resolves through it), then the
            // settings and system parameters from the server, then the operator logs in; the member-card window opens after that.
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
            using (FrmLogin login = new FrmLogin())
            {
                if (login.ShowDialog() != DialogResult.OK) return;
            }
            Application.Run(new FrmWrite());
        }
    }
}
