/*
 * Holds the three CAML fragments read from the filter file. XmlAnyElement keeps each matching
 * element (ViewFields, Query, QueryOptions) as raw XML. The string properties return its inner
 * XML, or an empty string when the element is absent, which GetListItems treats as not given.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using DormeRia.SharePoint.Utils.BulkDelete.Helpers;
using System.Configuration;

namespace DormeRia.SharePoint.Utils.BulkDelete.Configuration
{
    [Serializable]
    public class Filter    
    {
        public Filter()
        {

        }
        
        [XmlAnyElement("ViewFields")]
        public XmlNode ViewFields { get; set; }

        public string ViewFieldsAsString 
        {
            get
            {
                if (this.ViewFields == null)
                    return string.Empty;

                return ViewFields.InnerXml;
            }
        }

        [XmlAnyElement("Query")]
        public XmlNode Query { get; set; }

        public string QueryAsString
        {
            get
            {
                if (this.Query == null)
                    return string.Empty;

                return Query.InnerXml;
            }
        }

        [XmlAnyElement("QueryOptions")]
        public XmlNode QueryOptions { get; set; }

        public string QueryOptionsAsString
        {
            get
            {
                if (this.QueryOptions == null)
                    return string.Empty;

                return QueryOptions.InnerXml;
            }
        }

        /// <summary>
        /// Checks that the file exists first, so a missing file raises ConfigurationErrorsException
        /// naming the path rather than a file error. A file whose root is not a Filter element
        /// still throws from the serializer.
        /// </summary>
        public static Filter LoadFromFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                throw new ConfigurationErrorsException(string.Format("The configuration file '{0}' must exist", filePath));
            }

            return SerializationHelper.DeserializeFromFile<Filter>(filePath);
        }
    }
}
