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
    /// Keys: "LoadDest" "loaddest"
    /// </summary>
    [KeywordAttribute("LoadDest")]
    [KeywordAttribute("loaddest")]
    public class LoadDestKeyword : KeywordIntValue
    {
        #region Public Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public LoadDestKeyword() : base()
        {            
            // The canonical spelling is stored even when the lowercase key matched.
            KeywordName = "LoadDest";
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
            // Needs a HarvestLoad from a preceding LoadData; a SeedingLoad or null load is an
            // error.
            if ((reader.ActiveTaskRegion.Load is HarvestLoad) == false)
            {
                Exceptions.ExceptionManager.Throw(new ApplicationException(String.Format(
                ModelsImpl.MissingLoadData, "LoadDest")));
            }
            
            HarvestLoad load = (HarvestLoad) reader.ActiveTaskRegion.Load;
            // The destination is an integer code as read; no lookup or range check is done.
            load.Destination = this.Value;
        }
        #endregion
    }
}
