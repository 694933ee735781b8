// Stand-in for the store system's back-office web-API server (the real one is not available).
// Listens with HttpListener on the prefix in eShopServer.exe.config (Prefix, default http://127.0.0.1:8088/)
// and hands each request to the Dispatcher: POST /api/{Controller}/{Action} → {Controller}Controller.{Action}(...).
using System;
using System.Configuration;
using System.Net;
using System.Text;
using System.Threading;
using fendeVel.Infrastructure;
using JalviNo.eShop.FrameWorkLib.Autofac;
using JalviNo.eShop.FrameWorkLib.JsonNet;

namespace eShopServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // one or more prefixes, separated by ';'
            string prefixes = ConfigurationManager.AppSettings["Prefix"];
            if (string.IsNullOrEmpty(prefixes)) prefixes = "http://127.0.0.1:8088/";

            // 006's local-mode data layer (PricePrint controller) runs in this process: its SQL goes to
            // Database.eltaFenFsConnection (the "conn" setting of this exe's config), and its calls through
            // RetailGlobal.ServerBll come back to this server.
            RetailGlobal.ServerUrl = prefixes.Split(';')[0].Trim();
            EnsureConn();
            JalviNo.eShop.FrameWorkLib.Configurations.Configuration.Create().UseAutofac().RegisterCommonComponents().UseJsonNet().UseAutofacDefaultRegist().BuildContainer();

            var listener = new HttpListener();
            foreach (string p in prefixes.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                listener.Prefixes.Add(p.Trim().EndsWith("/") ? p.Trim() : p.Trim() + "/");
            }
            listener.Start();
            Console.WriteLine("eShopServer listening on " + prefixes);
            Console.Out.Flush();

            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception ex) { Console.WriteLine("accept: " + ex.Message); continue; }
                ThreadPool.QueueUserWorkItem(_ => Dispatcher.Handle(context));
            }
            return 0;
        }

        /// <summary>
        /// Writes "conn" (Base64 of DbConnection, the form Database.eltaFenFsConnection reads) into this exe's config
        /// when it is not there: at start, and before 006's data layer runs (a rebuild replaces the config file).
        /// </summary>
        public static void EnsureConn()
        {
            string conn = Convert.ToBase64String(Encoding.ASCII.GetBytes(Db.ConnectionString));
            if (Gfunc.GetConfigValue("conn", "") != conn) Gfunc.SaveConfigValue("conn", conn);
        }
    }
}
