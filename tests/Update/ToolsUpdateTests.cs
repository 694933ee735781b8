/*
 * Runs the updater under Mono against a throwaway copy of the solution's bin folder, then checks
 * the files, log and processes it left behind. The constructor copies bin into a fresh temp root.
 * Each test writes a package zip there and starts the updater through Start, and Dispose kills
 * anything still running before deleting the root. Log gathers the updater's log so assertions and
 * timeouts can show what it did. The updater takes three arguments: the server version, the local
 * version and the package URL.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace fendeVel.Tests.Update
{
    /// <summary>
    /// The updater stops every running fendeVel.Main, so these run alone.
    /// </summary>
    [CollectionDefinition("ToolsUpdate", DisableParallelization = true)]
    public class ToolsUpdateCollection { }

    /// <summary>
    /// Runs fendeVel.ToolsUpdate.exe as the program runs (mono, MONO_IOMAP=all, the display of the
    /// test run) in a temp copy of bin/, and reads what it left there.
    /// </summary>
    [Collection("ToolsUpdate")]
    public class ToolsUpdateTests : IDisposable
    {
        /// <summary>
        /// Every zip entry gets this time. Its seconds are even because zip entry times are stored
        /// in two-second steps, so the time read back equals the one set on readme.txt.
        /// </summary>
        private static readonly DateTime PackageTime = new DateTime(2030, 1, 2, 3, 4, 6);
        private readonly string _root = Path.Combine(Path.GetTempPath(), "toolsupdate-" + Guid.NewGuid().ToString("N"));
        private readonly string _bin;
        private Process _updater, _main;

        public ToolsUpdateTests()
        {
            // Climbs from the test assembly's folder to the first ancestor holding the solution
            // file; that folder's bin is the source of the copy.
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "fendeVel.sln"))) dir = dir.Parent;
            _bin = Path.Combine(_root, "bin");
            Directory.CreateDirectory(_bin);
            // Only the top-level files of bin are copied.
            foreach (var f in Directory.GetFiles(Path.Combine(dir.FullName, "bin")))
                File.Copy(f, Path.Combine(_bin, Path.GetFileName(f)));
        }

        public void Dispose()
        {
            // A failed assertion can leave either process running; it is killed and awaited before
            // the directory is deleted.
            foreach (var p in new[] { _updater, _main })
                if (p != null && !p.HasExited) { p.Kill(); p.WaitForExit(); }
            Directory.Delete(_root, true);
        }

        private string WriteZip(params string[] names)
        {
            // The zip always goes to the same path under the root, outside bin, so a later call
            // overwrites an earlier package.
            var zip = Path.Combine(_root, "package.zip");
            using (var zs = new ZipOutputStream(File.Create(zip)))
                foreach (var name in names)
                {
                    // Entries sit under the eltaFenTools/ folder and each holds the text "package
                    // <name>", which lets Read tell copied files from the originals.
                    zs.PutNextEntry(new ZipEntry("eltaFenTools/" + name) { DateTime = PackageTime });
                    var data = Encoding.UTF8.GetBytes("package " + name);
                    zs.Write(data, 0, data.Length);
                }
            return zip;
        }

        private Process Start(string exe, params string[] args)
        {
            // Each argument, the executable included, is wrapped in double quotes and joined with
            // spaces into mono's command line.
            var psi = new ProcessStartInfo("mono", string.Join(" ", new[] { exe }.Concat(args).Select(a => "\"" + a + "\"")))
            {
                WorkingDirectory = _bin,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            var p = Process.Start(psi);
            // Both streams are read asynchronously with no handlers, so their output is drained
            // and dropped.
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }

        private string Log()
        {
            var dir = Path.Combine(_bin, "ToolsUpdate", "log");
            // Returns an empty string until the log folder exists, so polling can start before
            // anything is written. Otherwise every file is decoded as GB2312 and concatenated.
            return !Directory.Exists(dir) ? "" : string.Concat(Directory.GetFiles(dir).Select(f =>
                File.ReadAllText(f, Encoding.GetEncoding("GB2312"))));
        }

        private string Read(string name) => File.ReadAllText(Path.Combine(_bin, name));

        [Fact]
        public void NewerServerVersion_StopsMain_CopiesChangedFiles_FromServedZip()
        {
            var zip = WriteZip("fendeVel.Main.exe", "new.txt", "readme.txt", "fendeVel.ToolsUpdate.exe");
            // A file already at the package's time is not copied again, even if its content differs.
            File.WriteAllText(Path.Combine(_bin, "readme.txt"), "local");
            File.SetLastWriteTime(Path.Combine(_bin, "readme.txt"), PackageTime);
            // Kept to show that the updater does not replace its own executable, even though the
            // package holds one.
            var updaterBytes = File.ReadAllBytes(Path.Combine(_bin, "fendeVel.ToolsUpdate.exe"));

            // Binding port 0 lets the OS pick a free port. The listener is stopped at once so
            // HttpListener can take that port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            using (var http = new HttpListener())
            {
                http.Prefixes.Add("http://127.0.0.1:" + port + "/");
                http.Start();
                // Answers exactly one request with the zip bytes, whatever the path.
                Task.Run(() =>
                {
                    var ctx = http.GetContext();
                    var data = File.ReadAllBytes(zip);
                    ctx.Response.OutputStream.Write(data, 0, data.Length);
                    ctx.Response.Close();
                });

                _main = Start("fendeVel.Main.exe");
                // Gives Main time to start, so the updater has a running process to stop.
                Thread.Sleep(2000);
                Assert.False(_main.HasExited);

                // "1.10" is newer than "1.9": versions compare part by part.
                _updater = Start("fendeVel.ToolsUpdate.exe", "1.10", "1.9", "http://127.0.0.1:" + port + "/tools.zip");
                // On a timeout the log becomes the failure message.
                Assert.True(_updater.WaitForExit(120000), Log());
            }

            // Main exiting within five seconds of the updater shows that the updater stopped it.
            Assert.True(_main.WaitForExit(5000));
            Assert.Contains("升级成功", Log());
            Assert.Equal("package fendeVel.Main.exe", Read("fendeVel.Main.exe"));
            Assert.Equal("package new.txt", Read("new.txt"));
            Assert.Equal("local", Read("readme.txt"));
            Assert.Equal(updaterBytes, File.ReadAllBytes(Path.Combine(_bin, "fendeVel.ToolsUpdate.exe")));
            Assert.False(File.Exists(Path.Combine(_bin, "eltaFenTools.zip")));
        }

        [Fact]
        public void ServerVersionNotNewer_CopiesNothing()
        {
            var zip = WriteZip("fendeVel.Main.exe", "new.txt");
            var mainBytes = File.ReadAllBytes(Path.Combine(_bin, "fendeVel.Main.exe"));

            // Date-like versions, as the tools' own version (file comments) reads.
            _updater = Start("fendeVel.ToolsUpdate.exe", "2024-05-01", "2024-05-10", new Uri(zip).AbsoluteUri);
            Assert.True(_updater.WaitForExit(120000), Log());

            Assert.Contains("解压升级文件,成功!", Log());
            Assert.DoesNotContain("升级成功", Log());
            Assert.Equal(mainBytes, File.ReadAllBytes(Path.Combine(_bin, "fendeVel.Main.exe")));
            Assert.False(File.Exists(Path.Combine(_bin, "new.txt")));
        }

        [Fact]
        public void ZipWithoutMainExe_IsRefused()
        {
            var zip = WriteZip("new.txt");

            _updater = Start("fendeVel.ToolsUpdate.exe", "2", "1", new Uri(zip).AbsoluteUri);
            // A refused package does not end the process, so the log is polled every 200 ms for up
            // to 60 seconds instead of waiting for exit.
            var until = DateTime.Now.AddSeconds(60);
            while (!Log().Contains("解压升级文件,失败!") && DateTime.Now < until) Thread.Sleep(200);

            Assert.Contains("解压升级文件,失败!", Log());
            Thread.Sleep(1000);
            // The refusal shows a message and leaves the window open; nothing is copied.
            Assert.False(_updater.HasExited);
            Assert.False(File.Exists(Path.Combine(_bin, "new.txt")));
        }
    }
}
