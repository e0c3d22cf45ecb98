/*
 * Logical layer that groups base layers under one owner, name and representation, and is both a
 * shape iterator and disposable. It carries display defaults, projection, extent, ranged and
 * discrete legends and an interpolator, and offers opening from monikers, legend application,
 * aggregation of spatial values and shape-file export.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.GISGeneral
{
	/// <summary>
	/// Summary description for IGisLogicalLayer.
	/// </summary>
	public interface IGisLogicalLayer : IShapeIterator, IDisposable
	{
		#region Public Properties

		SpatialDataTable LayerData { get; }

		ILayerOwner LayerOwner
		{
			get;
            set;
		}

		List<IGisAttribute> AttributesCollection
		{
			get;
		}

		String Name
		{
			get;
			set;
		}

		bool CanBeViewed
		{
			get;
		}

		VariableRepresentation Representation
		{
			get;
			set;
		}

		VariableRepresentation LegendRepresentation
		{
			get;
			set;
		}

		string PrimaryColumnName
		{
			get;
		}

		/// <summary>
		/// Holds the IGisLayerBase instances; Add takes one of that type and Open takes an array of
		/// monikers, returning an int.
		/// </summary>
		IGisLayerBase[] Layers
		{
			get;
		}

		bool ValidSpatialData
		{
			get;
		}

		bool ValidSupportingData
		{
			get;
		}

		bool Hidden
		{
			get;
			set;
		}

		LayerPattern DefaultPattern
		{
			get;
			set;
		}

		int DefaultOutlineWidth
		{
			get;
			set;
		}

		LogicalLayerType LayerType
		{
			get;
			set;
		}

		IGisProjection Projection
		{
			get;
		}

		GisExtent Extent
		{
			get;
		}

		IGisRangedLegendCollection LegendCollection
		{
			get;
		}

		IGisDiscreteLegendCollection DiscreteLegendCollection
		{
			get;
		}
	
		IGisMapControlBase MapControl
		{
			get;
		}

		string BoundaryBusinessObjectName
		{
			get;
		}

		double Transparency
		{
			get;
			set;
		}

		int ZOrder
		{
			get;
			set;
		}

		object Tag
		{
			get;
			set;
		}

		ISpatialInterpolator Interpolator
		{
			get;
			set;
		}

		#endregion

		#region Public	Methods
		List<SpatialValueType> GetAllApplicableSpatialValueTypes();

		void RefreshLayer();

		IGisAttribute LocateAttributeByName(string attributeName);

		System.Drawing.Bitmap GetAsBitMap(int bitMapWidth, int bitMapHeight);

		ArrayList GetAllSpatialValues();

		ISpatialValueMetaData GetSpatialValueMetaData(Representation representation);

		object GetAggregatedSpatialValue(SpatialValueType spatialValueType);

		/// <summary>
		/// One overload limits aggregation to the listed spatial value types; the other takes only
		/// filters, and both return AggregatedData.
		/// </summary>
		AggregatedData GetAggregatedSpatialValues(List<SpatialValueType> spatialValueType, List<ISpatialFilter> filters);

		AggregatedData GetAggregatedSpatialValues(List<ISpatialFilter> filters);
		
		ArrayList GetDistinctRates();

		void CloseLayer();

		void EnsureOpened();

		int Open(ILayerMoniker[] monikers);

		void Add(IGisLayerBase layer);

		/// <summary>
		/// ApplyDiscreteLegends has forms with and without a representation attribute name, while
		/// ApplyLegends always takes one.
		/// </summary>
		void ApplyConditionalLegends();

		void ApplyDiscreteLegends();

		void ApplyDiscreteLegends(string representationAttributeName);

		void ApplyLegends(string representationAttributeName);

		void SaveLegends();

		void ToggleWireframe();

		void ExportAsShapeFile(string filePath, 
			System.Collections.Generic.List<IGisAttribute> newAttributes, 
			AttributeValueProvider attributeValueProvider);

		/// <summary>
		/// Same as the previous export, plus a collection of spatial values.
		/// </summary>
		void ExportAsShapeFile(string filePath,
			System.Collections.Generic.List<IGisAttribute> newAttributes,
			AttributeValueProvider attributeValueProvider,
			System.Collections.ICollection spatialValues);

        /// <summary>
        /// Reports through the ShapeChangedDelegate callback and returns a ShapeProcessResult.
        /// </summary>
        ShapeProcessResult ScanShapes(ShapeChangedDelegate callback);

		void SetDirty(PropertyEditType type);

        VariableNumber GetCoveredArea(IGisRangedLegend gisLegend);
		#endregion
	}
}
