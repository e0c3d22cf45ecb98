/*
 * Parses a rate definition line and attaches its rate, product and section data to an operation in
 * the reader's active task region, creating the operation and its product when needed. Process
 * reads positional integer tokens in one of two layouts: a long form that carries a master
 * operation id and product category, and a short form without them. Store links the operation to
 * its product and wires mix components between a master mix operation and its amend or carrier
 * operations. It then adds a section rate and may fill in the reader's crop.
 */
using System;
using RallaRia.Exceptions;
using RallaRia.RepresentationReference;
using RallaRia.EIC.SpatialTools;
using System.Collections;
using System.Globalization;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.RepresentationSystem;
using RallaRia.EIC.Tools.StringSupport;
using RallaRia.EIC.Tools.UnitConversionSupport;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
  [KeywordAttribute("rateid")]
  [KeywordAttribute("RateID")]
  public class RateIDKeyword : GSDKeyword
  {
    private int _rateId;
    private int _operId;
    private int _masterOperId;
    private ProductCategory _productCategory;
    private int _productType;
    private int _productId;
    private int _section;
    private int _dataType;
    private TargetUnit _targetUnit = TargetUnit.nuNone;
    /// <summary>
    /// Set for short-form lines. Store then asks the reader for the category by rate id and skips
    /// all master and mix handling.
    /// </summary>
    private bool _isBadProductId;
    private int _keyCode;

    // *******************************************
    // Constructors
    // *******************************************
    public RateIDKeyword()
    {
      KeywordName = "RateID";
    }

    // *******************************************
    // Methods
    // *******************************************
    public override void Process( Parser parser, string parameters )
    {
      base.Process( parser, parameters );
      string[] arr = parameters.Split( new char[] {' '} );
      ArrayList keywordParams = Utility.ArrayTakeOutSpaces( arr );

      // The key code comes from the parser's signature. It changes how the target unit is read
      // here and whether mix components are wired in Store.
      _keyCode = parser.Signature.KeyCode;
      int i = 0;
      _rateId = Convert.ToInt32( keywordParams[i++], CultureInfo.InvariantCulture.NumberFormat );
      _operId = Convert.ToInt32( keywordParams[i++], CultureInfo.InvariantCulture.NumberFormat );
      // More than six tokens means the long form. Example: "1 2 0 3 4 5 0 7" reads rate 1,
      // operation 2, master 0, category 3, product type 4, product id 5, section 0 and target unit
      // 7, with no data type. A six-token short line reads rate, operation, type, id, section and
      // target unit.
      if ( keywordParams.Count > 6 )
      {
        _masterOperId = Convert.ToInt32( keywordParams[i++], CultureInfo.InvariantCulture.NumberFormat );
        _productCategory = ( ProductCategory ) Convert.ToInt32( keywordParams[i++], CultureInfo.InvariantCulture.NumberFormat );
        _isBadProductId = false;
      }
      else
        _isBadProductId = true;

      _productType = Convert.ToInt32( keywordParams[i++], CultureInfo.InvariantCulture.NumberFormat );
      _productId = Convert.ToInt32( keywordParams[i++], CultureInfo.InvariantCulture.NumberFormat );
      _section = Convert.ToInt32( keywordParams[i++], CultureInfo.InvariantCulture.NumberFormat );
      if ( i < keywordParams.Count )
      {
        int targetUnitValue = Convert.ToInt32( keywordParams[i++], CultureInfo.InvariantCulture.NumberFormat );
        // With key code 772 the raw value is shifted by 9 before the enum lookup. A value the enum
        // does not define leaves the target unit unchanged, which is nuNone by default.
        if ( _keyCode == 772 )
          targetUnitValue += 9;
        if ( Enum.IsDefined( typeof( TargetUnit ), targetUnitValue ) )
          _targetUnit = ( TargetUnit ) Enum.Parse( typeof( TargetUnit ), targetUnitValue.ToString() );
      }
      if ( i < keywordParams.Count )
        _dataType = Convert.ToInt32( keywordParams[i], CultureInfo.InvariantCulture.NumberFormat );
    }

    public override void Store( GSDReader reader )
    {
      if ( reader == null )
        ExceptionManager.Throw( new ArgumentNullException( "reader" ) );

      Operation operation = reader.ActiveTaskRegion.GetOperation( _operId );
      // For mixes, an unknown operation id falls back to the first existing operation whose
      // product is a TankMix with product id -1.
      if ( operation == null && reader.ActiveTaskRegion.Operation.Count > 0 && _productCategory == ProductCategory.Product_Mix )
      {
        foreach ( Operation existingOper in reader.ActiveTaskRegion.Operation )
        {
          if ( existingOper.Product is TankMix && existingOper.Product.ProductId == -1 )
          {
            operation = existingOper;
            break;
          }
        }
      }

      UnitOfMeasure targetUOM = GSxUtilities.TargetUnitOfMeasureFromTargetUnit( _targetUnit );
      // These flags come from the target unit's type. They select mass or volume units for a new
      // mix and the solution rate representation.
      bool isMass = String.Compare( targetUOM.UnitType.DomainID, "utMassPerArea", ignoreCase: true, culture: CultureInfo.InvariantCulture ) == 0;
      bool isVolume = String.Compare( targetUOM.UnitType.DomainID, "utVolumePerArea", ignoreCase: true, culture: CultureInfo.InvariantCulture ) == 0;
      // A new operation gets the mm source unit and the operation type the reader derives from the
      // rate id and data type.
      if ( operation == null )
      {
        UnitOfMeasure sourceUOM = UnitSystemManager.Instance.UnitOfMeasures["mm"];
        operation = new Operation( _operId, reader.GetOperType( _rateId, _dataType ), reader.ActiveTaskRegion, sourceUOM, null );
      }
      // A new mix product uses wet mass units when the target is mass per area and volume units
      // otherwise. An existing product only has its id replaced.
      if ( operation.Product == null )
        operation.Product = _productCategory == ProductCategory.Product_Mix ? new TankMix( _productId, GSxUtilities.SourceUnitOfMeasureFromRateUnit(isMass ? RateUnit.ruWetMass : RateUnit.ruVolume), 0.0, GSxUtilities.TargetUnitOfMeasureFromTargetUnit(isMass ? TargetUnit.nuWetMassPerArea : TargetUnit.nuLiquidVolumePerArea)) : new Product( _productId );
      else
        operation.Product.ProductId = _productId;

      operation.Product.ProductType = _productType;

      if ( _isBadProductId )
        operation.Product.ProductCategory = reader.GetProductCategory( _rateId );
      else
      {
        operation.MasterOperID = _masterOperId;
        operation.Product.ProductCategory = _productCategory;
        if ( _keyCode < 778 )
        {
          // A master id of 0 marks the mix operation itself. Its solution rate is rebuilt with the
          // mass or liquid representation and the target unit while keeping its source value. A
          // carrier component with type 1 and id -999 is then added to the mix.
          if ( _masterOperId == 0 )
          {
            if ( _productCategory == ProductCategory.Product_Mix && ( isMass || isVolume ) )
            {
              ( ( TankMix ) operation.Product ).SolutionRate = new VariableNumber( isMass ? RepresentationInstanceList.vrSolutionRateMass : RepresentationInstanceList.vrSolutionRateLiquid, targetUOM, ( ( TankMix ) operation.Product ).SolutionRate.SourceValue );
              ( ( TankMix ) operation.Product ).SolutionRate.TargetUnitOfMeasure = targetUOM;
              TankMixComponent tankMixComponent = new TankMixComponent( operation.Product.ProductId, targetUOM, 0.0, targetUOM, ProductCategory.Product_Carrier, 1, -999 );
              ( ( TankMix ) operation.Product ).AddComponent( tankMixComponent );
            }
          }
          else if ( _productCategory == ProductCategory.Product_Amend || _productCategory == ProductCategory.Product_Carrier )
          {
            // For an amend or carrier line, the master operation must already be stored; if it is
            // missing or is not a mix, nothing is linked. Otherwise a carrier component built from
            // this operation's product id, type 1 and id -999 is removed from the mix. A component
            // carrying this line's category, type and id is then added.
            Operation mainOper = reader.ActiveTaskRegion.GetOperation( _masterOperId );
            if ( mainOper != null )
            {
              if ( mainOper.Product is TankMix )
              {
                TankMix mixProduct = ( TankMix ) mainOper.Product;
                TankMixComponent tankMixComponent1 = new TankMixComponent( operation.Product.ProductId, targetUOM, 0.0, targetUOM, ProductCategory.Product_Carrier, 1, -999 );
                mixProduct.RemoveComponent( tankMixComponent1 );
                TankMixComponent tankMixComponent2 = new TankMixComponent( mixProduct.ProductId, targetUOM, 0.0, targetUOM, _productCategory, _productType, _productId );
                mixProduct.AddComponent( tankMixComponent2 );
              }
            }
          }
        }
      }

      // Rate type, rate unit and representation all come from the reader's tables, keyed by rate
      // id.
      RateType rateType = reader.GetRateType( _rateId );

      #region Hack for Forage Rate. (TFS 29709)
      // No section rate is created for forage or haylage harvester operations. For harvest
      // operations the reader decides whether the file is a forage file, and that changes the
      // representation chosen.
      if ( operation.OperType != OperType.Forage_Harvester && operation.OperType != OperType.Haylage_Harvester )
      {
        bool isForage = false;
        if ( operation.OperType == OperType.Harvest )
          isForage = reader.IsForageFile( operation );
        UnitOfMeasure rateUOM = GSDReader.SourceUnitOfMeasureFromRateUnit( reader.GetRateUnit( _rateId ), operation.OperType, operation.Product.ProductCategory );
        string representationDomainId = GSDReader.GetVariableRepresentationShortName( rateType, reader.GetRateUnit( _rateId ), operation.OperType, operation.Product.ProductCategory, isForage, false );
        VariableRepresentation rep = RepresentationManager.Instance.Representations[representationDomainId] as VariableRepresentation;
        SectionRate sectionRate = new SectionRate( reader.ActiveTaskRegion, rateUOM, rep, rateType, _rateId, _section, null );
        operation.AddSectionRate( sectionRate );
        // Data type is applied only for long-form lines.
        if ( !_isBadProductId )
          sectionRate.DataType = _dataType;
        operation.AddSectionRate( sectionRate );
      }
      #endregion Hack for Forage Rate. (TFS 29709)

      // An inactive product category can supply the crop: when the crop id is 0 or 150, it is
      // replaced by the product type.
      if ( operation.Product.ProductCategorySpecified && operation.Product.ProductCategory == ProductCategory.NotActive )
      {
        if ( reader.Crop.CropId == 0 || reader.Crop.CropId == 150 )  // We don't have a crop in the file.  This is a work-around for the issue.
        {
          reader.Crop.CropId = operation.Product.ProductType;

          // The standard crop weight is relabelled, not converted. Crop 48 gets the bale
          // representation with unit lb1bale-1, and any other crop gets the volume representation
          // with unit lb1bu-1. The source value is kept, so a weight of 56 stays 56 in the new
          // unit. Nothing changes when the representation already matches.
          if ( reader.Crop.StdCropWeight != null )
          {
            if ( reader.Crop.CropId == 48 && String.Compare( reader.Crop.StdCropWeight.Representation.DomainID, RepresentationInstanceList.vrCropWeightBale.DomainID, true, CultureInfo.InvariantCulture ) != 0 )
            {
              UnitOfMeasure uom = UnitSystemManager.Instance.UnitOfMeasures["lb1bale-1"];
              reader.Crop.StdCropWeight = new VariableNumber( RepresentationInstanceList.vrCropWeightBale, uom, reader.Crop.StdCropWeight.SourceValue );
            }
            else if ( reader.Crop.CropId != 48 && String.Compare( reader.Crop.StdCropWeight.Representation.DomainID, RepresentationInstanceList.vrCropWeightVolume.DomainID, true, CultureInfo.InvariantCulture ) != 0 )
            {
              UnitOfMeasure uom = UnitSystemManager.Instance.UnitOfMeasures["lb1bu-1"];
              reader.Crop.StdCropWeight = new VariableNumber( RepresentationInstanceList.vrCropWeightVolume, uom, reader.Crop.StdCropWeight.SourceValue );
            }
          }
        }
      }
    }
  }
}
