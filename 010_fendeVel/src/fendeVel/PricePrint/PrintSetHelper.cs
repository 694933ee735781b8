/*
 * Reads and writes the printer name stored for each print type in printSet.xml in the application
 * base directory. Both methods map the PrintType to a type key with GetPrintName. Each then looks
 * for the first child of the PrintSet root whose type attribute matches that key and which also
 * has a name attribute.
 */
using System;
using System.IO;
using System.Xml;

namespace fendeVel.PricePrint
{
    public class PrintSetHelper
    {
        protected PrintType mPrintType=PrintType.价签;
        private readonly string apppath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "printSet.xml";

        public string LoadSetPrintName(PrintType printType)
        {
            // Loading reports every failure as null: a missing file, a wrong root, no matching
            // node or any exception.
            if (!File.Exists(apppath))
                return null;
            try
            {
                //获取当前配置下的名称
                XmlDocument xmlDocument = new XmlDocument();
                // With no resolver set, the loader fetches no external DTDs or entities.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(apppath);
                if (xmlDocument.DocumentElement.Name != "PrintSet")
                    return null;
                foreach (XmlNode node in xmlDocument.DocumentElement.ChildNodes)
                {
                    if (node.Attributes["name"] != null && node.Attributes["type"] != null)
                    {
                        if (node.Attributes["type"].InnerText == this.GetPrintName(printType))
                            return node.Attributes["name"].InnerText;
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Overwrites the name attribute of the first matching node and saves the file. If nothing
        /// matches, the file is saved unchanged, and a root other than PrintSet returns without
        /// saving. Unlike loading, a missing file or bad XML throws to the caller.
        /// </summary>
        public void SavePrintName(PrintType printType, string printName)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(apppath);
            if (xmlDocument.DocumentElement.Name != "PrintSet")
                return;

            foreach (XmlNode node in xmlDocument.DocumentElement.ChildNodes)
            {
                if (node.Attributes["name"] != null && node.Attributes["type"] != null)
                {
                    string type = this.GetPrintName(printType);
                    string nodetype = node.Attributes["type"].InnerText;
                    if (type == nodetype)
                    {
                        node.Attributes["name"].InnerText = printName;
                        break;
                    }
                }
            }
            xmlDocument.Save(apppath);
        }

        /// <summary>
        /// Maps print types to type keys, for example 吊牌 gives print2. Any type not listed falls
        /// back to print1, the same key as 价签.
        /// </summary>
        private string GetPrintName(PrintType printType)
        {
            switch (printType)
            {
                case PrintType.条码:
                    return "print3";
                case PrintType.价签:
                    return "print1";
                case PrintType.吊牌:
                    return "print2";
                default:
                    return "print1";
            }
        }
    }
}
