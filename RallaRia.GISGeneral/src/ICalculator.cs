namespace RallaRia.GISGeneral
{
    /// <summary>
    /// Arithmetic of one value type, used by the typed expressions and aggregates.
    /// </summary>
    public abstract class ICalculator<T>
    {
        public abstract T AbsoluteValue(T a);
        public abstract T Add(T a, T b);
        public abstract T Subtract(T a, T b);
        public abstract T Multiply(T a, T b);
        public abstract T Divide(T a, T b);
        public abstract T DivideCount(T a, int b);
        public abstract T Min(T a, T b);
        public abstract T Max(T a, T b);
        public abstract T MinValue();
        public abstract T MaxValue();
    }

    /// <summary>Marks an expression that aggregates over the visited rows.</summary>
    public interface IAggregate
    {
    }

    /// <summary>Marks an expression computed from other expressions of the same row.</summary>
    public interface ISimpleExpression
    {
    }

    /// <summary>Marks an expression that reads one column.</summary>
    public interface ISimpleValue
    {
    }
}

namespace RallaRia.GISGeneral.Expressions
{
}
