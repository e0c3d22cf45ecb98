namespace RallaRia.VALVIDEX.ModelsImpl.RCD
{
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO;
	using System;
	using RallaRia.VALVIDEX.Models.RCD.Spatial;
	using RallaRia.VALVIDEX.Models.RCD;
	using RallaRia.VALVIDEX.SpatialTools.ImportExport.RCD;
	using RallaRia.EIC.Tools;
	using RallaRia.EIC.Tools.UI.Converters;
	using RallaRia.GISGeneral.Interfaces;
	using RallaRia.RepresentationSystem;

	[Serializable]
	[TypeConverterAttribute(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:Base")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	public class ABCurveType : SpatialItem, RallaRia.VALVIDEX.Models.RCD.Spatial.IABCurve
	{
		
		private const int _headingRepTag = 73;

		private const int _eastShiftComponentRepTag = 127;

		private const int _northShiftComponentRepTag = 128;

		private bool _fieldIDRequired;
		
		private System.Guid _fieldID;
		
		private RallaRia.GISGeneral.Interfaces.ISpatialValueDouble _slope;

		[System.Xml.Serialization.XmlElementAttribute()]
		public VariableRepresentationValueType vrEastShiftComponent;
		
		[System.Xml.Serialization.XmlElementAttribute()]
		public VariableRepresentationValueType vrNorthShiftComponent;
		
		[System.Xml.Serialization.XmlElementAttribute("APoint")]
		public Point _APoint;
		
		[System.Xml.Serialization.XmlElementAttribute("BPoint")]
		public Point _BPoint;

		[System.Xml.Serialization.XmlElementAttribute()]
		public VariableRepresentationValueType vrHeading;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string name;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public ulong numberOfSegments;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool numberOfSegmentsSpecified;

		public ABCurveType()
		{
		}

		public ABCurveType(string cardPath, Guid id, Guid hostID, IMBR mbr)
			: base(cardPath, id, hostID, string.Empty, mbr)
		{
			this.FileName = GetFileName();
		}

		#region IABCurve Members

		[XmlIgnoreAttribute()]
		[DisplayName("Number of Segments")]
		public long NumberOfSegments 
		{
			get
			{
				return this.numberOfSegmentsSpecified ? (long)this.numberOfSegments : -1L;
			}
			set
			{
				if (value < 0L)
				{
					throw new ArgumentOutOfRangeException("NumberOfSegments");
				}
				this.numberOfSegments = (ulong)value;
				this.numberOfSegmentsSpecified = true;
				SignalChange();
			}
		}

		[XmlIgnoreAttribute()]
		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				ModelUtil.ValidateNameString(value);
				this.name = value;
				SignalChange();
			}
		}

		[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnoreAttribute()]
		public VariableNumber Heading
		{
			get
			{
				return ModelUtil.ToVariableNumber(this.vrHeading);
			}
			set
			{
				ModelUtil.CheckForNullReference(value, "Heading");
				ModelUtil.CheckRepresentationDomain(value, ABCurveType._headingRepTag, "Heading");
				ModelUtil.SetValue(ref this.vrHeading, value);
				SignalChange();
			}
		}

		[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("East Shift Component")]
		[XmlIgnoreAttribute()]
		public VariableNumber EastShiftComponent
		{
			get
			{
				return ModelUtil.ToVariableNumber(this.vrEastShiftComponent);
			}
			set
			{
				ModelUtil.CheckForNullReference(value, "EastShiftComponent");
				ModelUtil.CheckRepresentationDomain(value, ABCurveType._eastShiftComponentRepTag, "EastShiftComponent");
				ModelUtil.SetValue(ref this.vrEastShiftComponent, value);
				SignalChange();
			}
		}

		[XmlIgnoreAttribute()]
		[DisplayName("North Shift Component")]
		[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableNumber NorthShiftComponent
		{
			get
			{
				return ModelUtil.ToVariableNumber(this.vrNorthShiftComponent);
			}
			set
			{
				ModelUtil.CheckForNullReference(value, "NorthShiftComponent");
				ModelUtil.CheckRepresentationDomain(value, ABCurveType._northShiftComponentRepTag, "NorthShiftComponent");
				ModelUtil.SetValue(ref this.vrNorthShiftComponent, value);
				SignalChange();
			}
		}

		[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnoreAttribute()]
		public ISpatialPoint APoint
		{
			get
			{
				return this._APoint;
			}
			set
			{
				ModelUtil.CheckForNullReference(value, "APoint");
				this._APoint = RallaRia.VALVIDEX.ModelsImpl.RCD.Point.ConvertFrom(value);
				SignalChange();
			}
		}

		[XmlIgnoreAttribute()]
		[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ISpatialPoint BPoint
		{
			get
			{
				return this._BPoint;
			}
			set
			{
				ModelUtil.CheckForNullReference(value, "BPoint");
				this._BPoint = RallaRia.VALVIDEX.ModelsImpl.RCD.Point.ConvertFrom(value);
				SignalChange();
			}
		}

		[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("Shape Layer")]
		[XmlIgnoreAttribute()]
		public ISpatialShapeLayer ShapeLayer
		{
			get
			{
				return this.SpatialLayer as ISpatialShapeLayer;
			}
			set
			{
				ModelUtil.CheckForNullReference(value, "ShapeLayer");
				this.SpatialLayer = value;
			}
		}

		[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnoreAttribute()]
		public ISpatialValueDouble Slope
		{
			get
			{
				return _slope;
			}
			set
			{
				_slope = value;
				SignalChange();
			}
		}

		[XmlIgnoreAttribute()]
		[Browsable(false)]
		internal Guid FieldID
		{
			get
			{
				return _fieldID;
			}
			set
			{
				_fieldID = value;
				SignalChange();
			}
		}

		public override void ImportSpatialLayer()
		{
			string spatialFilePath = GetSpatialFilePath();
			string str = spatialFilePath + ShapeFileExtension;
			if (IsValidSpatialFile(str))
			{
				ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(spatialFilePath, null, SpatialShapeLayerType.Contour, true, ref _slope, true);
			}
		}

		public override void ExportSpatialLayer()
		{
			RCDSpatialLayerExporter.ExportShapeAsPoints(GetSpatialFilePath(), ShapeLayer, ref _slope, null, LayerExportMethod.Carbon, true);
		}

		public void SetReferences(IFieldABCurveStream stream)
		{
			base.SetReferences(stream);
			if (this._APoint != null)
			{
				this._APoint.SetReferences();
			}
			if (this._BPoint != null)
			{
				this._BPoint.SetReferences();
			}

			CheckRequiredRepresentations();
			this._fieldIDRequired = true;
			if (stream.Field != null)
			{
				this._fieldID = stream.Field.ID;
			}
		}

		public void SetReferences(IGlobalABCurveStream stream)
		{
			base.SetReferences(stream);
			if (this._APoint != null)
			{
				this._APoint.SetReferences();
			}
			if (this._BPoint != null)
			{
				this._BPoint.SetReferences();
			}

			CheckRequiredRepresentations();
		}

		public override bool ValidateReferences(ICollection<string> errors)
		{
			if (!base.ValidateReferences(errors))
			{
				return false;
			}

			if (_fieldIDRequired && _fieldID == Guid.Empty)
			{
				errors.Add(ModelUtil.FormatErrorString(ID.ToString(), "IABCurve", "Missing field ID."));
				return false;
			}

			if (vrEastShiftComponent == null)
			{
				errors.Add(ModelUtil.FormatErrorString("IABCurve", string.Format(ModelsImpl.ParamIsNullErrorFmt, "EastShiftComponent")));
				return false;
			}
			if (vrNorthShiftComponent == null)
			{
				errors.Add(ModelUtil.FormatErrorString("IABCurve", string.Format(ModelsImpl.ParamIsNullErrorFmt, "NorthShiftComponent")));
				return false;
			}
			if (vrHeading == null)
			{
				errors.Add(ModelUtil.FormatErrorString("IABCurve", string.Format(ModelsImpl.ParamIsNullErrorFmt, "Heading")));
				return false;
			}
			if (ShapeLayer == null)
			{
				errors.Add(ModelUtil.FormatErrorString(ID.ToString(), "IABCurve", string.Format(ModelsImpl.ParamIsNullErrorFmt, "ShapeLayer")));
				return false;
			}
			if (!ModelUtil.CheckRepresentationDomain(EastShiftComponent, ABCurveType._eastShiftComponentRepTag))
			{
				errors.Add(ModelUtil.FormatErrorString("IABCurve.EastShiftComponent", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetVariableRepresentation(EastShiftComponent), ModelUtil.GetRepresentationDomainFor(ABCurveType._eastShiftComponentRepTag))));
				return false;
			}
			if (!ModelUtil.CheckRepresentationDomain(NorthShiftComponent, ABCurveType._northShiftComponentRepTag))
			{
				errors.Add(ModelUtil.FormatErrorString("IABCurve.NorthShiftComponent", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetVariableRepresentation(NorthShiftComponent), ModelUtil.GetRepresentationDomainFor(ABCurveType._northShiftComponentRepTag))));
				return false;
			}
			if (!ModelUtil.CheckRepresentationDomain(Heading, ABCurveType._headingRepTag))
			{
				errors.Add(ModelUtil.FormatErrorString("IABCurve.Heading", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetVariableRepresentation(Heading), ModelUtil.GetRepresentationDomainFor(ABCurveType._headingRepTag))));
				return false;
			}

			return true;
		}

		#endregion

		public override FileInfo[] GetAssociatedFiles()
		{
			return new FileInfo[] { base.GetAssociatedFiles()[1] };
		}

		internal static void Set(ABCurveType toSet, ABCurveType toCopy)
		{
			SpatialItem.Set(toSet, toCopy);
			toSet._fieldID = toCopy._fieldID;
			toSet._slope = toCopy._slope;
			toSet._APoint = toCopy._APoint != null ? RallaRia.VALVIDEX.ModelsImpl.RCD.Point.ConvertFrom(toCopy._APoint) : null;
			toSet._BPoint = toCopy._BPoint != null ? RallaRia.VALVIDEX.ModelsImpl.RCD.Point.ConvertFrom(toCopy._BPoint) : null;
			toSet.name = toCopy.name;
			toSet.vrEastShiftComponent = toCopy.vrEastShiftComponent;
			toSet.vrHeading = toCopy.vrHeading;
			toSet.vrNorthShiftComponent = toCopy.vrNorthShiftComponent;
			toSet.numberOfSegments = toCopy.numberOfSegments;
			toSet.numberOfSegmentsSpecified = toCopy.numberOfSegmentsSpecified;
		}

		internal static ABCurveType ConvertFrom(IABCurve curve)
		{
			ABCurveType aBCurveType = new ABCurveType();
			ABCurveType.Set(aBCurveType, (ABCurveType)curve);
			return aBCurveType;
		}

		private string GetFileName()
		{
			return string.Format("ABCurve{0}", ModelUtil.GuidToString(this.ID));
		}

		protected override string GetSpatialFilePath()
		{
			if (this._fieldID != Guid.Empty)
			{
				return System.IO.Path.Combine(System.IO.Path.Combine(this.CardPath, ModelUtil.GuidToString(this._fieldID, true)), this.FileName);
			}
			return System.IO.Path.Combine(this.CardPath, this.FileName);
		}

		private void CheckRequiredRepresentations()
		{
			ModelUtil.CheckRequiredRepresentation(vrEastShiftComponent);
			ModelUtil.CheckRequiredRepresentation(vrNorthShiftComponent);
			ModelUtil.CheckRequiredRepresentation(vrHeading);
		}
	}
}
