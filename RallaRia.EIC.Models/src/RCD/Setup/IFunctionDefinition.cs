/*
 * Describes a function by its defined-type kind and action, with an activation distance, an
 * activation time and a value, all three held as variable numbers.
 */
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IFunctionDefinition
    {
        DefinedTypeValue FunctionType { get; set; }

        DefinedTypeValue FunctionAction { get; set; }

        VariableNumber FunctionActivationDistance { get; set; }

        VariableNumber FunctionActivationTime { get; set; }

        VariableNumber FunctionValue { get; set; }
    }
}
