using System;

using RallaRia.RepresentationSystem;
using RallaRia.GISGeneral.Interfaces;


namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// ITrackData
    /// </summary>
    public interface ITrackData : INamedEntity<Guid>
    {
        /// <summary>
        /// APoint
        /// </summary>
        ISpatialPoint APoint { get; set; }

        /// <summary>
        /// BPoint
        /// </summary>
        ISpatialPoint BPoint { get; set; }

        /// <summary>
        /// NumberOfSegments
        /// </summary>
        Int64 NumberOfSegments { get; set; }

        /// <summary>
        /// ShapeLayer
        /// </summary>
        ISpatialShapeLayer ShapeLayer { get; set; }

        /// <summary>
        /// Slope
        /// </summary>
        ISpatialValueDouble Slope { get; set; }

        /// <summary>
        /// MBR
        /// </summary>
        IMBR MBR { get; set; }

        /// <summary>
        /// SignalType
        /// </summary>
        DefinedTypeValue SignalType { get; set; }

        /// <summary>
        /// Heading
        /// </summary>
        VariableNumber Heading { get; set; }

        /// <summary>
        /// EastShiftComponent
        /// </summary>
        VariableNumber EastShiftComponent { get; set; }

        /// <summary>
        /// NorthShiftComponent
        /// </summary>
        VariableNumber NorthShiftComponent { get; set; }

        /// <summary>
        /// ImportSpatialLayer
        /// </summary>
        void ImportSpatialLayer();

        /// <summary>
        /// ExportSpatialLayer
        /// </summary>
        void ExportSpatialLayer();
    }
}
