using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using fendeVel.Infrastructure;
using JalviNo.eShop.FrameWorkLib.Autofac;
using JalviNo.eShop.FrameWorkLib.JsonNet;

// One test at a time: Mono's System.Drawing and Windows Forms are not safe to use from two threads at once,
// and the tests share the stand-ins' settings files.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace fendeVel.Tests
{
    /// <summary>
    /// Settings of the code under test, as the two config readers find them under `dotnet test` on Mono:
    /// - Gfunc.GetConfigValue/SaveConfigValue open Application.ExecutablePath + ".config". The entry assembly is
    ///   null in the test host, so that is the VSTest host's own file, e.g.
    ///   /usr/share/dotnet/sdk/&lt;version&gt;/TestHostNetFramework/testhost.net48.exe.config (GfuncConfigFile).
    /// - CoreFactory.GetConfigValue opens the AppDomain's configuration file (CoreFactoryConfigFile): the test
    ///   assembly's tests/bin/fendeVel.Tests.dll.config when the test project has an App.config, else
    ///   tests/bin/testhost.net48.exe.config (absent until written); it keeps the first file's settings for the process.
    /// Set writes a key into both files and lets CoreFactory read again. Tests using it share [Collection("Global")].
    /// The first file is shared by every `dotnet test` run on the machine: runs at the same time overwrite each other.
    /// </summary>
    public static class TestConfig
    {
        public const string ServerUrl = "http://127.0.0.1:8088/";
        public const string SqlConnection = "Data Source=127.0.0.1,1433;Initial Catalog=fendevel;User ID=sa;Password=sa;Connect Timeout=20";

        public static string GfuncConfigFile { get { return Application.ExecutablePath + ".config"; } }

        public static string CoreFactoryConfigFile { get { return AppDomain.CurrentDomain.SetupInformation.ConfigurationFile; } }

        static bool containerBuilt;

        /// <summary>Sets (or, with null, removes) an appSettings key, matched ignoring case, in both config files.</summary>
        public static void Set(string key, string value)
        {
            Write(GfuncConfigFile, key, value);
            Write(CoreFactoryConfigFile, key, value);
            typeof(CoreFactory).GetField("_dict", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>Sets (or removes) a key in the web-API stand-in's own settings, which it reads on each call.</summary>
        public static void SetForServer(string key, string value)
        {
            Write(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "stubs", "eShopServer", "bin", "eShopServer.exe.config"), key, value);
        }

        static void Write(string file, string key, string value)
        {
            XDocument doc = File.Exists(file) ? XDocument.Load(file) : new XDocument(new XElement("configuration"));
            XElement settings = doc.Root.Element("appSettings");
            if (settings == null) doc.Root.AddFirst(settings = new XElement("appSettings"));
            settings.Elements("add").Where(e => key.Equals(((string)e.Attribute("key") ?? "").Trim(), StringComparison.OrdinalIgnoreCase)).Remove();
            if (value != null) settings.Add(new XElement("add", new XAttribute("key", key), new XAttribute("value", value)));
            doc.Save(file);
        }

        /// <summary>
        /// The edition name that the code under test compares its `version` setting with, read from that
        /// code (sourceFile relative to the repository root), so the tests write no product name themselves.
        /// </summary>
        public static string EditionName(string sourceFile)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", sourceFile);
            return System.Text.RegularExpressions.Regex.Match(File.ReadAllText(path), "version == \"([^\"]+)\"").Groups[1].Value;
        }

        /// <summary>
        /// Points the code at the stand-ins (stubs/start.sh): ServerUrl, VesionType eShop5, conn = the
        /// SQL Server stand-in; builds the FrameWorkLib container once and drops RetailGlobal's cached client.
        /// </summary>
        public static void UseStandIns()
        {
            Set("ServerUrl", ServerUrl);
            Set("VesionType", "eShop5");
            Set("conn", Convert.ToBase64String(Encoding.ASCII.GetBytes(SqlConnection)));
            BuildContainer();
            RetailGlobal._ApiService = null;
            RetailGlobal.ServerUrl = null;
        }

        /// <summary>Logs an operator of the seed (empty password) in through the programs' login window.</summary>
        public static void LogIn(string operId)
        {
            using (FrmLogin login = new FrmLogin())
            {
                login.Show();
                login.Controls["txtOperId"].Text = operId;
                ((Button)login.Controls["btnOK"]).PerformClick();
                if (login.DialogResult != DialogResult.OK) throw new Exception("login refused: " + operId);
            }
        }

        /// <summary>The container 003's client resolves its HTTP and JSON services from (as 005's Main builds it).</summary>
        public static void BuildContainer()
        {
            if (containerBuilt) return;
            JalviNo.eShop.FrameWorkLib.Configurations.Configuration.Create().UseAutofac().RegisterCommonComponents().UseJsonNet().UseAutofacDefaultRegist().BuildContainer();
            containerBuilt = true;
        }
    }
}
