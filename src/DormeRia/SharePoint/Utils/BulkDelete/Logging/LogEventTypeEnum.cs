/*
 * Log event levels spaced 100 apart from Debug at 100 to Error at 400; the default value 0 matches
 * none.
 */
namespace DormeRia.SharePoint.Utils.BulkDelete.Logging
{
    public enum LogEventTypeEnum
    {
        Debug = 100,
        Log = 200,
        Warning = 300,
        Error = 400
    }
}
