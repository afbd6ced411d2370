/*
 * Three CAML command kinds, numbered New 1, Update 2, Delete 3.
 */
namespace DormeRia.SharePoint.Utils.BulkDelete.Helpers.Caml.Enumerations
{
    public enum CamlCommandTypeEnum
    {
        /// <summary>
        /// Starting at 1 leaves the default value 0 matching no member.
        /// </summary>
        New = 1,
        Update,
        Delete
    }
}
