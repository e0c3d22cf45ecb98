/*
 * Reads a spatial catalog document through XPath and turns its prescription, reference and variety
 * locator layers into string dictionaries. Each constructor passes the source to the base class
 * and then calls Init, which builds the namespace manager over the navigator's name table and
 * fills the namespace into the query templates; every property and public method relies on that
 * having happened. Layers are matched by their fileName attribute. The per-layer lookups stop at
 * the first matching layer and at the first matching data element inside it. Prescription rate
 * labels get their unit text through an RxUomGetter delegate, which GetPrescriptionRates binds to
 * GetRxUom.
 */
using RallaRia.Core.Util;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath
{
    public class FieldExportXpathUtil : XpathUtil
    {
        #region Constants

        private const string CommonQuery = "{0}:SpatialCatalog/{0}:SpatialItems/";

        private const string RxDataValueQuery = "PrescriptionDataValue";

        private const string RxMBRQuery = "MBR";

        private const string RxRateQuery = "ValueLookup";

        private const string RefDataValueQuery = "ReferenceDataValue";

        private const string RefRangedLegendValueQuery = "RangedLegend";

        private const string RefStringLegendValueQuery = "DiscreteStringLegend";

        #endregion Constants
        
        #region Fields

        /// <summary>
        /// Built by Init and handed to the base class through the NamespaceManager override; it
        /// stays null until Init has run.
        /// </summary>
        private XmlNamespaceManager _nsManager;

        /// <summary>
        /// These query templates keep a {0} placeholder until Init formats them in place with
        /// SpatialCatalog3.Namespace. The field query uses // and so finds eridFieldRef attributes
        /// at any depth below SpatialItems.
        /// </summary>
        private string _fieldQuery = "{0}:SpatialCatalog/{0}:SpatialItems//@eridFieldRef";
        private string _rxQuery = "{0}:SpatialCatalog/{0}:SpatialItems/{0}:PrescriptionLayer";
        private string _referenceQuery = "{0}:SpatialCatalog/{0}:SpatialItems/{0}:ReferenceLayer";
        private string _varietyLocatorQuery = "{0}:SpatialCatalog/{0}:SpatialItems/{0}:VarietyLocatorLayer";

        #endregion Fields

        #region CTOR

        /// <summary>
        /// Both constructor paths call Init after the base constructor, so the namespace manager
        /// and the formatted queries exist before any property is read.
        /// </summary>
        public FieldExportXpathUtil(string xml) : base(xml)
        {
            Init(SpatialCatalog3.QualifiedNamespaces, SpatialCatalog3.Namespace);
        }

        public FieldExportXpathUtil(Stream stream) : this(stream, false) { }

        /// <summary>
        /// resetStream goes to the base class unchanged; the one-argument overload passes false.
        /// </summary>
        public FieldExportXpathUtil(Stream stream, bool resetStream) : base(stream, resetStream)
        {
            Init(SpatialCatalog3.QualifiedNamespaces, SpatialCatalog3.Namespace);
        }

        #endregion CTOR

        #region Properties

        /// <summary>
        /// Takes the first eridFieldRef value found below SpatialItems and strips GUID braces from
        /// it with ModelUtil.RemoveGuidBraces.
        /// </summary>
        public string FieldID
        {
            get
            {
                var fieldIdString = ModelUtil.RemoveGuidBraces(GetFirstName(_fieldQuery));
                return fieldIdString;
            }
        }

        /// <summary>
        /// Keyed by each layer's fileName, with the layer name as the value; every read runs the
        /// query again and builds a new dictionary.
        /// </summary>
        public Dictionary<string, string> PrescriptionLayers
        {
            get
            {
                return GetLayers(_rxQuery);
            }
        }

        public Dictionary<string, string> ReferenceLayers
        {
            get
            {
                return GetLayers(_referenceQuery);
            }
        }

        public Dictionary<string, string> VarietyLocatorLayers
        {
            get
            {
                return GetLayers(_varietyLocatorQuery);
            }
        }
        #endregion Properties

        #region Public methods

        /// <summary>
        /// Maps each encoded value to its rate text with a unit label for the prescription layer
        /// whose fileName equals fileName; the result is empty when no layer matches.
        /// </summary>
        public Dictionary<string, string> GetPrescriptionRates(string fileName)
        {
            return GetRxRates(_rxQuery, RxDataValueQuery, RxRateQuery, fileName,
                              new RxUomGetter(GetRxUom));
        }

        /// <summary>
        /// Maps each encoded value to its legend text for the reference layer whose fileName equals
        /// fileName; the result is empty when no layer matches.
        /// </summary>
        public Dictionary<string, string> GetReferenceLegends(string fileName)
        {
            return GetRefLegends(fileName);
        }

        /// <summary>
        /// Builds a VariableNumber with value 0 from the variable representation and the unit found
        /// under the sourceUom key in the unit system manager, and only reads back its source unit
        /// label. The signature matches RxUomGetter so the method can be passed into GetRxRates.
        /// </summary>
        public string GetRxUom(string vr, string sourceUom)
        {
            VariableNumber number = new VariableNumber(vr, UnitSystemManager.Instance.UnitOfMeasures[sourceUom], 0);
            return number.SourceUnitLabel;
        }

        /// <summary>
        /// Returns uomSource, uomTarget and the four edge values of the MBR element in the matching
        /// prescription layer, or an empty dictionary when the layer or the MBR is missing.
        /// </summary>
        public IDictionary<string, string> GetRxMBR(string fileName)
        {
            return GetRxMBR(_rxQuery, RxMBRQuery, fileName);
        }

        /// <summary>
        /// Returns the PrescriptionDataValue attributes plus the out-of-field, loss-of-GPS, minimum
        /// and maximum rate attributes for the matching layer, or an empty dictionary when the
        /// layer or the data value is missing.
        /// </summary>
        public IDictionary<string, string> GetRxDataValue(string fileName)
        {
            return GetRxDataValue(_rxQuery, RxDataValueQuery, fileName);
        }

        #endregion Public methods

        #region Protected methods

        /// <summary>
        /// The base class reads namespaces through this override, which returns the manager Init
        /// built.
        /// </summary>
        protected override XmlNamespaceManager NamespaceManager
        {
            get
            {
                return _nsManager;
            }
        }

        #endregion Protected methods
        #region Private method
        
        /// <summary>
        /// names registers each prefix with its namespace URI, while ns only fills the query
        /// placeholders; for example, with ns "sc" the prescription query becomes
        /// "sc:SpatialCatalog/sc:SpatialItems/sc:PrescriptionLayer".
        /// </summary>
        private void Init(IEnumerable<XmlQualifiedName> names, string ns)
        {
            // The manager shares the navigator's name table, so prefixes resolve against the names
            // of this document.
            _nsManager = new XmlNamespaceManager(Navigator.NameTable);
            foreach (XmlQualifiedName name in names)
            {
                _nsManager.AddNamespace(name.Name, name.Namespace);
            }
            _fieldQuery = string.Format(_fieldQuery, ns);
            _rxQuery = string.Format(_rxQuery, ns);
            _referenceQuery = string.Format(_referenceQuery, ns);
            _varietyLocatorQuery = string.Format(_varietyLocatorQuery, ns);
        }

        private Dictionary<string,string> GetLayers(string layerQuery)
        {
            var layers = new Dictionary<string, string>();
            XPathNodeIterator layerItr = GetIterator(layerQuery);
            while (layerItr.MoveNext())
            {
                // GetAttribute returns an empty string for an absent attribute, so all layers
                // without a fileName share the key "" and only the first of them is kept.
                string layerName = layerItr.Current.GetAttribute("name", string.Empty);
                string fileName = layerItr.Current.GetAttribute("fileName", string.Empty);
                // On a duplicate fileName the first layer wins and later ones are dropped, so Add
                // never sees a repeated key.
                if (!layers.ContainsKey(fileName))
                {
                    layers.Add(fileName, layerName);
                }
            }
            return layers;
        }

        /// <summary>
        /// Finds the first layer whose fileName matches, takes the first PrescriptionDataValue
        /// below it, resolves its unit label once through rxUomGetter, and then collects
        /// encodedValue-to-text pairs from every ValueLookup under that data value.
        /// </summary>
        private Dictionary<string,string> GetRxRates(string rxQuery, string rxDataValueQuery, string rxRateQuery, 
                               string fileName, RxUomGetter rxUomGetter)
        {
            var rxRates = new Dictionary<string, string>();
            XPathNodeIterator layerItr = GetIterator(rxQuery);
            while (layerItr.MoveNext())
            {
                // Only the first layer with a matching fileName is used; the break after this
                // block ends the search whether or not that layer held any data.
                if (layerItr.Current.GetAttribute("fileName", string.Empty) == fileName)
                {
                    //Guard against several "PrescriptionDataValue" children, although there will
                    //only ever be one child.
                    XPathNodeIterator childItr = layerItr.Current.SelectDescendants(XPathNodeType.Element, false);
                    while (childItr.MoveNext())
                    {
                        // SelectDescendants with false returns element descendants at any depth,
                        // excluding the start node itself, so this finds the first
                        // PrescriptionDataValue anywhere inside the layer, not only a direct
                        // child.
                        if (childItr.Current.LocalName == rxDataValueQuery)
                        {
                            // The variable named sourceUom holds the variableRepresentation
                            // attribute and is passed as the vr argument; the sourceUOM attribute
                            // is passed second.
                            string sourceUom = childItr.Current.GetAttribute("variableRepresentation", string.Empty);
                            string sUom = rxUomGetter(sourceUom, childItr.Current.GetAttribute("sourceUOM", string.Empty));
                            XPathNodeIterator rateMapItr = childItr.Current.SelectDescendants(XPathNodeType.Element, false);
                            while (rateMapItr.MoveNext())
                            {
                                if (rateMapItr.Current.LocalName == rxRateQuery)
                                {
                                    // Passing true includes the lookup element itself, so its own
                                    // value and encodedValue attributes are read too; it yields no
                                    // entry if it has no encodedValue attribute.
                                    XPathNodeIterator rateItr = rateMapItr.Current.SelectDescendants(XPathNodeType.Element, true);
                                    while (rateItr.MoveNext())
                                    {
                                        string pValue = rateItr.Current.GetAttribute("value", string.Empty);
                                        string encodedValue = rateItr.Current.GetAttribute("encodedValue", string.Empty);
                                        // Nodes without an encodedValue are skipped, and a
                                        // repeated code keeps its first text. For example, value
                                        // "120", encodedValue "3" and unit label "kg/ha" give the
                                        // entry "3" → "120 kg/ha".
                                        if (encodedValue.Length > 0 && !rxRates.ContainsKey(encodedValue))
                                        {
                                            rxRates.Add(encodedValue, string.Format("{0} {1}", pValue, sUom));
                                        }
                                    }
                                }
                            }
                            // Stops after the first PrescriptionDataValue, so any later one in the
                            // same layer is ignored.
                            break;
                        }
                    }
                    break;
                }
            }
            return rxRates;
        }

        /// <summary>
        /// Finds the first reference layer with a matching fileName and the first
        /// ReferenceDataValue below it, then reads every RangedLegend and DiscreteStringLegend
        /// element under that data value into encodedValue-to-text pairs.
        /// </summary>
        private Dictionary<string,string> GetRefLegends(string fileName)
        {
            var refLegends = new Dictionary<string, string>();
            XPathNodeIterator refItr = GetIterator(_referenceQuery);
            while (refItr.MoveNext())
            {
                if (refItr.Current.GetAttribute("fileName", string.Empty) == fileName)
                {
                    //Guard against several "ReferenceDataValue" children, although there will
                    //only ever be one child.
                    XPathNodeIterator refChildItr = refItr.Current.SelectDescendants(XPathNodeType.Element, false);
                    while (refChildItr.MoveNext())
                    {
                        // Because descendants at any depth are searched, the first
                        // ReferenceDataValue anywhere inside the layer is used.
                        if (refChildItr.Current.LocalName == RefDataValueQuery)
                        {
                            XPathNodeIterator refLegendItr = refChildItr.Current.SelectDescendants(XPathNodeType.Element, false);
                            while (refLegendItr.MoveNext())
                            {
                                if (refLegendItr.Current.LocalName == RefRangedLegendValueQuery)
                                {
                                    XPathNodeIterator rangeItr = refLegendItr.Current.SelectDescendants(XPathNodeType.Element, true);
                                    while (rangeItr.MoveNext())
                                    {
                                        // sourceUOM is read from the ReferenceDataValue element,
                                        // not from the legend entry, so every entry in the layer
                                        // carries the same unit text.
                                        string sUom = refChildItr.Current.GetAttribute("sourceUOM", string.Empty);
                                        string min = rangeItr.Current.GetAttribute("minimum", string.Empty);
                                        string max = rangeItr.Current.GetAttribute("maximum", string.Empty);
                                        string encodedValue = rangeItr.Current.GetAttribute("encodedValue", string.Empty);
                                        // There is no empty check on encodedValue here, and the
                                        // legend element itself is part of the iteration. A legend
                                        // element without an encodedValue therefore takes the
                                        // empty key, and later nodes without one are dropped. For
                                        // example, minimum "0", maximum "10", encodedValue "1" and
                                        // unit "t" give "1" → "0 - 10 t".
                                        if (!refLegends.ContainsKey(encodedValue))
                                        {
                                            refLegends.Add(encodedValue, string.Format("{0} - {1} {2}", min, max, sUom));
                                        }
                                    }
                                }
                                else if (refLegendItr.Current.LocalName == RefStringLegendValueQuery)
                                {
                                    XPathNodeIterator stringItr = refLegendItr.Current.SelectDescendants(XPathNodeType.Element, true);
                                    while (stringItr.MoveNext())
                                    {
                                        string sUom = refChildItr.Current.GetAttribute("sourceUOM", string.Empty);
                                        string value = stringItr.Current.GetAttribute("value", string.Empty);
                                        string encodedValue = stringItr.Current.GetAttribute("encodedValue", string.Empty);
                                        if (!refLegends.ContainsKey(encodedValue))
                                        {
                                            // For example, value "Clay" with encodedValue "2"
                                            // gives "2" → "Clay" followed by a space and the unit;
                                            // an empty sourceUOM leaves a trailing space.
                                            refLegends.Add(encodedValue, string.Format("{0} {1}", value, sUom));
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    }
                    break;
                }
            }
            return refLegends;
        }

        /// <summary>
        /// Uses the first matching prescription layer and the first MBR element anywhere below it.
        /// The result stays empty if either is missing.
        /// </summary>
        private IDictionary<string,string> GetRxMBR(string rxQuery, string rxMBRQuery,  string fileName)
        {
            IDictionary<string, string> RxMBR = new Dictionary<string, string>();
            XPathNodeIterator layerItr = GetIterator(rxQuery);
            while (layerItr.MoveNext())
            {
                if (layerItr.Current.GetAttribute("fileName", string.Empty) == fileName)
                {
                    XPathNodeIterator childItr = layerItr.Current.SelectDescendants(XPathNodeType.Element, false);
                    while (childItr.MoveNext())
                    {
                        if (childItr.Current.LocalName == rxMBRQuery)
                        {
                            // The iteration includes the MBR element itself. Any element below the
                            // MBR adds the same six keys again, and Dictionary.Add throws
                            // ArgumentException, so the MBR element must have no child elements.
                            XPathNodeIterator MBRItr = childItr.Current.SelectDescendants(XPathNodeType.Element, true);
                            while (MBRItr.MoveNext())
                            {
                                RxMBR.Add("uomSource", MBRItr.Current.GetAttribute("uomSource", string.Empty));
                                RxMBR.Add("uomTarget", MBRItr.Current.GetAttribute("uomTarget", string.Empty));
                                RxMBR.Add("north", MBRItr.Current.GetAttribute("north", string.Empty));
                                RxMBR.Add("south", MBRItr.Current.GetAttribute("south", string.Empty));
                                RxMBR.Add("east", MBRItr.Current.GetAttribute("east", string.Empty));
                                RxMBR.Add("west", MBRItr.Current.GetAttribute("west", string.Empty));
                            }
                            break;
                        }
                    }
                    break;
                }
            }
            return RxMBR;
        }

        /// <summary>
        /// Uses the first matching prescription layer and the first PrescriptionDataValue below it.
        /// It records four attributes of that element, then adds the attributes of each recognised
        /// rate element found under it.
        /// </summary>
        private IDictionary<string, string> GetRxDataValue(string rxQuery, string rxDataValueQuery,  string fileName)
        {
            IDictionary<string, string> RxDataValues = new Dictionary<string, string>();
            XPathNodeIterator layerItr = GetIterator(rxQuery);
            while (layerItr.MoveNext())
            {
                if (layerItr.Current.GetAttribute("fileName", string.Empty) == fileName)
                {
                    XPathNodeIterator childItr = layerItr.Current.SelectDescendants(XPathNodeType.Element, false);
                    while (childItr.MoveNext())
                    {
                        if (childItr.Current.LocalName == rxDataValueQuery)
                        {
                            // Missing attributes are stored as empty strings, so all four keys are
                            // present once a PrescriptionDataValue is found.
                            RxDataValues.Add("dataPlaneID", childItr.Current.GetAttribute("dataPlaneID", string.Empty));
                            RxDataValues.Add("sourceUOM", childItr.Current.GetAttribute("sourceUOM", string.Empty));
                            RxDataValues.Add("targetUOM", childItr.Current.GetAttribute("targetUOM", string.Empty));
                            RxDataValues.Add("variableRepresentation", childItr.Current.GetAttribute("variableRepresentation", string.Empty));
                            // Every descendant is visited, so nested rate elements are found too;
                            // ValueLookup and any other names fall through the switch without
                            // being read.
                            XPathNodeIterator presValuesItr = childItr.Current.SelectDescendants(XPathNodeType.Element, false);
                            while (presValuesItr.MoveNext())
                            {
                                string localName = presValuesItr.Current.LocalName;
                                switch (localName)
                                {
                                    case "OutOfFieldRate":
                                        ExtractRxDataValues(RxDataValues, presValuesItr, localName);
                                        break;
                                    case "LossOfGPSRate":
                                        ExtractRxDataValues(RxDataValues, presValuesItr, localName);
                                        break;
                                    case "MinimumRate":
                                        ExtractRxDataValues(RxDataValues, presValuesItr, localName);
                                        break;
                                    case "MaximumRate":
                                        ExtractRxDataValues(RxDataValues, presValuesItr, localName);
                                        break;
                                }
                            }
                            break;
                        }
                    }
                    break;
                }
            }
            return RxDataValues;
        }

        /// <summary>
        /// Adds three keys built from the element name, such as "MinimumRate value", "MinimumRate
        /// sourceUOM" and "MinimumRate variableRepresentation". The element itself is included in
        /// the iteration and Add is used, so a repeated rate element or a rate element with child
        /// elements throws ArgumentException on the duplicate key.
        /// </summary>
        private void ExtractRxDataValues(IDictionary<string, string> rxDataValues,
            XPathNodeIterator presDataValueItr, string localName)
        {
            XPathNodeIterator rateItr = presDataValueItr.Current.SelectDescendants(XPathNodeType.Element, true);
            while (rateItr.MoveNext())
            {
                rxDataValues.Add(string.Format("{0} value",localName), rateItr.Current.GetAttribute("value", string.Empty));
                rxDataValues.Add(string.Format("{0} sourceUOM", localName),rateItr.Current.GetAttribute("sourceUOM", string.Empty));
                rxDataValues.Add(string.Format("{0} variableRepresentation", localName),rateItr.Current.GetAttribute("variableRepresentation", string.Empty));
            }
        }
        #endregion Private methods
        #region Delegating methods

        /// <summary>
        /// Turns a variable representation and a source unit key into the unit label appended to
        /// rate text; GetRxUom has this signature.
        /// </summary>
        public delegate string RxUomGetter(string vr, string uom);

        #endregion Delegating methods
    }
}
