using System.Xml.XPath;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.Common
{
	/// <summary>
	/// Defines the Position used by instrumentation.
	/// </summary>
	public enum Position
	{
		/// <summary>
		/// No Position.
		/// </summary>
		None, 
		/// <summary>
		/// Front of machine.
		/// </summary>
		Front, 
		/// <summary>
		/// Rear of machine.
		/// </summary>
		Rear, 
		/// <summary>
		/// Middle of machine.
		/// </summary>
		Middle, 
		/// <summary>
		/// Top of machine.
		/// </summary>
		Top, 
		/// <summary>
		/// Left of machine.
		/// </summary>
		Left, 
		/// <summary>
		/// Right of machine.
		/// </summary>
		Right, 
		/// <summary>
		/// Other position.
		/// </summary>
		Other
	}

	/// <summary>
	/// Defines the status of a sensor.
	/// </summary>
	public enum SensorStatus
	{
		/// <summary>
		/// No status.
		/// </summary>
		None, 
		/// <summary>
		/// Sensor status is good.
		/// </summary>
		Good, 
		/// <summary>
		/// Sensor status has failed.
		/// </summary>
		Fail, 
		/// <summary>
		/// Sensor status is unknown.
		/// </summary>
		Unknown
	}

	/// <summary>
	/// Defines timeRecord type used by instrumentation.
	/// </summary>
	public enum TimeRecordType
	{
		/// <summary>
		/// No time record type.
		/// </summary>
		None, 
		/// <summary>
		/// Preparation time record type.
		/// </summary>
		Preparation, 
		/// <summary>
		/// Travel time record type.
		/// </summary>
		Travel
	}

	/// <summary>
	/// Defines task master type.
	/// </summary>
	public enum TaskMeasurementType
	{
		/// <summary>
		/// No master type.
		/// </summary>
		None, 
		/// <summary>
		/// Master type is weather.
		/// </summary>
		Weather, 
		/// <summary>
		/// Master type is observation.
		/// </summary>
		Observation
	}

	/// <summary>
	/// Defines material classification.
	/// </summary>
	public enum MaterialClassification
	{
		/// <summary>
		/// No material classification.
		/// </summary>
		None, 
		/// <summary>
		/// Material is dry.
		/// </summary>
		Dry, 
		/// <summary>
		/// Material is gas.
		/// </summary>
		Gas, 
		/// <summary>
		/// Material is liquid.
		/// </summary>
		Liquid,
		/// <summary>
		/// Processed material, the implied class of a product that writes none.
		/// </summary>
		ProcessedMaterial,
		/// <summary>
		/// No class given, the implied class of a product mix that writes none.
		/// </summary>
		NotSet
	}

    /// <summary>
    /// Defines the status used by the job controller
    /// </summary>
    public enum JobStatus
    {
        /// <summary>
        ///	No status.
        /// </summary>
        None,
        /// <summary>
        ///	The task is in planning and does not affect the availble task list.
        /// </summary>
        Planned,
        /// <summary>
        ///	The task has been started and is available.
        /// </summary>
        Started,
        /// <summary>
        ///	The task has been paused or interrupted indefinitely and is not available.
        /// </summary>
        Interrupted,
        /// <summary>
        ///	The task has beed completed and is not available.
        /// </summary>
        Completed,
        /// <summary>
        ///	The task has been canceled and is not available.
        /// </summary>
        Canceled
    }

    /// <summary>
    /// Defines the type of entry made in DDOP and OPC column descriptions.
    /// </summary>
    public enum ColumnType
    {
		/// <summary>
		/// No Column type.
		/// </summary>
		None,

        /// <summary>
		/// Provides a placehoder when an analyser reads a file that was created with more advanced
        /// representation management capabilities than the analyzer is encoded for.
		/// </summary>
        VariableRepresentation,

		/// <summary>
		/// The column entry may be described by a representation provided in the RCD schema.
		/// </summary>
        DefinedType
    }

    /// <summary>
    /// How an object is used in a flag
    /// </summary>
    public enum FlagMode
    {
		/// <summary>
		/// No FlagMode.
		/// </summary>
		None,

        /// <summary>
		/// Flag is point.
		/// </summary>
        Point,

		/// <summary>
		/// Flag is line.
		/// </summary>
        Line,

		/// <summary>
		/// Flag is area.
		/// </summary>
        Area
    }
}
