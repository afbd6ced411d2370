/*
 * A mutable name and value pair of strings. The parameterless constructor leaves both null, and
 * the properties read and write the two backing fields with no checks, so empty, null or duplicate
 * names are all accepted.
 */
namespace DormeRia.SharePoint.Utils.BulkDelete.Helpers.Caml
{
    public class CamlParameter
    {
        string _parameterName;
        string _parameterValue;

        public CamlParameter() { }

        /// <summary>
        /// Stores the arguments as given, including null.
        /// </summary>
        public CamlParameter(string parameterName, string parameterValue)
        {
            this._parameterName = parameterName;
            this._parameterValue = parameterValue;
        }

        /// <summary>
        /// Gets or sets the name of the parameter.
        /// </summary>
        /// <value>The name of the parameter.</value>
        public string ParameterName
        {
            get { return this._parameterName; }
            set { this._parameterName = value; }
        }

        /// <summary>
        /// Gets or sets the parameter value.
        /// </summary>
        /// <value>The parameter value.</value>
        public string ParameterValue
        {
            get { return this._parameterValue; }
            set { this._parameterValue = value; }
        }
    }
}
