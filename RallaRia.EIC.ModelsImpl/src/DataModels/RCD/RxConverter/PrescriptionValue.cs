/*
 * Holds a column name paired with a source and a target unit of measure, all fixed in the
 * constructor and exposed through read-only properties.
 */
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.RxConverter
{
	public class PrescriptionValue
	{
		private readonly string _columnName;
		private readonly UnitOfMeasure _sourceUnitOfMeasure;
		private readonly UnitOfMeasure _targetUnitOfMeasure;

		/// <summary>
		/// No argument is checked; nulls are stored as given.
		/// </summary>
		public PrescriptionValue(string columnName, UnitOfMeasure sourceUnitOfMeasure, UnitOfMeasure targetUnitOfMeasure)
		{
			_columnName = columnName;
			_sourceUnitOfMeasure = sourceUnitOfMeasure;
			_targetUnitOfMeasure = targetUnitOfMeasure;
		}

		public string ColumnName
		{
			get { return _columnName; }
		}

		public UnitOfMeasure SourceUnitOfMeasure
		{
			get { return _sourceUnitOfMeasure; }
		}

		public UnitOfMeasure TargetUnitOfMeasure
		{
			get { return _targetUnitOfMeasure; }
		}
	}
}
