/*
 * Saves and loads print templates (Repeater objects) as JSON files in a printDesign folder under
 * the application base directory. Each print type has a list file that records template paths, one
 * per line. GetRepeaterNameListByType turns that list into a name-to-path map, keeping only files
 * that still exist. Saving to a path that is not on disk yet first appends the path to the list,
 * then serializes the template. initList creates the folder and builds any missing list from
 * templates already there; the append and write streams need that folder to exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using fendeVel.Printe;
using Newtonsoft.Json;

namespace fendeVel.PricePrint
{
    public class Store
    {
        public static readonly string defaultItem = "default";
        ///不可更改
        private readonly string apppath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "printDesign";
        /// <summary>
        /// These are appended straight to apppath, which has no trailing separator, hence the
        /// leading backslash. The digit does not follow the PrintType numbers: 价签 uses 1, 吊牌 uses 2
        /// and 条码 (value 0) uses 3.
        /// </summary>
        private readonly string 价签列表 = "\\price1.list";
        private readonly string 吊牌列表 = "\\price2.list";
        private readonly string 条码列表 = "\\price3.list";
        /// <summary>
        /// 默认价签名称
        /// </summary>
        private readonly string 默认价签 = "\\default.price1";
        /// <summary>
        /// 默认吊牌名称
        /// </summary>
        private readonly string 默认吊牌 = "\\default.price2";
        /// <summary>
        /// 默认条码名称
        /// </summary>
        private readonly string 默认条码 = "\\default.price3";

        /// <summary>
        /// 价签后缀
        /// </summary>
        public const string 价签后缀 = ".price1";
        /// <summary>
        /// 吊牌后缀
        /// </summary>
        public const string 吊牌后缀 = ".price2";
        /// <summary>
        /// 条码后缀
        /// </summary>
        public const string 条码后缀 = ".price3";

        #region 读取

        /// <summary>
        /// Takes a bare name and adds the type's suffix, so ("shoes", 价签) resolves to
        /// apppath\shoes.price1. A missing file returns null instead of throwing, unlike the
        /// single-argument overload.
        /// </summary>
        public Repeater GetRepeaterByName(string repeaterName, PrintType printType)
        {
            switch (printType)
            {
                case PrintType.条码:
                    repeaterName += 条码后缀;
                    break;
                case PrintType.价签:
                    repeaterName += 价签后缀;
                    break;
                case PrintType.吊牌:
                    repeaterName += 吊牌后缀;
                    break;
                // An unknown type leaves the name without a suffix, so the lookup uses it
                // unchanged.
                default:
                    break;
            }
            if (!File.Exists(apppath + "\\" + repeaterName))
            {
                return null;
            }
            return GetRepeaterByName(apppath + "\\" + repeaterName);
        }
        /// <summary>
        /// Returns null, not an empty dictionary, when the list file is missing or the type is
        /// unknown, so callers must check for null.
        /// </summary>
        public Dictionary<string, string> GetRepeaterNameListByType(PrintType printType)
        {
            Dictionary<string, string> dic = null;
            switch (printType)
            {
                case PrintType.条码:
                    if (File.Exists(apppath + 条码列表))
                    {
                        dic = GetFileNames(apppath + 条码列表);
                    }
                    break;
                case PrintType.价签:
                    if (File.Exists(apppath + 价签列表))
                    {
                        dic = GetFileNames(apppath + 价签列表);
                    }
                    break;
                case PrintType.吊牌:
                    if (File.Exists(apppath + 吊牌列表))
                    {
                        dic = GetFileNames(apppath + 吊牌列表);
                    }
                    break;
                default:
                    break;
            }
            return dic;
        }

        /// <summary>
        /// The parameter is the list file's path, not a template name. The file is read whole as
        /// UTF-8, with FileShare.ReadWrite so it still opens while another stream holds it for
        /// writing.
        /// </summary>
        private Dictionary<string, string> GetFileNames(string repeaterName)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            string shuzu = "";
            FileStream fs;

                using (fs = new FileStream(repeaterName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (StreamReader sr = new StreamReader(fs, System.Text.Encoding.UTF8))
                    {
                        shuzu = sr.ReadToEnd();
                    }
                }
            string[] _repeaterArray;
                // Splitting on both CR and LF and dropping empty entries handles CRLF line ends
                // and blank lines alike.
                _repeaterArray = shuzu.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string item in _repeaterArray)
                {
                    // The key is the last path segment cut at its first dot, so
                    // ...\printDesign\shoe.v2.price1 becomes "shoe".
                    string[] arr = item.Split(new char[] { '\\' });
                    string[] name = arr[arr.Length - 1].Split(new char[] { '.' });

                    // List entries whose file has since been deleted are skipped silently.
                    if (File.Exists(item))
                    {
                        // When two entries share a key, for example a.price1 and a.x.price1, the
                        // first one listed wins.
                        if (!dic.ContainsKey(name[0]))
                        {
                            dic.Add(name[0], item);
                        }
                    }
                }
            return dic;
        }

        /// <summary>
        /// Unlike the two-argument lookup, there is no existence check here, so a missing default
        /// file throws from the loader instead of returning null.
        /// </summary>
        public Repeater GetDefautRepeater(PrintType printType)
        {
            string name = apppath;
            switch (printType)
            {
                case PrintType.条码:
                    name += 默认条码;
                    break;
                case PrintType.价签:
                    name += 默认价签;
                    break;
                case PrintType.吊牌:
                    name += 默认吊牌;
                    break;
            }
            return GetRepeaterByName(name);
        }

        /// <summary>
        /// Expects a full path. A null or blank path throws FileNotFoundException, and a missing
        /// file throws when the StreamReader opens it.
        /// </summary>
        public Repeater GetRepeaterByName(string fileName)
        {
            JsonSerializer ser = new JsonSerializer();
            if ((fileName ?? "").Trim().Length == 0)
            {
                throw new FileNotFoundException("要读取文件不存在");
            }
            using (JsonReader reader = new JsonTextReader(new StreamReader(fileName)))
            {

                // The cast uses "as", so JSON that does not deserialize to a Repeater (such as a
                // literal null) gives null rather than an exception.
                return ser.Deserialize(reader, typeof(Repeater)) as Repeater;
            }


        }
        #endregion


        #region 写入

        /// <summary>
        /// 指定名称的写入
        /// </summary>
        /// <param name="newRepeater"></param>
        /// <param name="fileName"></param>
        public void WriteRepeaterByName(Repeater newRepeater, string fileName, PrintType listtype)
        {
            // The list line is added only when the file is new, so overwriting an existing
            // template does not create a duplicate entry.
            if (!File.Exists(fileName))
            {
                写列表(fileName, listtype);
            }
            JsonSerializer ser = new JsonSerializer();
            // Opening a StreamWriter on the path truncates any existing file, so the template is
            // fully replaced.
            using (StreamWriter sw = new StreamWriter(fileName))
            {
                using (JsonWriter w = new JsonTextWriter(sw))
                {
                    ser.Serialize(w, newRepeater);
                }
            }
        }

        /// <summary>
        /// Appends the given path exactly as passed; FileMode.Append creates the list file when
        /// absent but needs the folder to exist.
        /// </summary>
        private void 写列表(string fileName, PrintType printType)
        {
            string fileType = "";
            switch (printType)
            {
                case PrintType.条码:
                    fileType = 条码列表;
                    break;
                case PrintType.价签:
                    fileType = 价签列表;
                    break;
                case PrintType.吊牌:
                    fileType = 吊牌列表;
                    break;
            }
            using (FileStream fs = new FileStream(apppath + fileType, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
            {
                using (StreamWriter sr = new StreamWriter(fs, System.Text.Encoding.UTF8))
                {
                    sr.WriteLine(fileName);
                }
            }
        }


        /// <summary>
        /// 默认名称的写入
        /// </summary>
        /// <param name="newRepeater"></param>
        public void WriteRepeaterByName(Repeater newRepeater, PrintType printType)
        {
            // These names match the 默认* fields. Because the write goes through the path-based
            // overload, the first default save also adds the file to the list, so "default" then
            // shows up as a key in the name list.
            string name = apppath;

            switch (printType)
            {
                case PrintType.条码:
                    name += "\\default.price3";
                    break;
                case PrintType.价签:
                    name += "\\default.price1";
                    break;
                case PrintType.吊牌:
                    name += "\\default.price2";
                    break;
            }
            WriteRepeaterByName(newRepeater, name, printType);
        }
        #endregion

        /// <summary>
        /// 初始化，如果列表文件不存在重新写
        /// </summary>
        public void initList()
        {
            // Must come first, since every list-file stream below and every later save opens files
            // inside this folder.
            if (!Directory.Exists(apppath))
            {
                Directory.CreateDirectory(apppath);
            }
            // A list is rebuilt only when it is missing; an existing list is not re-synced with
            // templates added to or removed from the folder afterwards.
            if (!File.Exists(apppath + 价签列表))
            {
                //列表中加入本文件夹下所有符合名称的设置文件
                string[] files = Directory.GetFiles(apppath, "*.price1");
                // The file was just confirmed absent, so OpenOrCreate creates it fresh, and the
                // full paths from GetFiles become its lines.
                using (FileStream fs = new FileStream(apppath + 价签列表, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite))
                {
                    using (StreamWriter sr = new StreamWriter(fs, System.Text.Encoding.UTF8))
                    {
                        foreach (string item in files)
                        {
                            sr.WriteLine(item ?? "");
                        }
                    }
                }
            }
            if (!File.Exists(apppath + 吊牌列表))
            {
                //列表中加入本文件夹下所有符合名称的设置文件
                string[] files = Directory.GetFiles(apppath, "*.price2");
                using (FileStream fs = new FileStream(apppath + 吊牌列表, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite))
                {
                    using (StreamWriter sr = new StreamWriter(fs, System.Text.Encoding.UTF8))
                    {
                        foreach (string item in files)
                        {
                            sr.WriteLine(item ?? "");
                        }
                    }
                }
            }
            // Same rebuild for the barcode list, scanning *.price3 files.
            if (!File.Exists(apppath + 条码列表))
            {
                //列表中加入本文件夹下所有符合名称的设置文件
                string[] files = Directory.GetFiles(apppath, "*.price3");
                using (FileStream fs = new FileStream(apppath + 条码列表, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite))
                {
                    using (StreamWriter sr = new StreamWriter(fs, System.Text.Encoding.UTF8))
                    {
                        foreach (string item in files)
                        {
                            sr.WriteLine(item ?? "");
                        }
                    }
                }
            }


        }
    }
}
