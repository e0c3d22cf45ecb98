/*
 * Reads one quantity line and records the amount as the loaded quantity of an operation. Process
 * splits the parameter text into positional tokens: the master operation id, the amount, and a
 * commodity code that picks the source unit and the representation. The two overridden properties
 * pass those choices to the base class when the value is built. Store must run after Process,
 * because it looks up the operation by the parsed id in the reader's active task region and
 * assigns the value to it.
 */
using System;
using System.Collections;
using System.Globalization;
using RallaRia.Exceptions;
using RallaRia.RepresentationReference;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.RepresentationSystem;
using RallaRia.EIC.Tools.StringSupport;
using RallaRia.EIC.Tools.UnitConversionSupport;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
  [KeywordAttribute("Quantity")]
  [KeywordAttribute("quantity")]
  public class QuantityKeyword : KeywordVariableNumberValue
  {
    private int _masterOperId;
    /// <summary>
    /// Bag with seed load quantity is the default pair. It stays in place when the commodity code
    /// is outside 0 to 4.
    /// </summary>
    private UnitOfMeasure _sourceUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["bag"];
    private VariableRepresentation _representation = RepresentationInstanceList.vrSeedLoadQuantity;

    // *******************************************
    // Constructors
    // *******************************************
    public QuantityKeyword()
    {
      // The internal name of the keyword.
      KeywordName = "Quantity";
    }

    // *******************************************
    // Methods
    // *******************************************
    public override void Process( Parser parser, string parameters )
    { 
      string[] arr = parameters.Split( new char[] {' '} );
      ArrayList keywordParams = Utility.ArrayTakeOutSpaces( arr );
      // Tokens are read by position after Utility.ArrayTakeOutSpaces. Fewer than three tokens
      // makes the ArrayList indexing below throw.
      _masterOperId = Convert.ToInt32( keywordParams[0], CultureInfo.InvariantCulture.NumberFormat );

      int commodity = Convert.ToInt32( keywordParams[2], CultureInfo.InvariantCulture.NumberFormat );
      // Example: parameters "5 120 3" give master id 5 and commodity 3, so the value is 120 in kg
      // as total yield mass. Codes 1 and 3 share a representation and differ only in unit, as do
      // codes 2 and 4.
      switch ( commodity )
      {
        case 0:
          _sourceUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["bag"];
          _representation = RepresentationInstanceList.vrSeedLoadQuantity;
          break;
        case 1:
          _sourceUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["g"];
          _representation = RepresentationInstanceList.vrYieldTotalMass;
          break;
        case 2:
          _sourceUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["ml"];
          _representation = RepresentationInstanceList.vrYieldTotalVolume;
          break;
        case 3:
          _sourceUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["kg"];
          _representation = RepresentationInstanceList.vrYieldTotalMass;
          break;
        case 4:
          _sourceUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["l"];
          _representation = RepresentationInstanceList.vrYieldTotalVolume;
          break;
      }
      
      // The value is built through the overridden properties, so the unit and representation
      // chosen above are the ones attached to the number.
      Value = new VariableNumber( Representation, SourceUnitOfMeasure, ConvertToDouble( keywordParams[1] ) );
      Parameters = parameters.Trim();
    }

    protected override UnitOfMeasure SourceUnitOfMeasure
    {
      get { return _sourceUnitOfMeasure; }
    }

    protected override VariableRepresentation Representation
    {
      get { return _representation; }
    }
    
    public override void Store( GSDReader reader )
    {
      if ( reader == null )
        ExceptionManager.Throw( new ArgumentNullException( "reader" ) );

      Operation operation = reader.ActiveTaskRegion.GetOperation( _masterOperId );

      // A missing operation is passed to ExceptionManager.Throw with the operation id and the
      // keyword name.
      if ( operation == null )
        ExceptionManager.Throw( new ApplicationException( String.Format( CultureInfo.CurrentCulture, ModelsImpl.MissingOperation, _masterOperId, KeywordName ) ) );
      operation.QuantityLoaded = Value;
    }
  }
}
