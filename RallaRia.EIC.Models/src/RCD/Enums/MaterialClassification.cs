#region

using System;

#endregion

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    [Serializable]
    public enum MaterialClassification
    {
        /// <summary>
        /// Zero is None, so an unset field reads as no classification.
        /// </summary>
        None = 0,

        Dry,

        Gas,

        Liquid,

        // 011's name for the unspecified classification of a product type.
        SolutionOrSuspension = None,
    }
}
