/*
 * One operational value in three possible forms, each with a read-only Is flag: variable number,
 * defined type, or user-defined instance.
 */
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IOperationalValue
    {
        bool IsVariable { get; }
        bool IsDefinedType { get; }
        bool IsUserDefinedTypeInstance { get; }

        VariableNumber VariableValue { get; set; }
        DefinedTypeValue DefinedTypeValue { get; set; }
        IUserDefinedTypeInstance UserDefinedTypeInstance { get; set; }
    }
}
