/*
 * Four view-field actions, numbered Add 0, AddAll 1, Remove 2, RemoveAll 3.
 */
namespace DormeRia.SharePoint.Utils.BulkDelete.Helpers.Caml.Enumerations
{
    public enum ViewFieldActionEnum
    {
        Add,
        AddAll,
        Remove,
        RemoveAll
    }
}
