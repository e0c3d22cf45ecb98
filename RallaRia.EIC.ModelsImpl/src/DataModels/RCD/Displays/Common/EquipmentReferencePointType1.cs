using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections;
using ICompare = System.Collections.IComparer;

using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Log;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EIC.SpatialTools;

using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using System.Collections.Generic;

using RallaRia.UnitSystem;


namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	/// <remarks/>
	[GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[SerializableAttribute()]
	[DesignerCategoryAttribute("code")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	[XmlTypeAttribute(TypeName="EquipmentReferencePointType", Namespace="urn:schemas-rallaria-com:RCD:TransportLogFile")]
	public class EquipmentReferencePointType1 : INavigationReference, IEquipmentReferencePoint, ICloneable
	{
		private EquipmentReferencePointType _equipmentRefPointType;
		//EquipmentReferencePointType
		public VariableRepresentationValueType vrInlineOffset;
		public VariableRepresentationValueType vrLateralOffset;
		public VariableRepresentationValueType vrVerticalOffset;

		// NavReference Base
		public VariableRepresentationColumn vrLatitude;
		public VariableRepresentationColumn vrLongitude;
		public VariableRepresentationColumn vrHeading;
		public VariableRepresentationColumn vrDeltaDistance;
		public VariableRepresentationColumn vrElevation;
		public DefinedTypeRepresentationValue dtNavigationType;
		public DefinedTypeRepresentationColumn dtSignalType;
		public VariableRepresentationColumn vrGPSAccuracy;
		public VariableRepresentationColumn vrGPSVerticalAccuracy;


		#region Public Properties
		private NavigationReferenceBase _navReferencesBase = new NavigationReferenceBase();
		
		[XmlIgnore]
		[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("Navigation Type")]
		public DefinedTypeValue NavigationType { get { return _navReferencesBase.NavigationType; } }
		
		[XmlIgnore]
		[DisplayName("Signal Type"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public DefinedTypeColumn SignalTypeColumn { get { return _navReferencesBase.SignalTypeColumn; } }
		
		[XmlIgnore]
		[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableRepresentationColumn LatitudeColumn { get { return _navReferencesBase.LatitudeColumn; } }
		
		[XmlIgnore]
		[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableRepresentationColumn LongitudeColumn { get { return _navReferencesBase.LongitudeColumn; } }
		
		[XmlIgnore]
		[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableRepresentationColumn HeadingColumn { get { return _navReferencesBase.HeadingColumn; } }
		
		[XmlIgnore]
		[DisplayName("Delta Distance"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableRepresentationColumn DeltaDistanceColumn { get { return _navReferencesBase.DeltaDistanceColumn; } }
		
		[XmlIgnore]
		[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableRepresentationColumn ElevationColumn { get { return _navReferencesBase.ElevationColumn; } }

		[XmlIgnore]
		[DisplayName("GPS Accuracy"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableRepresentationColumn GPSAccuracyColumn { get { return _navReferencesBase.GPSAccuracyColumn; } }

		[XmlIgnore]
		[DisplayName("GPS Vertical Accuracy"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableRepresentationColumn GPSVerticalAccuracyColumn { get { return _navReferencesBase.GPSVerticalAccuracyColumn; } }

		[XmlIgnore]
		[DisplayName("Signal Type Represenation"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public DefinedRepresentation SignalTypeRepresentation { get { return _navReferencesBase.SignalTypeRepresentation; } }

		[XmlIgnore]
		[DisplayName("Latitude Represenation"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableRepresentation LatitudeRepresentation { get { return _navReferencesBase.LatitudeRepresentation; } }
		
		[XmlIgnore]
		[DisplayName("Longitude Representation"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableRepresentation LongitudeRepresentation { get { return _navReferencesBase.LongitudeRepresentation; } }
		
		[XmlIgnore]
		[DisplayName("Heading Representation"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableRepresentation HeadingRepresentation { get { return _navReferencesBase.HeadingRepresentation; } }
		
		[XmlIgnore]
		[DisplayName("Delta Distance Representation"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableRepresentation DeltaDistanceRepresentation { get { return _navReferencesBase.DeltaDistanceRepresentation; } }
		
		[XmlIgnore]
		[DisplayName("Elevation Representation"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableRepresentation ElevationRepresentation { get { return _navReferencesBase.ElevationRepresentation; } }

		[XmlIgnore]
		[DisplayName("GPS Accuracy Representation"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableRepresentation GPSAccuracyRepresentation { get { return _navReferencesBase.GPSAccuracyRepresentation; } }

		[XmlIgnore]
		[DisplayName("GPS Vertical Accuracy Representation"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableRepresentation GPSVerticalAccuracyRepresentation { get { return _navReferencesBase.GPSVerticalAccuracyRepresentation; } }

		[XmlIgnore]
		[DisplayName("Signal Type Spatial Value"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ISpatialValueDefinedType SignalType { get { return _navReferencesBase.SignalType; } set { _navReferencesBase.SignalType = value; } }

		[XmlIgnore]
		[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("Latitude Spatial Value")]
		public ISpatialValueRepresentationNumber Latitude { get { return _navReferencesBase.Latitude; } set { _navReferencesBase.Latitude = value; } }

		[XmlIgnore]
		[DisplayName("Longitude Spatial Value"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ISpatialValueRepresentationNumber Longitude { get { return _navReferencesBase.Longitude; } set { _navReferencesBase.Longitude = value; } }

		[XmlIgnore]
		[DisplayName("Heading Spatial Value"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ISpatialValueRepresentationNumber Heading { get { return _navReferencesBase.Heading; } set { _navReferencesBase.Heading = value; } }

		[XmlIgnore]
		[DisplayName("Delta Distance Spatial Value"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ISpatialValueRepresentationNumber DeltaDistance { get { return _navReferencesBase.DeltaDistance; } set { _navReferencesBase.DeltaDistance = value; } }
		
		[XmlIgnore]
		[DisplayName("Delta Time Spatial Value"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ISpatialValueNumber DeltaTime { get { return _navReferencesBase.DeltaTime; } set { _navReferencesBase.DeltaTime = value; } }

		[XmlIgnore]
		[DisplayName("Elevation Spatial Value"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ISpatialValueRepresentationNumber Elevation { get { return _navReferencesBase.Elevation; } set { _navReferencesBase.Elevation = value; } }

		[XmlIgnore, DisplayName("GPS Accuracy Spatial Value"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ISpatialValueRepresentationNumber GPSAccuracy { get { return _navReferencesBase.GPSAccuracy; } set { _navReferencesBase.GPSAccuracy = value; } }

		[XmlIgnore, DisplayName("GPS Vertical Accuracy Spatial Value"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ISpatialValueRepresentationNumber GPSVerticalAccuracy { get { return _navReferencesBase.GPSVerticalAccuracy; } set { _navReferencesBase.GPSVerticalAccuracy = value; } }

        //BEGIN Equipment Reference Point Methods
		[XmlIgnore]
		[DisplayName("Inline Offset"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableNumber InlineOffset
		{
			set { _equipmentRefPointType.InlineOffset = value; }
			get { return _equipmentRefPointType.InlineOffset; }
		}

		[XmlIgnore]
		[DisplayName("Lateral Offset"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableNumber LateralOffset
		{
			set { _equipmentRefPointType.LateralOffset = value; }
			get { return _equipmentRefPointType.LateralOffset; }
		}

		[XmlIgnore]
		[DisplayName("Vertical Offset"), TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableNumber VerticalOffset
		{
			set { _equipmentRefPointType.VerticalOffset = value; }
			get { return _equipmentRefPointType.VerticalOffset; }
		}
        //END Equipment Reference Point Methods

		#endregion


		// Helper Function for setting equipment Reference point in datamodel
		public void SetReferences()
		{
			_navReferencesBase.SetReferences(
				vrLatitude,
				vrLongitude,
				vrHeading,
				vrDeltaDistance,
				vrElevation,
				dtNavigationType,
				dtSignalType,
				vrGPSAccuracy,
				vrGPSVerticalAccuracy
				);

			_equipmentRefPointType = new EquipmentReferencePointType(
				ModelUtil.CreateVariableNum(vrInlineOffset),
				ModelUtil.CreateVariableNum(vrLateralOffset),
				ModelUtil.CreateVariableNum(vrVerticalOffset)
				);

			ModelUtil.ClearNamespace(vrInlineOffset);
			ModelUtil.ClearNamespace(vrLateralOffset);
			ModelUtil.ClearNamespace(vrVerticalOffset);
		}


		/// <summary>
		/// Validate References
		/// </summary>
		/// <param name="errors"></param>
		/// <returns></returns>
		public bool ValidateReferences(ICollection<string> errors)
		{
			return true;
		}

		/// <summary>
		/// Clone Object
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			return new EquipmentReferencePointType1
			{
				_navReferencesBase = (NavigationReferenceBase)_navReferencesBase.Clone(),
				_equipmentRefPointType = (EquipmentReferencePointType)_equipmentRefPointType.Clone()
			};
		}
	}
}
