/*
 * Extends ditch data with drain design values: equipment width, cut volume, drain type, linear-fit
 * offset and slope, and min and max best-fit cut depth and slope.
 */
using System;

using RallaRia.GISGeneral.Interfaces;

using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IDrainDesign : IDitchData
    {
        VariableNumber EquipmentWidth { get; set; }
        VariableNumber CutVolume { get; set; }
        DefinedTypeValue DrainType { get; set; }
        VariableNumber LinearFitDrainOffset { get; set; }
        VariableNumber LinearFitDrainSlope { get; set; }
        VariableNumber MaxBestFitDrainCutDepth { get; set; }
        VariableNumber MaxBestFitDrainSlope { get; set; }
        VariableNumber MinBestFitDrainCutDepth { get; set; }
        VariableNumber MinBestFitDrainSlope { get; set; }

        /// <summary>
        /// Read-only, unlike the ditch track Guids inherited from ditch data.
        /// </summary>
        Guid DitchDataID { get; }
    }
}
