/*
 * SharePoint field data types, numbered in listed order from Attachments at 0 to Note at 12.
 */
using System;
using System.Linq;

namespace DormeRia.SharePoint.Utils.BulkDelete.Helpers.Caml.Enumerations
{
    public enum DataTypeEnum
    {
        Attachments = 0,
        Boolean,
        Choice,
        Computed,
        Counter,
        DateTime,
        Lookup,
        ModStat,
        MultiChoice,
        Number,
        Text,
        User,
        /// <summary>
        /// Inserting a member above this line would shift this and later values.
        /// </summary>
        Note
    }
}
