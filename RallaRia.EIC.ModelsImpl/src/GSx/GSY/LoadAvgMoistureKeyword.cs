using System;
using Models = RallaRia.EIC.Models ;
using ModelsGSx = RallaRia.EIC.Models.GSx ;

using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.GSx.GSY 
{
    /// <summary>
    /// This class represents a lowest level keyword syntax
    /// Keys: "LoadAvgMoisture" "loadavgmoisture"
    /// </summary>
    [KeywordAttribute("LoadAvgMoisture")]
    [KeywordAttribute("loadavgmoisture")]
    public class LoadAvgMoistureKeyword : KeywordVariableNumberValue
    {
        #region Public Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public LoadAvgMoistureKeyword() : base()
        {            
            // The canonical spelling is stored even when the lowercase key matched.
            KeywordName = "LoadAvgMoisture";
        }

         #endregion

        #region Public Methods
        
        /// <summary>
        /// Returns the RepresentationDomainId of the VariableNumber
        /// that is being stored by this keyword.
        /// </summary>
        private UnitOfMeasure sourceUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["prcnt"];
        
        /// <summary>
        /// Moisture arrives as a percent, so 15.5 in the file means 15.5 percent.
        /// </summary>
        protected override UnitOfMeasure SourceUnitOfMeasure
        { 
            get { return sourceUnitOfMeasure; }
        }

        /// <summary>
        /// Shares vrHarvestMoisture with the harvested-moisture domain rather than the standard
        /// payable moisture domain.
        /// </summary>
        protected override string RepresentationDomainId
        {
            get { return "vrHarvestMoisture"; }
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
            // A load created by LoadNumber is a SeedingLoad and is rejected here just like a null
            // load; only LoadData satisfies this.
            if ((reader.ActiveTaskRegion.Load is HarvestLoad) == false)
            {
                Exceptions.ExceptionManager.Throw(new ApplicationException(String.Format(
                ModelsImpl.MissingLoadData, "LoadAvgMoisture")));
            }
            
            HarvestLoad load = (HarvestLoad) reader.ActiveTaskRegion.Load;
            // Repeated lines replace the value; no averaging across lines happens here.
            load.AvgMoisture = this.Value;
        }
        
        #endregion
    }
}
