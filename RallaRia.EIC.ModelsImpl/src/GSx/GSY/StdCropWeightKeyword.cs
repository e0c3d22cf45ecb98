using System;
using Models = RallaRia.EIC.Models ;
using ModelsGSx = RallaRia.EIC.Models.GSx ;

using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.GSx.GSY 
{
    /// <summary>
    /// This class represents a lowest level keyword syntax
    /// Keys: "StdCropWeight", "stdcropweight"
    /// </summary>
    [KeywordAttribute("StdCropWeight")]
    [KeywordAttribute("stdcropweight")]
    public class StdCropWeightKeyword : KeywordDoubleValue 
    {
        #region Public Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public StdCropWeightKeyword() : base()
        {            
            // The canonical spelling is stored even when the lowercase key matched.
            KeywordName = "StdCropWeight";
        }
		
        #endregion

        #region Public Methods
        /// <summary>
        /// Store the value into a associated class and property.
        /// </summary>
        /// <param name="reader">
        /// The readr is the instance that has the methods that can be invoked
        /// </param>
        public override void Store(GSYReader reader)
        {
            if (reader == null)
            {
                Exceptions.ExceptionManager.Throw(new ArgumentNullException("reader"));
            }

            // The crop must be set before this line; crop id 48 stores pounds per bale, every
            // other crop pounds per bushel.
            if (reader.Crop.CropId == 48)
            {
                UnitOfMeasure baleUOM = UnitSystemManager.Instance.UnitOfMeasures["lb1bale-1"];
                // The raw number is kept as given; only its unit differs, so 60 means 60 lb per
                // bale here.
                reader.Crop.StdCropWeight = new VariableNumber("vrCropWeightBale", baleUOM, this.Value);
            }
            else
            {
                UnitOfMeasure volumeUOM = UnitSystemManager.Instance.UnitOfMeasures["lb1bu-1"];
                reader.Crop.StdCropWeight = new VariableNumber("vrCropWeightVolume", volumeUOM, this.Value);
            }
        }
        
        #endregion
        
    }
}
