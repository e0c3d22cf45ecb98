using System;

namespace RallaRia.EIC.Tools.UI
{
    /// <summary>
    /// Carried by <see cref="ControlChangedEventDelegate"/> when a control's state changes.
    /// </summary>
    public class ControlChangedEventArgs : EventArgs
    {
    }
}
