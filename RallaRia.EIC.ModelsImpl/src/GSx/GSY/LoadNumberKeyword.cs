using System;
using Models = RallaRia.EIC.Models ;
using ModelsGSx = RallaRia.EIC.Models.GSx ;

using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.GSx.GSY 
{
    /// <summary>
    /// This class represents a lowest level keyword syntax
    /// Keys: "LoadNumber" "loadnumber"
    /// </summary>
    [KeywordAttribute("LoadNumber")]
    [KeywordAttribute("loadnumber")]
    public class LoadNumberKeyword : KeywordIntValue 
    {
        #region Public Constructors
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public LoadNumberKeyword() : base()
        {            
            // The canonical spelling is stored even when the lowercase key matched.
            KeywordName = "LoadNumber";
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

            // Once points belong to the current region, a different or first load number splits
            // off a new region so earlier points keep their old load.
            if (reader.PointsAssignedToTaskRegion)
            {
                // The same number repeated does not split the region.
                if (reader.ActiveTaskRegion.Load == null || reader.ActiveTaskRegion.Load.LoadNumber != Value)
                {
                    reader.StartNewTaskRegion();
                }
            }

            // When no load exists yet, a SeedingLoad is created; an existing HarvestLoad is kept
            // and renumbered.
            if (reader.ActiveTaskRegion.Load == null)
            {
                reader.ActiveTaskRegion.Load = new SeedingLoad();
            }

            reader.ActiveTaskRegion.Load.LoadNumber = this.Value;
        }
        
        #endregion
    }
}
