using RallaRia.EIC.SpatialTools.Dynamics;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.Models.RCD.ContractorDoc
{
    /// <summary>
    /// A layer of spatial values for transport logs.
    /// </summary>
    public interface ITransportLogBlockSpatialShapeLayer : ISpatialShapeLayer
    {
        // This provices and interface for an application to attempt to smooth out latency.
        // It is a consumer as of yet of this functionality.
        ISpatialLayerLatencyWrapper LatencyWrapper { get; }

        ISpatialValueRepresentationNumber Latitude { get; }
        ISpatialValueRepresentationNumber Longitude { get; }
        ISpatialValueRepresentationNumber DeltaDistance { get; }
        ISpatialValueNumber DeltaTime { get; } // TimeSpan, later should be its own DateTime (or DataTime RepSys representation)

        ISpatialValueNumber SpatialValueTime { get; }

        /// <summary>
        /// The cascade argument links the new value to an existing one.
        /// </summary>
        ISpatialValueNumber AddSpatialValue(UnitOfMeasure sourceUOM, UnitOfMeasure targetUOM, ISpatialValue spatialValueCascade);

        ISpatialValueRepresentationNumber AddSpatialValueRepresentationNumber(VariableRepresentation vr, UnitOfMeasure sourceUOM,
            UnitOfMeasure targetUOM, ISpatialValue spatialValueCascade);

        ISpatialValueDefinedType AddSpatialValueDefinedType(DefinedRepresentation dr, ISpatialValue spatialValueCascade);

        /// <summary>
        /// Adds a position for the current row.
        /// </summary>
        void AddXY(double x, double y);

        /// <summary>
        /// Ends the current data row.
        /// </summary>
        void DataRowComplete();

        /// <summary>
        /// Ends queueing once all rows have been added.
        /// </summary>
        void CompleteQueuing();
    }
}
