using System;
using System.IO;
using System.Xml;

namespace IDComponent.Utility
{
    /// <summary>Queries of the XML output files of the engine.</summary>
    public class EVSXmlOper
    {
        /// <summary>
        /// The outer XML of the first node an XPath query finds in strFolder + strFile (strRoot
        /// wraps a file of bare items in that element; strEncoding is unused by XML files that
        /// declare their own). False when the file is missing or nothing is found.
        /// </summary>
        public bool ReadXMLString_By_APIPath(string strFolder, string strFile, string strRoot, string strEncoding, string strXPath, out string strResult)
        {
            strResult = string.Empty;
            try
            {
                string path = Util.NativePath((strFolder ?? string.Empty) + strFile);
                if (!File.Exists(path))
                {
                    return false;
                }
                string text = File.ReadAllText(path);
                XmlDocument document = new XmlDocument();
                document.LoadXml(string.IsNullOrEmpty(strRoot) && text.TrimStart().StartsWith("<root", StringComparison.OrdinalIgnoreCase) ? text : "<" + (string.IsNullOrEmpty(strRoot) ? "root" : strRoot) + ">" + StripDeclaration(text) + "</" + (string.IsNullOrEmpty(strRoot) ? "root" : strRoot) + ">");
                XmlNode node = document.SelectSingleNode(strXPath);
                if (node == null)
                {
                    return false;
                }
                strResult = node.OuterXml;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string StripDeclaration(string text)
        {
            string trimmed = text.TrimStart();
            if (trimmed.StartsWith("<?xml", StringComparison.OrdinalIgnoreCase))
            {
                int end = trimmed.IndexOf("?>", StringComparison.Ordinal);
                return end < 0 ? trimmed : trimmed.Substring(end + 2);
            }
            return trimmed;
        }
    }
}
