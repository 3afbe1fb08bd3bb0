/*
 * Rebuilds an object of the given type from an XML string using XmlSerializer, reading the text
 * through an XmlTextReader that refuses DTDs.
 */
using System;
using System.Xml;
using System.IO;
using System.Xml.Serialization;

namespace CalroVex.Utils
{
    // Deserializes objects that were stored as XML strings.

    public class XMLHelper
    {
        public static Object FromXml(string xml, Type objType)
        {
            XmlSerializer ser = new XmlSerializer(objType);

            StringReader stringReader = new StringReader(xml);

            XmlTextReader xmlReader = new XmlTextReader(stringReader);
            // A DTD in the input makes reading fail instead of being processed.
            xmlReader.DtdProcessing = DtdProcessing.Prohibit;

            Object obj = ser.Deserialize(xmlReader);

            xmlReader.Close();
            stringReader.Close();

            return obj;
        }
    }
}
