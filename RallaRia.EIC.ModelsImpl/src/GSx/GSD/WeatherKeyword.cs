using System;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.RepresentationReference;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.ModelsImpl.GSD;
using RallaRia.EIC.SpatialTools;
using RallaRia.EIC.Models.UnitsExtenders;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
    /// <summary>
    /// This class handles GSD files. GSD files refer to both cotton harvest and grain harvest files.
    /// This class handles the Weather Keyword.
    /// </summary>
    [KeywordAttribute("weather")]
    [KeywordAttribute("Weather")]
	public class WeatherKeyword : GSDKeyword {
        /// <summary>
        /// Cloudy stays in effect when Process has not been run before Store.
        /// </summary>
        private RallaRia.EIC.Models.GSx.Import.Sky _eWeather = RallaRia.EIC.Models.GSx.Import.Sky.Cloudy;

        /// <summary>
		/// Constructor to initialize with generic parameters and default values
		/// </summary>
		public WeatherKeyword() : base() {
            KeywordName = "Weather";
		}

        public override void Process(Parser parser, string parameters) {
            base.Process (parser, parameters);

            // All spaces are removed so that a value written as "Partly Cloudy" parses to
            // PartlyCloudy. The parse ignores case.
            Parameters = Parameters.Replace(" ", "");

            try {
                // Any parse failure is turned into an ArgumentException that names the keyword and
                // the value with spaces removed.
                _eWeather = (Sky)Enum.Parse(typeof(Sky), Parameters, true);
            } catch {
                ExceptionManager.Throw(new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, ModelsImpl.UnexpectedSkyValue, this.KeywordName, Parameters)));
            }
		}
		
		/// <summary>
		/// Handles the storing of the current GSD to the reader. A Weather keyword
        /// translates to a DataType Sky enumeration value.
		/// </summary>
		/// <param name="reader"></param>
		public override void Store(GSDReader reader) {	
			if ( reader == null ) { 
				ExceptionManager.Throw( new ArgumentNullException( "reader" ) ); 
			}
            
			
            DefinedRepresentation skyRep = RepresentationManager.Instance.Representations["dtSkyCondition"] as DefinedRepresentation;
            // Any Sky value not listed below falls back to the cloudy member. The member names
            // here must exist in dtSkyCondition, or the lookup at the end of this method fails.
            string eEnumValue = "dtiCloudy";

            switch (this._eWeather) {
                case Sky.Sunny:
                    eEnumValue = "dtiSunny";
                    break;
                case Sky.Cloudy:
                    eEnumValue = "dtiCloudy";
                    break;
                case Sky.PartlyCloudy:
                    eEnumValue = "dtiPartlyCloudy";
                    break;
                case Sky.Rain:
                    eEnumValue = "dtiRain";
                    break;
                case Sky.Snow:
                    eEnumValue = "dtiSnow";
                    break;
                default:
                    break;
            }
			
			// Sky is stored in the shared infrequently changing data, so the latest Weather
			// keyword replaces any earlier one.
			EnumerationMember eEnum = skyRep.EnumerationMembers[eEnumValue];
			reader.InfrequentlyChangingDataMap.SetSky(new DefinedTypeValue(skyRep, eEnum));
		}
	}
}
