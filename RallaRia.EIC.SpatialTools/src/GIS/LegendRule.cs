using RallaRia.Utilities;

namespace RallaRia.EIC.SpatialTools.GIS
{
    #region Enums

    /// <summary>
    /// Enumeration to define how to handle colors when minimum or maximum values match legend min or max
    /// </summary>
    public enum LegendRule
    {
        /// <summary>
        /// The limitation of this implementation is when you have a minimum value set, and there are points with a value equal to
        /// the minimum, they will not be displayed 
        /// </summary>
        IgnoreMinimum = 0,

        /// <summary>
        /// The limitation of this implementation is when you have a maximum value set, and there are points with a value equal to
        /// the maximum, they will not be displayed 
        /// </summary>
        IgnoreMaximum = 1,

        /// <summary>
        /// The limitation of this implementation is when you have a maximum and minimum value set, and there are points with a value equal to
        /// the maximum or minumum, they will not be displayed 
        /// </summary>
        IgnoreNeither = 2     
    }

    /// <summary>
    /// Callback to a function that will convert 3 (r,g, and b) colors into 1 color (rcd) for easy comparison of a fully rgb color
    /// </summary>
    public delegate int GetRCDColor(int red, int green, int blue);
    
    #endregion
}
