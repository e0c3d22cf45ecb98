using System;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.RepresentationReference;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.ModelsImpl.GSD;
using RallaRia.EIC.SpatialTools;
using RallaRia.EIC.Models.UnitsExtenders;
using RallaRia.EIC.Models.GSx.Export;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
    /// <summary>
    /// This class handles GSD files. GSD files refer to both GreenStar cotton 
    /// harvest files and GreenStar grain harvest files.
    /// This class handles the WindDir Keyword.
    /// </summary>
    [KeywordAttribute("WindDir")]
    [KeywordAttribute("winddir")]
	public class WindDirKeyword : KeywordBaseNumberValue {
		private UnitOfMeasure _uomSourceUom = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
		
		/// <summary>
		/// Constructor to initialize with generic parameters and default values
		/// </summary>
		public WindDirKeyword() : base() {
            KeywordName = "WindDir";
		}
		
		/// <summary>
		/// The unit of measure of the number / value portion of the Keyword
		/// </summary>
		protected override UnitOfMeasure SourceUnitOfMeasure {
			get { return _uomSourceUom; }
		}
		
		/// <summary>
		/// Handles the storing of the current GSD to the reader. A WindDir keyword
		/// translates to a DataType Direction enumeration value.
		/// </summary>
		/// <param name="reader"></param>
		public override void Store ( GSDReader reader ) {	
			if ( reader == null ) { 
				ExceptionManager.Throw( new ArgumentNullException( "reader" ) ); 
			}
			
			DefinedRepresentation dirRep = RepresentationManager.Instance.Representations["dtWindDirection"] as DefinedRepresentation;
			// This is the default direction when the value fits none of the ranges below, and it
			// is also the name looked up in the enumeration members.
			string eEnumValue = "dtiWindDirectionN";
			
			// Only exact 0, 90, 180, 270 and 360 map to N, E, S and W. Any value strictly between
			// two of them falls into the diagonal sector, so 45 and 89.9 both give NE. Values
			// below 0 or above 360 match no branch and keep the N default.
			if(this.Value.SourceValue == 0 || this.Value.SourceValue == 360) {
                eEnumValue = "dtiWindDirectionN";
            } else if(this.Value.SourceValue > 0 && this.Value.SourceValue < 90) {
                eEnumValue = "dtiWindDirectionNE";
            } else if(this.Value.SourceValue == 90) {
                eEnumValue = "dtiWindDirectionE";
            }
            else if (this.Value.SourceValue > 90 && this.Value.SourceValue < 180) {
                eEnumValue = "dtiWindDirectionSE";
            }
            else if (this.Value.SourceValue == 180) {
                eEnumValue = "dtiWindDirectionS";
            }
            else if (this.Value.SourceValue > 180 && this.Value.SourceValue < 270) {
                eEnumValue = "dtiWindDirectionSW";
            }
            else if (this.Value.SourceValue == 270) {
                eEnumValue = "dtiWindDirectionW";
            }
            else if (this.Value.SourceValue > 270 && this.Value.SourceValue < 360) {
                eEnumValue = "dtiWindDirectionNW";
            }
			
			// The lookup uses the source value in degrees as read, not a converted value, so the
			// ranges above are always in degrees.
			EnumerationMember eEnum = dirRep.EnumerationMembers[eEnumValue];
			reader.InfrequentlyChangingDataMap.SetWindDir(new DefinedTypeValue(dirRep, eEnum));
		}
	}
}
