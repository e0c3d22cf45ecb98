namespace RallaRia.PridaLio  
{
    /// <summary>
    /// Represents the method that handles a check box click with its new state.
    /// </summary>
    public delegate void CheckBoxClickedHandler(bool state);
}
