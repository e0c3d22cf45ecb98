/*
 * Moves the function type, action and value children of each prefixed FunctionDefinition element
 * into the Setup namespace, leaving other children alone, and returns no context.
 */
using System.Xml;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.XmlConverter
{
    public class LogFileConverter : XmlConverter
    {
        private const string _setupNsURI = "urn:schemas-rallaria-com:RCD:Setup";
        /// <summary>
        /// Must equal the prefix the document itself uses, because the lookup below matches the
        /// qualified tag name.
        /// </summary>
        private readonly string _nsSetupPrefix;

        public LogFileConverter(string filePath, string nsSetupPrefix)
            : base(filePath)
        {
            _nsSetupPrefix = nsSetupPrefix;
        }

        protected override object DoConversion(XmlDocument doc)
        {
            // For a prefix of "s" the search is for "s:FunctionDefinition"; a null prefix gives
            // ":FunctionDefinition".
            var tag = _nsSetupPrefix + ":FunctionDefinition";
            foreach (XmlNode definition in doc.GetElementsByTagName(tag))
            {
                foreach (XmlNode childNode in definition.ChildNodes)
                {
                    if (childNode.Name == "dtFunctionType" ||
                        childNode.Name == "dtFunctionAction" ||
                        childNode.Name == "vrFunctionValue")
                    {
                        ChangeNamespace(childNode, _setupNsURI, false);
                    }
                }
            }

            return null;
        }
    }
}
