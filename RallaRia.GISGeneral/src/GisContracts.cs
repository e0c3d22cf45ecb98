using System;
using RallaRia.RepresentationSystem;

// The contract types of the outside map engine that the IGis*/ICanvas interfaces name. The engine
// (the map control, its shapes, figures and projections) implements them; this assembly only holds
// the names, with the members that code in the repository calls.
namespace RallaRia.GISGeneral
{
	public interface IGisShape { }
	public interface IJDFigure { }
	public interface IGraphicsList { }
	public interface ILayerOwner { }
	public interface IGisMapControlBase { }
	public interface ISpatialInterpolator { }
	public interface ISpatialValueMetaData { }

	/// <summary>Names a stored layer; Column is its value column.</summary>
	public interface ILayerMoniker
	{
		string Column { get; }
	}

	/// <summary>Projection of a layer; Zone is its UTM zone number.</summary>
	public interface IGisProjection
	{
		int Zone { get; }
	}

	/// <summary>A legend entry for the values from FilterMin to FilterMax.</summary>
	public interface IGisRangedLegend : IGisLegend
	{
		VariableNumber FilterMin { get; }
		VariableNumber FilterMax { get; }
	}

	public interface IGisRangedLegendCollection : System.Collections.ICollection { }

	/// <summary>Georeferencing transform of an image layer.</summary>
	public class TransformMatrix { }

	/// <summary>Outline pen of a layer or legend.</summary>
	public class LayerPen { }

	public enum LayerPattern { Solid }
	public enum LabelPosition { MiddleCenter }
	public enum LabelAlignment { }
	public enum LayerChangeType { }
	public enum LogicalLayerType { }
	public enum MapTypes { }
	public enum MenuItemsShow { }
	public enum ToolType { }
	public enum PropertyEditType { }
	public enum ShapeProcessResult { }

	/// <summary>Spatial value kinds; the names are matched against column names.</summary>
	public enum SpatialValueType { ElapsedTime, LoadType }

	public delegate void SelectionChangedHandler(object sender, SelectionChangedEventArgs e);
	public delegate void NewFigureAddedHandler(object sender, IJDFigure figure);
	public delegate void ShapeChangedDelegate(IGisShape shape);
}
