using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.RepresentationSystem;
using RallaRia.EIC.Tools.UI.Converters;
using RallaRia.GISGeneral.Interfaces;
namespace RallaRia.EIC.ModelsImpl.RCD
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:LogFile")]
	[System.ComponentModel.DesignerCategory("code")]	  
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public class InitialBlockTypeEquipmentConfigurationNavigationReference : EquipmentReferencePointType, INavigationReference
	{
		private DefinedTypeValue _navigationType;
		private ISpatialValueDefinedType _signalSV;
		private ISpatialValueNumber _timeSV;
		private ISpatialValueRepresentationNumber _latitudeSV;
		private ISpatialValueRepresentationNumber _longitudeSV;
		private ISpatialValueRepresentationNumber _headingSV;
		private ISpatialValueRepresentationNumber _distanceSV;
		private ISpatialValueRepresentationNumber _elevationSV;
		private ISpatialValueRepresentationNumber _gpsAccuracySV;
		private ISpatialValueRepresentationNumber _gpsVerticalAccuracySV;

    [XmlElement]
    public VariableRepresentationColumn vrLatitude;

    [XmlElement]
    public VariableRepresentationColumn vrLongitude;

    [XmlElement]
    public VariableRepresentationColumn vrHeading;

    [XmlElement]
    public VariableRepresentationColumn vrDeltaDistance;

    [XmlElement]
    public VariableRepresentationColumn vrElevation;

    [XmlElement]
    public DefinedTypeRepresentationValue dtNavigationType;

    [XmlElement]
    public DefinedTypeRepresentationColumn dtSignalType;

    [XmlElement]
    public VariableRepresentationColumn vrGPSAccuracy;

    [XmlElement]
    public VariableRepresentationColumn vrGPSVerticalAccuracy;

	[XmlIgnore]
	[DisplayName("Navigation Type")]
	public DefinedTypeValue NavigationType
    {
        get { 
			return _navigationType;
        }
    }

	[XmlIgnore]
	[DisplayName("Signal Type")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public DefinedTypeColumn SignalTypeColumn
    {
        get { 
			return ModelUtil.Unpack(dtSignalType);
        }
    }

	[XmlIgnore]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public RallaRia.RepresentationSystem.VariableRepresentationColumn LatitudeColumn
    {
        get { 
			return ModelUtil.Unpack(vrLatitude);
        }
    }

	[XmlIgnore]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public RallaRia.RepresentationSystem.VariableRepresentationColumn LongitudeColumn
    {
        get { 
			return ModelUtil.Unpack(vrLongitude);
        }
    }

	[XmlIgnore]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public RallaRia.RepresentationSystem.VariableRepresentationColumn HeadingColumn
    {
        get { 
			return ModelUtil.Unpack(vrHeading);
        }
    }

	[XmlIgnore]
	[DisplayName("Delta Distance")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public RallaRia.RepresentationSystem.VariableRepresentationColumn DeltaDistanceColumn
    {
        get { 
			return ModelUtil.Unpack(vrDeltaDistance);
        }
    }

	[XmlIgnore]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public RallaRia.RepresentationSystem.VariableRepresentationColumn ElevationColumn
    {
        get { 
			return ModelUtil.Unpack(vrElevation);
        }
    }

	[XmlIgnore]
	[DisplayName("GPS Accuracy")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public RallaRia.RepresentationSystem.VariableRepresentationColumn GPSAccuracyColumn
    {
        get { 
			return ModelUtil.Unpack(vrGPSAccuracy);
        }
    }

	[XmlIgnore]
	[DisplayName("GPS Vertical Accuracy")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public RallaRia.RepresentationSystem.VariableRepresentationColumn GPSVerticalAccuracyColumn
    {
        get { 
			return ModelUtil.Unpack(vrGPSVerticalAccuracy);
        }
    }

	[XmlIgnore]
	[DisplayName("Signal Type Represenation")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public DefinedRepresentation SignalTypeRepresentation
    {
        get { 
			return ModelUtil.GetRep(dtSignalType);
        }
    }

	[XmlIgnore]
	[DisplayName("Latitude Represenation")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public VariableRepresentation LatitudeRepresentation
    {
        get { 
			return ModelUtil.GetRep(vrLatitude);
        }
    }

	[XmlIgnore]
	[DisplayName("Longitude Representation")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public VariableRepresentation LongitudeRepresentation
    {
        get { 
			return ModelUtil.GetRep(vrLongitude);
        }
    }

	[XmlIgnore]
	[DisplayName("Heading Representation")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public VariableRepresentation HeadingRepresentation
    {
        get { 
			return ModelUtil.GetRep(vrHeading);
        }
    }

	[XmlIgnore]
	[DisplayName("Delta Distance Representation")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public VariableRepresentation DeltaDistanceRepresentation
    {
        get { 
			return ModelUtil.GetRep(vrDeltaDistance);
        }
    }

	[XmlIgnore]
	[DisplayName("Elevation Representation")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public VariableRepresentation ElevationRepresentation
    {
        get { 
			return ModelUtil.GetRep(vrElevation);
        }
    }

	[XmlIgnore]
	[DisplayName("GPS Accuracy Representation")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public VariableRepresentation GPSAccuracyRepresentation
    {
        get { 
			return ModelUtil.GetRep(vrGPSAccuracy);
        }
    }

	[XmlIgnore]
	[DisplayName("GPS Vertical Accuracy Representation")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public VariableRepresentation GPSVerticalAccuracyRepresentation
    {
        get { 
			return ModelUtil.GetRep(vrGPSVerticalAccuracy);
        }
    }

	[XmlIgnore]
	[DisplayName("Signal Type Spatial Value")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public ISpatialValueDefinedType SignalType
    {
        get { 
			return _signalSV;
        }
        set
		{
			_signalSV = value;
		}
    }

	[XmlIgnore]
	[DisplayName("Latitude Spatial Value")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public ISpatialValueRepresentationNumber Latitude
    {
        get { 
			return _latitudeSV;
        }
        set
		{
			_latitudeSV = value;
		}
    }

	[XmlIgnore]
	[DisplayName("Longitude Spatial Value")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public ISpatialValueRepresentationNumber Longitude
    {
        get { 
			return _longitudeSV;
        }
        set
		{
			_longitudeSV = value;
		}
    }

	[XmlIgnore]
	[DisplayName("Heading Spatial Value")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public ISpatialValueRepresentationNumber Heading
    {
        get { 
			return _headingSV;
        }
        set
		{
			_headingSV = value;
		}
    }

	[XmlIgnore]
	[DisplayName("Delta Distance Spatial Value")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public ISpatialValueRepresentationNumber DeltaDistance
    {
        get { 
			return _distanceSV;
        }
        set
		{
			_distanceSV = value;
		}
    }

	[XmlIgnore]
	[DisplayName("Delta Time Spatial Value")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public ISpatialValueNumber DeltaTime
    {
        get { 
			return _timeSV;
        }
        set
		{
			_timeSV = value;
		}
    }

	[XmlIgnore]
	[DisplayName("Elevation Spatial Value")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public ISpatialValueRepresentationNumber Elevation
    {
        get { 
			return _elevationSV;
        }
        set
		{
			_elevationSV = value;
		}
    }

	[XmlIgnore]
	[DisplayName("GPS Accuracy Spatial Value")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public ISpatialValueRepresentationNumber GPSAccuracy
    {
        get { 
			return _gpsAccuracySV;
        }
        set
		{
			_gpsAccuracySV = value;
		}
    }

	[XmlIgnore]
	[DisplayName("GPS Vertical Accuracy Spatial Value")]
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public ISpatialValueRepresentationNumber GPSVerticalAccuracy
    {
        get { 
			return _gpsVerticalAccuracySV;
        }
        set
		{
			_gpsVerticalAccuracySV = value;
		}
    }

        public override void SetReferences()
        {
			base.SetReferences();
            _navigationType = ModelUtil.Unpack(dtNavigationType);

            ModelUtil.Prepare(dtNavigationType);
            ModelUtil.Prepare(dtSignalType);
            ModelUtil.Prepare(vrDeltaDistance);
            ModelUtil.Prepare(vrElevation);
            ModelUtil.Prepare(vrGPSAccuracy);
            ModelUtil.Prepare(vrGPSVerticalAccuracy);
            ModelUtil.Prepare(vrHeading);
            ModelUtil.Prepare(vrLatitude);
            ModelUtil.Prepare(vrLongitude);
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            if (!base.ValidateReferences(errors))
            {
                return false;
            }
            return true;
        }
    }

}
