namespace RallaRia.GISGeneral
{
    using System;

    /// <summary>
    /// Calculate short arguments.
    /// </summary>
    public class ShortCalculator : ICalculator<Int16>
    {
        /// <summary>
        /// Calculates the absolute value of the argument.
        /// </summary>
        /// <param name="a">Input argument.</param>
        /// <returns>Absolute Value.</returns>
        public override short AbsoluteValue(short a)
        {
            // Math.Abs(short.MinValue) throws OverflowException because +32768 does not fit in a
            // short.
            return Math.Abs(a);
        }

        /// <summary>
        /// Adds two shorts by a given value (short) to get the sum of one data by another.
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>The sum of one data by another.</returns>
        public override short Add(short a, short b)
        {
            // The operands are promoted to int, and Convert.ToInt16 throws OverflowException when
            // the result is out of range. For example, 30000 + 30000 = 60000 throws.
            return Convert.ToInt16(a + b);
        }

        /// <summary>
        /// Subtracts one short from another by a given value (short) to get one data by another.
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>One data by another.</returns>
        public override short Subtract(short a, short b)
        {
            // Subtraction is checked the same way as Add. For example, -30000 - 10000 = -40000
            // throws OverflowException.
            return Convert.ToInt16(a - b);
        }

        /// <summary>
        /// Multiply two shorts by a given value (short).
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>Product of a and b.</returns>
        public override short Multiply(short a, short b)
        {
            // The product is computed in int and then range-checked. For example, 200 * 200 =
            // 40000 throws OverflowException.
            return Convert.ToInt16(a * b);
        }

        /// <summary>
        /// Divide two shorts by a given value (short).
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>Division of a and b.</returns>
        public override short Divide(short a, short b)
        {
            // This is integer division, which truncates toward zero (7 / 2 = 3, -7 / 2 = -3). A
            // zero divisor throws DivideByZeroException.
            return Convert.ToInt16(a / b);
        }

        /// <summary>
        /// Divides short value by an int count.
        /// </summary>
        /// <param name="a">Value to divide by the given count.</param>
        /// <param name="b">Count to divide the given value (a) by.</param>
        /// <returns>The quotient of a / b.</returns>
        public override short DivideCount(short a, int b)
        {
            // Integer division by the count truncates. For example, a total of 10 over 4 rows
            // gives 2. A count of 0 throws DivideByZeroException.
            return Convert.ToInt16(a / b);
        }

        /// <summary>
        /// Returns one short value if it is smaller than the other.
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>Returns the smaller value.</returns>
        public override short Min(short a, short b)
        {
            // When the two values are equal, b is returned.
            if (a < b)
            {
                return a;
            }

            return b;
        }

        /// <summary>
        /// Returns one short value if it is greater than the other.
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>Returns the larger value.</returns>
        public override short Max(short a, short b)
        {
            if (a > b)
            {
                return a;
            }

            return b;
        }

        /// <summary>
        /// Returns the smallest number.
        /// </summary>
        /// <returns>The smallest number.</returns>
        public override short MinValue()
        {
            // This gives the extreme values used to seed running minimum and maximum searches.
            return short.MinValue;
        }

        /// <summary>
        /// Returns the largest number.
        /// </summary>
        /// <returns>The largest number.</returns>
        public override short MaxValue()
        {
            return short.MaxValue;
        }
    }

    /// <summary>
    /// Calculate double arguments.
    /// </summary>
    public class DoubleCalculator : ICalculator<double>
    {
        /// <summary>
        /// Calculates the absolute value of the argument.
        /// </summary>
        /// <param name="a">Input argument.</param>
        /// <returns>Absolute Value.</returns>
        public override double AbsoluteValue(double a)
        {
            // This cannot overflow: NaN stays NaN, and negative infinity becomes positive
            // infinity.
            return Math.Abs(a);
        }

        /// <summary>
        /// Adds two doubles by a given value to get the sum of one data by another.
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>The sum of one data by another.</returns>
        public override double Add(double a, double b)
        {
            return a + b;
        }

        /// <summary>
        /// Subtracts one double from another by a given value (double) to get one data by another.
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>One data by another.</returns>
        public override double Subtract(double a, double b)
        {
            return a - b;
        }

        /// <summary>
        /// Multiply two doubles by a given value (double).
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>Product of a and b.</returns>
        public override double Multiply(double a, double b)
        {
            return a * b;
        }

        /// <summary>
        /// Divide two doubles by a given value (double).
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>Division of a and b.</returns>
        public override double Divide(double a, double b)
        {
            // Any NaN or infinite quotient is reported as 0. For example, 1 / 0 gives 0, 0 / 0
            // gives 0, and 1e308 / 1e-10 gives 0.
            if (double.IsNaN(a / b) || double.IsInfinity(a / b))
            {
                return 0;
            }

            return a / b;
        }

        /// <summary>
        /// Divides double value by an int count.
        /// </summary>
        /// <param name="a">Value to divide by the given count.</param>
        /// <param name="b">Count to divide the given value (a) by.</param>
        /// <returns>The quotient of a / b.</returns>
        public override double DivideCount(double a, int b)
        {
            // There is no guard here, unlike Divide: 1.0 / 0 gives positive infinity, and 0.0 / 0
            // gives NaN.
            return a / b;
        }

        /// <summary>
        /// Returns one double value if it is smaller than the other.
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>Returns the smaller value.</returns>
        public override double Min(double a, double b)
        {
            // If either value is NaN, both comparisons are false and b is returned.
            if (a < b)
            {
                return a;
            }

            return b;
        }

        /// <summary>
        /// Returns one double value if it is greater than the other.
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>Returns the larger value.</returns>
        public override double Max(double a, double b)
        {
            if (a > b)
            {
                return a;
            }

            return b;
        }

        /// <summary>
        /// Returns the smallest number.
        /// </summary>
        /// <returns>The smallest number.</returns>
        public override double MinValue()
        {
            // double.MinValue is the most negative finite double, not the smallest positive one.
            return double.MinValue;
        }

        /// <summary>
        /// Returns the largest number.
        /// </summary>
        /// <returns>The largest number.</returns>
        public override double MaxValue()
        {
            return double.MaxValue;
        }
    }

    /// <summary>
    /// Calculate decimal arguments.
    /// </summary>
    public class DecimalCalculator : ICalculator<decimal>
    {
        /// <summary>
        /// Calculates the absolute value of the argument.
        /// </summary>
        /// <param name="a">Input argument.</param>
        /// <returns>Absolute Value.</returns>
        public override decimal AbsoluteValue(decimal a)
        {
            // Decimal arithmetic is checked. Overflow in Add, Subtract or Multiply throws
            // OverflowException.
            return Math.Abs(a);
        }

        /// <summary>
        /// Adds two decimals by a given value to get the sum of one data by another.
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>The sum of one data by another.</returns>
        public override decimal Add(decimal a, decimal b)
        {
            return a + b;
        }

        /// <summary>
        /// Subtracts one decimal from another by a given value (decimal) to get one data by another.
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>One data by another.</returns>
        public override decimal Subtract(decimal a, decimal b)
        {
            return a - b;
        }

        /// <summary>
        /// Multiply two decimals by a given value (decimal).
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>Product of a and b.</returns>
        public override decimal Multiply(decimal a, decimal b)
        {
            return a * b;
        }

        /// <summary>
        /// Divide two decimals by a given value (decimal).
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>Division of a and b.</returns>
        public override decimal Divide(decimal a, decimal b)
        {
            // A zero divisor throws DivideByZeroException. Unlike the double calculator, it is not
            // mapped to 0.
            return a / b;
        }

        /// <summary>
        /// Divides decimal value by an int count.
        /// </summary>
        /// <param name="a">Value to divide by the given count.</param>
        /// <param name="b">Count to divide the given value (a) by.</param>
        /// <returns>The quotient of a / b.</returns>
        public override decimal DivideCount(decimal a, int b)
        {
            // A count of 0 throws DivideByZeroException.
            return a / b;
        }

        /// <summary>
        /// Returns one decimal value if it is smaller than the other.
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>Returns the smaller value.</returns>
        public override decimal Min(decimal a, decimal b)
        {
            if (a < b)
            {
                return a;
            }

            return b;
        }

        /// <summary>
        /// Returns one decimal value if it is greater than the other.
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>Returns the larger value.</returns>
        public override decimal Max(decimal a, decimal b)
        {
            if (a > b)
            {
                return a;
            }

            return b;
        }

        /// <summary>
        /// Returns the smallest number.
        /// </summary>
        /// <returns>The smallest number.</returns>
        public override decimal MinValue()
        {
            return decimal.MinValue;
        }

        /// <summary>
        /// Returns the largest number.
        /// </summary>
        /// <returns>The largest number.</returns>
        public override decimal MaxValue()
        {
            return decimal.MaxValue;
        }
    }

    /// <summary>
    /// Calculate dateTime arguments.
    /// </summary>
    public class DateTimeCalculator : ICalculator<DateTime>
    {
        /// <summary>
        /// Returns an unchanged absolute date value.
        /// </summary>
        /// <param name="a">Input argument.</param>
        /// <returns>Absolute Date Value.</returns>
        public override DateTime AbsoluteValue(DateTime a)
        {
            // Dates have no sign, so the value is returned unchanged.
            return a;
        }

        /// <summary>
        /// Adds two dates by a given value.
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <exception cref="InvalidOperationException"> Invalid Operation Exception. </exception>.
        public override DateTime Add(DateTime a, DateTime b)
        {
            // Arithmetic between dates is not supported. Only Min, Max and the bounds work for
            // this type.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Subtracts one DateTime from another by a given value (DateTime) to get one data by another.
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>One data by another.</returns>
        /// <exception cref="InvalidOperationException"> Invalid Operation Exception.</exception>.
        public override DateTime Subtract(DateTime a, DateTime b)
        {
            // Subtraction of dates also throws, so a difference between date columns cannot be
            // computed through this calculator.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Multiply two DateTime by a given value (DateTime);.
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>Product of a and b.</returns>
        /// <exception cref="InvalidOperationException"> Invalid Operation Exception. </exception>.
        public override DateTime Multiply(DateTime a, DateTime b)
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Divide two DateTime by a given value (DateTime).
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>Division of a and b.</returns>
        /// <exception cref="InvalidOperationException"> Invalid Operation Exception .</exception>.
        public override DateTime Divide(DateTime a, DateTime b)
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Divides DateTime value by an int count.
        /// </summary>
        /// <param name="a">Value to divide by the given count.</param>
        /// <param name="b">Count to divide the given value (a) by.</param>
        /// <returns>The quotient of a / b.</returns>
        /// <exception cref="InvalidOperationException">Invalid Operation Exception.</exception>.
        public override DateTime DivideCount(DateTime a, int b)
        {
            // Averaging dates throws as well, because DivideCount is unsupported.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Returns one DateTime value if it is smaller than the other.
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>Returns the smaller value.</returns>
        public override DateTime Min(DateTime a, DateTime b)
        {
            // When the two dates are equal, b is returned.
            if (a < b)
            {
                return a;
            }

            return b;
        }

        /// <summary>
        /// Returns one DateTime value if it is greater than the other.
        /// </summary>
        /// <param name="a">First Value.</param>
        /// <param name="b">Second Value.</param>
        /// <returns>Returns the larger value.</returns>
        public override DateTime Max(DateTime a, DateTime b)
        {
            if (a > b)
            {
                return a;
            }

            return b;
        }

        /// <summary>
        /// Returns the smallest number.
        /// </summary>
        /// <returns>The smallest number.</returns>
        public override DateTime MinValue()
        {
            return DateTime.MinValue;
        }

        /// <summary>
        /// Returns the largest number.
        /// </summary>
        /// <returns>The largest number.</returns>
        public override DateTime MaxValue()
        {
            return DateTime.MaxValue;
        }
    }
}
