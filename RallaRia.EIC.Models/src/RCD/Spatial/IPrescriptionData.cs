/*
 * A prescription data plane for one product: its rates list, min and max rates, out-of-field and
 * loss-of-GPS rates, and source and target units.
 */
using System;
using System.Collections.Generic;

using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IPrescriptionData : ISpatialDataPlane
    {
        Guid ProductID { get; }
        String VariableRepresentation { get; }

        String SourceUOM { get; set; }
        String TargetUOM { get; set; }

        VariableNumber OutOfFieldRxRate { get; set; }
        VariableNumber LossOfGpsRxRate { get; set; }
        VariableNumber MinRxRate { get; set; }
        VariableNumber MaxRxRate { get; set; }

        IList<Double> RxRates { get; set; }

        /// <summary>
        /// Builds a VariableNumber rate from a raw double value.
        /// </summary>
        VariableNumber CreateRxRate(Double rxValue);
    }
}
