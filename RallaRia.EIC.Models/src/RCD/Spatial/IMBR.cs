/*
 * Read-only bounding box with north, east, south and west edges and source and target units.
 */
using System;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IMBR
    {
        String SourceUOM { get; }
        String TargetUOM { get; }

        Double North { get; }
        Double East { get; }
        Double South { get; }
        Double West { get; }
    }
}
