/*
 * Holds the CAML names for a Contains comparison: the Contains tag, its FieldRef child with Name
 * and ID attributes, and its Value child with the Type attribute. Every value is static, so
 * instances hold nothing.
 */
using System;

namespace DormeRia.SharePoint.Utils.BulkDelete.Helpers.Caml.Constants
{
  public class Contains
  {
    public Contains() {}

    public static readonly string Tag = "Contains";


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

    public class ValueType
    {
      public ValueType() {}

      public static readonly string Tag = "Value";

      public class Attributes
      {
        public Attributes() {}

        public static readonly string Type = "Type";
      }
    }
}
}
