/*
 * Field types from Text at 0 to Calculated at 9; a case-sensitive name lookup must spell integer
 * in lowercase.
 */
using System;
using System.Linq;

namespace DormeRia.SharePoint.Utils.BulkDelete.Helpers.Caml.Enumerations
{
    public enum FieldTypeEnum
    {
        Text = 0,
        MultiText,
        Choice,
        integer,
        Currency,
        DateTime,
        Lookup,
        Boolean,
        Hyperlink,
        Calculated
    }
}
