/*
 * Writes text log files in two independent ways. The static WriteLog appends one timestamped
 * GB2312 line to a per-day file, either under the startup path's ToolsUpdate\log folder or in a
 * directory the caller supplies, and rethrows write errors. Logger instances come from GetLogger,
 * which caches one instance per class name. Their level methods go through Log and GetLevels into
 * the private Write overloads, which append a dashed block to
 * LogDirectory\className\date_level.txt. Before each such write, DeleteLog may prune old files and
 * BackupLog may rename an oversized file; every failure on this path is swallowed. The level table
 * and the logger cache are static and shared without locking.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Collections.Generic;
using System.Linq;

namespace fendeVel.Infrastructure
{
    /// <summary>
    /// c#日志类
    /// </summary>
    public class LogHelper
    {
        /// <summary>
        /// Known level names. GetLevels only checks whether a name is present here, so an unknown
        /// level name writes nothing.
        /// </summary>
        private static Dictionary<string, int> logLevel = new Dictionary<string, int>();
        /// <summary>
        /// One logger per class name; repeated GetLogger calls with the same name return the same
        /// instance.
        /// </summary>
        private static Dictionary<string, LogHelper> logDict = new Dictionary<string, LogHelper>();
        /// <summary>
        /// 类名
        /// </summary>
        private string _className;
        /// <summary>
        /// 日志生成目录
        /// </summary>
        public static string LogDirectory;
        /// <summary>
        /// 日志最大数量
        /// </summary>
        static int MaxLogCount = 365;

        /// <summary>
        /// Runs before any static member is first used, so LogDirectory and the level table are
        /// ready for every logging call.
        /// </summary>
        static LogHelper()
        {
            // The folder holding this assembly, plus "\Log"; each class name gets its own
            // subfolder beneath it.
            LogDirectory = GetDirectoryName(Assembly.GetAssembly(typeof(LogHelper))) + @"\Log";

            logLevel.Add("ALL", 0);
            logLevel.Add("Debug", 1);
            logLevel.Add("Info", 2);
            logLevel.Add("Warn", 3);
            logLevel.Add("Error", 4);
            logLevel.Add("Fatal", 5);
        }
        /// <summary>
        /// dir is concatenated directly with the file name, so it must end with a separator: "D:\x"
        /// puts files in D:\ with names starting with x.
        /// </summary>
        public static void WriteLog(string message, string dir = null)
        {
            string LogDir = System.Windows.Forms.Application.StartupPath + "\\ToolsUpdate\\log\\";
            if(!string.IsNullOrEmpty(dir))
            {
                LogDir = dir;
            }
            if (!Directory.Exists(LogDir))
            {
                Directory.CreateDirectory(LogDir);
            }
            // One file per calendar day, named yyyyMMdd.txt, so all calls on the same day append
            // to it.
            string filename = LogDir + DateTime.Today.ToString("yyyyMMdd") + ".txt";
            try
            {
                using (StreamWriter sw = new StreamWriter(filename, true, System.Text.Encoding.GetEncoding("GB2312")))//filename文件不存在时自动新建;true表示采用追加的方式，false表示采用覆盖的方式   
                {
                    sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "\t" + message);
                    sw.Close();
                }
            }
            catch (Exception x)
            {
               
                // Unlike the instance logging path, write errors here reach the caller.
                throw x;
            }
        }

        /// <summary>
        /// 写异常信息
        /// </summary>
        /// <param name="className">日志类名</param>
        /// <param name="ex">异常信息</param>
        /// <param name="logfilename">日志名后缀</param>
        private static void Write(string className, Exception ex, string logfilename = "")
        {
            // The order matters. Pruning runs first, then the path is built, then the file is
            // rotated, so the existence check below sees the state after any rename and a rotated
            // file is recreated fresh.
            try
            {
                //删除日志
                DeleteLog();

                string logFilePath = GetLogFilePath(className, logfilename);

                //备份日志
                BackupLog(logFilePath);

                // Both branches write the same block; the only difference is Append for an
                // existing file and Create for a new one.
                if (File.Exists(logFilePath))
                {
                    using (FileStream fs = new FileStream(logFilePath, System.IO.FileMode.Append))
                    {
                        using (StreamWriter sw = new StreamWriter(fs))
                        {
                            sw.WriteLine("".PadLeft(60, '-'));
                            sw.WriteLine("当前时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                            sw.WriteLine("异常信息：" + ex.Message);
                            sw.WriteLine("异常对象：" + ex.Source);
                            sw.WriteLine("调用堆栈：" + ex.StackTrace);
                            sw.WriteLine("消息：" + CoreFactory.ToJson(ex.InnerException));
                            sw.WriteLine("触发方法：" + ex.TargetSite);
                            sw.Flush();
                            sw.Close();
                            fs.Close();
                        }
                    }
                }
                else
                {
                    using (FileStream fs = new FileStream(logFilePath, System.IO.FileMode.Create))
                    {
                        using (StreamWriter sw = new StreamWriter(fs))
                        {
                            sw.WriteLine("".PadLeft(60, '-'));
                            sw.WriteLine("当前时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                            sw.WriteLine("异常信息：" + ex.Message);
                            sw.WriteLine("异常对象：" + ex.Source);
                            sw.WriteLine("调用堆栈：" + ex.StackTrace);
                            sw.WriteLine("消息：" + CoreFactory.ToJson(ex.InnerException));
                            sw.WriteLine("触发方法：" + ex.TargetSite);
                            sw.Flush();
                            sw.Close();
                            fs.Close();
                        }
                    }
                }
            }
            catch
            {

            }
        }


        private static void Write(string className, string msg, string logfilename = "")
        {
            // Same steps as the exception overload, but the block holds only the separator, the
            // timestamp and the message line.
            try
            {
                //删除日志
                DeleteLog();

                string logFilePath = GetLogFilePath(className, logfilename);

                //备份日志
                BackupLog(logFilePath);

                if (File.Exists(logFilePath))
                {
                    using (FileStream fs = new FileStream(logFilePath, System.IO.FileMode.Append))
                    {
                        using (StreamWriter sw = new StreamWriter(fs))
                        {
                            sw.WriteLine("".PadLeft(60, '-'));
                            sw.WriteLine("当前时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                            sw.WriteLine("日志信息：" + msg);
                            sw.Flush();
                            sw.Close();
                            fs.Close();
                        }
                    }
                }
                else
                {
                    using (FileStream fs = new FileStream(logFilePath, System.IO.FileMode.Create))
                    {
                        using (StreamWriter sw = new StreamWriter(fs))
                        {
                            sw.WriteLine("".PadLeft(60, '-'));
                            sw.WriteLine("当前时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                            sw.WriteLine("日志信息：" + msg);
                            sw.Flush();
                            sw.Close();
                            fs.Close();
                        }
                    }
                }
            }
            catch
            {

            }
        }

        private static void Write(string className, object obj, string logfilename = "")
        {
            // A null obj throws here, before the guarded write, because ToString is called outside
            // any try.
            Write(className, obj.ToString(), logfilename);
        }

        /// <summary>
        /// Private, so instances can only be obtained through GetLogger, which sets _className.
        /// </summary>
        private LogHelper()
        { }

        /// <summary>
        /// 静态-创建日志对象
        /// </summary>
        /// <param name="className"></param>
        /// <returns></returns>
        public static LogHelper GetLogger(string className)
        {
            // The class name is also used as the subfolder name in GetLogFilePath, so it must be
            // valid in a path.
            if (!logDict.ContainsKey(className))
            {
                LogHelper log = new LogHelper();
                log._className = className;
                logDict.Add(className, log);
            }
            return logDict[className];
        }

        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="type"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        private void Log(string type, string content)
        {
            // For a known level, the list holds just that level name, which becomes the file
            // suffix: "Info" writes to date_Info.txt.
            var logFileNames = GetLevels(type);
            foreach (var logfilename in logFileNames)
            {
                Write(_className, content, logfilename);
            }
        }

        private void Log(string type, object content)
        {
            var logFileNames = GetLevels(type);
            foreach (var logfilename in logFileNames)
            {
                // The object is serialized with CoreFactory.ToJson and then written through the
                // string overload.
                var str = CoreFactory.ToJson(content);
                Write(_className, str, logfilename);
            }
        }

        private void Log(string type, Exception ex)
        {
            var logFileNames = GetLevels(type);
            foreach (var logfilename in logFileNames)
            {
                Write(_className, ex, logfilename);
            }
        }

        /// <summary>
        /// 获取日志等级
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<string> GetLevels(string type)
        {
            var maxIndex = 99;
            var logFileNames = new List<string>();
            // The lookup is case-sensitive: "info" yields an empty list, and nothing is logged.
            if (logLevel.ContainsKey(type))
            {
                maxIndex = logLevel[type];
                logFileNames.Add(type);
            }
            return logFileNames;
        }

        /// <summary>
        /// The string overloads write the content exactly as given.
        /// </summary>
        public void Debug(string content)
        {
            Log("Debug", content);
        }

        public void Info(string content)
        {
            Log("Info", content);
        }

        public void Warn(string content)
        {
            Log("Warn", content);
        }

        public void Error(string content)
        {
            Log("Error", content);
        }

        public void Fatal(string content)
        {
            Log("Fatal", content);
        }

        public void DebugFormat(string format, params object[] args)
        {
            // string.Format runs before Log, so a malformed format throws FormatException to the
            // caller rather than being swallowed.
            Log("Debug", string.Format(format, args));
        }

        public void InfoFormat(string format, params object[] args)
        {
            Log("Info", string.Format(format, args));
        }

        public void WarnFormat(string format, params object[] args)
        {
            Log("Warn", string.Format(format, args));
        }

        public void ErrorFormat(string format, params object[] args)
        {
            Log("Error", string.Format(format, args));
        }

        public void FatalFormat(string format, params object[] args)
        {
            Log("Fatal", string.Format(format, args));
        }

        /// <summary>
        /// The object overloads write the content's JSON form.
        /// </summary>
        public void Debug(object content)
        {
            Log("Debug", content);
        }

        public void Info(object content)
        {
            Log("Info", content);
        }

        public void Warn(object content)
        {
            Log("Warn", content);
        }

        public void Error(object content)
        {
            Log("Error", content);
        }

        public void Fatal(object content)
        {
            Log("Fatal", content);
        }

        /// <summary>
        /// The Exception overloads write the message, source, stack trace, inner exception and
        /// target site.
        /// </summary>
        public void Debug(Exception content)
        {
            Log("Debug", content);
        }

        public void Info(Exception content)
        {
            Log("Info", content);
        }

        public void Warn(Exception content)
        {
            Log("Warn", content);
        }

        public void Error(Exception content)
        {
            Log("Error", content);
        }
        public void Fatal(Exception content)
        {
            Log("Fatal", content);
        }

        #region 静态方法
        public static string GetAssemblyPath(Type type)
        {
            return GetAssemblyPath(type.Assembly);
        }
        public static string GetDirectoryName(Assembly assembly)
        {
            return Path.GetDirectoryName(GetAssemblyPath(assembly));
        }
        /// <summary>
        /// A file-URI code base is converted to a local path. Any other code base falls back to
        /// Location.
        /// </summary>
        public static string GetAssemblyPath(Assembly assembly)
        {
            string escapedCodeBase = assembly.EscapedCodeBase;
            if (IsFileUri(escapedCodeBase))
                return GetAssemblyPathFromEscapedCodeBase(escapedCodeBase);
            return assembly.Location;
        }
        public static string GetAssemblyPathFromEscapedCodeBase(string escapedCodeBase)
        {
            return new Uri(escapedCodeBase).LocalPath;
        }
        private static bool IsFileUri(string uri)
        {
            // Lowercasing makes the "file" scheme check case-insensitive.
            return uri.ToLower().StartsWith(Uri.UriSchemeFile);
        }
        private static string GetLogFilePath(string className, string logfilename)
        {
            string logfilepath = "";


            // Both folders are created on demand on every call, so deleting them while the program
            // runs is tolerated.
            if (!Directory.Exists(LogDirectory))
                Directory.CreateDirectory(LogDirectory);

            var dripath = Path.Combine(LogDirectory, className);
            if (!Directory.Exists(dripath))
                Directory.CreateDirectory(dripath);

            // Class "Main" with level "Error" gives LogDirectory\Main\yyyy-MM-dd_Error.txt for the
            // current day.
            logfilepath = Path.Combine(dripath, DateTime.Now.ToString("yyyy-MM-dd") + "_" + logfilename + ".txt");

            return logfilepath;
        }
        /// <summary>
        /// 删除日志
        /// </summary>
        private static void DeleteLog()
        {
            var directory = new DirectoryInfo(LogDirectory);

            // Pruning happens only on days 10, 20 and 30 of a month; on other days it returns at
            // once.
            if ((DateTime.Now.Day % 10) != 0)
                return;

            if (directory.Exists)
            {
                // The count covers every file in every class subfolder, including renamed .log
                // backups.
                var files = directory.GetFiles("*", SearchOption.AllDirectories);

                if (files.Length < MaxLogCount)
                    return;

                List<FileInfo> logFiles = files.OrderBy(f => f.LastWriteTime).ToList();

                // Files are deleted oldest first by last write time until 365 remain: 370 files
                // means the 5 oldest are deleted, and exactly 365 means none are.
                for (int i = 0; i < logFiles.Count - MaxLogCount; i++)
                {
                    logFiles[i].Delete();
                }
            }
        }

        /// <summary>
        /// 备份日志
        /// </summary>
        /// <param name="datapath">备份日志路径</param>
        private static void BackupLog(string datapath)
        {
            //容量限制
            if (File.Exists(datapath))
            {
                // 10 MiB, which is 10,485,760 bytes; files at or below this size are left alone.
                var maxSize = 1024l * 1024l * 10l;
                var file = new FileInfo(datapath);
                if (file.Length > maxSize)
                {
                    var dir = Path.GetDirectoryName(datapath);
                    var nameWithoutEx = Path.GetFileNameWithoutExtension(datapath);
                    var fileName = DateTime.Now.ToString("HHmmss");

                    // The file is renamed in the same folder with HHmmss appended and a .log
                    // extension: date_Info.txt at 14:03:05 becomes date_Info140305.log.
                    var newDataPath = string.Format(@"{0}\{1}{2}.log", dir, nameWithoutEx, fileName);
                    try
                    {
                        // If the rename fails, for example because that name already exists, the
                        // error is ignored and writing continues into the large file.
                        file.MoveTo(newDataPath);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        #endregion

    }
}
