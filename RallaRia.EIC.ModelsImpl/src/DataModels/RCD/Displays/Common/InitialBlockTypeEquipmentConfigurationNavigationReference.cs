using System;
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	using System.Collections.Generic;
	using ISpatialValueNumber = RallaRia.GISGeneral.Interfaces.ISpatialValueNumber;
	using ISpatialValueDefinedType = RallaRia.GISGeneral.Interfaces.ISpatialValueDefinedType;
	using ISpatialValueRepresentationNumber = RallaRia.GISGeneral.Interfaces.ISpatialValueRepresentationNumber;
	using DefinedTypeValue = RallaRia.RepresentationSystem.DefinedTypeValue;
	using IMachine = RallaRia.EIC.Models.RCD.Setup.IMachine;
	using ExpandableObjectWithoutDisplayConverter = RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter;
	using NavigationReferenceBase = RallaRia.EIC.ModelsImpl.DataModels.RCD.Log.NavigationReferenceBase;
	using System.Xml.Serialization;
	using System.CodeDom.Compiler;
	using INavigationReference = RallaRia.EIC.Models.RCD.Log.INavigationReference;
	using System.ComponentModel;

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:LogFile")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public class InitialBlockTypeEquipmentConfigurationNavigationReference : EquipmentReferencePointType, INavigationReference {
		
		/// <remarks/>
		public VariableRepresentationColumn vrLatitude;
		
		/// <remarks/>
		public VariableRepresentationColumn vrLongitude;
		
		/// <remarks/>
		public VariableRepresentationColumn vrHeading;
		
		/// <remarks/>
		public VariableRepresentationColumn vrDeltaDistance;
		
		/// <remarks/>
		public VariableRepresentationColumn vrElevation;
		
		/// <remarks/>
		public DefinedTypeRepresentationValue dtNavigationType;
		
		/// <remarks/>
		public DefinedTypeRepresentationColumn dtSignalType;
		
		/// <remarks/>
		public VariableRepresentationColumn vrGPSAccuracy;
		
		/// <remarks/>
		public VariableRepresentationColumn vrGPSVerticalAccuracy;

		[XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("Navigation Type")]
		public DefinedTypeValue NavigationType
		{
			get
			{
				return this._navReferencesBase.NavigationType;
			}
		}

		[XmlIgnore]
		[DisplayName("Signal Type")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.DefinedTypeColumn SignalTypeColumn
		{
			get
			{
				return this._navReferencesBase.SignalTypeColumn;
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableRepresentationColumn LatitudeColumn
		{
			get
			{
				return this._navReferencesBase.LatitudeColumn;
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableRepresentationColumn LongitudeColumn
		{
			get
			{
				return this._navReferencesBase.LongitudeColumn;
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableRepresentationColumn HeadingColumn
		{
			get
			{
				return this._navReferencesBase.HeadingColumn;
			}
		}

		[XmlIgnore]
		[DisplayName("Delta Distance")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableRepresentationColumn DeltaDistanceColumn
		{
			get
			{
				return this._navReferencesBase.DeltaDistanceColumn;
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableRepresentationColumn ElevationColumn
		{
			get
			{
				return this._navReferencesBase.ElevationColumn;
			}
		}

		[XmlIgnore]
		[DisplayName("GPS Accuracy")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableRepresentationColumn GPSAccuracyColumn
		{
			get
			{
				return this._navReferencesBase.GPSAccuracyColumn;
			}
		}

		[XmlIgnore]
		[DisplayName("GPS Vertical Accuracy")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableRepresentationColumn GPSVerticalAccuracyColumn
		{
			get
			{
				return this._navReferencesBase.GPSVerticalAccuracyColumn;
			}
		}

		[XmlIgnore]
		[DisplayName("Signal Type Represenation")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.DefinedRepresentation SignalTypeRepresentation
		{
			get
			{
				return this._navReferencesBase.SignalTypeRepresentation;
			}
		}

		[XmlIgnore]
		[DisplayName("Latitude Represenation")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableRepresentation LatitudeRepresentation
		{
			get
			{
				return this._navReferencesBase.LatitudeRepresentation;
			}
		}

		[XmlIgnore]
		[DisplayName("Longitude Representation")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableRepresentation LongitudeRepresentation
		{
			get
			{
				return this._navReferencesBase.LongitudeRepresentation;
			}
		}

		[XmlIgnore]
		[DisplayName("Heading Representation")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableRepresentation HeadingRepresentation
		{
			get
			{
				return this._navReferencesBase.HeadingRepresentation;
			}
		}

		[XmlIgnore]
		[DisplayName("Delta Distance Representation")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableRepresentation DeltaDistanceRepresentation
		{
			get
			{
				return this._navReferencesBase.DeltaDistanceRepresentation;
			}
		}

		[XmlIgnore]
		[DisplayName("Elevation Representation")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableRepresentation ElevationRepresentation
		{
			get
			{
				return this._navReferencesBase.ElevationRepresentation;
			}
		}

		[XmlIgnore]
		[DisplayName("GPS Accuracy Representation")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableRepresentation GPSAccuracyRepresentation
		{
			get
			{
				return this._navReferencesBase.GPSAccuracyRepresentation;
			}
		}

		[XmlIgnore]
		[DisplayName("GPS Vertical Accuracy Representation")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableRepresentation GPSVerticalAccuracyRepresentation
		{
			get
			{
				return this._navReferencesBase.GPSVerticalAccuracyRepresentation;
			}
		}

        [XmlIgnore]
		[DisplayName("Signal Type Spatial Value")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ISpatialValueDefinedType SignalType
		{
			get
			{
				return this._navReferencesBase.SignalType;
			}
            set
            {
                this._navReferencesBase.SignalType = value;
            }
		}

		[XmlIgnore]
		[DisplayName("Latitude Spatial Value")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ISpatialValueRepresentationNumber Latitude
		{
			get
			{
				return this._navReferencesBase.Latitude;
			}
            set
            {
                this._navReferencesBase.Latitude = value;
            }
		}

		[XmlIgnore]
		[DisplayName("Longitude Spatial Value")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ISpatialValueRepresentationNumber Longitude
		{
			get
			{
				return this._navReferencesBase.Longitude;
			}
            set
            {
                this._navReferencesBase.Longitude = value;
            }
		}

		[XmlIgnore]
		[DisplayName("Heading Spatial Value")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ISpatialValueRepresentationNumber Heading
		{
			get
			{
				return this._navReferencesBase.Heading;
			}
            set
            {
                this._navReferencesBase.Heading = value;
            }
		}

		[XmlIgnore]
		[DisplayName("Delta Distance Spatial Value")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ISpatialValueRepresentationNumber DeltaDistance
		{
			get
			{
				return this._navReferencesBase.DeltaDistance;
			}
            set
            {
                this._navReferencesBase.DeltaDistance = value;
            }
		}

		[XmlIgnore]
		[DisplayName("Delta Time Spatial Value")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ISpatialValueNumber DeltaTime
		{
			get
			{
				return this._navReferencesBase.DeltaTime;
			}
            set
            {
                this._navReferencesBase.DeltaTime = value;
            }
		}

		[XmlIgnore]
		[DisplayName("Elevation Spatial Value")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialValueRepresentationNumber Elevation
		{
			get
			{
				return this._navReferencesBase.Elevation;
			}
            set
            {
                this._navReferencesBase.Elevation = value;
            }
		}

		[XmlIgnore]
		[DisplayName("GPS Accuracy Spatial Value")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ISpatialValueRepresentationNumber GPSAccuracy
		{
			get
			{
				return this._navReferencesBase.GPSAccuracy;
			}
            set
            {
                this._navReferencesBase.GPSAccuracy = value;
            }
		}

		[XmlIgnore]
		[DisplayName("GPS Vertical Accuracy Spatial Value")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ISpatialValueRepresentationNumber GPSVerticalAccuracy
		{
			get
			{
				return this._navReferencesBase.GPSVerticalAccuracy;
			}
            set
            {
                this._navReferencesBase.GPSVerticalAccuracy = value;
            }
		}

		private NavigationReferenceBase _navReferencesBase = new NavigationReferenceBase();

        public override void SetReferences()
        {
            base.SetReferences();
            _navReferencesBase.SetReferences(this.vrLatitude, this.vrLongitude, this.vrHeading, this.vrDeltaDistance, this.vrElevation, this.dtNavigationType, this.dtSignalType, this.vrGPSAccuracy, this.vrGPSVerticalAccuracy);
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            if(!base.ValidateReferences(errors))
            {
                return false;
            }
            return true;
        }

        public void Release()
        {
            DeltaDistance = null;
            DeltaTime = null;
            Elevation = null;
            GPSAccuracy = null;
            GPSVerticalAccuracy = null;
            Heading = null;
            Latitude = null;
            Longitude = null;
            SignalType = null;
        }
    }
}
