#region

using System;

#endregion

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    [Serializable]
    public enum Position
    {
        /// <summary>
        /// Implicit values from zero; append new positions at the end.
        /// </summary>
        Front = 0,

        Rear,

        Middle,

        Top,

        Left,

        Right,

        Other,
    }
}
