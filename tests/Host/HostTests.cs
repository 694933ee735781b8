/*
 * Exercises the desktop host from tests in three ways. One test compiles a one-class plug-in into
 * the plugins folder, then calls the main form's load and open handlers through reflection and
 * checks what the plug-in recorded in AppDomain data. The other two start the program's non-public
 * Main on its own STA thread and poll Application.OpenForms from the test thread until the
 * expected window shows up. They post actions to the forms with Invoke or BeginInvoke. All classes
 * sit in the "Global" xUnit collection, so they never run in parallel with each other while they
 * change shared RetailGlobal fields, config values and AppDomain data.
 */
using System;
using System.Linq;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using fendeVel.Infrastructure;
using fendeVel.Main;
using Microsoft.CSharp;
using Xunit;

namespace fendeVel.Tests.Host
{
    [Collection("Global")]
    public class HostTests
    {
        /// <summary>
        /// Builds a one-class plug-in into the plugins folder the presenter scans. Like 008's, it calls the card
        /// reader through the dllmap of its own .plg.config (Mono reads that file beside the path the plug-in was loaded from).
        /// </summary>
        private static void WriteProbePlugin()
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugins");
            Directory.CreateDirectory(dir);
            // With OutputAssembly set and GenerateInMemory left at false, the compiler writes
            // HostProbe.plg to disk, replacing the copy from an earlier run.
            var options = new CompilerParameters { OutputAssembly = Path.Combine(dir, "HostProbe.plg") };
            // The only reference added is the assembly defining IPlugin, so the generated source
            // uses nothing beyond it and mscorlib types.
            options.ReferencedAssemblies.Add(typeof(IPlugin).Assembly.Location);
            // The generated LoadPlugin stores "loaded" under the AppDomain key "probe" when the
            // native rf_beep call returns. If the call throws, it stores the exception message
            // instead. That key is the only channel back to the test.
            var result = new CSharpCodeProvider().CompileAssemblyFromSource(options,
                "public class Probe : fendeVel.Infrastructure.IPlugin {" +
                " [System.Runtime.InteropServices.DllImport(\"mwrf32.dll\")] static extern short rf_beep(int icdev, int msec);" +
                " public string PluginName { get { return \"探针\"; } }" +
                " public void LoadPlugin() { try { rf_beep(0, 10); System.AppDomain.CurrentDomain.SetData(\"probe\", \"loaded\"); }" +
                " catch (System.Exception e) { System.AppDomain.CurrentDomain.SetData(\"probe\", e.Message); } } }");
            // Stops here on any compile error, instead of failing later with the plug-in simply
            // absent from the list.
            Assert.False(result.Errors.HasErrors);
            File.WriteAllText(Path.Combine(dir, "HostProbe.plg.config"), "<configuration><dllmap dll=\"mwrf32.dll\" target=\"libcardreader.so\" /></configuration>");
            // Copies the native library from bin/plugins two levels above the base directory;
            // overwrite is true so reruns don't throw on an existing file.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin", "plugins", "libcardreader.so"), Path.Combine(dir, "libcardreader.so"), true);
        }

        /// <summary>
        /// Looks the handler up by name among public and non-public instance methods; an unknown
        /// name makes GetMethod return null, so Invoke fails with a NullReferenceException.
        /// </summary>
        private static object Call(Form form, string name, params object[] args)
        {
            return form.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(form, args);
        }

        [Fact]
        public void HostListsPluginsAndOpensOneByName()
        {
            // Writes the plug-in before the form is created, so it is already on disk when the
            // load handler runs.
            WriteProbePlugin();
            using (var form = new FrmMain())
            {
                // The form is never shown; the load handler is invoked directly with the form as
                // sender.
                Call(form, "FrmMain_Load", form, EventArgs.Empty);
                var list = (ListBox)form.Controls["lstModules"];
                // Cast() without a type argument binds to ListExtensions.Cast below, giving
                // Assert.Contains an IEnumerable<object>.
                Assert.Contains("探针", list.Items.Cast());
                list.SelectedItem = "探针";
                Call(form, "btnOpen_Click", form, EventArgs.Empty);
                // If the native call failed, the actual value is its exception message, which then
                // appears in the assertion failure.
                Assert.Equal("loaded", AppDomain.CurrentDomain.GetData("probe"));
            }
        }
    }

    [Collection("Global")]
    public class HostStartTests
    {
        [Fact]
        public void HostRefusesToStartWhenTheServerCannotBeReached()
        {
            TestConfig.UseStandIns();
            // The port is used as given; the test expects nothing to answer there.
            TestConfig.Set("ServerUrl", "http://127.0.0.1:9/");
            // Clears any ServerUrl an earlier test left in RetailGlobal, so only the configured
            // address is in play.
            RetailGlobal.ServerUrl = null;
            try
            {
                string shown = null;
                // Main is looked up with NonPublic because it isn't public; running it on a second
                // thread leaves this thread free to watch its windows.
                var main = new System.Threading.Thread(() =>
                    typeof(FrmMain).Assembly.GetType("fendeVel.Main.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null));
                // The apartment state must be set before Start, and Windows Forms needs STA on its
                // UI thread.
                main.SetApartmentState(System.Threading.ApartmentState.STA);
                main.Start();
                // Polls every 100 ms for at most 300 rounds (about 30 s), stopping early once the
                // dialog is seen or Main has returned.
                for (int i = 0; i < 300 && shown == null && main.IsAlive; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    foreach (Form form in Application.OpenForms)
                    {
                        // A main window at any moment fails the test at once.
                        Assert.IsNotType<FrmMain>(form);
                        if (form.Text == "初始化失败")
                        {
                            shown = form.Text;
                            // Close is posted with BeginInvoke because the form belongs to the
                            // Main thread; closing it lets Main return.
                            form.BeginInvoke(new Action(form.Close));
                        }
                    }
                }
                Assert.Equal("初始化失败", shown);
                // Join with a 10 s limit checks that Main actually ended after the dialog closed.
                Assert.True(main.Join(10000));
            }
            finally
            {
                // Runs even when an assertion fails, so the unreachable ServerUrl does not carry
                // into later tests.
                TestConfig.UseStandIns();
            }
        }
    }

    [Collection("Global")]
    public class HostLoginTests
    {
        /// <summary>
        /// Returns the first open form of type T that passes the predicate, polling every 100 ms up
        /// to 300 times (about 30 s). The predicate runs on the test thread. If nothing matches, it
        /// throws a TimeoutException carrying T's name.
        /// </summary>
        static T Find<T>(Func<T, bool> test) where T : Form
        {
            for (int i = 0; i < 300; i++)
            {
                System.Threading.Thread.Sleep(100);
                foreach (Form form in Application.OpenForms)
                    if (form is T && test((T)form)) return (T)form;
            }
            throw new TimeoutException(typeof(T).Name);
        }

        static void LogIn(FrmLogin login, string operId, string pwd)
        {
            // Invoke runs the text changes synchronously on the login form's thread before the
            // click is queued.
            login.Invoke(new Action(() =>
            {
                login.Controls["txtOperId"].Text = operId;
                login.Controls["txtPwd"].Text = pwd;
            }));
            // The click is posted with BeginInvoke rather than Invoke because the handler may open
            // a modal box; a synchronous call would then block the test until that box closed.
            login.BeginInvoke(new Action(((Button)login.Controls["btnOK"]).PerformClick));
        }

        /// <summary>
        /// fendeVel.Main as started: a wrong password shows the server's refusal and no main window; the seed
        /// operator 1002 then logs in, and the main window opens with that operator's branch and name.
        /// </summary>
        [Fact]
        public void HostLogsInAnOperatorBeforeItsMainWindow()
        {
            TestConfig.UseStandIns();
            RetailGlobal.BranchNo = RetailGlobal.OperId = RetailGlobal.OperName = null;
            var main = new System.Threading.Thread(() =>
                typeof(FrmMain).Assembly.GetType("fendeVel.Main.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null));
            main.SetApartmentState(System.Threading.ApartmentState.STA);
            main.Start();
            // Waits for a window handle, since Invoke and BeginInvoke on the form need one.
            FrmLogin login = Find<FrmLogin>(f => f.IsHandleCreated);
            LogIn(login, "1002", "wrong");
            Form refusal = Find<Form>(f => f.Text == "提示");
            // The box's text comes from its private msgbox_text field via Vip.VipDriver.Field.
            Assert.Contains("密码错误", Vip.VipDriver.Field<string>(refusal, "msgbox_text"));
            // A refused login must leave BranchNo as null, the value set at the start.
            Assert.Null(RetailGlobal.BranchNo);
            refusal.BeginInvoke(new Action(refusal.Close));
            // Waits until no box with that title is open, so the second attempt starts with the
            // refusal gone.
            Find<FrmLogin>(f => !Application.OpenForms.Cast<Form>().Any(o => o.Text == "提示"));
            // The same operator with an empty password is expected to be accepted.
            LogIn(login, "1002", "");
            FrmMain host = Find<FrmMain>(f => f.Visible);
            Assert.Equal("000101", RetailGlobal.BranchNo);
            Assert.Equal("1002", RetailGlobal.OperId);
            Assert.Equal("张店长", RetailGlobal.OperName);
            // Posting Close to the main window is expected to let Main return within the 10 s
            // Join.
            host.BeginInvoke(new Action(host.Close));
            Assert.True(main.Join(10000));
        }
    }

    internal static class ListExtensions
    {
        /// <summary>
        /// Yields every item as object, so callers get LINQ over a ListBox's items without naming a
        /// type argument.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<object> Cast(this ListBox.ObjectCollection items)
        {
            foreach (object item in items) yield return item;
        }
    }
}
