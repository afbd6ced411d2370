/*
 * Holds the fixed strings and numbers the tool shares: the lists web service path, the CAML field
 * names used to query and delete items, command-line switch names and default values. Query
 * results name fields with an "ows_" prefix, so the same field appears under two names here.
 */
namespace DormeRia.SharePoint.Utils.BulkDelete
{
    internal static class Constants
    {
        public const string SPWSLists = "_vti_bin/lists.asmx";    

        public static class CAML
        {
            /// <summary>
            /// Built once when the type initializes: two FieldRef elements, for ID and
            /// EncodedAbsUrl, which are the fields the delete batch needs from every row.
            /// </summary>
            public static readonly string ViewFields = string.Format("<FieldRef Name='{0}' /><FieldRef Name ='{1}' />",
                                                                         BatchColumns.Id,
                                                                         BatchColumns.EncodedAbsUrl);

            public static class BatchColumns
            {
                public const string Id = "ID";
                
                public const string EncodedAbsUrl = "EncodedAbsUrl";

                /// <summary>
                /// Delete batches send the item's EncodedAbsUrl value under this field name.
                /// </summary>
                public const string FileRef = "FileRef";
            }

            public static class ResultColumns
            {
                public const string Id = "ows_ID";

                public const string EncodedAbsUrl = "ows_EncodedAbsUrl";
            }
        }

        public static class Arguments
        {
            public const string Web = "-web";

            public const string List = "-list";

            public const string Filter = "-filter";

            public const string BatchSize = "-batchsize";

            public const string RetryCount = "-retries";

            public const string Help = "-help";

            public const string View = "-view";
        }

        public static class DefaultValues
        {
            public const int Retries = 3;

            /// <summary>
            /// Equals System.Threading.Timeout.Infinite, which is -1.
            /// </summary>
            public const int ProxyTimeout = -1;

            public const int BatchSize = 100;
        }

        public static class Tokens
        {
            public const char OrderByColumnsSeparator = ';';
        }

        public static class WebServices
        {
            /// <summary>
            /// Unlike SPWSLists above, this value has a leading slash; WebHelper.UrlCombine removes
            /// one slash when the base also ends with one.
            /// </summary>
            public const string SPWSLists = "/_vti_bin/lists.asmx";
        }
    }
}
