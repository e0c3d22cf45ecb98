using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <summary>
    /// Setup values for one implement: working width, turn radius, track spacing, offsets and hitch
    /// type.
    /// </summary>
    public interface IImplementSettings
    {
        /// <summary>
        /// Width is a distance choice rather than a bare number, unlike PhysicalWidth just below.
        /// </summary>
        IDistanceChoice Width { get; set; }

        /// <summary>
        /// Width of the implement, exluding the hitch width
        /// </summary>
        VariableNumber PhysicalWidth
        {
            get;
            set;
        }

        /// <summary>
        /// Inground Turn Radius is the minimum radius implement can maintain
        ///  while turning and continuing the job it was designed to do. 
        /// </summary>
        /// <remarks>
        /// This value is configured per implement job profile.
        /// Other GuidanceSource settings used to plot implement paths are defaulted
        /// to "maximum" values that will certainly produce paths capable of
        /// negotiating the smallest outside turn streets.
        /// </remarks>
        VariableNumber ImplementInGroundTurnRadius
        {
            get;
            set;
        }

        IDistanceChoice TrackSpacing { get; set; }
        IImplementOffsets Offsets { get;set;}

        /// <summary>
        /// Implements carry their own hitch type alongside the machine's hitch type in
        /// IMachineSettings.
        /// </summary>
        DefinedTypeValue HitchType { get; set; }
    }
}
