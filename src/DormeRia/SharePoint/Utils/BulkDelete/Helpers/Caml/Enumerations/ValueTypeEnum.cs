/*
 * Two value kinds: Text at 0, which is also the default, and DateTime at 1.
 */
using System;

namespace DormeRia.SharePoint.Utils.BulkDelete.Helpers.Caml.Enumerations
{
    public enum ValueTypeEnum
    {
        Text = 0,
        DateTime
    }
}
