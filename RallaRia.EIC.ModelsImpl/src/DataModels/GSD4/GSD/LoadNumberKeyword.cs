using System;
using RallaRia.EIC.Models.GSx.FileParser;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
   /// <summary>
   /// Sets the load number, creating a SeedingLoad only when no load exists yet.
   /// </summary>
   [Keyword("loadnumber")]
   [Keyword("LoadNumber")]
   public class LoadNumberKeyword : KeywordIntValue
   {
      #region Constructor

      public LoadNumberKeyword()
      {
         KeywordName = "LoadNumber";
      }

      #endregion Constructor

      #region Functions

      public override void Store(GSDReader reader)
      {
         if (reader == null)
            throw new ArgumentNullException("reader");

         // If points have been added to a CropRegion, then that means the current Harvest load is done
         // and we can reset the CropRegion and associate new points
         if (reader.PointsAssignedToTaskRegion == true)
         {
            // After points were recorded, a missing load or a different number moves following
            // points into a new cloned task region.
            if (reader.ActiveTaskRegion.Load == null || reader.ActiveTaskRegion.Load.LoadNumber != this.Value)
            {
               reader.CloneTaskRegion();
            }
         }

         // An existing load keeps its type, so a HarvestLoad stays a HarvestLoad here.
         if (reader.ActiveTaskRegion.Load == null)
            reader.ActiveTaskRegion.Load = new RallaRia.EIC.Models.GSx.Import.SeedingLoad();

         reader.ActiveTaskRegion.Load.LoadNumber = this.Value;
      }

      #endregion Functions
   }
}
