using System;
using System.Collections.Generic;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.GISGeneral.Interfaces;
namespace RallaRia.EIC.SpatialTools.Dynamics
{
	/// <summary>
	/// Shape layer that also accepts values per time step and queues them. Time, forward shift and
	/// queuing decide when a row becomes a shape.
	/// </summary>
	public interface ISpatialLayerLatencyWrapper : ISpatialShapeLayer
	{
		/// <summary>
		/// Sets the position for the row being built.
		/// </summary>
		void AddXY(double x, double y);
		/// <summary>
		/// Each Add method registers one column value for the layer. The cascade argument links the
		/// new value to an existing value that feeds it.
		/// </summary>
		ISpatialValueDefinedType AddSpatialValueDefinedType(DefinedRepresentation representation, ISpatialValue spatialValueCascade);
		/// <summary>
		/// The IC variants are a separate set of registrations and are kept apart from the plain
		/// ones above.
		/// </summary>
		ISpatialValueDefinedType AddSpatialICValueDefinedType(DefinedRepresentation representation, ISpatialValue spatialValueCascade);
		/// <summary>
		/// The source unit is the unit of the incoming number and the target unit is the one stored
		/// in the layer.
		/// </summary>
		ISpatialValueRepresentationNumber AddSpatialValueRepresentationNumber(VariableRepresentation representation, UnitOfMeasure uomSource, UnitOfMeasure uomTarget, ISpatialValue spatialValueCascade);
		ISpatialValueRepresentationNumber AddSpatialICValueRepresentationNumber(VariableRepresentation representation, UnitOfMeasure uomSource, UnitOfMeasure uomTarget, ISpatialValue spatialValueCascade);
		ISpatialValueNumber AddSpatialValue(UnitOfMeasure uomSource, UnitOfMeasure uomTarget, ISpatialValue spatialValueCascade);
		ISpatialValueNumber AddSpatialICValue(UnitOfMeasure uomSource, UnitOfMeasure uomTarget, ISpatialValue spatialValueCascade);
		ISpatialValueInt32 AddSpatialValueInt32(ISpatialValue spatialValueCascade);
		ISpatialValueInt32 AddSpatialICValueInt32(ISpatialValue spatialValueCascade);
		ISpatialValueBool AddSpatialValueBool(ISpatialValue spatialValueCascade);
		ISpatialValueDouble AddSpatialValueDouble(ISpatialValue spatialValueCascade);
		/// <summary>
		/// Flushes what has been queued so far. DataRowComplete calls this as well.
		/// </summary>
		void CompleteQueuing();
		/// <summary>
		/// Timestamp of the current row. Queued values are matched against it.
		/// </summary>
		Int64 Time { get; set; }
		void SetForwardShift();

		/// <summary>
		/// Completes and closes the datarow. CompleteQueuing will be called.
		/// </summary>
		void DataRowComplete();

		/// <summary>
		/// Turns a per-second value and a distance into a per-area value.
		/// </summary>
		ComputePerAreaFilter CreatePerAreaFilter(ISpatialValue spatialValuePerSecond, ISpatialValue spatialValueDistance);
		/// <summary>
		/// Tracks changes of a single status value over time.
		/// </summary>
		StatusTransitionFilter CreateStatusTransitionFilter(ISpatialValue spatialValueStatus);
		/// <summary>
		/// Like the status filter above, but with one status value per section.
		/// </summary>
		MultiSectionTransitionFilter CreateMultiSectionStatusTransitionFilter(ISpatialValue spatialValueStatus, ICollection<ISpatialSection> sections);

		/// <summary>
		/// Set the default log interval
		/// </summary>
		/// <param name="logInterval">the logInterval</param>
		void SetLogInterval(INumber logInterval);

		/// <summary>
		/// creates a harvestDataFilter
		/// </summary>
		/// <param name="svHarvest">the place where the data will be stored</param>
		/// <param name="svStatus">the ispatialvalue indicating the status</param>
		/// <param name="svDistance">the ispatialvalue with the distance information</param>
		/// <param name="width">the width of the harvestController</param>
		IHarvestDataFilter CreateHarvestDataFilter(ISpatialValue svHarvest, ISpatialValue svStatus, ISpatialValue svDistance, INumber width);

		/// <summary>
		/// creates a harvestdatafilter with multisections
		/// </summary>
		/// <param name="svHarvest">the place where the data will be stored</param>
		/// <param name="svDistance">the ispatialvalue with the distance information</param>
		/// <param name="sections">a list with sections</param>
		IHarvestDataFilter CreateMultiSectionHarvestDataFilter(ISpatialValue svHarvest, ISpatialValue svDistance, ICollection<ISpatialSection> sections);
	}

	/// <summary>
	/// Callback that receives one data value instance when a status is applied.
	/// </summary>
	public delegate void SetStatus(DataValueInstance dvi);
}
