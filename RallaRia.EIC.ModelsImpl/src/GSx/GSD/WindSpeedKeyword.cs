using System;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.RepresentationReference;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.ModelsImpl.GSD;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
    /// <summary>
    /// This class handles GSD files. GSD files refer to both GreenStar cotton 
    /// harvest files and GreenStar grain harvest files.
    /// This class handles the WindSpeed Keyword.
    /// </summary>
    [KeywordAttribute("windspeed")]
    [KeywordAttribute("WindSpeed")]
	public class WindSpeedKeyword : KeywordVariableNumberValue {
		/// <summary>
		/// Wind speed values are read as kilometres per hour.
		/// </summary>
		private UnitOfMeasure _uomSourceUom = UnitSystemManager.Instance.UnitOfMeasures["km1hr-1"];
		
		/// <summary>
		/// Constructor to initialize with generic parameters and default values
		/// </summary>
		public WindSpeedKeyword() : base() {
            KeywordName = "WindSpeed";
		}
		
		/// <summary>
		/// The unit of measure of the number / value portion of the Keyword
		/// </summary>
		protected override UnitOfMeasure SourceUnitOfMeasure {
			get { return _uomSourceUom; }
		}
		
		/// <summary>
		/// The Representation of the - type of number - that this Keyword expects. This
		/// is always a variable representation passed to the number conversion routines.
		/// </summary>
		protected override VariableRepresentation Representation {
			get { return RepresentationInstanceList.vrWindSpeed; }
		}
		
		/// <summary>
		/// Handles the storing of the current GSD to the reader. A WindSpeed keyword
        /// translates to a VarDataType value.
		/// </summary>
		/// <param name="reader"></param>
		public override void Store(GSDReader reader) {	
			if ( reader == null ) { 
				ExceptionManager.Throw( new ArgumentNullException( "reader" ) ); 
			}
			
			// Wind speed is stored in the shared infrequently changing data, so it replaces any
			// earlier value and never splits a task region.
			reader.InfrequentlyChangingDataMap.SetWindSpeed(Value);
		}
	}
}
