/*
 * Describes an int-keyed crop with a legacy tag, yield and moisture limits, standard payable
 * moisture, weight and a list of Guid-keyed varieties.
 */
using System.Collections.Generic;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface ICrop : INamedStateEntity<int>, INamedEntity<int>, IEntity<int>
    {
        int LegacyTag { get; set; }

        /// <summary>
        /// Varieties can be set as a whole list or changed through AddVariety and RemoveVariety,
        /// and ContainsVariety checks membership.
        /// </summary>
        IList<ICropVariety> Varieties { get; set; }

        void AddVariety(ICropVariety variety);

        void RemoveVariety(ICropVariety variety);

        bool ContainsVariety(ICropVariety variety);

        VariableNumber MaxYield { get; set; }

        VariableNumber MinYield { get; set; }

        VariableNumber MaxMoisture { get; set; }

        VariableNumber MinMoisture { get; set; }

        VariableNumber StandardPayableMoisture { get; set; }

        VariableNumber Weight { get; set; }
    }
}
