/*
 * Ditch shapes carrying elevation and signal type, each both as a column and as a spatial value,
 * plus the Guids of the ditch track and its data set.
 */
using System;

using RallaRia.GISGeneral.Interfaces;

using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IDitchData : ISpatialItem
    {
        ISpatialShapeLayer ShapeLayer { get; set; }
        VariableRepresentationColumn ElevationColumn { get; set; }
        ISpatialValueRepresentationNumber ElevationSpatialValue { get; set; }
        DefinedTypeColumn SignalTypeColumn { get; set; }
        ISpatialValueDefinedType SignalTypeSpatialValue { get; set; }
        
        Guid DitchTrackID { get; set; }
        Guid DitchTrackDataSetID { get; set; }
    }
}
