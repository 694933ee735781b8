/*
 * A self-updater window that, once shown, runs the whole update on a worker thread. It closes the
 * main program, downloads the package named on the command line into ToolsUpdate, unzips it and
 * checks that the main executable was extracted. Only when the server version is higher than the
 * local one does it copy the extracted files over the install folder. Progress goes to the log and
 * the form label through ShowMessageProg, which marshals onto the UI thread. Every path ends by
 * exiting the application.
 */
using fendeVel.Infrastructure;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;


namespace fendeVel.ToolsUpdate
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Worker thread that runs UpdatePos, so the UI thread stays free to repaint the status
        /// label.
        /// </summary>
        private Thread _thread;//升级进程

        #region 需要配置的一些信息

        /// <summary>
        /// 升级新闻目录
        /// </summary>
        string _startParth = Application.StartupPath;

        /// <summary>
        /// 当前产品名
        /// </summary>
        string _appTitle = "思迅eShop辅助工具自动升级程序";

        /// <summary>
        /// 启动文件
        /// </summary>
        string _startName = "fendeVel.Main.exe";

        /// <summary>
        /// 运行态名称
        /// </summary>
        string _operName = "fendeVel.Main";

        /// <summary>
        /// 升级包服务中最新的版本号
        /// </summary>
        private string _dbVersion = string.Empty;

        /// <summary>
        /// 本地版本号
        /// </summary>
        private string _localVersion = string.Empty;


        /// <summary>
        /// 升级包
        /// </summary>
        private string _dbUpdateFile = string.Empty;

        #endregion

        #region 加载及关闭事件

        /// <summary>
        /// Expects exactly three arguments in the order: server version, local version, package
        /// URL. With any other count the three fields stay empty strings.
        /// </summary>
        public FrmMain(string[] args)
        {
            if (args.Length == 3)
            {
                _dbVersion = args[0];
                _localVersion = args[1];
                _dbUpdateFile = args[2];
            }
            InitializeComponent();

        }

        private void FrmMain_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The work starts after the form is visible, so the label exists for Invoke. This catch
        /// only covers creating and starting the thread; errors during the update are handled
        /// inside UpdatePos.
        /// </summary>
        private void FrmMain_Shown(object sender, EventArgs e)
        {
            try
            {
                this._thread = new Thread(new ThreadStart(() =>
                {
                    UpdatePos(false);

                }));
                _thread.Start();
            }
            catch (Exception ex)
            {
                fendeVel.Infrastructure.LogHelper.WriteLog(ex.Message);
                MessageBox.Show("升级失败，请检查升级日志，确定失败原因后再升级!", _appTitle);
                this.Close();
                Application.Exit();
            }

        }

        #endregion

        #region 升级逻辑

        [DllImport("kernel32.dll", EntryPoint = "WaitForSingleObject", ExactSpelling = true, SetLastError = true)]
        static extern uint WaitForSingleObject(IntPtr hHandle, uint dwMillseconds);
        private static uint TOM_INFINITE = 4294967295;

        /// <summary>
        /// Runs on the worker thread. The steps must stay in order: the main program is killed
        /// before download and copy so its files are no longer in use. The package is extracted and
        /// verified before any installed file is touched.
        /// </summary>
        private void UpdatePos(bool isforcedUpgrade = false)
        {
            try
            {
                Thread.Sleep(500);

                ShowMessageProg("正在关闭主程序...", 1);

                CloseDependenciesExe();

                ShowMessageProg("关闭主程序,成功!", 1);
                ShowMessageProg("正在下载更新文件...", 30);

                // The trailing backslash matters: every later path is built by plain string
                // concatenation onto this one.
                var updateoPath = _startParth + @"\ToolsUpdate\";


                var _eltaFenFileParth = updateoPath;
                // The extracted package is expected to hold an eltaFenTools folder, giving
                // ToolsUpdate\eltaFenTools\fendeVel.Main.exe; that file is the success check after
                // unzipping.
                var _eltaFenStartFile = _eltaFenFileParth + @"eltaFenTools\" + _startName;


                if (!Directory.Exists(updateoPath))
                {
                    Directory.CreateDirectory(updateoPath);

                }

                var urlFile = _dbUpdateFile;
                var locFile = updateoPath + "eltaFenTools.zip";
                ShowMessageProg(string.Format(@"当前版本{0},最新版本{1}", _localVersion, _dbVersion), 0);
                ShowMessageProg(string.Format(@"升级包文件:{0}", urlFile), 1);
                ShowMessageProg(string.Format(@"本地存放路径:{0}", locFile), 1);

                // Downloads synchronously into ToolsUpdate\eltaFenTools.zip, overwriting any
                // earlier package. Network or URL errors throw and land in the catch below.
                using (WebClient wc = new WebClient())
                {
                    wc.DownloadFile(urlFile, //要下载的文件的URL
                    locFile);  //文件的本地保存地址
                }

                if (!File.Exists(locFile))
                {
                    ShowMessageProg("下载更新文件,失败!", 30);

                    MessageBox.Show("下载升级文件失败，请检查升级日志，确定失败原因后再升级!", _appTitle);
                    Application.Exit();
                }
                ShowMessageProg("下载更新文件,成功!", 30);
                Thread.Sleep(500);
                ShowMessageProg("正在解压升级文件...", 30);

                // Extracts into ToolsUpdate itself, not into the install folder; copying into
                // place happens later in CopyFile.
                UnZipClass.UnZip(locFile, _eltaFenFileParth, null, true);

                if (!File.Exists(_eltaFenStartFile))
                {
                    ShowMessageProg(string.Format("解压升级文件,失败!解压存放路径{0}", _eltaFenFileParth), 30);
                    MessageBox.Show("解压升级文件失败，请检查升级日志，确定失败原因后再升级!", _appTitle);
                    // Returns with the installed files untouched, since nothing has been copied
                    // yet.
                    return;
                }
                ShowMessageProg("解压升级文件,成功!", 30);


                var localVersion = _localVersion;
                var serverVersion = _dbVersion;

                var localV = ToVersion(localVersion);
                var serverV = ToVersion(serverVersion);


                ShowMessageProg(string.Format("当前版本{0},最新版本{1}.", localV, serverV), 0);


                if (serverV > localV)
                {

                    ShowMessageProg(string.Format("开始升级...", localVersion, serverVersion), 0);
                    Thread.Sleep(500);

                    ShowMessageProg("开始升级...", 30);

                    Process p = null;
                    // A second search, because CloseDependenciesExe does not wait for exit and the
                    // main program may have been started again meanwhile.
                    Process[] processes = GetProcesses(_operName);

                    foreach (Process temp in processes)
                    {
                        if (!temp.HasExited)
                        {
                            p = temp;
                            break;
                        }
                    }

                    if (p != null)
                    {
                        var handle = p.Handle;

                        // Waits until the process is really gone so its executable and DLLs are
                        // released before they are overwritten.
                        p.Kill();
                        while (!p.HasExited) Thread.Sleep(100);
                    }

                    var _updateFile = _eltaFenFileParth + @"eltaFenTools\";
                    var _newVersionFilePath = _startParth + @"\";

                    var filesSkip = new List<string>() { "fendeVel.ToolsUpdate.exe" };//跳过自动更新程序本身

                    // Copies from ToolsUpdate\eltaFenTools\ into the startup folder; only
                    // top-level files are copied, not subfolders.
                    this.CopyFile(_updateFile, _newVersionFilePath, filesSkip);
                    Thread.Sleep(500);

                    ShowMessageProg("升级成功...", 30);
                    this.StartPos();
                }
                else
                {
                    // Same or older server version: exits without copying, and the downloaded and
                    // extracted files stay in ToolsUpdate.
                    Application.Exit();
                    return;
                }

            }
            catch (Exception ex)
            {
                fendeVel.Infrastructure.LogHelper.WriteLog(ex.Message);
                MessageBox.Show("升级失败，请检查升级日志，确定失败原因后再升级!", _appTitle);
                Application.Exit();
            }


        }

        /// <summary>
        /// Both folders must exist, or the method returns silently. local must end with a
        /// separator, because file names are appended directly. A file is copied when the target is
        /// missing or its last-write time differs in either direction, so an older server file also
        /// replaces a newer local one.
        /// </summary>
        private void CopyFile(string source, string local, List<string> filesSkip)
        {

            if (!System.IO.Directory.Exists(source))
            {
                return;
            }


            if (!System.IO.Directory.Exists(local))
            {
                return;
            }
            //目标文件夹

            var copyedFile = new List<string>();//已拷贝的文件列表


            var files = System.IO.Directory.GetFiles(source);//待复制的文件

            foreach (var f in files)
            {
                var filename = System.IO.Path.GetFileName(f);//获得文件名称带后缀
                if (filesSkip.Contains(filename))
                    continue;

                // Adds 800 ms per non-skipped file; ten files take at least eight seconds.
                System.Threading.Thread.Sleep(800);

                if (System.IO.File.Exists(local + filename))//如果文件以及存在，判断两个文件的最后时间是否一样
                {
                    var localDate = System.IO.File.GetLastWriteTime(local + filename);
                    var serverDate = System.IO.File.GetLastWriteTime(f);
                    if (localDate != serverDate)
                    {
                        copyedFile.Add(f);
                        System.IO.File.Copy(f, local + filename, true);
                    }
                }
                else
                {
                    copyedFile.Add(f);
                    System.IO.File.Copy(f, local + filename, true);
                }

            }//end for


            if (copyedFile != null && copyedFile.Count > 0)
            {
                // Reports the number copied and logs the full source paths joined by commas.
                // Nothing is reported when no file changed.
                ShowMessageProg(string.Format("本次更新了{0}个文件", copyedFile.Count), 1);

                var fils = string.Join(",", copyedFile.ToArray());
                fendeVel.Infrastructure.LogHelper.WriteLog(fils);
            }


        }

        #endregion

        #region 启动主程序

        /// <summary>
        /// Only ends the message loop; nothing is launched here.
        /// </summary>
        private void StartPos()
        {
            Application.Exit();
        }

        /// <summary>
        /// 关闭所有相关进程
        /// </summary>
        private void CloseDependenciesExe()
        {
            // Kills every match and then calls Close, which frees the Process object without
            // waiting for the exit to finish.
            var _processes = GetProcesses(_operName);
            foreach (var _p in _processes)
            {
                _p.Kill();
                _p.Close();

            }
            _processes = null;
        }

        /// <summary>
        /// 按进程名查找；Mono 下进程名都是 mono，再按命令行中运行的程序(第一个非选项参数)查找
        /// </summary>
        private static Process[] GetProcesses(string operName)
        {
            // Starts with a plain name match. On Linux under Mono the process name is mono..., so
            // those are then matched through /proc/<id>/cmdline. For example,
            // "mono\0--debug\0/opt/app/fendeVel.Main.exe\0" skips "mono" and the dash option and
            // gives "fendeVel.Main".
            var list = new List<Process>(Process.GetProcessesByName(operName));
            foreach (var p in Process.GetProcesses())
            {
                try
                {
                    var cmdline = "/proc/" + p.Id + "/cmdline";
                    if (!p.ProcessName.StartsWith("mono") || !File.Exists(cmdline))
                        continue;
                    var exe = File.ReadAllText(cmdline).Split('\0').Skip(1).FirstOrDefault(a => !a.StartsWith("-"));
                    // Backslashes become slashes so that a Windows-style path on the command line
                    // still yields the right file name on Linux.
                    if (exe != null && Path.GetFileNameWithoutExtension(exe.Replace('\\', '/')) == operName)
                        list.Add(p);
                }
                catch (Exception) { }//查找期间已退出的进程
            }
            return list.ToArray();
        }

        /// <summary>
        /// Standard designer disposal of the components container, then of the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region 日志

        /// <summary>
        /// 消息提示
        /// </summary>
        private void ShowMessageProg(string message, int value)
        {
            fendeVel.Infrastructure.LogHelper.WriteLog(message);
            // Invoke blocks the worker until the UI thread has set the label, keeping messages in
            // order. The numeric argument does not affect the display.
            this.Invoke(new Action(() => this.lbTips.Text = message));

        }

        #endregion




        /// <summary>   
        /// 获取文件版本号   
        /// </summary>   
        /// <param name="file">文件</param>   
        /// <returns>返回文件版本号</returns>   
        private string GetVersion(string file)
        {
            // Returns the Comments field of the file's version resource, not its FileVersion.
            FileVersionInfo _f = FileVersionInfo.GetVersionInfo(file);
            return _f.Comments;


        }

        /// <summary>
        /// 版本号转换：按 . - 等分段比较，如 "2"、"1.10"、"2024-05-01"；无法识别的段按0
        /// </summary>
        private static Version ToVersion(string version)
        {
            var n = new int[4];
            var parts = (version ?? "").Split(new[] { '.', '-', '/', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length && i < n.Length; i++)
                int.TryParse(parts[i], out n[i]);
            return new Version(n[0], n[1], n[2], n[3]);
        }
    }
}
