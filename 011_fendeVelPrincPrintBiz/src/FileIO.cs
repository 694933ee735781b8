/*
 * Saves a list of strings as UTF-8 text lines, and reads such a file back to look up item info for
 * the lines it holds. ImportTxt hands the lines it reads to ItemInfoQuery.GetItemInfos, with the
 * color flag and branch, and returns that table.
 */
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Text;
using fendeVel.Infrastructure;

namespace fendeVel.PrincPrintBiz
{
    public class FileIO
    {
        /// <summary>
        /// FileMode.Create overwrites an existing file. Each entry is written on its own line, and
        /// an empty list leaves an empty file.
        /// </summary>
        public static void SetTxtData(List<string> itemNoList, string saveFileName)
        {
            using (FileStream fs = new FileStream(saveFileName, FileMode.Create, FileAccess.ReadWrite))
            {
                using (StreamWriter sw = new StreamWriter(fs, Encoding.UTF8))
                {
                    for (int i = 0; i < itemNoList.Count; i++)
                    {
                        sw.WriteLine(itemNoList[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Reading stops at the first empty line or at end of file, so entries after a blank line
        /// are never passed on.
        /// </summary>
        public static DataTable ImportTxt(string fileName, bool isColor,string branch_no)
        {
            List<string> itemnos = new List<string>();
            string newLine = "";
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                using (StreamReader sr = new StreamReader(fs, Encoding.UTF8))
                {
                    newLine = "";
                    while (!string.IsNullOrEmpty(newLine = sr.ReadLine()))
                    {
                        itemnos.Add(newLine);
                    }
                }
            }

            // The empty first argument and the collected lines are passed as they stand, without
            // trimming or removing duplicates.
            return ItemInfoQuery.GetItemInfos("", isColor, itemnos,branch_no);
        }

       
    }


}
