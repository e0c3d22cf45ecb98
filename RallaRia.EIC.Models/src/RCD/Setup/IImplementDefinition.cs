using System.Collections.Generic;

namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IImplementDefinition
    {      
        /// <summary>
        /// Definition groups settings with swath look-ahead times.
        /// </summary>
        IImplementAutomationSettings AutomationSettings { get; set; }

        IImplementSettings ImplementSettings { get; set; }

        IList<ILookAheadTimes> SwathLookAheadTimes { get; set; }
    }
}
