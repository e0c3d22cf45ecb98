using System;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.RepresentationReference;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.ModelsImpl.GSD;
using RallaRia.EIC.SpatialTools;
using RallaRia.EIC.Models.UnitsExtenders;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
    /// <summary>
    /// This class handles GSD files. GSD files refer to both GreenStar cotton 
    /// harvest files and GreenStar grain harvest files.
    /// This class handles the Width Keyword.
    /// </summary>
    [KeywordAttribute("width")]
    [KeywordAttribute("Width")]
	public class WidthKeyword : KeywordVariableNumberValue {
		/// <summary>
		/// Width values in the file are read as centimetres and are converted through the equipment
		/// width representation.
		/// </summary>
		private UnitOfMeasure _uomSourceUom = UnitSystemManager.Instance.UnitOfMeasures["cm"];
		
		/// <summary>
		/// Constructor to initialize with generic parameters and default values
		/// </summary>
		public WidthKeyword() : base() {
            KeywordName = "Width";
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
			get { return RepresentationInstanceList.vrEquipmentWidth; }
		}
		
		/// <summary>
		/// Handles the storing of the current GSD to the reader. A Width keyword
		/// sets the width in the active taskregion.
		/// </summary>
		/// <param name="reader"></param>
		public override void Store ( GSDReader reader ) {	
			if ( reader == null ) { 
				ExceptionManager.Throw( new ArgumentNullException( "reader" ) ); 
			}
			
			// Width changes only split the region once points have been assigned to it, so earlier
			// points keep the width they were recorded with. Before any points, the width is
			// simply overwritten.
			if ( reader.PointsAssignedToTaskRegion && !AreEqual ( reader.ActiveTaskRegion.Width, this.Value ) ) {
                reader.SplitCurrentTaskRegion();
            }
                
            // This runs after any split, so the new width lands on the region that the split
            // leaves active rather than on the one holding the earlier points.
            reader.ActiveTaskRegion.Width = Value;
		}
	}
}
