using System;
using RallaRia.EIC.Models.GSx.FileParser;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
   /// <summary>
   /// Continues or starts a seeding load with the given number, opening a new task region when the
   /// load changes after points were recorded.
   /// </summary>
   [Keyword("loadcontinue")]
   [Keyword("LoadContinue")]
   public class LoadContinueKeyword : KeywordIntValue
   {
      #region Constructor

      public LoadContinueKeyword()
      {
         KeywordName = "LoadContinue";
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
            // Cloning only when points exist and the number differs keeps points of one load in
            // one region; a repeated number with no change keeps appending.
            if (reader.ActiveTaskRegion.Load == null || reader.ActiveTaskRegion.Load.LoadNumber != this.Value)
            {
               reader.CloneTaskRegion();
            }
         }

         // Any other load type, including a harvest load, is replaced by a fresh SeedingLoad,
         // discarding its values.
         if (!(reader.ActiveTaskRegion.Load is RallaRia.EIC.Models.GSx.Import.SeedingLoad))
            reader.ActiveTaskRegion.Load = new RallaRia.EIC.Models.GSx.Import.SeedingLoad();

         reader.ActiveTaskRegion.Load.LoadNumber = this.Value;
      }

      #endregion FunctionsDS
   }
}
