/*
 * Stand-in for the SharePoint Lists web service (_vti_bin/lists.asmx), for running the bulk delete
 * console without a SharePoint farm. It answers the SOAP operations GetListItems and
 * UpdateListItems on any path ending in /_vti_bin/lists.asmx, at http://127.0.0.1:PORT/. Its lists
 * and items come from a data file (Lists.xml beside it unless another is named) and are kept in
 * memory, so deletes last until it stops.
 * Usage: SharePointLists.exe PORT [DATA FILE]
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace SharePointLists
{
    /// <summary>
    /// Handles one request at a time. Answer checks the path, finds the list by name in the data
    /// that Main loaded, and hands the SOAP body to GetListItems or UpdateListItems; Reply wraps
    /// the result in an envelope. Any exception becomes a 500 fault. Deletes change only the loaded
    /// elements and are never written back to the file.
    /// </summary>
    internal static class Program
    {
        private const string SoapNs = "http://schemas.microsoft.com/sharepoint/soap/";
        private const string ServicePath = "/_vti_bin/lists.asmx";
        private static XElement data;

        private static void Main(string[] args)
        {
            data = XElement.Load(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lists.xml"));
            var listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", args[0]));
            listener.Start();
            Console.WriteLine("SharePoint Lists stand-in listening on http://127.0.0.1:{0}/", args[0]);
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error: " + ex.Message);
                    Reply(context, 500, Fault(ex.Message));
                }
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            if (context.Request.HttpMethod != "POST" || !path.EndsWith(ServicePath, StringComparison.OrdinalIgnoreCase))
            {
                Reply(context, 404, null);
                return;
            }

            XElement call;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                call = XElement.Parse(reader.ReadToEnd()).Elements().First(e => e.Name.LocalName == "Body").Elements().First();
            }

            var webUrl = context.Request.Url.GetLeftPart(UriPartial.Authority) + path.Substring(0, path.Length - ServicePath.Length);
            var listName = (string)call.Element(XName.Get("listName", SoapNs));
            // Lists are found only by their Name, compared without case, whereas the real service
            // also accepts a list's GUID.
            var list = data.Elements("List").FirstOrDefault(l => string.Equals((string)l.Attribute("Name"), listName, StringComparison.OrdinalIgnoreCase));
            if (list == null)
            {
                throw new InvalidOperationException(string.Format("List '{0}' does not exist at site with URL '{1}'.", listName, webUrl));
            }

            XElement result;
            if (call.Name.LocalName == "GetListItems")
            {
                result = GetListItems(call, list, webUrl + "/Lists/" + (string)list.Attribute("Name") + "/");
            }
            else if (call.Name.LocalName == "UpdateListItems")
            {
                result = UpdateListItems(call, list);
            }
            else
            {
                throw new NotSupportedException("Operation not supported: " + call.Name.LocalName);
            }

            var op = call.Name.LocalName;
            Reply(context, 200, new XElement(XName.Get(op + "Response", SoapNs), new XElement(XName.Get(op + "Result", SoapNs), result)));
        }

        private static XElement GetListItems(XElement call, XElement list, string listUrl)
        {
            var where = call.Descendants("Where").FirstOrDefault();
            var fields = call.Descendants("ViewFields").Elements("FieldRef").Select(f => (string)f.Attribute("Name")).ToList();
            int rowLimit;
            if (!int.TryParse((string)call.Element(XName.Get("rowLimit", SoapNs)), out rowLimit) || rowLimit <= 0)
            {
                rowLimit = 100;
            }

            var matches = list.Elements("Item").Where(item => where == null || Match(where.Elements().Single(), item, listUrl)).Take(rowLimit).ToList();
            Console.WriteLine("GetListItems '{0}': {1} item(s)", (string)list.Attribute("Name"), matches.Count);

            XNamespace rs = "urn:schemas-microsoft-com:rowset";
            XNamespace z = "#RowsetSchema";
            return new XElement(
                XName.Get("listitems", SoapNs),
                new XAttribute(XNamespace.Xmlns + "rs", rs),
                new XAttribute(XNamespace.Xmlns + "z", z),
                new XElement(
                    rs + "data",
                    new XAttribute("ItemCount", matches.Count),
                    matches.Select(item => new XElement(
                        z + "row",
                        (fields.Count > 0 ? fields : item.Attributes().Select(a => a.Name.LocalName).Concat(new[] { "EncodedAbsUrl" }))
                            .Select(name => new { name, value = FieldValue(item, name, listUrl) })
                            .Where(f => f.value != null)
                            .Select(f => new XAttribute("ows_" + f.name, f.value))))));
        }

        private static XElement UpdateListItems(XElement call, XElement list)
        {
            var results = new XElement(XName.Get("Results", SoapNs));
            foreach (var method in call.Descendants("Method"))
            {
                var command = (string)method.Attribute("Cmd");
                var id = method.Elements("Field").Where(f => (string)f.Attribute("Name") == "ID").Select(f => f.Value).FirstOrDefault();
                var item = list.Elements("Item").FirstOrDefault(i => (string)i.Attribute("ID") == id);
                string code;
                // Only Delete is carried out. The real service also adds and updates items for New
                // and Update, but here every other command gets an error code and changes nothing.
                if (command != "Delete")
                {
                    code = "0x80004005";
                }
                else if (item == null)
                {
                    code = "0x81020016";
                }
                else
                {
                    item.Remove();
                    code = "0x00000000";
                }

                Console.WriteLine("UpdateListItems '{0}': {1} {2} -> {3}", (string)list.Attribute("Name"), command, id, code);
                results.Add(new XElement(
                    XName.Get("Result", SoapNs),
                    new XAttribute("ID", (string)method.Attribute("ID") + "," + command),
                    new XElement(XName.Get("ErrorCode", SoapNs), code)));
            }

            return results;
        }

        private static string FieldValue(XElement item, string name, string listUrl)
        {
            if (name == "EncodedAbsUrl")
            {
                return listUrl + (string)item.Attribute("ID") + "_.000";
            }

            return (string)item.Attribute(name);
        }

        /// <summary>
        /// Handles And, Or, IsNull, IsNotNull, BeginsWith, Contains and the six comparisons. Other
        /// CAML operators that SharePoint accepts, such as In, throw here.
        /// </summary>
        private static bool Match(XElement condition, XElement item, string listUrl)
        {
            switch (condition.Name.LocalName)
            {
                case "And":
                    return condition.Elements().All(c => Match(c, item, listUrl));
                case "Or":
                    return condition.Elements().Any(c => Match(c, item, listUrl));
            }

            var actual = FieldValue(item, (string)condition.Element("FieldRef").Attribute("Name"), listUrl);
            var valueNode = condition.Element("Value");
            switch (condition.Name.LocalName)
            {
                case "IsNull":
                    return actual == null;
                case "IsNotNull":
                    return actual != null;
            }

            if (actual == null)
            {
                return false;
            }

            switch (condition.Name.LocalName)
            {
                case "BeginsWith":
                    return actual.StartsWith(valueNode.Value, StringComparison.OrdinalIgnoreCase);
                case "Contains":
                    return actual.IndexOf(valueNode.Value, StringComparison.OrdinalIgnoreCase) >= 0;
            }

            var order = Compare(actual, valueNode.Value, (string)valueNode.Attribute("Type"));
            switch (condition.Name.LocalName)
            {
                case "Eq": return order == 0;
                case "Neq": return order != 0;
                case "Gt": return order > 0;
                case "Geq": return order >= 0;
                case "Lt": return order < 0;
                case "Leq": return order <= 0;
            }

            throw new NotSupportedException("CAML operator not supported: " + condition.Name.LocalName);
        }

        private static int Compare(string actual, string expected, string type)
        {
            switch (type)
            {
                case "Number":
                case "Counter":
                case "Integer":
                case "Currency":
                    return double.Parse(actual, CultureInfo.InvariantCulture).CompareTo(double.Parse(expected, CultureInfo.InvariantCulture));
                case "DateTime":
                    return DateTime.Parse(actual, CultureInfo.InvariantCulture).CompareTo(DateTime.Parse(expected, CultureInfo.InvariantCulture));
            }

            return string.Compare(actual, expected, StringComparison.OrdinalIgnoreCase);
        }

        private static XElement Fault(string message)
        {
            return new XElement(
                XName.Get("Fault", "http://schemas.xmlsoap.org/soap/envelope/"),
                new XElement("faultcode", "soap:Server"),
                new XElement("faultstring", message));
        }

        private static void Reply(HttpListenerContext context, int status, XElement body)
        {
            context.Response.StatusCode = status;
            if (body != null)
            {
                XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
                var envelope = new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body", body));
                var bytes = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }

            context.Response.Close();
        }
    }
}
