/*
 * Exposes error and state-change handlers as settable delegate properties rather than events.
 */
namespace RallaRia.EIC.Tools.UI
{
    public interface IJdControl
    {
        ControlErrorEventDelegate ErrorHandler { get; set; }
        ControlChangedEventDelegate StateChanged { get; set; }
    }
}
