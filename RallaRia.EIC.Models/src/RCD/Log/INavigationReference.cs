/*
 * Describes a navigation reference point whose GPS quantities each appear three ways: the log
 * column, its representation and the spatial value, such as LatitudeColumn, LatitudeRepresentation
 * and Latitude. Signal type uses defined-type forms instead of variable representations, and
 * DeltaTime has only a spatial value. VerticalOffset comes from IEquipmentReferencePoint.
 */
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface INavigationReference : IEquipmentReferencePoint, Setup.IReferencePoint
    {
        DefinedTypeColumn SignalTypeColumn { get; }

        VariableRepresentationColumn LatitudeColumn { get; }

        VariableRepresentationColumn LongitudeColumn { get; }

        VariableRepresentationColumn HeadingColumn { get; }

        VariableRepresentationColumn DeltaDistanceColumn { get; }

        VariableRepresentationColumn ElevationColumn { get; }

        VariableRepresentationColumn GPSAccuracyColumn { get; }

        VariableRepresentationColumn GPSVerticalAccuracyColumn { get; }

        DefinedRepresentation SignalTypeRepresentation { get; }

        VariableRepresentation LatitudeRepresentation { get; }

        VariableRepresentation LongitudeRepresentation { get; }

        VariableRepresentation HeadingRepresentation { get; }

        VariableRepresentation DeltaDistanceRepresentation { get; }

        VariableRepresentation ElevationRepresentation { get; }

        VariableRepresentation GPSAccuracyRepresentation { get; }

        VariableRepresentation GPSVerticalAccuracyRepresentation { get; }

        DefinedTypeValue NavigationType { get; }

        ISpatialValueDefinedType SignalType { get; }

        /// <summary>
        /// These spatial values share their types with those on ILogTaskRegionSpatialShapeLayer, so
        /// code can read either source the same way.
        /// </summary>
        ISpatialValueRepresentationNumber Latitude { get; }

        ISpatialValueRepresentationNumber Longitude { get; }

        ISpatialValueRepresentationNumber Heading { get; }

        ISpatialValueRepresentationNumber DeltaDistance { get; }

        ISpatialValueNumber DeltaTime { get; }

        ISpatialValueRepresentationNumber Elevation { get; }

        ISpatialValueRepresentationNumber GPSAccuracy { get; }

        ISpatialValueRepresentationNumber GPSVerticalAccuracy { get; }
    }
}
