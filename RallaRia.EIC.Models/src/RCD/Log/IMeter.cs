/*
 * Describes a meter by its control, target, measured and metered elements, its sensor status
 * column, whether it has rates, and the sections it lists. ISection.ReferringMeters gives the
 * reverse link.
 */
using System.Collections.Generic;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IMeter : ILocalEntity
    {
        IEquipmentElement ControlElement { get; }

        IEquipmentElement TargetElement { get; }

        IMeasuredElement MeasuredElement { get; }

        IEquipmentElement MeteredElement { get; }

        IList<ISection> Sections { get; }

        DefinedTypeColumn SensorStatus { get; }

        bool HasRates { get; }
    }
}
