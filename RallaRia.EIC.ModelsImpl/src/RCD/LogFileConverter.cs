/*
 * Moves function-definition values in a loaded log document into the setup namespace. For each
 * FunctionDefinition element under the given setup prefix, its direct dtFunctionType,
 * dtFunctionAction and vrFunctionValue children go through the base ChangeNamespace.
 */
namespace RallaRia.EIC.ModelsImpl.RCD
{
	using System;
	using System.Xml;
	
    /// <summary>
    /// A converter for a log file that moves function definition values into the setup namespace
    /// </summary>
	public class LogFileConverter : XmlConverter
	{
		private const string kSetupNamespace = "urn:schemas-rallaria-com:RCD:Setup";
		private readonly string m_nsSetupPrefix;
		
		public LogFileConverter(String filePath, string nsSetupPrefix)
			: base(filePath)
		{
			this.m_nsSetupPrefix = nsSetupPrefix;
		}
		
		protected override object DoConversion(XmlDocument doc)
		{
            // Elements are matched by qualified name, so only those written with exactly this
            // prefix are found.
            string funcDefName = m_nsSetupPrefix + ":FunctionDefinition";
            foreach (XmlNode funcDefNode in doc.GetElementsByTagName(funcDefName))
            {
                foreach (XmlNode childNode in funcDefNode.ChildNodes)
                {
                    if (childNode.Name == "dtFunctionType" || childNode.Name == "dtFunctionAction" ||
                        childNode.Name == "vrFunctionValue")
                    {
                        ChangeNamespace(childNode, kSetupNamespace, false);
                    }
                }
            }
			// The edits are made on doc itself, so the conversion returns no separate result.
			return null;
		}
	}
}
