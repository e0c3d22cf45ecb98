using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <summary>
    /// Settings that steer automatic turning for a machine.
    /// </summary>
    public interface IMachineAutomationSettings
    {
        VariableNumber TurnRadius { get; set; }
        /// <summary>
        /// A value between 1-255 that determines the response of the auto-turn logic. Determines the number of boundaries applied to the headland turn logic.
        /// A value of 0 will cause the path planner to use all boundaries within the field.
        /// </summary>
        byte TurnSensitivity { get; set; }
    }
}
