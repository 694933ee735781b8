using System.Xml;

namespace PubAutoPosLib.Helper
{
    /// <summary>
    /// WebService 返回的 XML 解析
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// 取 &lt;string&gt; 包装的返回内容
        /// </summary>
        public static string ParserXML(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            return doc.DocumentElement.InnerText;
        }

        /// <summary>
        /// 取 &lt;boolean&gt; 包装的返回内容("true"/"false")
        /// </summary>
        public static string ParserBoolXML(string xml)
        {
            return ParserXML(xml).Trim();
        }
    }
}
