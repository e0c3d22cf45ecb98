using System;
using Models = RallaRia.EIC.Models ;
using ModelsGSx = RallaRia.EIC.Models.GSx ;

using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.GSx.GSY 
{
    /// <summary>
    /// This class represents a lowest level keyword syntax
    /// Keys: "LoadData" "loaddata"
    /// </summary>
    [KeywordAttribute("LoadData")]
    [KeywordAttribute("loaddata")]
    public class LoadDataKeyword : KeywordIntValue 
    {
        #region Public Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public LoadDataKeyword() : base()
        {            
            // The canonical spelling is stored even when the lowercase key matched.
            KeywordName = "LoadData";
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

            // Always replaces the current load, discarding area, moisture, mass or extent already
            // set on it, so LoadData must precede those keywords.
            reader.ActiveTaskRegion.Load = new HarvestLoad();
            // Unlike LoadNumber, this never starts a new task region when the number changes.
            reader.ActiveTaskRegion.Load.LoadNumber = this.Value;
        }
        
        #endregion
    }
}
