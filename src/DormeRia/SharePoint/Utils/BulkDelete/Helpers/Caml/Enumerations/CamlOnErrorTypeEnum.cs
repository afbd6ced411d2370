/*
 * Two on-error choices: Continue is 0, also the default, and Return is 1.
 */
namespace DormeRia.SharePoint.Utils.BulkDelete.Helpers.Caml.Enumerations
{
    public enum CamlOnErrorTypeEnum
    {
        Continue,
        Return
    }
}
