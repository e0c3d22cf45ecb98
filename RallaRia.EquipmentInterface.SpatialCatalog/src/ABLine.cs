/*
 * Holds a guidance line given by two points, a heading, a save method and east and north shift
 * values, and moves it to and from XML. Serialize opens an ABLine element and lets the base class
 * write its own content inside it. It then writes APoint and BPoint as latitude/longitude
 * attributes and the four value elements through RcdSerialize. DeSerialize lets the base class
 * read first, then walks the element's children once and fills whichever fields it recognises by
 * local name. Both points must be set before Serialize runs, because it reads their coordinates
 * directly.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.EquipmentInterface.RCD.ExportData;
using RallaRia.RepresentationSystem;
using RallaRia.Spatial;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
	/// <summary>
	/// ABLine: a guidance line defined by two points.
	/// </summary>
	/// <remarks>
	/// Inherits from StateNamedEntityReplication.
	/// </remarks>
	[Serializable]
	public class ABLine : StateNamedEntityReplication, ICustomSerializable
	{
		#region Declarations

		/// <summary>
		/// Child elements are written in namespaceSpatCatBase while the root gets an empty
		/// namespace. DeSerialize compares only local names, so a child's namespace does not affect
		/// which case it lands in.
		/// </summary>
		private const string elementABLine = "ABLine";
		private const string elementAPoint = "APoint";
		private const string elementBPoint = "BPoint";
		private const string elementABLineHeading = "vrABLineHeading";
		private const string elementABLineSaveMethod = "dtABLineSaveMethod";
		private const string elementABLineEastShiftComponent = "vrABLineEastShiftComponent";
		private const string elementABLineNorthShiftComponent = "vrABLineNorthShiftComponent";
		private const string namespaceSpatCatBase = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base";
		private static readonly CultureInfo exportCulture = CultureInfo.InvariantCulture;

		/// <summary>
		/// Field is held in memory only: Serialize writes no element for it and DeSerialize sets
		/// nothing on it.
		/// </summary>
		private Field _field;
		private Point _aPoint;
		private Point _bPoint;
		private VariableNumber _abLineHeading;
		private DefinedTypeValue _abLineSaveMethod;
		private VariableNumber _abLineEastShiftComponent;
		private VariableNumber _abLineNorthShiftComponent;

		#endregion Declarations
		#region Constructors

		/// <summary>
		/// Leaves every field null, so DeSerialize or the property setters must supply both points
		/// before Serialize is called.
		/// </summary>
		public ABLine()
		{
		}

		/// <summary>
		/// Values go through the properties, so each point, heading, save method and shift is
		/// passed to ParamUtils.AuditObjectNull before being stored. Field has no such check and
		/// may be null.
		/// </summary>
		public ABLine(String name, DateTime lastModified, Guid sourceNode, bool active, Field field, Point aPoint, Point bPoint, VariableNumber abLineHeading, DefinedTypeValue abLineSaveMethod, VariableNumber abLineEastShiftComponent, VariableNumber abLineNorthShiftComponent) :
			base(name, lastModified, sourceNode, active)
		{
			Field = field;
			APoint = aPoint;
			BPoint = bPoint;
			ABLineHeading = abLineHeading;
			ABLineSaveMethod = abLineSaveMethod;
			ABLineEastShiftComponent = abLineEastShiftComponent;
			ABLineNorthShiftComponent = abLineNorthShiftComponent;
		}

		/// <summary>
		/// Same as the overload above, except that the erid value is also handed to the base
		/// constructor.
		/// </summary>
		public ABLine(String name, Guid erid, DateTime lastModified, Guid sourceNode, bool active, Field field, Point aPoint, Point bPoint, VariableNumber abLineHeading, DefinedTypeValue abLineSaveMethod, VariableNumber abLineEastShiftComponent, VariableNumber abLineNorthShiftComponent): 
			base(name, erid, lastModified, sourceNode, active)
		{
			Field = field;
			APoint = aPoint;
			BPoint = bPoint;
			ABLineHeading = abLineHeading;
			ABLineSaveMethod = abLineSaveMethod;
			ABLineEastShiftComponent = abLineEastShiftComponent;
			ABLineNorthShiftComponent = abLineNorthShiftComponent;
		}

		#endregion Constructors
		#region Properties

		public Field Field
		{
			get { return _field; }
			// No null audit here, unlike the other setters.
			set { _field = value; }
		}

		/// <summary>
		/// Setting the APoint will throw an exception if "Value" is null
		/// </summary>
		public Point APoint
		{
			get { return _aPoint; }

			set
			{
				ParamUtils.AuditObjectNull("APoint", value);
				_aPoint = value;
			}
		}

		/// <summary>
		/// Setting the BPoint will throw an exception if "Value" is null
		/// </summary>
		public Point BPoint
		{
			get { return _bPoint; }

			set
			{
				ParamUtils.AuditObjectNull("BPoint", value);
				_bPoint = value;
			}
		}

		/// <summary>
		/// Setting the ABLineSaveMethod will throw an exception if "Value" is null
		/// </summary>
		public DefinedTypeValue ABLineSaveMethod
		{
			get { return _abLineSaveMethod; }

			set
			{
				ParamUtils.AuditObjectNull("ABLineSaveMethod", value);
				_abLineSaveMethod = value;
			}
		}

		/// <summary>
		/// Setting the ABLineEastShiftComponent will throw an exception if "Value" is null
		/// </summary>
		public VariableNumber ABLineEastShiftComponent
		{
			get { return _abLineEastShiftComponent; }

			set
			{
				ParamUtils.AuditObjectNull("ABLineEastShiftComponent", value);
				_abLineEastShiftComponent = value;
			}
		}

		/// <summary>
		/// Setting the ABLineNorthShiftComponent will throw an exception if "Value" is null
		/// </summary>
		public VariableNumber ABLineNorthShiftComponent
		{
			get { return _abLineNorthShiftComponent; }

			set
			{
				ParamUtils.AuditObjectNull("ABLineNorthShiftComponent", value);
				_abLineNorthShiftComponent = value;
			}
		}

		/// <summary>
		/// Setting the ABLineHeading will throw an exception if "Value" is null
		/// </summary>
		public VariableNumber ABLineHeading
		{
			get { return _abLineHeading; }

			set
			{
				ParamUtils.AuditObjectNull("ABLineHeading", value);
				_abLineHeading = value;
			}
		}

		#endregion Properties
		#region Methods

		/// <summary>
		/// Output order is fixed by the statements below, but DeSerialize does not rely on it
		/// because it switches on each child's name.
		/// </summary>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			// Root
			xmlWriter.WriteStartElement(elementABLine, string.Empty);

			// Base content goes inside the ABLine element before APoint, so the base class's
			// output becomes the first children of the element.
			base.Serialize(xmlWriter, versionInfo);

			// APoint
			xmlWriter.WriteStartElement(elementAPoint, namespaceSpatCatBase);
			// Latitude is written before longitude here, yet the Point constructor in DeSerialize
			// takes longitude first. The attribute names, not their order, keep the two straight.
			RcdSerialize.WriteAttribute(xmlWriter, "latitude", this.APoint.Latitude.ToString(exportCulture));
			RcdSerialize.WriteAttribute(xmlWriter, "longitude", this.APoint.Longitude.ToString(exportCulture));
			xmlWriter.WriteEndElement();

			// BPoint
			xmlWriter.WriteStartElement(elementBPoint, namespaceSpatCatBase);
			RcdSerialize.WriteAttribute(xmlWriter, "latitude", this.BPoint.Latitude.ToString(exportCulture));
			RcdSerialize.WriteAttribute(xmlWriter, "longitude", this.BPoint.Longitude.ToString(exportCulture));
			xmlWriter.WriteEndElement();

			// ABLineHeading
			RcdSerialize.WriteVRElement(xmlWriter, elementABLineHeading, this._abLineHeading, namespaceSpatCatBase);

			// ABLineSaveMethod
			RcdSerialize.WriteDTElement(xmlWriter, elementABLineSaveMethod, _abLineSaveMethod, namespaceSpatCatBase);

			// ABLineEastShiftComponent
			RcdSerialize.WriteVRElement(xmlWriter, elementABLineEastShiftComponent, this._abLineEastShiftComponent, namespaceSpatCatBase);

			// ABLineNorthShiftComponent
			RcdSerialize.WriteVRElement(xmlWriter, elementABLineNorthShiftComponent, this._abLineNorthShiftComponent, namespaceSpatCatBase);

			// </ABLine>
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Expects the navigator on the ABLine element itself. The base class reads from there,
		/// then the children are scanned and the navigator is returned to that element.
		/// </summary>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			base.DeSerialize(xpathNavigator, versionInfo);

			// With no child elements the navigator is not moved, and every field keeps its prior
			// value.
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					// Children with other local names, including any written by the base class,
					// match no case and are skipped.
					switch (xpathNavigator.LocalName)
					{
						case elementAPoint:
							{
								double latitude = XmlConvert.ToDouble(xpathNavigator.GetAttribute("latitude", string.Empty));
								double longitude = XmlConvert.ToDouble(xpathNavigator.GetAttribute("longitude", string.Empty));
								// Point takes longitude first; swapping the two arguments would
								// exchange the coordinates on every round trip.
								Point aPoint = new Point(longitude, latitude);
								APoint = aPoint;
								break;
							}

						case elementBPoint:
							{
								double latitude = XmlConvert.ToDouble(xpathNavigator.GetAttribute("latitude", string.Empty));
								double longitude = XmlConvert.ToDouble(xpathNavigator.GetAttribute("longitude", string.Empty));
								Point bPoint = new Point(longitude, latitude);
								BPoint = bPoint;
								break;
							}

						case elementABLineHeading:
							// The value cases store straight into the fields, so the setters' null
							// audit is not applied to what ReadVRElement or ReadDTElement return.
							_abLineHeading = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
							break;

						case elementABLineSaveMethod:
							_abLineSaveMethod = RcdSerialize.ReadDTElement(xpathNavigator, versionInfo);
							break;

						case elementABLineEastShiftComponent:
							{
								_abLineEastShiftComponent = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
								break;
							}

						case elementABLineNorthShiftComponent:
							{
								_abLineNorthShiftComponent = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
								break;
							}
					} // end switch
				}
				while (xpathNavigator.MoveToNext());
				// Returns to the ABLine element so the caller's navigator ends where it started.
				xpathNavigator.MoveToParent();
			}
		}

		#endregion Methods
	}
}
