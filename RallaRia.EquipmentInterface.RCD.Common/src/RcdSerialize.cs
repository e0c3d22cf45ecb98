/*
 * Static helpers that write and read the XML attributes and elements used by RCD setup objects.
 * WriteAttribute is the building block for the entity classes and for every element writer here,
 * and it drops empty values, so a value written as empty comes back from
 * XPathNavigator.GetAttribute as an empty string. The readers take attributes from the navigator's
 * current node: ReadDTElement and ReadVRElement resolve ids through the RepresentationManager and
 * UnitSystemManager singletons, while the two column readers keep the ids as strings. NavigateTo
 * runs prefixed XPath queries against a clone of the navigator. Because DEBUG is defined for this
 * file, calls to DEBUG-conditional methods compiled here stay in every build.
 */
#define DEBUG
using System;
using System.CodeDom.Compiler;

using System.Globalization;
using System.Xml;
using System.Xml.XPath;


using RallaRia.Utilities;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EquipmentInterface.RCD.Common
{
  // Remark: it only has static facility functions. 
  //     No constructor, destructor and other member functions and variables.
  public class RcdSerialize 
  {
        /// <summary>
        /// Namespace of the elements of a setup file.
        /// </summary>
        public const string SetupNamespace = "urn:schemas-rallaria-com:RCD:Setup";

        //-------------------------------------------------------------------

        public static void WriteDateTimeAttribute(XmlWriter xmlWriter, string attributeName, DateTime attributeValue)
        {
            //- initial verification of parameters
            // ==================================================
            ParamUtils.AuditObjectNull("XmlWriter", xmlWriter);
            // Unlike WriteAttribute, this writes the attribute even for a default DateTime; the
            // text format comes from XmlConvertEx.FromDateTime.
            ParamUtils.AuditStringEmpty("attributeName", attributeName);
            // ==================================================
            
            xmlWriter.WriteStartAttribute(attributeName, string.Empty);
            xmlWriter.WriteString(XmlConvertEx.FromDateTime(attributeValue));
            xmlWriter.WriteEndAttribute();
        }

        //-------------------------------------------------------------------
        // Note: the name/value pair is not written out if the value is empty
        //
        public static void WriteAttribute(XmlWriter xmlWriter, string attributeName, string attributeValue)
        {
            //- initial verification of parameters
            // ==================================================
            ParamUtils.AuditObjectNull("XmlWriter", xmlWriter);
            // Only the name is audited; the value is allowed to be empty, which means nothing is
            // written.
            ParamUtils.AuditStringEmpty("attributeName", attributeName);
            // ==================================================
            
            if (string.Compare(attributeValue, string.Empty, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
            {
                xmlWriter.WriteStartAttribute(attributeName, string.Empty);
                // The value is trimmed only after the emptiness test, so " lb " is written as
                // "lb", and a value of only spaces produces an attribute whose content is empty.
                xmlWriter.WriteString(attributeValue.Trim());
                xmlWriter.WriteEndAttribute();
            }
        }

        //-------------------------------------------------------------------
        public static DefinedTypeValue ReadDTElement(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        { 
            // Both attributes come from the current node; a missing attribute yields an empty
            // string, which then fails one of the lookups below.
            string definedRepresentationGivenId = xpathNavigator.GetAttribute("definedTypeRepresentation", string.Empty);
            string enumerationMemberGivenValue = xpathNavigator.GetAttribute("value", string.Empty);

            // The cast requires the registered representation to be a DefinedRepresentation; any
            // other type stored under this id raises InvalidCastException before the null check.
            DefinedRepresentation definedRepresentation = (DefinedRepresentation)RepresentationManager.Instance.Representations[definedRepresentationGivenId];
            if (definedRepresentation == null)
            {
                // An ApplicationException is handed to ExceptionManager.Throw before the
                // enumeration lookup would dereference a null representation.
                ExceptionManager.Throw(new ApplicationException(Strings.MissingDefinedRepresentation));
            }

            // The member is looked up by the "value" text, the same attribute name WriteDTElement
            // fills from EnumerationMember.DomainID.
            EnumerationMember enumerationMember = definedRepresentation.EnumerationMembers[enumerationMemberGivenValue];
            if (enumerationMember == null)
            {
                ExceptionManager.Throw(new ApplicationException(Strings.MissingDefinedEnumerationValue));
            }

            return new DefinedTypeValue(definedRepresentation, enumerationMember);
        }

        //-------------------------------------------------------------------
        public static DefinedTypeColumn ReadDefinedTypeColumn(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            // No lookup is done here, so an unknown or missing id is not detected while reading;
            // both ids pass to the column as plain strings.
            string definedRepresentationGivenId = xpathNavigator.GetAttribute("definedTypeRepresentation", string.Empty);
            string columnId = xpathNavigator.GetAttribute("columnID", string.Empty);

            return new DefinedTypeColumn(columnId, definedRepresentationGivenId);
        }

        //-------------------------------------------------------------------
        public static void WriteDTElement(XmlWriter xmlWriter, string elementName, DefinedTypeValue dtValue)
        {
            //- initial verification of parameters
            // ==================================================
            ParamUtils.AuditObjectNull("XmlWriter", xmlWriter);
            // Same output as the overload below, with the element placed in the setup namespace,
            // the same string as SetupNamespace.
            ParamUtils.AuditStringEmpty("elementName", elementName);
            ParamUtils.AuditObjectNull("DefinedTypeValue", dtValue);
            // ==================================================

            xmlWriter.WriteStartElement(elementName, "urn:schemas-rallaria-com:RCD:Setup");
            // If either DomainID is empty, WriteAttribute omits that attribute and ReadDTElement
            // then cannot resolve it.
            WriteAttribute(xmlWriter, "value", dtValue.EnumerationMember.DomainID);
            WriteAttribute(xmlWriter, "definedTypeRepresentation", dtValue.Representation.DomainID);
            xmlWriter.WriteEndElement();
        }

        //-------------------------------------------------------------------
        public static void WriteDTElement(XmlWriter xmlWriter, string elementName, DefinedTypeValue dtValue, string nameSpace)
        {
            //- initial verification of parameters
            // ==================================================
            ParamUtils.AuditObjectNull("XmlWriter", xmlWriter);
            // The caller chooses the element namespace; the attribute names match those
            // ReadDTElement reads.
            ParamUtils.AuditStringEmpty("elementName", elementName);
            ParamUtils.AuditObjectNull("DefinedTypeValue", dtValue);
            // ==================================================

            xmlWriter.WriteStartElement(elementName, nameSpace);
            WriteAttribute(xmlWriter, "value", dtValue.EnumerationMember.DomainID);
            WriteAttribute(xmlWriter, "definedTypeRepresentation", dtValue.Representation.DomainID);
            xmlWriter.WriteEndElement();
        }

        //---------------------------------------------------------------------------
        // Remark: The value of the variable representation (sourceValue) MUST to be expressed in units of the sourceUOM
        //
        public static VariableNumber ReadVRElement(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            double sourceValue = System.Xml.XmlConvert.ToDouble(xpathNavigator.GetAttribute("value", string.Empty));
            string sourceUOMGivenId = xpathNavigator.GetAttribute("sourceUOM", string.Empty);
            string variableRepresentationGivenId = xpathNavigator.GetAttribute("variableRepresentation", string.Empty);

            // The number keeps its source unit: value="0.0453592" sourceUOM="lb" becomes
            // BaseNumber(0.0453592, lb). The representation stays an id string.
            return new VariableNumber(variableRepresentationGivenId, new BaseNumber(sourceValue, UnitSystemManager.Instance.UnitOfMeasures[sourceUOMGivenId]));
        }

        //-------------------------------------------------------------------
        public static VariableRepresentationColumn ReadVariableRepresentationColumn(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            // Like ReadDefinedTypeColumn, this only stores the three ids as strings, in the order
            // columnID, sourceUOM, variableRepresentation.
            string columnId = xpathNavigator.GetAttribute("columnID", string.Empty);
            string sourceUOMGivenId = xpathNavigator.GetAttribute("sourceUOM", string.Empty);
            string variableRepresentationGivenId = xpathNavigator.GetAttribute("variableRepresentation", string.Empty);

            return new VariableRepresentationColumn(columnId, sourceUOMGivenId, variableRepresentationGivenId);
        }

        //-------------------------------------------------------------------
        public static void WriteVariableRepresentationColumn(XmlWriter xmlWriter, string elementName, VariableRepresentationColumn vrColumn)
        {
            //- initial verification of parameters
            // ==================================================
            ParamUtils.AuditObjectNull("XmlWriter", xmlWriter);
            ParamUtils.AuditStringEmpty("elementName", elementName);
            ParamUtils.AuditObjectNull("vrColumn", vrColumn);
            // ==================================================

            xmlWriter.WriteStartElement(elementName);
            // The writer reads DomainID from the unit and representation objects, so the column
            // must expose resolved objects, not just the ids the reader stored.
            WriteAttribute(xmlWriter, "columnID", vrColumn.ColumnId);
            WriteAttribute(xmlWriter, "sourceUOM", vrColumn.SourceUnitOfMeasure.DomainID);;
            WriteAttribute(xmlWriter, "variableRepresentation", vrColumn.VariableRepresentation.DomainID);
            xmlWriter.WriteEndElement();
        }

        //-------------------------------------------------------------------
        public static void WriteDefinedTypeColumn(XmlWriter xmlWriter, string elementName, DefinedTypeColumn dtColumn)
        {
            //- initial verification of parameters
            // ==================================================
            ParamUtils.AuditObjectNull("XmlWriter", xmlWriter);
            ParamUtils.AuditStringEmpty("elementName", elementName);
            ParamUtils.AuditObjectNull("vrColumn", dtColumn);
            // ==================================================

            xmlWriter.WriteStartElement(elementName);
            // The column id and the representation's DomainID are the two attributes
            // ReadDefinedTypeColumn reads back.
            WriteAttribute(xmlWriter, "columnID", dtColumn.ColumnId);
            WriteAttribute(xmlWriter, "definedTypeRepresentation", dtColumn.DefinedRepresentation.DomainID);
            xmlWriter.WriteEndElement();
        }

        //-------------------------------------------------------------------
        // write out the VariableNumber in the desired UOM of the variable representation
        //    <xxxx value="0.0453592" sourceUOM="lb" variableRepresentation="gravVolOut" />
        //
        public static void WriteVRElement(XmlWriter xmlWriter, string elementName, VariableNumber vrValue)
        {
                //- initial verification of parameters
            // ==================================================
            ParamUtils.AuditObjectNull("XmlWriter", xmlWriter);
            ParamUtils.AuditStringEmpty("elementName", elementName);
            ParamUtils.AuditObjectNull("VariableNumber", vrValue);
            // ==================================================

            xmlWriter.WriteStartElement(elementName, "urn:schemas-rallaria-com:RCD:Setup");
            // SourceValue is written with the invariant culture together with its own source unit,
            // matching what ReadVRElement parses; 0.0453592 stays "0.0453592" even where the local
            // decimal separator is a comma.
            WriteAttribute(xmlWriter, "value", vrValue.SourceValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
            WriteAttribute(xmlWriter, "sourceUOM", vrValue.SourceUnitOfMeasure.DomainID);
            WriteAttribute(xmlWriter, "variableRepresentation", vrValue.Representation.DomainID);
            xmlWriter.WriteEndElement();
        }

        //-------------------------------------------------------------------
        // write out the VariableNumber in the desired UOM of the variable representation
        //    <xxxx value="0.0453592" sourceUOM="lb" variableRepresentation="gravVolOut" />
        //
        public static void WriteVRElement(XmlWriter xmlWriter, string elementName, VariableNumber vrValue, string nameSpace)
        {
            //- initial verification of parameters
            // ==================================================
            ParamUtils.AuditObjectNull("XmlWriter", xmlWriter);
            ParamUtils.AuditStringEmpty("elementName", elementName);
            ParamUtils.AuditObjectNull("VariableNumber", vrValue);
            // ==================================================
            
            xmlWriter.WriteStartElement(elementName, nameSpace);
            // Same attributes as the setup-namespace overload; only the element namespace differs.
            WriteAttribute(xmlWriter, "value", vrValue.SourceValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
            WriteAttribute(xmlWriter, "sourceUOM", vrValue.SourceUnitOfMeasure.DomainID);
            WriteAttribute(xmlWriter, "variableRepresentation", vrValue.Representation.DomainID);
            xmlWriter.WriteEndElement();
        }

        //-------------------------------------------------------------------
        public static XPathNodeIterator NavigateTo(XPathNavigator xpathNavigator, string xpathQuery)
        { 
            // Selecting on a clone leaves the caller's navigator where it was.
            XPathNavigator locateNavigator = xpathNavigator.Clone();

            // Queries must use these prefixes, since an unprefixed XPath name matches only
            // elements in no namespace, not setup elements.
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(locateNavigator.NameTable);
            xmlNamespaceManager.AddNamespace("setup", "urn:schemas-rallaria-com:RCD:Setup");
            xmlNamespaceManager.AddNamespace("basic", "urn:schemas-rallaria-com:BasicTypes");
            xmlNamespaceManager.AddNamespace("rep", "urn:schemas-rallaria-com:Representation");
            xmlNamespaceManager.AddNamespace("unit", "urn:schemas-rallaria-com:UnitSystem");
            xmlNamespaceManager.AddNamespace("logfile", "urn:schemas-rallaria-com:RCD:LogFile");

            // The expression is compiled on the original navigator but run on the clone; both sit
            // on the same node, so relative queries start from the caller's position.
            XPathExpression xpathExpression = xpathNavigator.Compile(xpathQuery);
            xpathExpression.SetContext(xmlNamespaceManager);
            XPathNodeIterator retNodes = locateNavigator.Select(xpathExpression);

            // A query that matches nothing is reported as an error carrying the query text, rather
            // than being returned as an empty iterator.
            if (retNodes.Count == 0)
            {
                ExceptionManager.Throw(new ApplicationException(string.Format(CultureInfo.CurrentCulture, Strings.objectNotFound, xpathQuery)));
            }

            // The iterator starts before its first node, so callers must call MoveNext before
            // reading Current.
            return retNodes;
        }

  } // ends RcdSerialize class definition
}
