/*
 * Pairs a machine's hitch type with its offset geometry.
 */
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IMachineSettings
    {
        DefinedTypeValue HitchType { get; set; }
        IMachineOffsets Offsets { get; set; }
    }
}
