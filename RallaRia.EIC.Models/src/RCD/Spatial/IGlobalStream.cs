
/*
 * A stream of guidance lines: curved track lines, AB lines and circle tracks.
 */
using System;
using System.Collections.Generic;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IGlobalStream : IRcdStream, ITargetStream, IImport, IExport, IValidate
    {
        /// <summary>
        /// Obsolete single-curve property; use CurvedTrackLines, which holds many.
        /// </summary>
        [Obsolete("Global streams now support multiple curved tracks, use property CurvedTrackLines.")]
        ICurvedTrackLine CurvedTrackLine { get; set; }
        IList<ICurvedTrackLine> CurvedTrackLines { get; set; }

        IList<IABLine> ABLines { get; set; }
        IList<ICircleTrack> CircleTracks { get; set; }
    }
}
