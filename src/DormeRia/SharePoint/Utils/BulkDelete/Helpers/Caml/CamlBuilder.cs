/*
 * Builds the CAML nodes of one lists web service call in its own XmlDocument. A GetListItems
 * builder holds the empty Query, ViewFields and QueryOptions nodes that callers fill; an
 * UpdateListItems builder holds the Batch node, with one Method node per command and the Field
 * nodes of each command.
 */
using System.Globalization;
using System.Xml;
using DormeRia.SharePoint.Utils.BulkDelete.Helpers.Caml.Enumerations;

namespace DormeRia.SharePoint.Utils.BulkDelete.Helpers.Caml
{
    public class CamlBuilder
    {
        private readonly XmlDocument _document = new XmlDocument();

        public CamlBuilder(CamlTypeEnum camlType)
        {
            if (camlType == CamlTypeEnum.UpdateListItems)
            {
                this.BatchNode = this._document.CreateElement("Batch");
            }
            else
            {
                this.QueryNode = this._document.CreateElement("Query");
                this.ViewFieldsNode = this._document.CreateElement(Constants.ViewFields.Tag);
                this.QueryOptionsNode = this._document.CreateElement("QueryOptions");
            }
        }

        public XmlNode QueryNode { get; private set; }

        public XmlNode ViewFieldsNode { get; private set; }

        public XmlNode QueryOptionsNode { get; private set; }

        public XmlNode BatchNode { get; private set; }

        public void UpdateBatchNode(string attribute, string value)
        {
            ((XmlElement)this.BatchNode).SetAttribute(attribute, value);
        }

        public void AddMethodNode(int id, CamlCommandTypeEnum command)
        {
            XmlElement method = this._document.CreateElement("Method");
            method.SetAttribute("ID", id.ToString(CultureInfo.InvariantCulture));
            method.SetAttribute("Cmd", command.ToString());
            this.BatchNode.AppendChild(method);
        }

        /// <summary>
        /// Adds a Field node to the Method node with the given ID, which AddMethodNode must have
        /// added first.
        /// </summary>
        public void AddFieldNode(int id, string name, string value)
        {
            XmlElement field = this._document.CreateElement("Field");
            field.SetAttribute("Name", name);
            field.InnerText = value;
            this.BatchNode.SelectSingleNode(string.Format(CultureInfo.InvariantCulture, "Method[@ID='{0}']", id)).AppendChild(field);
        }
    }
}
