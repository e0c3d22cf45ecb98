/*
 * Holds one prescription column name together with the unit its values come in and the unit they
 * are meant for; all three are set once in the constructor and only read afterwards.
 */
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.RCD.Converter
{
  public class PrescriptionValue
  {
    private readonly string _columnName;
    private readonly UnitOfMeasure _sourceUnitOfMeasure;
    private readonly UnitOfMeasure _targetUnitOfMeasure;

    /// <summary>
    /// No argument is checked, so null values are stored as given.
    /// </summary>
    public PrescriptionValue(string columnName, UnitOfMeasure sourceUnitOfMeasure, UnitOfMeasure targetUnitOfMeasure)
    {
      _columnName = columnName;
      _sourceUnitOfMeasure = sourceUnitOfMeasure;
      _targetUnitOfMeasure = targetUnitOfMeasure;
    }

    #region Properties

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

    #endregion
  }
}
