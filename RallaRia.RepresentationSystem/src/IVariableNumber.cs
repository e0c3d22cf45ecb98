/*
 * Declares a number bound to a representation, with settable fractional and decimal digit counts,
 * a thousands-separator switch, and a setter for the target unit of measure system.
 */
using RallaRia.UnitSystem;

namespace RallaRia.RepresentationSystem
{
    public interface IVariableNumber : INumber, IRepresentationValue, IValueType, System.ICloneable
    {
        short FractionalDigits
        {
            get;
            set;
        }

        short DecimalDigits
        {
            get;
            set;
        }

        bool ThousandsSeparator
        {
            get;
            set;
        }

        /// <summary>
        /// Multiply and Divide each take the result's representation as an argument and return a
        /// new variable number.
        /// </summary>
        IVariableNumber Multiply(INumber number, VariableRepresentation representation);

        IVariableNumber Divide(INumber number, VariableRepresentation representation);

        void SetTarget(UnitOfMeasureSystem unitOfMeasureSystem);
    }
}
