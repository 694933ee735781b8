using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using fendeVel.Infrastructure;
using JalviNo.eShop.FrameWorkLib.Autofac;
using JalviNo.eShop.FrameWorkLib.JsonNet;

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

        /// <summary>Sets (or, with null, removes) an appSettings key in both config files.</summary>
        public static void Set(string key, string value)
        {
            Write(ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath), key, value);
            string file = CoreFactoryConfigFile;
            if (!File.Exists(file))
                File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <appSettings>\n  </appSettings>\n</configuration>\n");
            Write(ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = file }, ConfigurationUserLevel.None), key, value);
            typeof(CoreFactory).GetField("_dict", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        static void Write(Configuration config, string key, string value)
        {
            // Mono writes the file without its appSettings when a save changes nothing.
            if (value == null && config.AppSettings.Settings[key] == null) return;
            config.AppSettings.Settings.Remove(key);
            if (value != null) config.AppSettings.Settings.Add(key, value);
            config.Save(ConfigurationSaveMode.Modified);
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

        /// <summary>The container 003's client resolves its HTTP and JSON services from (as 005's Main builds it).</summary>
        public static void BuildContainer()
        {
            if (containerBuilt) return;
            JalviNo.eShop.FrameWorkLib.Configurations.Configuration.Create().UseAutofac().RegisterCommonComponents().UseJsonNet().UseAutofacDefaultRegist().BuildContainer();
            containerBuilt = true;
        }
    }
}
