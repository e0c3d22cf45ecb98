/*
 * Supplies the arithmetic that generic expressions need, as one calculator each for int, long and
 * float, all overriding the same ICalculator<T> members. Expressions call these instead of
 * operators, so the calculator's type sets how results round and overflow. The calculators differ
 * mainly in division: the integer ones truncate and throw on a zero divisor, while the float one
 * returns 0 for any quotient that is NaN or infinite. DivideCount always takes an int divisor,
 * such as a row count.
 */
namespace RallaRia.GISGeneral
{
    using System;

    // Integer calculators divide as integers (a zero divisor throws); the float one follows
    // DoubleCalculator.

    public class IntCalculator : ICalculator<int>
    {
        public override int AbsoluteValue(int a)
        {
            // Math.Abs(int.MinValue) has no positive int and throws OverflowException.
            return Math.Abs(a);
        }

        public override int Add(int a, int b)
        {
            // In the default unchecked context an overflow wraps, so int.MaxValue + 1 gives
            // int.MinValue.
            return a + b;
        }

        public override int Subtract(int a, int b)
        {
            return a - b;
        }

        public override int Multiply(int a, int b)
        {
            return a * b;
        }

        public override int Divide(int a, int b)
        {
            // Integer division truncates toward zero, so 7 / 2 is 3 and -7 / 2 is -3. A divisor of
            // 0 throws DivideByZeroException.
            return a / b;
        }

        public override int DivideCount(int a, int b)
        {
            return a / b;
        }

        public override int Min(int a, int b)
        {
            // When the two values are equal, b is returned. Max below does the same.
            if (a < b)
            {
                return a;
            }

            return b;
        }

        public override int Max(int a, int b)
        {
            if (a > b)
            {
                return a;
            }

            return b;
        }

        /// <summary>
        /// MinValue and MaxValue return the extreme values of the type.
        /// </summary>
        public override int MinValue()
        {
            return int.MinValue;
        }

        public override int MaxValue()
        {
            return int.MaxValue;
        }
    }

    public class LongCalculator : ICalculator<long>
    {
        public override long AbsoluteValue(long a)
        {
            return Math.Abs(a);
        }

        public override long Add(long a, long b)
        {
            return a + b;
        }

        public override long Subtract(long a, long b)
        {
            return a - b;
        }

        public override long Multiply(long a, long b)
        {
            return a * b;
        }

        public override long Divide(long a, long b)
        {
            return a / b;
        }

        public override long DivideCount(long a, int b)
        {
            // The int divisor is widened to long, so the result is the same as Divide with a long
            // divisor.
            return a / b;
        }

        public override long Min(long a, long b)
        {
            if (a < b)
            {
                return a;
            }

            return b;
        }

        public override long Max(long a, long b)
        {
            if (a > b)
            {
                return a;
            }

            return b;
        }

        public override long MinValue()
        {
            return long.MinValue;
        }

        public override long MaxValue()
        {
            return long.MaxValue;
        }
    }

    public class FloatCalculator : ICalculator<float>
    {
        public override float AbsoluteValue(float a)
        {
            return Math.Abs(a);
        }

        public override float Add(float a, float b)
        {
            return a + b;
        }

        public override float Subtract(float a, float b)
        {
            return a - b;
        }

        public override float Multiply(float a, float b)
        {
            return a * b;
        }

        public override float Divide(float a, float b)
        {
            // Any quotient that is NaN or infinite becomes 0. For example, 1 / 0 gives +infinity
            // and 0 / 0 gives NaN, and both return 0. The quotient is computed once per test and
            // again for the return.
            if (float.IsNaN(a / b) || float.IsInfinity(a / b))
            {
                return 0;
            }

            return a / b;
        }

        public override float DivideCount(float a, int b)
        {
            // DivideCount has no such guard, so 5f / 0 returns +infinity.
            return a / b;
        }

        public override float Min(float a, float b)
        {
            // Every comparison with NaN is false, so Min(NaN, 1) returns 1 but Min(1, NaN) returns
            // NaN. Max behaves the same way.
            if (a < b)
            {
                return a;
            }

            return b;
        }

        public override float Max(float a, float b)
        {
            if (a > b)
            {
                return a;
            }

            return b;
        }

        public override float MinValue()
        {
            // float.MinValue is the most negative finite float, not the smallest positive one.
            return float.MinValue;
        }

        public override float MaxValue()
        {
            return float.MaxValue;
        }
    }
}
