using System;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.ModelsImpl.GSD;
using RallaRia.EIC.SpatialTools;
using RallaRia.EIC.Models.UnitsExtenders;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// This class handles GSD files. GSD files refer to both GreenStar cotton 
	/// harvest files and GreenStar grain harvest files.
	/// This class handles the UnitSerialNumber Keyword.
	/// </summary>
	[ KeywordAttribute("UnitSerialNumber") ]
	[ KeywordAttribute("unitserialnumber") ]
	public class UnitSerialNumberKeyword : GSDKeyword {

        /// <summary>
        /// Both spellings listed in the attributes map to this one keyword, and the value is not
        /// used after parsing.
        /// </summary>
        public UnitSerialNumberKeyword() : base() {
            KeywordName = "UnitSerialNumber";
		}
		
		/// <summary>
		/// Handles the storing of the current GSD to the reader. A UnitSerialNumber keyword doesn't
        /// do anything in the Store method. Therefore this is a completely ignored keyword.
		/// </summary>
		/// <param name="reader"></param>
		public override void Store ( GSDReader reader ) {	
			// The null check is the only thing Store does, so the serial number is read but never
			// stored.
			if ( reader == null ) { 
				ExceptionManager.Throw( new ArgumentNullException( "reader" ) ); 
			}
		}
    }
}
