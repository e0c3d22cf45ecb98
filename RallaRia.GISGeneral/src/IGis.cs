/*
 * Layer contracts: an attribute description, the base layer that all layer types implement, and an
 * editor for changing shapes. IGisLayerBase gathers lifecycle calls (Create, Open, Save, SaveAs,
 * CloseLayer), shape lookup and iteration, attribute and rate editing, georeferencing from ground
 * control points, and export. IGisEditor exposes BeginEdit, EndEdit and CancelEdit and reports its
 * stage through EditStatus.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.GISGeneral
{ 
	#region Delegate

	/// <summary>
	/// Callback with no arguments and no result, taken by IGisLayerBase.Update.
	/// </summary>
	public delegate void DeleteOldDataMethod();
	#endregion

	/// <summary>
	/// IGisAttribute, this interface is used to implement the attribute for shapes
	/// </summary>
	public interface IGisAttribute
	{
		string Name { get; }
		AttributeType Type { get; }
	}

	#region LayerBase
	/// <summary>
	/// IGisLayerBase, this interface is used to implement the layer, all layers
	/// have to implement this interface
	/// </summary>
	public interface IGisLayerBase : ISpatialShapeLayer
	{
		#region Properties

		List<IGisAttribute> AttributeCollection{ get; }	
		int ID { get; }
		string Name { get; set; }
		IGisLogicalLayer Parent { get; }
		bool IsOpen { get; }
		bool Hidden { get; set; }
		ILayerMoniker Moniker { get; set; }
		IGisLayerStyle Style { get; }
		string LabelAttributeName { get; set; }
		LabelAlignment LabelAlignment { get; set; }
		LabelPosition LabelPosition { get; set; }
		GisExtent GISExtent { get; set; } 
		double Transparency { get; set; } 
		IGisProjection Projection { get; set; }
		double Height { get; }
		double Width { get; }
		ILayerOwner LayerOwner { get; }
		string ColumnName { get; }
		int ZOrder { set; }
		VariableRepresentation Representation { get; set; } 
		VariableNumber FieldArea { get; }
		int NumberOfRows { get; }
		SpatialDataTable LayerData { get; set; }
		bool HasShapes { get; }

		#endregion

		#region Methods
		void RestoreWorldFile();
		/// <summary>
		/// Takes ground control points as an untyped ArrayList and returns a TransformMatrix;
		/// GetGeoReferenceMatrixError takes such a matrix with one GCPonRasterLayer and returns a
		/// double.
		/// </summary>
		TransformMatrix GetGeoReferenceMatrix(System.Collections.ArrayList groundControlPointsOnImage);
		double GetGeoReferenceMatrixError(TransformMatrix matrix, GCPonRasterLayer gcp);
		/// <summary>
		/// Takes a matrix of the kind GetGeoReferenceMatrix returns.
		/// </summary>
		void CorrectImage(TransformMatrix matrix);
		Coordinate GetPixel(double x, double y);
		System.Collections.ArrayList GetDistinctRates(ISpatialValueMetaData spatialValue);
		void SetActive(bool active);
		void Create();
		void Open(ILayerMoniker moniker);
		void CloseLayer();
		void Save();
		bool SetDefaultRates(string attributeName, double defaultRate);
		void SaveAs(ILayerMoniker moniker);
        void Update(DeleteOldDataMethod deleteOldDataMethod);
		bool CompareExtents(IGisLayerBase layer);
		void AddAttribute(string attrName, System.Type attrType);
		void RemoveAttribute(string attrName);
		/// <summary>
		/// The first SetRate assigns a double to one attribute, given a filter attribute and value;
		/// the second takes two attribute and value pairs plus a shape colour.
		/// </summary>
		void SetRate(string filterAttribute, object filterValue, string assignedAttribute, double assignedValue);
		void SetRate(string attrName, object val1, string attrName1,  object val2, Color shapeColor);
		void SetRangeRate(string attrName, object val1, object val2, string attrName1, object val3);
		IGisAttribute GetAttributeByName(string attributeName);
		IGisShape CreateShape(GisShapeType shapeType);
		void Lock();
		void Unlock();
		IGisShape AddShape(IGisShape shape);
		/// <summary>
		/// GetShape overloads look up by id, by map point, by point with a visibility flag, by
		/// point with a precision, by attribute value, and by attribute range, the last returning a
		/// list.
		/// </summary>
		IGisShape GetShape(int shapeId);
		IGisShape GetShape(double x, double y);
		IGisShape GetShape(double x, double y, bool visible);
		IGisShape GetShape(double x, double y, double precision);
		/// <summary>
		/// GetFirstShape comes in unfiltered, bounding-box and attribute-match forms; GetNextShape
		/// takes no arguments, so any position it follows is held by the layer.
		/// </summary>
		IGisShape GetFirstShape();
		IGisShape GetFirstShape(double minX, double minY, double maxX, double maxY);
		IGisShape GetFirstShape(string attribute, string value);
		IGisShape GetNextShape();
		void DeleteShape(int shapeId);
		void Refresh();
		IGisLayerBase Hatch(double x1, double y1, double x2, double y2,
                                    double step, Color color, int width);
        void AddLabel(string label, LabelPosition position, LabelAlignment alignment);
        string ExportAsShapeFile(String basepath);
		/// <summary>
		/// Extra attributes in newAttributes get their values from the AttributeValueProvider,
		/// called with a shape and an attribute name.
		/// </summary>
		void ExportAsShapeFile(string filePath, 
			System.Collections.Generic.List<IGisAttribute> newAttributes, 
			AttributeValueProvider attributeValueprovider);
		void DumpLayer();
		void RemoveScope();
		void ResetScope();
		SpatialDataTable GetAsDataTable();
		void LoadAttributes();
		IGisLayerBase ClipAsNew(IGisLayerBase layer);
		void ApplySymbol(string symbolPath);
		void CopyLayer(IGisLayerBase layer, string scope);
		IGisLayerBase SplitLayer(IGisShape splittingShape);
		void RecalculateExtent();
		IGisShape GetShape(string attribute, object value);
		List<IGisShape> GetShape(string attribute, double minValue, double maxValue);
		IGisShape GetSelectedShape();
		void ExportToImage(String newFilePath);
		IGraphicsList GetGraphicsList(string attributeName);
		IGisLayerBase AddLayerShapes(IGisLayerBase boundary, string attributeName, double defaultRate);
		#endregion
	}
	#endregion

	#region LayerBaseEditor
	/// <summary>
	/// IGisEditor, this interface is used to implement the layer editor
	/// For example: shapelayer have a shape editor to edit shapes
	/// </summary>
	public interface IGisEditor
	{
		IGisLayerStyle Style { get; }
		IGisShape CurrentShape { get; }
		bool HasBowties { get; }
		/// <summary>
		/// BeginEdit takes a shape; EndEdit and RemoveBowties return one.
		/// </summary>
		void BeginEdit(IGisShape shape);
		IGisShape EndEdit();
		void CancelEdit();
		void UnDoEdit();
		IGisShape RemoveBowties();
		void DeletePoint(Coordinate mapPoint);
		void DeletePoint(int position);
		void InsertPoint(int position, Coordinate point);
		EditStatus Status { get; }
		bool CanUndo { get; }
		bool CanRedo { get; }
		bool ShowPointNumber { get; set; }
		event System.EventHandler EditorChanged;
	}



	/// <summary>
	/// Stage reported by IGisEditor.Status; None is zero and so the default value.
	/// </summary>
	public enum EditStatus
	{
		None,
		StartEditing,
		Editing
	}
	#endregion
}
