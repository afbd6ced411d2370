/*
 * Wraps the two lists web service calls the tool uses. Both methods build a Lists proxy for the
 * site's lists.asmx, run it with the process's default network credentials and no timeout, and
 * dispose the proxy before reading the reply. UpdateList turns any failed batch result into an
 * exception, and QueryList turns the returned rows into a DataTable.
 */
using System;
using System.Net;
using DormeRia.SharePoint.Utils.BulkDelete.SPWSLists;
using System.Xml;
using System.Security;
using DormeRia.SharePoint.Utils.BulkDelete.Configuration;
using System.Data;
using System.IO;

namespace DormeRia.SharePoint.Utils.BulkDelete.Helpers
{
    public static class SharePointHelper
    {
        public static void UpdateList(string webUrl, string listName, XmlNode batchNode)
        {
            if (string.IsNullOrEmpty(webUrl))
                throw new ArgumentNullException("webUrl");

            if (string.IsNullOrEmpty(listName))
                throw new ArgumentNullException("listName");

            if (batchNode == null)
                throw new ArgumentNullException("batchNode");

            XmlNode result = null;

            using (var lwsService = new Lists())
            {
                // Constants.SPWSLists has no leading slash, so UrlCombine inserts one when the
                // site URL does not end with a slash.
                lwsService.Url = WebHelper.UrlCombine(webUrl, Constants.SPWSLists);
                //To avoid timeouts
                lwsService.Timeout = System.Threading.Timeout.Infinite;

                lwsService.Credentials = CredentialCache.DefaultNetworkCredentials;

                result = lwsService.UpdateListItems(listName, batchNode);
            }

            
            // local-name() matches elements whatever their namespace. The first Result whose
            // ErrorCode is anything other than 0x00000000 fails the whole call, even if other
            // commands succeeded.
            var errorNode = result.SelectSingleNode("//*[local-name()='Result' and ./*[local-name()='ErrorCode'] != '0x00000000']");

            if (errorNode != null)
            {
                throw new ApplicationException(string.Format("Error on UpdateListItems, list '{0}' on web: '{1}', Error result xml: '{2}'.", listName, webUrl, errorNode.OuterXml));
            }
        }

        public static DataTable QueryList(string webUrl, string listName, int rowLimit, XmlNode queryNode, XmlNode viewFieldsNode, XmlNode queryOptionsNode)
        {
            if (string.IsNullOrEmpty(webUrl))
                throw new ArgumentNullException("webUrl");

            if (string.IsNullOrEmpty(listName))
                throw new ArgumentNullException("listName");
            
            XmlNode node = null;

            using (Lists lwsService = new Lists())
            {
                lwsService.Credentials = CredentialCache.DefaultNetworkCredentials;
                //To avoid timeouts
                lwsService.Timeout = System.Threading.Timeout.Infinite;
                lwsService.Url = WebHelper.UrlCombine(webUrl, Constants.SPWSLists);

                // The row limit travels as text, so 100 becomes "100"; the null arguments leave
                // the view name and web ID unset.
                node = lwsService.GetListItems(listName, null, queryNode, viewFieldsNode, rowLimit.ToString(), queryOptionsNode, null);
            }

            
            XmlNode dataNode = node.SelectSingleNode("//*[local-name()='data']");

            // An empty result returns null, not an empty table, so callers must test for null.
            if (dataNode.Attributes["ItemCount"].Value == "0")
                return null;

            using (var results = new DataSet())
            {
                using (var stringReader = new StringReader(dataNode.OuterXml))
                {
                    using (var xmlReader = new XmlTextReader(stringReader))
                    {
                        results.ReadXml(xmlReader);
                    }
                }

                // DataSet.ReadXml names tables after element local names, so the service's z:row
                // elements land in the "row" table, with each ows_ attribute as a column.
                return results.Tables["row"];
            }
            
        }
    }
}
