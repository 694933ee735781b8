/*
 * Writes a list of strings to a UTF-8 text file, one item per line, replacing any existing file.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace fendeVel.Infrastructure
{
    /// <summary>
    /// 文件IO交换
    /// </summary>
    public class FileIO
    {
        /// <summary>
        /// 写入文本文件
        /// </summary>
        public static void SetTxtData(List<string> itemNoList, string saveFileName)
        {
            // FileMode.Create truncates or creates the file; a null list throws after the file has
            // been created empty.
            using (var v = new FileStream(saveFileName, FileMode.Create, FileAccess.ReadWrite))
            {
                using (var sw = new StreamWriter(v, Encoding.UTF8))
                {                    
                    for (int i = 0; i < itemNoList.Count; i++)
                    {
                        sw.WriteLine(itemNoList[i]);
                    }

                }
            }

        }
    }
}
