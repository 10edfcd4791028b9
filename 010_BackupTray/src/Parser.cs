/*
 * Pulls attribute values out of a single self-closing tag by plain string search, without an XML
 * reader. XMLParser accepts text that starts with "<" and ends with "/>" and fills an
 * AttributeDetails passed by reference, calling GetAttributeValue once per attribute name. A tag
 * with a non-empty desc gets only its username copied besides desc. Failures return false or an
 * empty string instead of throwing.
 */
using System;


namespace BackupTray
{
    public class Parser
    {

        /// <summary>
        /// Parse the Xml tag
        /// </summary>
        /// <param name="strData"></param>
        /// <param name="fAttributes"></param>
        /// <returns></returns>
        public bool XMLParser(string strData, ref AttributeDetails fAttributes)
        {
                      
            try
            {
                // Empty input, or text not shaped like a self-closing tag, returns false and
                // leaves fAttributes unchanged. A matching tag returns true even when none of its
                // attributes are found, because missing ones read as empty strings.
                if (strData != "")
                {
                    if (strData.StartsWith("<") && strData.EndsWith("/>"))
                    {
                        fAttributes.fDesc = GetAttributeValue("desc=\"", strData);
                        // When desc is present, the other file fields keep whatever values the
                        // object already held.
                        if (fAttributes.fDesc == "")
                        {
                            fAttributes.fName = GetAttributeValue("fname=\"", strData);
                            // GetAttributeValue takes the first match anywhere in the tag, so
                            // size=" would also match inside cumsize=" if that attribute came
                            // first.
                            fAttributes.fSize = GetAttributeValue("size=\"", strData);
                            fAttributes.fVersion = GetAttributeValue("file_ver=\"", strData);
                            fAttributes.fCumSize = GetAttributeValue("cumsize=\"", strData);
                            fAttributes.fTotelapse = GetAttributeValue("telapse=\"", strData);
                            fAttributes.fTotleft = GetAttributeValue("tleft=\"", strData);
                            fAttributes.fTotpercentage = GetAttributeValue("totpers=\"", strData);
                            fAttributes.fTottrfrate = GetAttributeValue("totrfsize=\"", strData);
                            fAttributes.fTrfrate = GetAttributeValue("trfrate=\"", strData);
                            fAttributes.fBkupstart = GetAttributeValue("bckstart=\"", strData);
                            fAttributes.fType = GetAttributeValue("type=\"", strData);
                            fAttributes.fUserName = GetAttributeValue("username=\"", strData);
                        }
                        else
                        {
                            fAttributes.fUserName = GetAttributeValue("username=\"", strData);
                        }
                        return true;
                    }
                    else
                    {
                       return false;
                    }
                }
                else
                {
                    return false;
                }
            }            
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Get the values for attributes
        /// </summary>
        /// <param name="strAttribName"></param>
        /// <param name="sTemp_str"></param>
        /// <returns></returns>
        public string GetAttributeValue(string strAttribName, string sTemp_str)
        {
            Int32 istartindex = 0;
            Int32 iendindex = 0;
            try
            {

                // In <f size="10"/>, searching for size=" moves the start past the name to the 1,
                // and the next quote ends the value, giving "10". An empty value such as size=""
                // has length 0 and returns "". A null tag throws inside the try and also returns
                // "".
                istartindex = sTemp_str.IndexOf(strAttribName);
                if (istartindex >= 0)
                {
                    istartindex = istartindex + strAttribName.Length;
                    iendindex = sTemp_str.IndexOf("\"", istartindex);
                    if (iendindex > 0 && iendindex - istartindex > 0)
                    {
                        if (strAttribName == "fname=\"")
                        {
                            // Only fname values have XML entities decoded. &amp; is replaced last,
                            // so "&amp;quot;" becomes "&quot;" and "&amp;lt;" becomes "&lt;" rather
                            // than a quote or a bracket.
                            return sTemp_str.Substring(istartindex, iendindex - istartindex).Replace("\"/>", "").Replace("&apos;", "'").Replace("&quot;", "\"").Replace("&gt;", ">").Replace("&lt;", "<").Replace("&amp;", "&");
                        }
                        return sTemp_str.Substring(istartindex, iendindex - istartindex);
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                return "";
            }
        }

    }
}
