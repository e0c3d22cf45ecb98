using System;

namespace RallaRia.EIC.Tools.UI
{
    /// <summary>
    /// Carried by <see cref="ControlErrorEventDelegate"/> when a control reports an error.
    /// </summary>
    public class ControlErrorEventArgs : EventArgs
    {
    }
}
