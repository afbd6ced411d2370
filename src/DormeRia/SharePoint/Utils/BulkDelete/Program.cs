/*
 * Deletes items from a SharePoint list in batches from the command line. Main parses the arguments
 * with ReadArguments and shows usage if they are rejected. It then logs the settings and
 * repeatedly fetches a batch with BulkDelete.GetListItems and deletes it with
 * BulkDelete.DeleteListItems until a fetch returns null. The whole fetch-and-delete cycle runs
 * inside a retry loop, so a failure starts the cycle over with the same query.
 */
namespace DormeRia.SharePoint.Utils.BulkDelete
{
    using System;
    using DormeRia.SharePoint.Utils.BulkDelete.Configuration;
    using DormeRia.SharePoint.Utils.BulkDelete.Logging;

    /// <summary>
    /// Program entry point
    /// </summary>
    internal class Program
    {   
        /// <summary>
        /// Main entry point
        /// </summary>
        /// <param name="args">The command line args</param>
        private static void Main(string[] args)
        {
            try
            {                
                Arguments arguments;
                if (!ReadArguments(args, out arguments))
                {
                    ShowUsage();
                    return;
                }

                // The placeholders are out of order: {0} is the list name, {1} the web url, {2}
                // the query, {3} the query options, {4} the batch size and {5} the view fields.
                Logger.Log("Web: '{1}'\r\nList: {0}\r\nView fields: {5}\r\nQuery: {2}\r\nQuery options: {3}\r\nBatch size: {4}",
                    arguments.ListName,
                    arguments.WebUrl,
                    arguments.Filter.QueryAsString,
                    arguments.Filter.QueryOptionsAsString,
                    arguments.BatchSize,
                    arguments.Filter.ViewFieldsAsString);

                // Retries counts attempts, so 3 gives attempts 1, 2 and 3. With -1 the condition
                // stays true and the loop ends only through a break after success or an empty
                // first fetch. With 0 the body never runs.
                for (int retry = 1; retry <= arguments.Retries || arguments.Retries == -1; retry++)
                {
                    try
                    {
                        var data = BulkDelete.GetListItems(
                            arguments.WebUrl,
                            arguments.ListName,
                            arguments.Filter.ViewFieldsAsString,
                            arguments.Filter.QueryAsString,
                            arguments.Filter.QueryOptionsAsString,
                            arguments.BatchSize);

                        // A null first fetch means nothing matched the query, so the retry loop is
                        // left without logging a total.
                        if (data == null)
                        {
                            Logger.Log("Cannot find any item...");
                            break;
                        }

                        // Declared inside the try, so the count restarts at zero on each new
                        // attempt.
                        int totalItemsDeleted = 0;
                        // No paging position is passed to GetListItems. Each fetch repeats the
                        // same query and returns whatever still matches after the previous batch
                        // was deleted.
                        while (data != null)
                        {
                            Logger.Log("Deleting batch of {0} items.", data.Rows.Count);
                            BulkDelete.DeleteListItems(data, arguments.WebUrl, arguments.ListName);
                            Logger.Log("Batch executed with success.");                            

                            // Added only after DeleteListItems returns, so a batch whose delete
                            // throws is not counted.
                            totalItemsDeleted += data.Rows.Count;
                            
                            // Dispose datatable and load next batch
                            data.Dispose();
                            data = BulkDelete.GetListItems(
                                arguments.WebUrl,
                                arguments.ListName,
                                arguments.Filter.ViewFieldsAsString,
                                arguments.Filter.QueryAsString,
                                arguments.Filter.QueryOptionsAsString,
                                arguments.BatchSize);                            
                        }

                        Logger.Log("Deleted a total of '{0}' items from list: '{1}' on web: '{2}'.", totalItemsDeleted, arguments.ListName, arguments.WebUrl);
                        break;
                    }
                    catch (Exception ex)
                    {
                        // Any exception from a fetch or delete lands here, and the loop moves to
                        // the next attempt. With Retries at -1 the message shows the attempt
                        // number over -1.
                        Logger.Error(ex, "Error cleaning list: '{0}', Try number: {1}/{2}", arguments.ListName, retry, arguments.Retries);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches exceptions thrown by ReadArguments, such as an unknown flag, a
                // non-numeric number or a flag with no value after it. These are logged here
                // instead of showing usage.
                Logger.Error(ex, "Main");                                
            }
        }
        
        /// <summary>
        /// Show usage of this tool
        /// </summary>
        private static void ShowUsage()
        {
            // Filled by the Console.WriteLine format overload, with {4} and {6} taking the default
            // batch size and retry count.
            const string USAGE =
                "Usage: BulkDelete <comands> [ <options> ]\r\n" +
                "Commands:\r\n" +
                "    {0} <Web url>\r\n" +
                "        Url to the web\r\n" +
                "    {1} <List name>\r\n" +
                "        Name of the list\r\n" +
                "Options:\r\n" +
                "    {2} <Path to the filter configuration file>\r\n" +
                "        Absolute/Relative path to the filter configuration file\r\n" +
                "        Default: No filter applied\r\n" +
                "    {3} <Batch size>\r\n" +
                "        Batch size to execute the delete\r\n" +
                "        Default: {4}\r\n" +
                "    {5} <Number of retries>\r\n" +
                "        Number of retries in case of error        \r\n" +
                "        Default: {6}\r\n" +
                "        Notes: -1 to infinite\r\n" +
                "    {7} <Help>\r\n" +
                "        Help of usage";
            Console.WriteLine(USAGE,
                Constants.Arguments.Web,
                Constants.Arguments.List,
                Constants.Arguments.Filter,
                Constants.Arguments.BatchSize,
                Constants.DefaultValues.BatchSize,
                Constants.Arguments.RetryCount,
                Constants.DefaultValues.Retries,
                Constants.Arguments.Help);
        }

        /// <summary>
        /// Read the command line args
        /// </summary>
        /// <param name="args">The command line args</param>
        /// <param name="arguments">The out arguments object</param>
        /// <returns>Returns true if reading arguments was successfull, false otherwise</returns>
        private static bool ReadArguments(string[] args, out Arguments arguments)
        {
            arguments = null;

            if (args.Length == 0)
                return false;

            // A lone help flag leads to usage. Any other single argument is rejected by the next
            // check as well.
            if (args.Length == 1 && args[0] == Constants.Arguments.Help)            
                return false;

            if (args.Length < 2)
                return false;

            arguments = new Arguments();
            for (int i = 0; i < args.Length; i++)
            {
                // The argument is lower-cased before matching, so a flag matches only if its
                // constant is written in lower case.
                switch (args[i].ToLower())
                {
                    case Constants.Arguments.Web:
                        // The pre-increment consumes the next argument as the value and skips it
                        // in the loop. A flag given last throws IndexOutOfRangeException.
                        arguments.WebUrl = args[++i];
                        break;                   
                    case Constants.Arguments.List:
                        arguments.ListName = args[++i];
                        break;
                    case Constants.Arguments.Filter:
                        arguments.FilterConfigFilePath = args[++i];
                        // The filter file is loaded as soon as the flag is read.
                        arguments.Filter = Configuration.Filter.LoadFromFile(arguments.FilterConfigFilePath);
                        break;
                    case Constants.Arguments.BatchSize:
                        // int.Parse throws FormatException on a non-numeric value, and this aborts
                        // the run through the outer catch in Main.
                        arguments.BatchSize = int.Parse(args[++i]);
                        break;
                    case Constants.Arguments.RetryCount:
                        arguments.Retries = int.Parse(args[++i]);
                        break;
                    default:
                        // The help flag mixed with other arguments also ends up here.
                        throw new System.Configuration.ConfigurationErrorsException(string.Format("Invalid argument: '{0}'", args[i].ToLower()));
                }
            }

            // Required values are checked only after every argument has been read. A missing one
            // logs an error and makes Main show usage.
            if (string.IsNullOrEmpty(arguments.WebUrl))            
            {
                Logger.Error("Must set argument '{0}'", Constants.Arguments.Web);
                return false;
            }

            if (string.IsNullOrEmpty(arguments.ListName))
            {
                Logger.Error("Must set argument '{0}'", Constants.Arguments.List);
                return false;
            }

            // Main reads Filter's properties without a null check, so an empty Filter stands in
            // when no filter file was given.
            if (arguments.Filter == null)
            {
                arguments.Filter = new Configuration.Filter();                
            }

            return true;
        }
    }
}
