using System;
using System.IO;
using System.Text;

namespace PubAutoPosLib.Helper
{
    /// <summary>
    /// 日志
    /// </summary>
    public static class LogHelper
    {
        private static readonly object _lock = new object();

        /// <summary>
        /// 调试日志：isDebug(日志开关)打开时写入 程序目录\Log\PubAutoPosLib\yyyyMMdd.txt
        /// </summary>
        /// <param name="message">日志内容</param>
        /// <param name="isDebug">日志开关</param>
        public static void Debug(string message, bool isDebug)
        {
            if (!isDebug)
                return;
            try
            {
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "PubAutoPosLib");
                Directory.CreateDirectory(dir);
                lock (_lock)
                {
                    File.AppendAllText(Path.Combine(dir, DateTime.Today.ToString("yyyyMMdd") + ".txt"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "\t" + message + Environment.NewLine, Encoding.UTF8);
                }
            }
            catch (Exception)
            {
                //写日志失败不影响业务
            }
        }
    }
}
