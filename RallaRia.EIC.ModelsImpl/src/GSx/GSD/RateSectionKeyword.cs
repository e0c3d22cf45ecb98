/*
 * Assigns a section to the section rates listed on one line and registers their meters on that
 * section. Process takes the first token as the section id and every later token as a rate id.
 * Store then looks up the section and each rate in the reader's active task region. The section,
 * and the lines that create those section rates, must therefore be stored first.
 */
using System;
using RallaRia.Exceptions;
using System.Collections;
using System.Globalization;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.Tools.StringSupport;
using RallaRia.EIC.Tools.UnitConversionSupport;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
  [KeywordAttribute("ratesection")]
  [KeywordAttribute("RateSection")]
  public class RateSectionKeyword : GSDKeyword
  {
    private int _sectionId;
    private ArrayList _value = new ArrayList();

    // *******************************************
    // Constructors
    // *******************************************
    public RateSectionKeyword()
    {
      // The internal name of the keyword.
      KeywordName = "RateSection";
    }
    
    // *******************************************
    // Methods
    // *******************************************
    public override void Process( Parser parser, string parameters )
    {
      base.Process( parser, parameters );

      string[] arr = parameters.Split( new char[]{' '} );
      ArrayList keywordParams = Utility.ArrayTakeOutSpaces( arr );
      
      _sectionId = Convert.ToInt32( keywordParams[0], CultureInfo.InvariantCulture.NumberFormat );

      int count = keywordParams.Count;
      // Example: "3 10 11" gives section 3 and rate ids 10 and 11. A line with only a section id
      // yields no rates, so Store only checks that the section exists.
      for ( int i = 1; i < count; ++i )
        _value.Add( Convert.ToInt32( keywordParams[i], CultureInfo.InvariantCulture.NumberFormat ) );
    }
    
    public override void Store( GSDReader reader )
    {
      if ( reader == null )
        ExceptionManager.Throw( new ArgumentNullException( "reader" ) );

      ArrayList tempRateId = new ArrayList( _value );
      Section section = reader.ActiveTaskRegion.GetSection( _sectionId );
      if ( section == null )
        ExceptionManager.Throw( new ApplicationException( String.Format( CultureInfo.CurrentCulture, ModelsImpl.MissingSection, _sectionId, KeywordName ) ) );
      foreach ( int rateId in tempRateId )
      {
        SectionRate sectionRate = reader.ActiveTaskRegion.GetSectionRate( rateId );
        // A rate id with no section rate is passed to ExceptionManager.Throw. Rates listed before
        // it have already been assigned to the section.
        if ( sectionRate == null )
          ExceptionManager.Throw( new ApplicationException( String.Format( CultureInfo.CurrentCulture, ModelsImpl.MissingSectionRateByRate, rateId, KeywordName ) ) );
        sectionRate.Section = section;
        section.AddMeter( sectionRate.MeterID );
      }
    }
  }
}
