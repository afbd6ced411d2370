/*
 * Writes log lines at four levels through one private method. Every public overload funnels into
 * WriteLog with a level, an optional exception, a message and optional format arguments. WriteLog
 * builds one timestamped line from FormatMessage and always sends it to Trace, and also to the
 * console for every level except Debug. Logging failures are caught, so they never reach the
 * caller.
 */
using System;
using System.Diagnostics;

namespace DormeRia.SharePoint.Utils.BulkDelete.Logging
{
    public static class Logger
    {
        public static void Error(string message)
        {
            Error(null, message, null);
        }

        public static void Error(string message, params object[] messageParameters)
        {
            Error(null, message, messageParameters);
        }

        public static void Error(Exception ex)
        {
            // Passing an empty message makes FormatMessage produce only a line break followed by
            // the exception text.
            Error(ex, string.Empty, null);
        }

        public static void Error(Exception ex, string message)
        {
            Error(ex, message, null);
        }

        public static void Error(Exception ex, string message, params object[] messageParameters)
        {
            WriteLog(LogEventTypeEnum.Error, ex, message, messageParameters);
        }

        public static void Log(string message)
        {
            Log(message, null);
        }

        public static void Log(string message, params object[] messageParameters)
        {
            WriteLog(LogEventTypeEnum.Log, null, message, messageParameters);
        }

        public static void Warning(string message)
        {
            Warning(message, null);
        }

        public static void Warning(string message, params object[] messageParameters)
        {
            Warning(null, message, messageParameters);
        }

        public static void Warning(Exception ex, string message, params object[] messageParameters)
        {
            WriteLog(LogEventTypeEnum.Warning, ex, message, messageParameters);
        }

        public static void Debug(string message)
        {
            // The cast makes the call bind to the three-parameter Exception overload without
            // ambiguity.
            Debug(null, message, (object[])null);
        }

        public static void Debug(Exception ex, string message)
        {
            Debug(ex, message, (object[])null);
        }

        public static void Debug(string message, params object[] messageParameters)
        {
            Debug(null, message, messageParameters);
        }

        public static void Debug(Exception ex, string message, params object[] messageParameters)
        {
            WriteLog(LogEventTypeEnum.Debug, ex, message, messageParameters);
        }

        /// <summary>
        /// Handles logging
        /// </summary>
        /// <param name="evtType">Type of the evt.</param>
        /// <param name="ex">The ex.</param>
        /// <param name="message">The message.</param>
        /// <param name="messageParameters">The message parameters.</param>
        private static void WriteLog(LogEventTypeEnum evtType, Exception ex, string message, params object[] messageParameters)
        {
            try
            {
                // A call such as Log("Deleted {0} items", 5) yields "Log - (timestamp): Deleted 5
                // items" followed by CRLF, where the timestamp is local time from DateTime.Now.
                message = string.Format("{0} - ({1:yyyy-MM-dd HH:mm:ss}): {2}\r\n", evtType.ToString(), DateTime.Now, FormatMessage(ex, message, messageParameters));

                Trace.WriteLine(message);
                
                // Debug lines, such as the full batch XML, go only to trace listeners and stay off
                // the console.
                if (evtType != LogEventTypeEnum.Debug)
                {
                    Console.WriteLine(message);
                }
            }
            catch (Exception e) // A logging exception should be handled silently
            {
                Trace.WriteLine(string.Format("Error logging. Exception: '{0}'", e.ToString()));
            }
        }

        /// <summary>
        /// Formats the message.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="message">The message.</param>
        /// <param name="messageParameters">The message parameters.</param>
        /// <returns></returns>
        public static string FormatMessage(Exception ex, string message, object[] messageParameters)
        {
            // An empty or null message drops any parameters. A null parameter array leaves the
            // message unformatted, so braces in it are not treated as placeholders.
            if (string.IsNullOrEmpty(message))
            {
                message = string.Empty;
            }
            else if (messageParameters != null)
            {
                // Placeholders beyond the supplied arguments make string.Format throw
                // FormatException, which WriteLog catches.
                message = string.Format(message, messageParameters);
            }

            if (ex != null)
            {
                // The exception's full ToString, with type, message and stack trace, goes on a new
                // line after the text.
                message = string.Format("{0}{1}{2}", message, Environment.NewLine, ex.ToString());
            }
            return message;
        }
    }
}
