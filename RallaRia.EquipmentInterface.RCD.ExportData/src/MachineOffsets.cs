using System.Collections;
using System.Xml;
using System.Xml.XPath;

using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.RepresentationSystem;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    /// <summary>
    /// This class contains the MachineOffsets data.
    /// </summary>
    public class MachineOffsets : ICustomSerializable, IValidate
    {
        #region Properties

        private VariableNumber _gpsToNonSteeringAxleOffset;
        private VariableNumber _receiverOffset;
        private DefinedTypeValue _nonSteeringAxleLocation;
        private ConnectionDistance _connectionDistance;
        private VariableNumber _machineReceiverVerticalOffset;
        private MachineSettings _schemaParent;

        /// <summary>
        /// Property of gps to non-steering axle offset
        /// </summary>
        public VariableNumber GPSToNonSteeringAxleOffset
        {
            get { return _gpsToNonSteeringAxleOffset; }
            set { _gpsToNonSteeringAxleOffset = value; }
        }

        /// <summary>
        /// Property of receiver offset
        /// </summary>
        public VariableNumber ReceiverOffset
        {
            get{ return _receiverOffset; }
            set {  _receiverOffset = value; }
        }

        /// <summary>
        /// Property of machine receiving vertical offset
        /// </summary>
        public VariableNumber MachineReceiverVerticalOffset
        {
            get { return _machineReceiverVerticalOffset; }
            set { _machineReceiverVerticalOffset = value; }
        }

        /// <summary>
        /// Property of non-steering axle location
        /// </summary>
        public DefinedTypeValue NonSteeringAxleLocation
        {
            get { return _nonSteeringAxleLocation; }
            set {_nonSteeringAxleLocation = value;}
        }
        
        private ConnectionDistanceCollection _connectionDistanceCollection = new ConnectionDistanceCollection();

        /// <summary>
        /// Collection of connection distances
        /// </summary>
        public ConnectionDistanceCollection ConnectionDistanceCollection
        {
            get { return _connectionDistanceCollection; }
        }

        public MachineSettings SchemaParent 
        {
            get 
            {
                return _schemaParent; 
            }
            set 
            {
                _schemaParent = value; 
            }
        }


        /// <summary>
        /// Property of connection distance
        /// </summary>
        public ConnectionDistance ConnectionDistance
        {
            get { return _connectionDistance; }
            set { _connectionDistance = value; }
        }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public MachineOffsets()
        {

        }

        /// <summary>
        /// Constructor overload
        /// </summary>
        /// <param name="receiverOffset"></param>
        /// <param name="gpsToNonSteeringAxleOffset"></param>
        /// <param name="nonSteeringAxleLocation"></param>
        private MachineOffsets(VariableNumber receiverOffset, VariableNumber gpsToNonSteeringAxleOffset, DefinedTypeValue nonSteeringAxleLocation)
        {
            _receiverOffset = receiverOffset;
            _gpsToNonSteeringAxleOffset = gpsToNonSteeringAxleOffset;
            _nonSteeringAxleLocation = nonSteeringAxleLocation;
        }

        /// <summary>
        /// Constructor overload
        /// </summary>
        /// <param name="receiverOffset"></param>
        /// <param name="gpsToNonSteeringAxleOffset"></param>
        /// <param name="nonSteeringAxleLocation"></param>
        /// <param name="machineReceiverVerticalOffset"></param>
        private MachineOffsets(VariableNumber receiverOffset, VariableNumber gpsToNonSteeringAxleOffset, DefinedTypeValue nonSteeringAxleLocation, VariableNumber machineReceiverVerticalOffset)
        {
            _receiverOffset = receiverOffset;
            _gpsToNonSteeringAxleOffset = gpsToNonSteeringAxleOffset;
            _nonSteeringAxleLocation = nonSteeringAxleLocation;
            _machineReceiverVerticalOffset = machineReceiverVerticalOffset;
        }

        #endregion Constructors

        #region ICustomSerializable members

        /// <summary>
        /// Implements De-serializing structured XML into the data in the properties.
        /// </summary>
        /// <param name="xpathNavigator">The navigator positioned on the XML to read.</param>
        /// <param name="versionInfo">The struct holds property values like major, minor, and build refering to RCD schema version.</param>
        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            // If the element has no children, nothing is read and the navigator stays where it
            // was.
            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    // Unknown child elements are skipped, so extra elements in the file do not
                    // stop the read.
                    switch (xpathNavigator.LocalName)
                    {
                        case "vrReceiverOffset":
                             _receiverOffset = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                        case "vrGPSToNonSteeringAxleOffset":
                             _gpsToNonSteeringAxleOffset = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                        case "ConnectionDistance":
                            // Each ConnectionDistance element adds to the collection, and the
                            // parent link is set before it is read.
                            ConnectionDistance connectionDistance = new ConnectionDistance();
                            connectionDistance.SchemaParent = this;
                            connectionDistance.DeSerialize(xpathNavigator, versionInfo);
                            // Read distances go into the collection, not the single
                            // ConnectionDistance property, and Serialize writes only the
                            // collection.
                            this.ConnectionDistanceCollection.Add(connectionDistance);
                            break;
                        case "dtNonSteeringAxleLocation":
                             _nonSteeringAxleLocation = RcdSerialize.ReadDTElement(xpathNavigator, versionInfo);
                            break;
                        case "vrMachineReceiverVerticalOffset":
                             _machineReceiverVerticalOffset = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                    }
                } while (xpathNavigator.MoveToNext());

                //Move back to the Offsets node
                xpathNavigator.MoveToParent();
            }

        }

        /// <summary>
        /// Implements serializing data in the object to structured XML.
        /// </summary>
        /// <param name="xmlWriter">The writer that receives the XML.</param>
        /// <param name="versionInfo">The struct holds property values like major, minor, and build refering to RCD schema version.</param>
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("Offsets", RcdSerialize.SetupNamespace);
            // Null members are left out entirely, and DeSerialize leaves absent ones null, so the
            // round trip is preserved.
            if (_receiverOffset != null)
                RcdSerialize.WriteVRElement(xmlWriter, "vrReceiverOffset", _receiverOffset);
            if (_gpsToNonSteeringAxleOffset != null)
                RcdSerialize.WriteVRElement(xmlWriter, "vrGPSToNonSteeringAxleOffset", _gpsToNonSteeringAxleOffset);

            // Connection distances are written between the axle offset and the axle location,
            // matching the child order the reader accepts.
            foreach (ConnectionDistance connectionDistance in _connectionDistanceCollection)
            {
                connectionDistance.Serialize(xmlWriter, versionInfo);
            }

            if (_nonSteeringAxleLocation != null)
                RcdSerialize.WriteDTElement(xmlWriter, "dtNonSteeringAxleLocation", _nonSteeringAxleLocation);
            if (_machineReceiverVerticalOffset != null)
                RcdSerialize.WriteVRElement(xmlWriter, "vrMachineReceiverVerticalOffset", _machineReceiverVerticalOffset);

            xmlWriter.WriteEndElement();
        }
        #endregion ICustomSerializable members

        #region IValidate members

        public ArrayList Validate()
        {
            return null;
		}

		public void Validate(ArrayList validationMessages)
		{
		}

		#endregion IValidate members
    }
}
