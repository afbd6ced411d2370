/*
 * CAML comparison operators; Eq is set to 0 and each later member counts up by one, so
 * DateRangesOverlap is 10.
 */
namespace DormeRia.SharePoint.Utils.BulkDelete.Helpers.Caml.Enumerations
{
    public enum CamlOperatorEnum
    {
        Eq = 0,
        Neq,
        Gt,
        Geq,
        Lt,
        Leq,
        IsNull,
        IsNotNull,
        BeginsWith,
        Contains,
        DateRangesOverlap
    }
}
