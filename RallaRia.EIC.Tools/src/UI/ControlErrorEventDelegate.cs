/*
 * Handler signature pairing a sender with ControlErrorEventArgs, used for error callbacks.
 */
namespace RallaRia.EIC.Tools.UI
{
    public delegate void ControlErrorEventDelegate(object sender, ControlErrorEventArgs e);
}
