using System;

namespace RallaRia.UnitSystem
{
    /// <summary>
    /// Represents the "Number" or "engineering" type.
    /// </summary>
    public interface INumber : IValueType, System.ICloneable
    {
        /// <summary>
        /// Initializes the source value and source unit of measure of the "Number" without doing any engineering conversion.
        /// </summary>
        void SetSource(UnitOfMeasure sourceUnitOfMeasure, double sourceValue);

        /// <summary>
        /// Initializes the target unit of measure according to a the chosen unit of measure system, 
        /// and then it computes the target value based on the source unit of measure and source value.
        /// </summary>
        void SetTarget(UnitOfMeasureSystem unitOfMeasureSystem, UnitOfMeasure targetUnitOfMeasure);

        /// <summary>
        /// Gets the source value of the "Number" in its source unit of measure.
        /// </summary>
        double SourceValue { get; }

        /// <summary>
        /// Gets the target value of the "Number" in its target unit of measure.
        /// </summary>
        double TargetValue { get; }

        /// <summary>
        /// Gets or sets the "Number" target unit of measure. The conversion occurs always between the source and target units of measure.
        /// </summary>
        UnitOfMeasure TargetUnitOfMeasure { get; set; }

        /// <summary>
        /// Gets the source unit of measure of the "Number" type.
        /// </summary>
        UnitOfMeasure SourceUnitOfMeasure { get; }

        /// <summary>
        /// Does a uom system conversion from source to target. If the conversion is not found in the cache data, returns the source value.
        /// </summary>
        /// <param name="unitOfMeasure"></param>
        /// <returns></returns>
        double this[UnitOfMeasure unitOfMeasure] { get; }

        /// <summary>
        /// Adds the value of another number to the "Number" that invokes the method, without updating the target value.
        /// </summary>
        void AddInPlace(INumber number);

        /// <summary>
        /// Adds a value to the "Number" that invokes the method, without updating the target value.
        /// </summary>
        void AddInPlace(double number);

        /// <summary>
        /// Subtracts the value of another number from the "Number" that invokes the method, without updating the target value.
        /// </summary>
        void SubtractInPlace(INumber number);

        /// <summary>
        /// Subtracts a value from the "Number" that invokes the method, without updating the target value.
        /// </summary>
        void SubtractInPlace(double number);

        /// <summary>
        /// Gets the number value in the specified unit of measure.
        /// </summary>
        double GetValue(UnitOfMeasure unitOfMeasure);

        /// <summary>
        /// Subtracts another number from this number.
        /// </summary>
        /// <param name="number">Second number to subtract from this.</param>
        /// <returns>
        /// Difference between this number and number passed in.
        /// </returns>
        INumber Subtract(INumber number);

        /// <summary>
        /// Add another number to a copy of this number.
        /// </summary>
        /// <param name="number">Number to add (converted to this class's units of measure</param>
        /// <returns>
        /// A copy of this class with the argument added.
        /// </returns>
        INumber Add(INumber number);
    }

    /// <summary>RallaRia.UnitSystem.INumberFactory contains methods to create numbers</summary>
    /// <remarks>
    /// implement this in your application, and set UnitSystem*Manager*.NumberFactory property on a UnitSystemManager instance
    /// </remarks>
    public interface INumberFactory
    {
        /// <summary>
        /// Creates a number with no source value or unit set.
        /// </summary>
        INumber CreateNumber();
        /// <summary>
        /// Creates a number with the given source; the target presumably stays unset until
        /// SetTarget or TargetUnitOfMeasure is assigned.
        /// </summary>
        INumber CreateNumber(double sourceValue, UnitOfMeasure sourceUnitOfMeasure);
        /// <summary>
        /// Creates a number with the given source value and unit and the given target unit.
        /// </summary>
        INumber CreateNumber(double sourceValue, UnitOfMeasure sourceUnitOfMeasure, UnitOfMeasure targetUnitOfMeasure);
        /// <summary>
        /// Copies an existing number through the factory, so the copy is of the factory's concrete
        /// type.
        /// </summary>
        INumber Clone(INumber number);
    }

    /// <summary>
    /// Value types in Unit System
    /// </summary>
    public interface IValueType : ICloneable
    {
        /// <summary>
        /// Formats and returns the value with or without units label.
        /// </summary>
        /// <param name="appendUnitsLabel"><c>true</c> to append the units label to the value after formatting; otherwise, <c>false</c>.</param>
        /// <param name="padSpaces"><c>true</c> to pad spaces to the value in order to accommodate any unit of measure label size;
        /// otherwise, <c>false</c>.
        /// </param>
        /// <returns></returns>
        string ToString(bool appendUnitsLabel, bool padSpaces);

        /// <summary>
        /// Initializes the value to add as null.
        /// </summary>
        bool IsNull { get; }

        /// <summary>
        /// Sets the value to be added as null.
        /// </summary>
        void SetNull();

        /// <summary>
        /// Indicates whether the other value is within a tolerance of another IValueType.
        /// </summary>
        /// <param name="value">The <see cref="IValueType"/> to compare with this object.</param>
        /// <returns>Returns <c>true</c> if the value is within a tolerance of the other given <see cref="IValueType"/>; otherwise, <c>false</c>.</returns>
        bool IsEqual(IValueType value);
    }
}
