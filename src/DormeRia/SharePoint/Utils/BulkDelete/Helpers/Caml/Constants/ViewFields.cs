/*
 * Holds the CAML element and attribute names for a ViewFields list, whose FieldRef children pick
 * fields by Name or ID. All values are static, so instances carry nothing.
 */
namespace DormeRia.SharePoint.Utils.BulkDelete.Helpers.Caml.Constants
{
  public class ViewFields
  {
    public ViewFields() {}

    public static readonly string Tag = "ViewFields";

    public class FieldRef
    {
        public FieldRef() {}

        public static readonly string Tag = "FieldRef";

        public class Attributes
        {
            public Attributes(){}

            public static readonly string ID = "ID";
            public static readonly string Name = "Name";
        }
    }
  }
}
