/*
 * Client proxy of the SharePoint Lists web service (lists.asmx), with the two operations the tool
 * calls. Both are document/literal SOAP calls whose CAML arguments travel as XML nodes.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

namespace DormeRia.SharePoint.Utils.BulkDelete.SPWSLists
{
    [WebServiceBinding(Name = "ListsSoap", Namespace = Lists.Namespace)]
    public class Lists : SoapHttpClientProtocol
    {
        private const string Namespace = "http://schemas.microsoft.com/sharepoint/soap/";

        [SoapDocumentMethod(Namespace + "GetListItems", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public XmlNode GetListItems(string listName, string viewName, XmlNode query, XmlNode viewFields, string rowLimit, XmlNode queryOptions, string webID)
        {
            return (XmlNode)this.Invoke("GetListItems", new object[] { listName, viewName, query, viewFields, rowLimit, queryOptions, webID })[0];
        }

        [SoapDocumentMethod(Namespace + "UpdateListItems", RequestNamespace = Namespace, ResponseNamespace = Namespace)]
        public XmlNode UpdateListItems(string listName, XmlNode updates)
        {
            return (XmlNode)this.Invoke("UpdateListItems", new object[] { listName, updates })[0];
        }
    }
}
