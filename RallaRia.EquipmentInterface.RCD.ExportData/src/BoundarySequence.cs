using System;
using System.Collections;
using System.Globalization;
using System.Resources;
using System.Xml;
using System.Xml.XPath;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.RepresentationSystem;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    /// <summary>
    /// Holds the enter and exit sequences at a field boundary together with their distance offsets.
    /// The sequences are written only as eridRef references and are resolved again on reading.
    /// </summary>
    public class BoundarySequence : ICustomSerializable, IValidate
    {
        private Sequence _enterSequence = null;
        private VariableNumber _enterSequenceDistanceOffset = null;
        private Sequence _exitSequence = null;
        private VariableNumber _exitSequenceDistanceOffset = null;
        private BoundarySequences _schemaParent = null;

        #region Properties

        public Sequence EnterSequence
        {
            get { return _enterSequence; }
            set { _enterSequence = value; }
        }

        public VariableNumber EnterSequenceDistanceOffset
        {
            get { return _enterSequenceDistanceOffset; }
            set { _enterSequenceDistanceOffset = value; }
        }

        public Sequence ExitSequence
        {
            get { return _exitSequence; }
            set { _exitSequence = value; }
        }

        public VariableNumber ExitSequenceDistanceOffset
        {
            get { return _exitSequenceDistanceOffset; }
            set { _exitSequenceDistanceOffset = value; }
        }

        /// <summary>
        /// This contains information about BoundarySequences which is the parent of this BoundarySequence object:
        /// it therefore has access to their reference data,
        /// and through them, to Implement.
        /// </summary>
        public BoundarySequences SchemaParent
        {
            get { return _schemaParent; }
            set { _schemaParent = value; }
        }

        #endregion Properties

        #region ctor

        /// <summary>
        /// Constructor
        /// </summary>
        public BoundarySequence()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="enterSequence"></param>
        /// <param name="enterSequenceDistanceOffset"></param>
        /// <param name="exitSequence"></param>
        /// <param name="exitSequenceDistanceOffset"></param>
        public BoundarySequence(Sequence enterSequence, VariableNumber enterSequenceDistanceOffset, Sequence exitSequence,
                                VariableNumber exitSequenceDistanceOffset)
        {
            _enterSequence = enterSequence;
            _enterSequenceDistanceOffset = enterSequenceDistanceOffset;
            _exitSequence = exitSequence;
            _exitSequenceDistanceOffset = exitSequenceDistanceOffset;
        }

        #endregion ctor

        #region ICustomSerializable Members

        /// <summary>
        /// Writes BoundarySequence in XML format.
        /// </summary>
        /// <param name="xmlWriter">XmlWriter targated at writing out the schema in XML format.</param>
        /// <param name="versionInfo"></param>
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            // EnterSequence
            if (_enterSequence != null)
            {
                xmlWriter.WriteStartElement("EnterSequenceRef", "urn:schemas-rallaria-com:RCD:Setup");
                // The "B" format writes the GUID in braces; FindSequence then matches the erid
                // attribute against it while ignoring case.
                RcdSerialize.WriteAttribute(xmlWriter, "eridRef", _enterSequence.Erid.ToString("B"));
                xmlWriter.WriteEndElement();
            }

            // EnterSequenceDistanceOffset
            if (_enterSequenceDistanceOffset != null)
            {
                RcdSerialize.WriteVRElement(xmlWriter, "vrEnterSequenceDistanceOffset", _enterSequenceDistanceOffset);
            }

            // ExitSequence
            if (_exitSequence != null)
            {
                xmlWriter.WriteStartElement("ExitSequenceRef", "urn:schemas-rallaria-com:RCD:Setup");
                RcdSerialize.WriteAttribute(xmlWriter, "eridRef", _exitSequence.Erid.ToString("B"));
                xmlWriter.WriteEndElement();
            }

            // ExitSequenceDistanceOffset
            if (_exitSequenceDistanceOffset != null)
            {
                RcdSerialize.WriteVRElement(xmlWriter, "vrExitSequenceDistanceOffset", _exitSequenceDistanceOffset);
            }

        }

        /// <summary>
        /// Reads BoundarySequence from XPathNavigator.
        /// </summary>
        /// <param name="xpathNavigator">XPathNavigator targeted at BoundarySequence element.</param>
        /// <param name="versionInfo"></param>
        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            // Read data from BoundarySequence element
            if (xpathNavigator.MoveToFirstChild())
            {
                // Unknown child elements are ignored. When an element occurs more than once, the
                // last one read wins.
                do
                {
                    // Read specific child according to name
                    switch (xpathNavigator.LocalName)
                    {
                        case "EnterSequenceRef":
                            _enterSequence = FindSequence(xpathNavigator, versionInfo);
                            break;
                        case "vrEnterSequenceDistanceOffset":
                            _enterSequenceDistanceOffset = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                        case "ExitSequenceRef":
                            _exitSequence = FindSequence(xpathNavigator, versionInfo);
                            break;
                        case "vrExitSequenceDistanceOffset":
                            _exitSequenceDistanceOffset = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                        default:
                            break;
                    }
                } while (xpathNavigator.MoveToNext());

                // Return pointer to the initial position
                xpathNavigator.MoveToParent();
            }
        }

        #endregion

        #region IValidate Members

        /// <summary>
        /// Always validate true.
        /// </summary>
        /// <returns>Empty ArrayList since there are no reasons to fail validation.</returns>
        public System.Collections.ArrayList Validate()
        {
            ArrayList validationMessages = new ArrayList();
            // There are no reason to indicate that this implementattion won't be serialized correctly.
            return validationMessages;
        }

        /// <summary>
        /// Always validate true.
        /// </summary>
        /// <param name="validationMessages"></param>
        public void Validate(System.Collections.ArrayList validationMessages)
        {
            // Because the list is empty, this adds nothing to validationMessages.
            validationMessages.AddRange(Validate());
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Resolves an eridRef through the owner's reference cache and parses the Sequence from the
        /// document only on a cache miss. SchemaParent must be set before DeSerialize runs, and the
        /// eridRef attribute must hold a valid GUID, or the Guid constructor throws.
        /// </summary>
        private Sequence FindSequence(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            Sequence sequence = null;
            string eridReference = xpathNavigator.GetAttribute("eridRef", string.Empty);

            // Create GUID out of the string
            Guid guid = new Guid(eridReference);
            object referenceData;
            // Find Sequence object from those already stored
            // If Sequence object was not found yet, then perform search for it
            XPathNodeIterator xpathNodeIterator;
            ImplementModel implementModel;
            Implement implement;
            // Owners can have two shapes: when the fourth ancestor is missing, the chain goes
            // through AlternateSchemaParent instead.
            if (SchemaParent.SchemaParent.SchemaParent.SchemaParent != null)
            {
                implementModel = SchemaParent.SchemaParent.SchemaParent.SchemaParent;
                if (implementModel.SchemaParent.ContainsReferenceData(guid, out referenceData /* output */,
                                                           typeof (Sequence))==false
                    )
                {

                    xpathNodeIterator = RcdSerialize.NavigateTo(xpathNavigator, string.Format(CultureInfo.CurrentCulture,
                                                                                              Strings.EridXPathQuery,
                                                                                              eridReference));
                    if (xpathNodeIterator != null)
                    {
                        xpathNodeIterator.MoveNext();
                        // Checks that the node found really has this erid. When it does not, the
                        // method returns null and nothing is cached.
                        if (string.Compare(xpathNodeIterator.Current.GetAttribute("erid", string.Empty), eridReference, true,
                                           CultureInfo.InvariantCulture) == 0)
                        {
                            // Create Sequence object based on data found in RCD file
                            sequence = new Sequence();
                            sequence.DeSerialize(xpathNodeIterator.Current, versionInfo);

                            // Add Sequence element to the list
                            // NOTE: List work as reference to unique elements,
                            // that is, list contain references and not actuall detailed info about each Sequence element.
                            // actual info is instantiated depending on which element use Sequence in its definition and these
                            // references are saved only for the purpose of later resolving dependencies between elements.
                            if ((implementModel.SchemaParent.Sequences.Contains(sequence) == false))
                            {
                                implementModel.SchemaParent.Sequences.Add(sequence);
                            }

                            // Add Sequence element to the hashtable
                            implementModel.SchemaParent.AddReferenceData(sequence.Erid, sequence);
                        }
                    }
                }
                else
                {
                    sequence = referenceData as Sequence;
                }
            }
            else
            {
                implement = SchemaParent.SchemaParent.SchemaParent.AlternateSchemaParent;
                if (implement.SchemaParent.ContainsReferenceData(guid, out referenceData /* output */,
                                                           typeof (Sequence))==false
                    )
                {

                    xpathNodeIterator = RcdSerialize.NavigateTo(xpathNavigator, string.Format(CultureInfo.CurrentCulture,
                                                                                              Strings.EridXPathQuery,
                                                                                              eridReference));
                    if (xpathNodeIterator != null)
                    {
                        xpathNodeIterator.MoveNext();
                        if (string.Compare(xpathNodeIterator.Current.GetAttribute("erid", string.Empty), eridReference, true,
                                           CultureInfo.InvariantCulture) == 0)
                        {
                            // Create Sequence object based on data found in RCD file
                            sequence = new Sequence();
                            sequence.DeSerialize(xpathNodeIterator.Current, versionInfo);

                            // Add Sequence element to the list
                            // NOTE: List work as reference to unique elements,
                            // that is, list contain references and not actuall detailed info about each Sequence element.
                            // actual info is instantiated depending on which element use Sequence in its definition and these
                            // references are saved only for the purpose of later resolving dependencies between elements.
                            if ((implement.SchemaParent.Sequences.Contains(sequence) == false))
                            {
                                implement.SchemaParent.Sequences.Add(sequence);
                            }

                            // Add Sequence element to the hashtable
                            implement.SchemaParent.AddReferenceData(sequence.Erid, sequence);
                        }
                    }
                }
                else
                {
                    sequence = referenceData as Sequence;
                }
            }
            
            
            // Null when no matching node was found, or when the cached entry is not a Sequence.
            return sequence;
        }
        #endregion
    }
}
