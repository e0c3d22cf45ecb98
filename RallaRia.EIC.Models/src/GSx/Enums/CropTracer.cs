/*
 * Two-state crop tracing switch: Disabled is 0, Enabled is 1.
 */
namespace RallaRia.EIC.Models.GSx.Enums
{
    public enum CropTracer
    {
        Disabled = 0,
        Enabled = 1
    }
}
