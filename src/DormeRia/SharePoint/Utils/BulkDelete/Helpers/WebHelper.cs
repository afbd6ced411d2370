/*
 * Joins a base URL and a relative path so that exactly one slash sits at the seam, adding or
 * removing a single slash as needed. Both parts must be non-null and non-empty.
 */
using System;

namespace DormeRia.SharePoint.Utils.BulkDelete.Helpers
{
    public static class WebHelper
    {
        public static string UrlCombine(string baseUrlPath, string additionalNodes)
        {
            if (baseUrlPath == null)
                throw new ArgumentNullException("baseUrlPath");

            if (baseUrlPath.Length <= 0)
                throw new ArgumentOutOfRangeException("baseUrlPath");

            if (additionalNodes == null)
                throw new ArgumentNullException("additionalNodes");

            if (additionalNodes.Length <= 0)
                throw new ArgumentOutOfRangeException("additionalNodes");

            var onBase = baseUrlPath.EndsWith("/");
            var onNodes = additionalNodes.StartsWith("/");

            // Both sides carry a slash, so one is dropped: "a/" and "/b" give "a/b".
            if (onBase && onNodes)
            {
                return baseUrlPath + additionalNodes.Substring(1);
            }

            if (!onBase && !onNodes)
            {
                return baseUrlPath + "/" + additionalNodes;
            }

            // Exactly one side has the slash, as in "a/" and "b", so plain concatenation gives
            // "a/b".
            return baseUrlPath + additionalNodes;
        }
    }
}
