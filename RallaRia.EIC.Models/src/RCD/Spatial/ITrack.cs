using System.Collections.Generic;

using RallaRia.GISGeneral.Interfaces;


namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// Interface for a track . 
    /// </summary>
    public interface ITrack<T> : ISpatialItem where T : ITrackData
    {
        /// <summary>
        /// Shape File version
        /// </summary>
        ISpatialShapeLayer ShapeLayer { get; set; }

        /// <summary>
        /// Location Slope values.
        /// </summary>
        ISpatialValueByteArray Slope { get; set; }

        /// <summary>
        /// Location of the refPoint for the track. 
        /// </summary>
        ISpatialPoint RefPoint { get; set; }

        /// <summary>
        /// Each entry is a typed segment from an A point to a B point, while RefPoint anchors the
        /// whole track.
        /// </summary>
        IList<T> TrackData { get; set; }
    }
}
