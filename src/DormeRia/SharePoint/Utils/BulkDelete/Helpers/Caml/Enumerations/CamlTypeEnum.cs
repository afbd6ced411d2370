/*
 * CAML document kinds, numbered from Query at 0 to UpdateListItems at 4.
 */
namespace DormeRia.SharePoint.Utils.BulkDelete.Helpers.Caml.Enumerations
{
    public enum CamlTypeEnum
    {
        Query = 0,
        GetListItems,
        GetListItemChanges,
        GetListItemChangesSinceToken,
        UpdateListItems
    }
}
