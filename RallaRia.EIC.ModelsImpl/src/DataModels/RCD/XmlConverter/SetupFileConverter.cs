/*
 * Normalizes decimal separators in a setup document by turning commas into periods in the value
 * attribute of each element child of every OperationalValue element; it returns no context.
 */
using System;
using System.Xml;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.XmlConverter
{
    public class SetupFileConverter : XmlConverter
    {
        private const string _nsURI = "urn:schemas-rallaria-com:RCD:Setup";

        public SetupFileConverter(string filePath)
            : base(filePath)
        {
        }

        protected override object DoConversion(XmlDocument doc)
        {
            //change values to use a . instead of ,
            foreach (XmlNode node in doc.GetElementsByTagName("OperationalValue"))
            {
                foreach (XmlNode child in node.ChildNodes)
                {
                    // Attributes is null for non-element children such as text or comments, so
                    // those children are skipped.
                    if (child.Attributes == null)
                        continue;
                    // Only an attribute named exactly value is changed; other attributes on the
                    // same child stay as they are.
                    foreach (XmlAttribute attr in child.Attributes)
                    {
                        if (attr.Name == "value")
                        {
                            string val = attr.Value;
                            // Every comma is replaced, not only the first: "1,5" becomes "1.5" and
                            // "1,234,5" becomes "1.234.5", while null or empty values are skipped.
                            if (!string.IsNullOrEmpty(val) && val.Contains(","))
                            {
                                val = val.Replace(",", ".");
                                attr.Value = val;
                            }
                        }

                    }
                }

            }

            return null;
        }

    }
}
