namespace RallaRia.EIC.ModelsImpl.RCD
{
	using System;
	using RallaRia.EIC.Models;
	using RallaRia.EIC.Models.RCD;
	using RallaRia.EIC.Models.RCD.Parameters;
	using RallaRia.EIC.SpatialTools.ImportExport.RCD;
	using RallaRia.EIC.Tools;
	using RallaRia.GISGeneral.Interfaces;
	using System.Xml;

	/// <summary>
	/// A converter for the setup file to an XML format that can be parsed.  Custom Schema version 1.0.
	/// </summary>
    public class SetupFileConverter : XmlConverter
    {
    	#region Constants
        
        private const String _ourNamespace = "urn:schemas-rallaria-com:RCD:Setup";
        
        #endregion
        
        #region Constructor/Destructor
        
        public SetupFileConverter(String filePath)
            : base(filePath)
        { }
        
        #endregion
        
        /// <summary>
        /// Edits the document in place before parsing; only the direct children of each
        /// OperationalValue element are visited.
        /// </summary>
        protected override Object DoConversion(XmlDocument doc)
        {
            foreach (XmlNode operationalValue in doc.GetElementsByTagName("OperationalValue"))
            {
                foreach (XmlNode child in operationalValue.ChildNodes)
                {                  
                    // Attributes is null for non-element children such as text or comments, so
                    // those children are skipped.
                    if (child.Attributes == null)
                        continue;
                    foreach (XmlAttribute attribute in child.Attributes)
                    {
                        String val = attribute.Value;

                        // Only non-empty attributes named exactly "value" are rewritten, and every
                        // comma in them becomes a dot, so "1,5" becomes "1.5" and can be parsed as
                        // a decimal.
                        if ((!String.IsNullOrEmpty(val)) && (attribute.Name == "value") &&
                                (val.Contains(",")))
                        {
                            val = val.Replace(",", ".");
                            attribute.Value = val;
                        }
                    }
                }
            }
            
            // The changes live in the document itself, so nothing is returned.
            return null;
        }
    }
}
