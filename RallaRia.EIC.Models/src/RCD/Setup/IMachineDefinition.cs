/*
 * Groups a machine's automation settings with its hitch and offset settings.
 */
namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IMachineDefinition
    {
        IMachineAutomationSettings AutomationSettings { get; set; }
        IMachineSettings MachineSettings { get; set; }
    }
}
