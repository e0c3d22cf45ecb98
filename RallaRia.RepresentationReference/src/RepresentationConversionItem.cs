using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.RepresentationReference
{
    /// <summary>
    /// How the two inputs of a conversion item combine.
    /// </summary>
    public enum MultiplierIdentityOperation
    {
        Multiply,
        Divide
    }

    /// <summary>
    /// Turns two numbers into a number of a third representation, for example distance times
    /// width into area.
    /// </summary>
    public class RepresentationConversionItem
    {
        private readonly VariableRepresentation _result;
        private readonly MultiplierIdentityOperation _operation;

        public RepresentationConversionItem(VariableRepresentation source1, VariableRepresentation source2,
            VariableRepresentation result)
            : this(source1, source2, result, MultiplierIdentityOperation.Multiply)
        {
        }

        public RepresentationConversionItem(VariableRepresentation source1, VariableRepresentation source2,
            VariableRepresentation result, MultiplierIdentityOperation operation)
        {
            _result = result;
            _operation = operation;
        }

        public INumber Convert(INumber number1, INumber number2)
        {
            if (_operation == MultiplierIdentityOperation.Divide)
            {
                return VariableNumber.Divide(number1, number2, _result);
            }
            return VariableNumber.Multiply(number1, number2, _result);
        }
    }
}
