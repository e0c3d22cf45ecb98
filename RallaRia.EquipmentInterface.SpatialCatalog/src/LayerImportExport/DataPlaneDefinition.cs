/*
 * Base for one column of imported or exported spatial data: each subclass binds a column id to one
 * kind of ISpatialValue, reads shape rows or a raster grid into that value, and writes the value
 * back out as a row. CreateDataPlane picks the subclass from the value's runtime type and then
 * attaches the value through the validating setter, so the subclass type check runs at once.
 * SpatialValue runs ValidateSpatialValue on every get and set; InternalSpatialValue skips it and
 * is what the checks themselves read.
 */
using System;
using System.Globalization;
using RallaRia.EquipmentInterface.SpatialProcessor;
using RallaRia.Exceptions;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.SpatialII.DefaultImplementation;
using DefRasterGridLayer = RallaRia.EIC.SpatialTools.DefRasterGridLayer;
using RallaRia.UnitSystem;

namespace RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport
{
 
  public abstract class DataPlaneDefinition
  {
    private string _columnID;
    private ISpatialValue _spatialValue;    

    public abstract SpatialColumnType SpatialColumnType { get; }

    public DataPlaneDefinition(string columnName)
    {
      _columnID = columnName;
    }


    public abstract void ImportRasterData(ColumnReader reader, SpatialRasterGridLayer spatialRasterGridLayer, DefRasterGridLayer spatialRasterLayer);

    public static DataPlaneDefinition CreateDataPlane(
  ISpatialValue spatialValue, string columnName)
    {
      DataPlaneDefinition dpd;

      // Order matters for an object that implements more than one of these interfaces:
      // ISpatialValueRepresentationNumber is tested before ISpatialValueNumber, so such a value
      // gets the representation plane along with its VariableRepresentation.
      if (spatialValue is ISpatialValueBool)
        dpd = new DataPlaneDefinitionBool(columnName);
      else if (spatialValue is ISpatialValueDefinedType)
      {
        ISpatialValueDefinedType definedType = (ISpatialValueDefinedType)spatialValue;
        dpd = new DataPlaneDefinitionDefinedTypeRepresentation(columnName, definedType.DefinedRepresentation);
      }
      else if (spatialValue is ISpatialValueInt32)
        dpd = new DataPlaneDefinitionInt32(columnName);
      else if (spatialValue is ISpatialValueRepresentationNumber)
      {
        ISpatialValueRepresentationNumber valueRepNumber = (ISpatialValueRepresentationNumber)spatialValue;
        dpd = new DataPlaneDefinitionVariableRepresentation(columnName,
          valueRepNumber.SourceUnitOfMeasure, 
          valueRepNumber.TargetUnitOfMeasure, 
          valueRepNumber.VariableRepresentation);
      }
      else if (spatialValue is ISpatialValueNumber)
      {
        ISpatialValueNumber valueNumber = (ISpatialValueNumber)spatialValue;
        dpd = new DataPlaneDefinitionNumber(columnName, 
          valueNumber.SourceUnitOfMeasure, 
          valueNumber.TargetUnitOfMeasure);
      }
      else if (spatialValue is ISpatialValueInt64)
        dpd = new DataPlaneDefinitionInt64(columnName);
      else if (spatialValue is ISpatialValueByte)
        dpd = new DataPlaneDefinitionByte(columnName);
      else
      {
        // spatialValue must not be null: null matches no branch above, and this line calls GetType
        // on it.
        ExceptionManager.Throw(new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.UnknownType,
          spatialValue.GetType())));
        return null;
      }

      dpd.SpatialValue = spatialValue;
      return dpd;
    }


    public string ColumnID
    {
      get { return _columnID; }
      set { _columnID = value; }
    }


    public ISpatialValue SpatialValue
    {
      get
      {
        ValidateSpatialValue();
        return _spatialValue;
      }
      set
      {
        // The value is stored before the check because ValidateSpatialValue inspects the field
        // through InternalSpatialValue.
        _spatialValue = value;
        ValidateSpatialValue();
      }
    }

    /// <summary>
    /// Gets the internal spatial value.  Do not perform validation.
    /// This allows the caller to set the value to cause null exceptions
    /// Use where appropriate.
    /// </summary>
    /// <value>The internal spatial value.</value>
    public ISpatialValue InternalSpatialValue
    {
      get { return _spatialValue; }
    }

    /// <summary>
    /// The number subclasses let null through and raise an ApplicationException through
    /// ExceptionManager only for a non-null value of the wrong interface.
    /// </summary>
    protected abstract void ValidateSpatialValue();

    public abstract bool ImportShapeData(ColumnReader columnReader);

    public abstract void WriteShapeValue(ColumnWriter writer);
  }
}
