/*
 * Converts objects to and from XML with XmlSerializer, in memory as strings or streams, or in
 * files. The string overloads call the stream overload with a null encoding and decode its bytes
 * as UTF-8. The file methods read or write the whole file through one FileStream.
 */
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System;

namespace DormeRia.SharePoint.Utils.BulkDelete.Helpers
{
    public static class SerializationHelper
    {
        #region Serialize

        public static string Serialize<T>(T obj)
        {
            // A null encoding makes XmlTextWriter write UTF-8 and leave the encoding out of the
            // XML declaration, which matches the UTF-8 decoding in ByteArrayToString.
            using (var ms = Serialize<T>(obj, null, null))
            {
                return ByteArrayToString(ms.ToArray());
            }
        }

        public static string Serialize<T>(T obj, XmlSerializerNamespaces ns)
        {
            using (var ms = Serialize<T>(obj, null, ns))
            {
                return ByteArrayToString(ms.ToArray());
            }
            
        }

        public static MemoryStream Serialize<T>(T obj, Encoding enc)
        {
            return SerializationHelper.Serialize<T>(obj, enc, null);
        }

        /// <summary>
        /// When ns is given, it sets the prefixes written for namespaces; null keeps the
        /// serializer's defaults. The caller owns the returned stream.
        /// </summary>
        public static MemoryStream Serialize<T>(T obj, Encoding enc, XmlSerializerNamespaces ns)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            MemoryStream mem = new MemoryStream();

            // Disposing the writer flushes it and also closes the MemoryStream, so callers read
            // the result with ToArray, which still works on a closed MemoryStream.
            using (XmlWriter writer = new XmlTextWriter(mem, enc))
            {
                XmlSerializer ser = new XmlSerializer(typeof(T));

                if (ns == null)
                {
                    ser.Serialize(writer, obj);
                }
                else
                {
                    ser.Serialize(writer, obj, ns);
                }
            }

            return mem;
        }

        public static void SerializeToFile<T>(T obj, string filePath, FileMode fileMode)
        {
            if(obj == null)
                throw new ArgumentNullException("obj");

            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentNullException("filePath");

            // fileMode decides what happens to an existing file: for example, Create truncates it
            // and CreateNew throws if it exists.
            using (var fs = new FileStream(filePath, fileMode))
            {
                XmlSerializer ser = new XmlSerializer(typeof(T));
                ser.Serialize(fs, obj);
            }
        }

        

        #endregion

        #region Deserialize

        public static T DeserializeFromFile<T>(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentNullException("filePath");

            object result = null;

            // FileMode.Open throws FileNotFoundException when the file is missing.
            using (var fs = new FileStream(filePath, FileMode.Open))
            {
                XmlSerializer ser = new XmlSerializer(typeof(T));
                result = ser.Deserialize(fs);
            }

            return (T) result;
        }

        public static T Deserialize<T>(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                throw new ArgumentNullException("objectXml");
            
            object result = null;

            // The whole string must be one XML document whose root matches T; a mismatch throws
            // InvalidOperationException from the serializer.
            using (StringReader reader = new StringReader(xml))
            {
                XmlSerializer ser = new XmlSerializer(typeof(T));
                result = ser.Deserialize(reader);
            }

            return (T) result;
        } 

        #endregion

        private static string ByteArrayToString(byte[] characters)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetString(characters);
        }
    }
}
