/*
 * Guid-identified settings for a tank fill calculation session: the setup and task it runs under,
 * the fields it covers, an area and a tank size as VariableNumber values, and the product mix in
 * use.
 */
using System;
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.ContractorDoc
{
    public interface ITankFillCalculatorSessionConfig : IEntity<Guid>
    {
        ISetup Setup { get; }

        ITask Task { get; }

        IList<IField> Fields { get; }

        VariableNumber Area { get; }

        VariableNumber TankSize { get; }

        IProductMixUse ProductMixUse { get; }
    }
}
