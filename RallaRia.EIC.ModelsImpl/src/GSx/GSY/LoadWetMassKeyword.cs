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
    /// Keys: "LoadWetMass" "loadwetmass"
    /// </summary>
    [KeywordAttribute("LoadWetMass")]
    [KeywordAttribute("loadwetmass")]
    public class LoadWetMassKeyword : KeywordVariableNumberValue
    {
        #region Public Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public LoadWetMassKeyword() : base()
        {            
            // The canonical spelling is stored even when the lowercase key matched.
            KeywordName = "LoadWetMass";
        }
        
        #endregion

        #region Public Methods
        
        /// <summary>
        /// Returns the RepresentationDomainId of the VariableNumber
        /// that is being stored by this keyword.
        /// </summary>
        private UnitOfMeasure sourceUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["lb"];
        
        /// <summary>
        /// Wet mass is read in pounds before conversion to the vrYieldWetMass domain.
        /// </summary>
        protected override UnitOfMeasure SourceUnitOfMeasure
        { 
            get { return sourceUnitOfMeasure; }
        }

        protected override string RepresentationDomainId
        {
            get { return "vrYieldWetMass"; }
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
            // Requires a HarvestLoad from LoadData; LoadNumber alone yields a SeedingLoad that
            // fails here.
            if ((reader.ActiveTaskRegion.Load is HarvestLoad) == false)
            {
                Exceptions.ExceptionManager.Throw(new ApplicationException(String.Format(
                ModelsImpl.MissingLoadData, "LoadWetMass")));
            }
            
            HarvestLoad load = (HarvestLoad) reader.ActiveTaskRegion.Load;
            // The last LoadWetMass line for a load replaces earlier ones.
            load.WetMass = this.Value;
        }
        
        #endregion
    }
}
