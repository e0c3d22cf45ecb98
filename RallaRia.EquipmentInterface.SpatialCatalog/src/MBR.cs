/*
 * Holds a bounding envelope (four doubles for north, south, east and west) together with a
 * variable representation name and source and target units of measure, and moves it to and from
 * XML. Serialize writes every value as an attribute of one spatial:MBR element. DeSerialize reads
 * the same attributes back from whatever node the navigator already sits on and never moves it,
 * which lets SpatialItem.DeSerialize keep walking sibling nodes afterwards. Bounds are written
 * with the invariant culture and read back through XmlConvert, so the text does not change with
 * the thread culture.
 */
using System.Xml;
using System.Xml.XPath;
using System.Globalization;

using RallaRia.Utilities;
using RallaRia.EquipmentInterface.RCD.Common;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
	public class MBR : ICustomSerializable
	{
		#region Public Properties
		/// <summary>
		/// Variable representation
		/// </summary>
		public string VariableRepresentation
		{
			get { return _variableRepresentation; }
			set { _variableRepresentation = value; }
		}
		/// <summary>
		/// Unit of Measure of the source value
		/// </summary>
		public string UOMSource
		{
			get { return _sourceUOM; }
			set { _sourceUOM = value; }
		}
		/// <summary>
		/// Unit of Measure of the target value
		/// </summary>
		public string UOMTarget
		{
			get { return _targetUOM; }
			set { _targetUOM = value; }
		}
		/// <summary>
		/// North boundary of the envelope
		/// </summary>
		public double North
		{
			get { return _north; }
			set { _north = value; }
		}
		/// <summary>
		/// South boundary of the envelope
		/// </summary>
		public double South
		{
			get { return _south; }
			set { _south = value; }
		}
		/// <summary>
		/// East boundary of the envelope
		/// </summary>
		public double East
		{
			get { return _east; }
			set { _east = value; }
		}
		/// <summary>
		/// West boundary of the envelope
		/// </summary>
		public double West
		{
			get { return _west; }
			set { _west = value; }
		}
		public bool ValidExtents
		{
			get 
			{
                // Only the exact all-zero envelope counts as invalid, which is also the state of
                // an instance built with the parameterless constructor. Any other values pass,
                // including an inverted box such as north 10 and south 20, or a single west of
                // -0.5 with the rest at zero.
                if (_north == 0 && _south == 0 && _east == 0 && _west == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }

			}

		}

		#endregion
		#region Constructors
		public MBR()
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="variableRepresentation"></param>
		/// <param name="uomSource"></param>
		/// <param name="uomTarget"></param>
		/// <param name="north"></param>
		/// <param name="south"></param>
		/// <param name="east"></param>
		/// <param name="west"></param>
		public MBR(string variableRepresentation, string uomSource, string uomTarget, double north, double south, double east, double west)
		{
			this.VariableRepresentation	= variableRepresentation;
			this.UOMSource				= uomSource;
			this.UOMTarget				= uomTarget;
			this.North					= north;
			this.South					= south;
			this.East					= east;
			this.West					= west;			
		}
		#endregion
		#region ICustomSerializable Members
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			//enter element.
			xmlWriter.WriteStartElement(
				"spatial",
				"MBR",
				"urn:schemas-rallaria-com:SpatialTypes");

			RcdSerialize.WriteAttribute(xmlWriter, "variableRepresentation", _variableRepresentation);
			RcdSerialize.WriteAttribute(xmlWriter, "uomSource", _sourceUOM);
			RcdSerialize.WriteAttribute(xmlWriter, "uomTarget", _targetUOM);
			RcdSerialize.WriteAttribute(xmlWriter, "north", _north.ToString(CultureInfo.InvariantCulture));
			RcdSerialize.WriteAttribute(xmlWriter, "south", _south.ToString(CultureInfo.InvariantCulture));
			RcdSerialize.WriteAttribute(xmlWriter, "east", _east.ToString(CultureInfo.InvariantCulture));
			RcdSerialize.WriteAttribute(xmlWriter, "west", _west.ToString(CultureInfo.InvariantCulture));

			//exit element.
			xmlWriter.WriteEndElement();
		}

		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			_variableRepresentation = xpathNavigator.GetAttribute("variableRepresentation", string.Empty);
			_sourceUOM				= xpathNavigator.GetAttribute("uomSource", string.Empty);
			_targetUOM				= xpathNavigator.GetAttribute("uomTarget", string.Empty);

			_north					= System.Xml.XmlConvert.ToDouble(xpathNavigator.GetAttribute("north", string.Empty));
			_south					= System.Xml.XmlConvert.ToDouble(xpathNavigator.GetAttribute("south", string.Empty));
			_east					= System.Xml.XmlConvert.ToDouble(xpathNavigator.GetAttribute("east", string.Empty));
			_west					= System.Xml.XmlConvert.ToDouble(xpathNavigator.GetAttribute("west", string.Empty));
		}
		#endregion
		#region Private Fields
		private string _variableRepresentation	= string.Empty;
		private string _sourceUOM				= string.Empty;
		private string _targetUOM				= string.Empty;

		private double _north					= 0;
		private double _south					= 0;
		private double _east					= 0;
		private double _west					= 0;
		#endregion
	}
}
