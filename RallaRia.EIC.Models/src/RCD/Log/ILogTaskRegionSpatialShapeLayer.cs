/*
 * Extends a spatial shape layer with the time and GPS values of a task region and with factories
 * for further spatial values. Time is exposed as PointTime, Time and UtcTime, all settable, beside
 * read-only start times. The GPS values use the same types that INavigationReference exposes. Each
 * Add method takes an ISpatialValue cascade, and the number-based ones also take a source and a
 * target unit of measure.
 */
using System;
using RallaRia.EIC.SpatialTools;
using RallaRia.EIC.SpatialTools.Dynamics;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface ILogTaskRegionSpatialShapeLayer : ISpatialShapeLayer
    {
        long PointTime { get; set; }

        DateTime StartTime { get; }

        DateTime Time { get; set; }

        DateTime UtcStartTime { get; }

        DateTime UtcTime { get; set; }

        ISpatialValueNumber SpatialValueTime { get; }

        ISpatialLayerLatencyWrapper LatencyWrapper { get; }

        ISpatialValueRepresentationNumber Latitude { get; }

        ISpatialValueRepresentationNumber Longitude { get; }

        ISpatialValueRepresentationNumber DeltaDistance { get; }

        ISpatialValueNumber DeltaTime { get; }

        ISpatialValueRepresentationNumber Heading { get; }

        ISpatialValueRepresentationNumber Elevation { get; }

        ISpatialValueRepresentationNumber GPSAccuracy { get; }

        ISpatialValueRepresentationNumber GPSVerticalAccuracy { get; }

        ISpatialValueDefinedType SignalType { get; }

        ISpatialValueNumber AddSpatialValue(UnitOfMeasure sourceUOM, UnitOfMeasure targetUOM, ISpatialValue spatialValueCascade);

        ISpatialValueNumber AddSpatialICValue(UnitOfMeasure sourceUOM, UnitOfMeasure targetUOM, ISpatialValue spatialValueCascade);

        ISpatialValueInt32 AddSpatialValueInt32(ISpatialValue spatialValueCascade);

        ISpatialValueBool AddSpatialValueBool(ISpatialValue spatialValueCascade);

        ISpatialValueRepresentationNumber AddSpatialValueRepresentationNumber(VariableRepresentation vr, UnitOfMeasure sourceUOM, UnitOfMeasure targetUOM, ISpatialValue spatialValueCascade);

        ISpatialValueDefinedType AddSpatialValueDefinedType(DefinedRepresentation dr, ISpatialValue spatialValueCascade);

        /// <summary>
        /// The new modifier hides the ISpatialShapeLayer members with the same signature. One
        /// public method in an implementing class satisfies both, but explicit implementations
        /// could make calls through the two interfaces behave differently.
        /// </summary>
        new void AddXY(double x, double y);

        new void DataRowComplete();

        new void CompleteQueuing();
    }
}
