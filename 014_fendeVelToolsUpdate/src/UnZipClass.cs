using ICSharpCode.SharpZipLib.Zip;

namespace fendeVel.ToolsUpdate
{
    /// <summary>
    /// 解压升级包（SharpZipLib）
    /// </summary>
    public class UnZipClass
    {
        /// <summary>
        /// 解压zip文件到指定目录，保留包内目录结构及文件时间
        /// </summary>
        /// <param name="zipFile">zip文件</param>
        /// <param name="targetDir">解压目录</param>
        /// <param name="password">密码，无密码传null</param>
        /// <param name="overwrite">是否覆盖已存在的文件</param>
        public static void UnZip(string zipFile, string targetDir, string password, bool overwrite)
        {
            var zip = new FastZip { Password = password, RestoreDateTimeOnExtract = true };
            zip.ExtractZip(zipFile, targetDir, overwrite ? FastZip.Overwrite.Always : FastZip.Overwrite.Never, null, null, null, true);
        }
    }
}
