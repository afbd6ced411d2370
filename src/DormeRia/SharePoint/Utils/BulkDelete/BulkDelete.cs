/*
 * Queries one list and deletes what the query returned. GetListItems fills a CAML query from the
 * given strings and asks SharePointHelper.QueryList for the rows. DeleteListItems turns each of
 * those rows into a Delete command in one batch and sends it through SharePointHelper.UpdateList.
 */
using System;
using System.Data;
using DormeRia.SharePoint.Utils.BulkDelete.Helpers;
using DormeRia.SharePoint.Utils.BulkDelete.Helpers.Caml;
using DormeRia.SharePoint.Utils.BulkDelete.Helpers.Caml.Enumerations;
using DormeRia.SharePoint.Utils.BulkDelete.Logging;

namespace DormeRia.SharePoint.Utils.BulkDelete
{
    public static class BulkDelete
    {
        public static DataTable GetListItems(string webUrl, string listName, string viewFields, string query, string queryOptions, int rowLimit)
        {
            if (string.IsNullOrEmpty(webUrl))
                throw new ArgumentNullException("webUrl");

            if (string.IsNullOrEmpty(listName))
                throw new ArgumentNullException("listName");

            // Create the CAML query that selects the items
            CamlBuilder builder = new CamlBuilder(CamlTypeEnum.GetListItems);

            // Without caller view fields, the default ID and EncodedAbsUrl pair is requested. A
            // caller's own list must also include both fields, or DeleteListItems throws.
            if (!string.IsNullOrEmpty(viewFields))
            {
                builder.ViewFieldsNode.InnerXml = viewFields;
            }
            else
            {
                builder.ViewFieldsNode.InnerXml = Constants.CAML.ViewFields;
            }

            if (!string.IsNullOrEmpty(query))
            {
                builder.QueryNode.InnerXml = query;
            }

            // Set the QueryOptions
            if (!string.IsNullOrEmpty(queryOptions))
            {
                builder.QueryOptionsNode.InnerXml = queryOptions;
            }

            // Returns null rather than an empty table when the service reports no items, and
            // otherwise at most rowLimit rows.
            return SharePointHelper.QueryList(webUrl, listName, rowLimit, builder.QueryNode, builder.ViewFieldsNode, builder.QueryOptionsNode);
        }

        /// <summary>
        /// Expects rows shaped like GetListItems output. A null table, which GetListItems returns
        /// when there are no items, throws here, so callers must check first.
        /// </summary>
        public static void DeleteListItems(DataTable dtItems, string webUrl, string listName)
        {
            if (dtItems == null)
                throw new ArgumentNullException("dtItems");

            if (string.IsNullOrEmpty(webUrl))
                throw new ArgumentNullException("webUrl");

            if (string.IsNullOrEmpty(listName))
                throw new ArgumentNullException("listName");
            
            CamlBuilder batch = new CamlBuilder(CamlTypeEnum.UpdateListItems);

            // The OnError attribute is set from CamlOnErrorTypeEnum.Return, and failures surface
            // in the per-command results that UpdateList checks.
            batch.UpdateBatchNode("OnError", CamlOnErrorTypeEnum.Return.ToString());

            // Method IDs start at 1 and grow by one per row, so three rows give commands 1, 2 and
            // 3.
            int index = 1;

            foreach (DataRow row in dtItems.Rows)
            {
                batch.AddMethodNode(index, CamlCommandTypeEnum.Delete);


                // The column checks sit inside the loop, so an empty table skips them and sends a
                // batch with no commands.
                if (!row.Table.Columns.Contains(Constants.CAML.ResultColumns.Id))
                {
                    
                    throw new ApplicationException(string.Format("Column '{0}' must exist in the result.", Constants.CAML.ResultColumns.Id));
                }

                if (!row.Table.Columns.Contains(Constants.CAML.ResultColumns.EncodedAbsUrl))
                {
                    
                    throw new ApplicationException(string.Format("Column '{0}' must exist in the result.", Constants.CAML.ResultColumns.EncodedAbsUrl));
                }

                var itemId = row[Constants.CAML.ResultColumns.Id].ToString();
                batch.AddFieldNode(index, Constants.CAML.BatchColumns.Id, itemId);

                var fileRef = row[Constants.CAML.ResultColumns.EncodedAbsUrl].ToString();
                // The item's encoded absolute URL is sent as FileRef next to the ID for the delete
                // command.
                batch.AddFieldNode(index, Constants.CAML.BatchColumns.FileRef, fileRef);
                
                index++;
            }

            Logger.Debug("Update batch xml: '{0}'", batch.BatchNode.OuterXml);

            SharePointHelper.UpdateList(webUrl, listName, batch.BatchNode);
        }
    }
}
