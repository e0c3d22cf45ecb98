/*
 * Each Value property reads its arguments' Value and combines them through _calculator. The
 * numeric type and its rules, such as integer truncation or handling of a zero divisor, therefore
 * come from the calculator the expression holds. Values are recomputed on every read and never
 * cached.
 */
namespace RallaRia.GISGeneral
{
    /// <summary>
    /// The Value members of the simple expressions: each is computed from its arguments' values
    /// of the row last visited.
    /// </summary>
    public partial class AbsoluteValue<T, C>
    {
        public T Value
        {
            get { return this._calculator.AbsoluteValue(this._firstArgument.Value); }
        }
    }

    public partial class Addition<T, C>
    {
        public T Value
        {
            get { return this._calculator.Add(this._firstArgument.Value, this._secondArgument.Value); }
        }
    }

    public partial class Subtract<T, C>
    {
        public T Value
        {
            get { return this._calculator.Subtract(this._firstArgument.Value, this._secondArgument.Value); }
        }
    }

    public partial class Multiplication<T, C>
    {
        public T Value
        {
            get { return this._calculator.Multiply(this._firstArgument.Value, this._secondArgument.Value); }
        }
    }

    public partial class Division<T, C>
    {
        public T Value
        {
            // The calculator decides what a zero denominator does: IntCalculator and
            // LongCalculator throw, and FloatCalculator returns 0.
            get { return this._calculator.Divide(this._numerator.Value, this._denominator.Value); }
        }
    }
}
