/*
 * Describes a section by width, vertical offset and recording state. It keeps both the element
 * that records the state and its Off or On value, plus the meters that refer to it.
 */
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface ISection : ILocalEntity, Log.IEquipmentReferencePoint, Setup.IReferencePoint
    {
        IEquipmentElement RecordingStateElement { get; }

        RecordingState RecordingState { get; }

        VariableNumber Width { get; }

        IList<IMeter> ReferringMeters { get; }
    }
}
