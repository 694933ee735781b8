/*
 * Reads fields from a file's version resource: each call loads the file's FileVersionInfo and
 * returns one string field from it, with nothing cached between calls.
 */
using System.Diagnostics;
using Microsoft.Win32;

namespace fendeVel.Infrastructure
{
    /// <summary>
    /// 应用程序集帮助类
    /// </summary>
    public class AssemblyHelper
    {
        /// <summary>
        /// 获得版权之类的信息（一般为发行商的版权信息）
        /// </summary>
        public static string GetComments(string file)
        {
            // GetVersionInfo throws FileNotFoundException when the path does not exist, and
            // nothing here catches it.
            FileVersionInfo f = FileVersionInfo.GetVersionInfo(file);
            return f.Comments;
        }

        /// <summary>
        /// 获得发行版本信息
        /// </summary>
        public static string GetProductVersion(string file)
        {
            FileVersionInfo f = FileVersionInfo.GetVersionInfo(file);
            return f.ProductVersion;
        }

    }
}
