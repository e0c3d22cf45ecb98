/*
 * Moves 64-bit floating-point column values between a column reader or writer and an
 * ISpatialValueNumber, with the column holding numbers in the source unit.
 * DataPlaneDefinitionVariableRepresentation keeps the same units but wraps each number in a
 * VariableNumber and requires an ISpatialValueRepresentationNumber. Shape import reads one row per
 * call, and raster import reads one row per grid cell. Export expresses the current value in the
 * source unit before writing it, so the unit written matches the one the import methods attach on
 * reading.
 */
using System;
using System.Globalization;
using RallaRia.EquipmentInterface.SpatialProcessor;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.SpatialII.DefaultImplementation;
using DefRasterGridLayer = RallaRia.EIC.SpatialTools.DefRasterGridLayer;
using RallaRia.UnitSystem;

namespace RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport
{
  public class DataPlaneDefinitionNumber : DataPlaneDefinition
  {
    UnitOfMeasure _uomTarget;
    UnitOfMeasure _uomSource;

    public DataPlaneDefinitionNumber(string columnName, UnitOfMeasure uomSource, UnitOfMeasure uomTarget)
      : base(columnName)
    {
      this.UomSource = uomSource;
      this.UomTarget = uomTarget;
    }

    public UnitOfMeasure UomTarget
    {
      get { return _uomTarget; }
      set { _uomTarget = value; }
    }

    public UnitOfMeasure UomSource
    {
      get { return _uomSource; }
      set { _uomSource = value; }
    }

    public override void WriteShapeValue(ColumnWriter writer)
    {
      ValidateSpatialValue();
      // Setting TargetUnitOfMeasure to UomSource before reading TargetValue writes the number in
      // the same unit that ImportShapeData and ImportRasterData attach to it.
      ISpatialValueNumber spatialValueNumber = (ISpatialValueNumber)this.SpatialValue;      
      spatialValueNumber.Value.TargetUnitOfMeasure = this.UomSource;
      SpatialRowValue spatialRowValue = new SpatialRowValue();
      spatialRowValue.Float64_T_Val = spatialValueNumber.Value.TargetValue;
      writer.WriteRow(spatialRowValue);
    }

    public override void ImportRasterData(ColumnReader columnReader, SpatialRasterGridLayer spatialRasterGridLayer, DefRasterGridLayer spatialRasterLayer)
    {
      ISpatialValueNumber spatialValueNumber = (ISpatialValueNumber)this.SpatialValue;
      // Cells are visited in row-major order, one ReadRow each. For example, with Rows 2 and
      // Columns 3 the calls set (col,row) to (0,0), (1,0), (2,0), (0,1), (1,1), (2,1), consuming
      // six rows in that order.
      for (int row = 0; row < spatialRasterGridLayer.Rows; row++)
      {
        for (int col = 0; col < spatialRasterGridLayer.Columns; col++)
        {
          SpatialRowValue spatialRowValue = columnReader.ReadRow();
          spatialRasterLayer.SetCurrentCell(col, row);
          // The reader supplies a bare double, and the unit comes from UomSource, not from the
          // row.
          spatialValueNumber.Value = new BaseNumber(spatialRowValue.Float64_T_Val, this.UomSource); 
        }
      }
    }

    // will return false if the row has no data already invalid set on spatialValue
    public override bool ImportShapeData(ColumnReader columnReader)
    {
      // Each call consumes exactly one ReadRow, so the caller must call once per shape record, in
      // record order.
      ISpatialValueNumber spatialValueNumber = (ISpatialValueNumber)this.SpatialValue;
      SpatialRowValue spatialRowValue = columnReader.ReadRow();
      if (spatialRowValue != null)
      {
        spatialValueNumber.Value = new BaseNumber(spatialRowValue.Float64_T_Val, this.UomSource);
        return true;
      }
      spatialValueNumber.SetInvalid();
      return false;
    }
    
    protected override void ValidateSpatialValue()
    {
      // Null passes this check, so an unset plane validates; only a non-null value of another
      // interface raises an ApplicationException through ExceptionManager.
      if (null != this.InternalSpatialValue && !(this.InternalSpatialValue is ISpatialValueNumber))
        RallaRia.Exceptions.ExceptionManager.Throw(new ApplicationException(
          string.Format(CultureInfo.CurrentCulture, Strings.UnexpectedType, "ISpatialValueNumber", 
          this.InternalSpatialValue.GetType())));
    }

    public override SpatialColumnType SpatialColumnType
    {
      // CT_R8 matches the Float64_T_Val field used by every read and write in this class and its
      // subclass.
      get { return SpatialColumnType.CT_R8; }
    }

 
  }
  public class DataPlaneDefinitionVariableRepresentation : DataPlaneDefinitionNumber
  {
    private VariableRepresentation _variableRepresentation;

    public DataPlaneDefinitionVariableRepresentation(string columnName, UnitOfMeasure uomSource, UnitOfMeasure uomTarget,
      VariableRepresentation variableRepresentation)
      : base(columnName, uomSource, uomTarget)
    {
      this.VariableRepresentation = variableRepresentation;
    }

    /// <summary>
    /// Replaces the base check rather than adding to it, so the value must be an
    /// ISpatialValueRepresentationNumber; the casts in this class depend on that.
    /// </summary>
    protected override void ValidateSpatialValue()
    {
      if (null != this.InternalSpatialValue &&
        !(this.InternalSpatialValue is ISpatialValueRepresentationNumber))
        RallaRia.Exceptions.ExceptionManager.Throw(new ApplicationException(string.Format(CultureInfo.CurrentCulture, Strings.UnexpectedType, 
          "ISpatialValueRepresentationNumber", this.InternalSpatialValue.GetType())));
    }

    public override void WriteShapeValue(ColumnWriter writer)
    {
      ValidateSpatialValue();
      ISpatialValueRepresentationNumber spatialValueRepresentationNumber = (ISpatialValueRepresentationNumber)this.SpatialValue;      
      spatialValueRepresentationNumber.Value.TargetUnitOfMeasure = this.UomSource;
      SpatialRowValue spatialRowValue = new SpatialRowValue();
      spatialRowValue.Float64_T_Val = spatialValueRepresentationNumber.Value.TargetValue;
      writer.WriteRow(spatialRowValue);
    }

    public override void ImportRasterData(ColumnReader columnReader, SpatialRasterGridLayer spatialRasterGridLayer, DefRasterGridLayer spatialRasterLayer)
    {
      ISpatialValueRepresentationNumber spatialValueRepresentationNumber = (ISpatialValueRepresentationNumber)this.SpatialValue;
      for (int row = 0; row < spatialRasterGridLayer.Rows; row++)
      {
        for (int col = 0; col < spatialRasterGridLayer.Columns; col++)
        {
          SpatialRowValue spatialRowValue = columnReader.ReadRow();
          spatialRasterLayer.SetCurrentCell(col, row);
          // Raster cells use the representation stored on this plane, which CreateDataPlane takes
          // from the value's own VariableRepresentation.
          spatialValueRepresentationNumber.Value = new VariableNumber(
            this.VariableRepresentation,
            new BaseNumber(spatialRowValue.Float64_T_Val, this.UomSource));
        }
      }
    }
    
    public override bool ImportShapeData(ColumnReader columnReader)
    {
      ISpatialValueRepresentationNumber spatialValueRepresentationNumber = (ISpatialValueRepresentationNumber)this.SpatialValue;
      SpatialRowValue spatialRowValue = columnReader.ReadRow();
      if (spatialRowValue != null)
      {
        // Shape rows take the representation from the current value rather than from the plane's
        // property, so changing VariableRepresentation on the plane does not affect shape import.
        spatialValueRepresentationNumber.Value = new VariableNumber(
          spatialValueRepresentationNumber.VariableRepresentation,
          new BaseNumber(spatialRowValue.Float64_T_Val, this.UomSource));
        return true;
      }
      spatialValueRepresentationNumber.SetInvalid();
      return false;
    }

    public VariableRepresentation VariableRepresentation
    {
      get { return _variableRepresentation; }
      set { _variableRepresentation = value; }
    }

  }
}
