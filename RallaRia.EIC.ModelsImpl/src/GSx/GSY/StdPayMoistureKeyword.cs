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
    /// Keys: "StdPayMoisture" "stdpaymoisture"
    /// </summary>
    [KeywordAttribute("StdPayMoisture")]
    [KeywordAttribute("stdpaymoisture")]
    public class StdPayMoistureKeyword : KeywordVariableNumberValue
    {
        #region Public Constructors
        
        /// <summary>
        /// Constructor
        /// </summary>
        public StdPayMoistureKeyword() : base()
        {            
            // The canonical spelling is stored even when the lowercase key matched.
            KeywordName = "StdPayMoisture";
        }
        
        #endregion

        #region Public Methods
        
        /// <summary>
        /// Returns the RepresentationDomainId that is being stored by this keyword.
        /// </summary>
        private UnitOfMeasure sourceUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["prcnt"];
        
        /// <summary>
        /// Read as a percent, so 15 means 15 percent.
        /// </summary>
        protected override UnitOfMeasure SourceUnitOfMeasure
        { 
            get { return sourceUnitOfMeasure; }
        }

        /// <summary>
        /// A separate domain from the harvested moisture of LoadAvgMoisture.
        /// </summary>
        protected override string RepresentationDomainId
        {
            get { return "vrStandardPayableMoisture"; }
        }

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

            // Written to the shared crop, so it applies to all regions and a later line overwrites
            // it.
            reader.Crop.StdMoisture = this.Value;
        }
        
        #endregion
    }
}
