using System;
using System.Collections;
using System.Collections.Generic;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.RxConverter
{
  /// <summary>
  /// Prescription properties
  /// </summary>
  internal class ShapeLayerBase
  {
    #region Private Members

    /// <summary>
    /// The stored prescription layer last modified: holds a datetime.
    /// </summary>
    private DateTime _storedPrescriptionLayerLastModified;

    /// <summary>
    /// The stored precription layer name: Stores a string.
    /// </summary>
    private string _storedPrescriptionLayerName;

    /// <summary>
    /// The stored prescription field erid: Holds a guid.
    /// </summary>
    private Guid _storedPrescriptionFieldErid;

    /// <summary>
    /// The stored crop input erid: holds a guid.
    /// </summary>
    private Guid _storedCropInputErid;

    /// <summary>
    /// The stored default rate amount: holds a double.
    /// </summary>
    private double _storedDefaultRateAmount;

    /// <summary>
    /// The stored default rate unit: holds a string.
    /// </summary>
    private string _storedDefaultRateUnit;

    /// <summary>
    /// The stored default rate representation: holds a representation.
    /// </summary>
    private int _storedDefaultRateRepresentation;

    /// <summary>
    /// The stored GPS loss rate amount: holds a double.
    /// </summary>
    private double _storedGPSLossRateAmount;

    /// <summary>
    /// The stored GPS loss rate unit: holds a string.
    /// </summary>
    private string _storedGPSLossRateUnit;

    /// <summary>
    /// The stored GPS loss rate representation: holds a representation.
    /// </summary>
    private int _storedGPSLossRateRepresentation;

    /// <summary>
    /// The prescription value: holds a prescriptiionValue object.
    /// </summary>
    private PrescriptionValue _prescriptionValue;

    /// <summary>
    /// The current representation.
    /// </summary>
    private VariableRepresentation _currentRepresentation;

    /// <summary>
    /// The current unit of measure.
    /// </summary>
    private UnitOfMeasure _currentUnitOfMeasure;

    #endregion Private Members

    /// <summary>
    /// Initializes a new instance of the <see cref="ShapeLayerBase" /> class.
    /// </summary>
    /// <param name="dataRow">The data row.</param>
    /// <param name="uom">The UOM.</param>
    /// <param name="rep">The representation.</param>
    internal ShapeLayerBase(IDictionary<string, object> dataRow, UnitOfMeasure uom, VariableRepresentation rep)
    {
      // The representation and unit must be set before InitializeFromRow, because it reads
      // DomainID and DomainTag from them. A null for either throws there.
      CurrentRepresentation = rep;
      CurrentUnitOfMeasure = uom;

      InitializeFromRow(dataRow);
    }

    #region Internal Properties
    /// <summary>
    /// Gets or sets the current representation.
    /// </summary>
    /// <value>The current representation.</value>
    protected VariableRepresentation CurrentRepresentation
    {
      get { return _currentRepresentation; }
      set { _currentRepresentation = value; }
    }

    /// <summary>
    /// Gets or sets the current unit of measure.
    /// </summary>
    /// <value>The current unit of measure.</value>
    protected UnitOfMeasure CurrentUnitOfMeasure
    {
      get { return _currentUnitOfMeasure; }
      set { _currentUnitOfMeasure = value; }
    }

    #endregion Internal Properties

    private void InitializeFromRow(IDictionary<string, object> dataRow)
    {
      _storedPrescriptionLayerLastModified = DateTime.Now;
      _storedPrescriptionLayerName = dataRow["RxName"].ToString();
      // The field and crop input identifiers are always the empty Guid in this class.
      _storedPrescriptionFieldErid = new Guid("00000000-0000-0000-0000-000000000000");
      _storedCropInputErid = new Guid("00000000-0000-0000-0000-000000000000");
      // The unboxing casts require the dictionary to hold double values for these keys. Any other
      // boxed type throws InvalidCastException.
      _storedDefaultRateAmount = (double)dataRow["OutOfFieldRate"];
      _storedDefaultRateUnit = CurrentUnitOfMeasure.DomainID;
      _storedDefaultRateRepresentation = CurrentRepresentation.DomainTag;
      _storedGPSLossRateAmount = (double)dataRow["LossofGPSRate"];
      _storedGPSLossRateUnit = CurrentUnitOfMeasure.DomainID;
      _storedGPSLossRateRepresentation = CurrentRepresentation.DomainTag;
      // The source and target units are the same, so no unit conversion is set up here.
      _prescriptionValue = new PrescriptionValue(dataRow["RxColumn"].ToString(), CurrentUnitOfMeasure, CurrentUnitOfMeasure);
    }

    #region Protected Properties

    /// <summary>
    /// Gets the prescription spatial value.
    /// </summary>
    /// <value>The prescription spatial value.</value>
    protected PrescriptionValue PrescriptionSpatialValue
    {
      get { return _prescriptionValue; }
    }

    /// <summary>
    /// Gets the prescription layer last modified.
    /// </summary>
    /// <value>The prescription layer last modified.</value>
    protected DateTime PrescriptionLayerLastModified
    {
      get { return _storedPrescriptionLayerLastModified; }
    }

    /// <summary>
    /// Gets the crop input erid.
    /// </summary>
    /// <value>The crop input erid.</value>
    protected Guid CropInputErid
    {
      get { return _storedCropInputErid; }
    }

    /// <summary>
    /// Gets the default rate amount.
    /// </summary>
    /// <value>The default rate amount.</value>
    protected double DefaultRateAmount
    {
      get { return _storedDefaultRateAmount; }
    }

    /// <summary>
    /// Gets the default rate unit.
    /// </summary>
    /// <value>The default rate unit.</value>
    protected string DefaultRateUnit
    {
      get { return _storedDefaultRateUnit; }
    }

    /// <summary>
    /// Gets the default rate representation.
    /// </summary>
    /// <value>The default rate representation.</value>
    protected int DefaultRateRepresentation
    {
      get { return _storedDefaultRateRepresentation; }
    }

    /// <summary>
    /// Gets the GPS loss rate amount.
    /// </summary>
    /// <value>The GPS loss rate amount.</value>
    protected double GPSLossRateAmount
    {
      get { return _storedGPSLossRateAmount; }
    }

    /// <summary>
    /// Gets the GPS loss rate unit.
    /// </summary>
    /// <value>The GPS loss rate unit.</value>
    protected string GPSLossRateUnit
    {
      get { return _storedGPSLossRateUnit; }
    }

    /// <summary>
    /// Gets the GPS loss rate representation.
    /// </summary>
    /// <value>The GPS loss rate representation.</value>
    protected int GPSLossRateRepresentation
    {
      get { return _storedGPSLossRateRepresentation; }
    }

    /// <summary>
    /// Gets the name of the prescription layer.
    /// </summary>
    /// <value>The name of the prescription layer.</value>
    protected string PrescriptionLayerName
    {
      get { return _storedPrescriptionLayerName; }
    }

    /// <summary>
    /// Gets the prescription field erid.
    /// </summary>
    /// <value>The prescription field erid.</value>
    protected Guid FieldErid
    {
      get { return _storedPrescriptionFieldErid; }
    }
    #endregion Protected Properties
  }
}
