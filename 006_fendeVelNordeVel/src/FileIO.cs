/*
 * Writes item numbers to a text file, one per line, and reads such a file back into a list for an
 * item lookup. The class and both methods carry Obsolete with error set to true, so any code that
 * calls them fails to compile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Data;

namespace fendeVel.NordeVel
{
    [Obsolete("20200602 此类已移动到fendeVel.Infrastructure.FileIO", true)]
    public class FileIO
    {
        [Obsolete("20200602 此方法使用fendeVel.Infrastructure.FileIO中对应方法 wangl",true)]
        public static void SetTxtData(List<string> itemNoList, string saveFileName)
        {
            // FileMode.Create overwrites an existing file, and the text is written as UTF-8.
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

        [Obsolete("20200602 没有找到引用 wangl",true)]
        public static DataTable ImportTxt(string fileName,bool isColor,string branch_no,bool showeliminate)
        {
            List<string> itemNoList = new List<string>();
            string strLine = "";
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                using (StreamReader sr = new StreamReader(fs, Encoding.UTF8))
                {
                    strLine = "";
                    // Reading stops at end of file or at the first empty line, so lines after a
                    // blank one are ignored.
                    while ((strLine = sr.ReadLine()) != null && strLine.Length > 0)
                    {
                        itemNoList.Add(strLine);
                    }

                }
            }
           return ItemInfoQuery.GetItemInfos("",isColor,itemNoList,branch_no,showeliminate,"");
           
        }
    }
}
