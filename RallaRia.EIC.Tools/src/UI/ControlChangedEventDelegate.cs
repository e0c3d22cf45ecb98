/*
 * Handler signature pairing a sender with ControlChangedEventArgs, used for state-change
 * callbacks.
 */
namespace RallaRia.EIC.Tools.UI
{
    public delegate void ControlChangedEventDelegate(object sender, ControlChangedEventArgs e);
}
