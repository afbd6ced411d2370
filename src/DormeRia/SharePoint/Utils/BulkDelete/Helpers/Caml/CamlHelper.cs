/*
 * Two small text helpers for building CAML queries: one writes a DateTime in an ISO 8601 style
 * with a trailing 'Z', and the other tells whether a string parses as an Int32.
 */
using System;
using System.Globalization;
using System.Security;

namespace DormeRia.SharePoint.Utils.BulkDelete.Helpers.Caml
{
    public static class CamlHelper
    {
        //Applies a DateTime format like CreateISO8601DateTimeFromSystemDateTime in SPUtility but does not depend on SPWeb instance to obtains SPTimeZone in order to avoid loading microsoft.sharepoint.dll
        public static string CreateISO8601DateTimeFromSystemDateTime(DateTime date)
        {
            return string.Format(CultureInfo.InvariantCulture, // date formatting
                      // ISO 8601 has format 2005-11-11T19:00:00Z.
                      // Notice the final 'Z' which means Zulu time (=UTC).
                      // See "Combined date and time representations" in
                      // http://en.wikipedia.org/wiki/ISO_8601
                      string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-ddTHH:mm:ssZ}",
                                    date
                ));
        }

        /// <summary>
        /// int.Parse allows surrounding spaces and a leading sign, so " -12 " gives true. "1.5",
        /// "", null and "3000000000", which overflows, all throw and give false.
        /// </summary>
        public static bool IsNumeric(string s)
        {
            try
            {
                int.Parse(s);
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
