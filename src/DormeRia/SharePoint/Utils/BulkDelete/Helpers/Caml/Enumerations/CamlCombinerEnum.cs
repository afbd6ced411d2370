/*
 * Two ways to join CAML conditions: And is 0 and Or is 1.
 */
namespace DormeRia.SharePoint.Utils.BulkDelete.Helpers.Caml.Enumerations
{
    public enum CamlCombinerEnum
    {
        And,
        Or
    }
}
