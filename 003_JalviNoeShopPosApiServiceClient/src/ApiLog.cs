/*
 * Buffers API timing lines in a process-wide concurrent queue and appends them in batches to a
 * per-day text file under log/api in the application base directory. WriteApiLog enqueues a line
 * and, once more than 50 are waiting, queues a flush on the thread pool. AsyncSaveLog drains the
 * queue and appends to the file, and ApiService.ApiCompleted calls it directly to flush whatever
 * remains. ClearExpiredLog deletes files in the same folder created more than seven days ago.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;

namespace JalviNo.eShop.Pos.ApiServiceClient
{
    class ApiLog
    {
        static ConcurrentQueue<string> logQueue = new ConcurrentQueue<string>();
        /// <summary>
        /// 记录接口请求日志
        /// </summary>
        /// <param name="mess"></param>
        public static void WriteApiLog(string mess)
        {
            logQueue.Enqueue(mess);
            //文件写入频次控制 ，每50条写入一次文件
            if (logQueue.Count <= 50) return;
            // This runs only once more than 50 lines are queued, and every call while the count
            // stays above 50 queues another flush; each flush drains only the count it read when
            // it started.
            ThreadPool.QueueUserWorkItem(AsyncSaveLog);
        }
        /// <summary>
        /// 删除过期日志操作
        /// </summary>
        public static void ClearExpiredLog()
        {
            string logFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", "api");
            DateTime endTime = DateTime.Now.AddDays(-7);//只保留7天内的日志
            DirectoryInfo directoryInfo = new DirectoryInfo(logFolder);
            if (!directoryInfo.Exists)
                return;
            var list = directoryInfo.GetFiles();
            if (list.Length == 0)
                return;
            // Delete failures, such as a file in use, are swallowed so one file cannot stop the
            // rest of the cleanup.
            list.ToList().ForEach(x => { if (x.CreationTime < endTime) { try { x.Delete(); } catch { } } });
        }
        /// <summary>
        /// 异步保存
        /// </summary>
        /// <param name="o"></param>
        public static void AsyncSaveLog(object o)
        {
            // The count is read once, so the loop drains at most that many items; lines added
            // meanwhile wait for the next flush.
            int count = logQueue.Count;
            if (count == 0) return;
            List<string> logStr = new List<string>();
            while (count > 0)
            {
                string item = "";
                if (logQueue.TryDequeue(out item))
                {
                    logStr.Add(item);
                }
                count--;
            }
            if (logStr.Count == 0)
                return;
            try
            {
                string logFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", "api");
                // The file name comes from the date when the flush runs, not from when the lines
                // were queued.
                string filename = string.Format("ApiDebug{0}.txt", DateTime.Now.ToString("yyyyMMdd"));
                if (!Directory.Exists(logFolder))
                {
                    Directory.CreateDirectory(logFolder);
                }
                var fileName = logFolder + "\\" + filename;
                using (FileStream fs = new FileStream(fileName, FileMode.Append, FileAccess.Write))
                {
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        logStr.ForEach(x => sw.WriteLine(x));
                    }
                }
            }
            catch
            {
            }
        }
    }
}
