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
    /// Keys: "LoadArea" "loadarea"
    /// </summary>
    [KeywordAttribute("LoadArea")]
    [KeywordAttribute("loadarea")]
    public class LoadAreaKeyword : KeywordVariableNumberValue
    {
        #region Public Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public LoadAreaKeyword() : base()
        {            
            // The canonical spelling is stored as the name even when the lowercase key matched.
            KeywordName = "LoadArea";
        }
        
        #endregion

        #region Public Methods
        
        /// <summary>
        /// Returns the RepresentationDomainId of the VariableNumber
        /// that is being stored by this keyword.
        /// </summary>
        private UnitOfMeasure sourceUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["ac"];
        
        /// <summary>
        /// The file's area value is read in acres and then converted into the vrLoadArea domain.
        /// </summary>
        protected override UnitOfMeasure SourceUnitOfMeasure
        { 
            get { return sourceUnitOfMeasure; }
        }

        /// <summary>
        /// Must name a domain whose dimension is area, or the conversion from acres cannot succeed.
        /// </summary>
        protected override string RepresentationDomainId
        {
            get { return "vrLoadArea"; }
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
            // LoadData must come first, since it alone creates a HarvestLoad; a SeedingLoad made
            // by LoadNumber or a null load both fail this test.
            if ((reader.ActiveTaskRegion.Load is HarvestLoad) == false)
            {
                Exceptions.ExceptionManager.Throw(new ApplicationException(String.Format(
                ModelsImpl.MissingLoadData, "LoadArea")));
            }
            
            HarvestLoad load = (HarvestLoad) reader.ActiveTaskRegion.Load;
            // Overwrites any earlier area on the same load, so the last LoadArea line wins.
            load.Area = this.Value;
        }
        
        #endregion
    }
}
