using System;
using RallaRia.EIC.Models.GSx.FileParser;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
   /// <summary>
   /// Starts a harvest load with the given number; later load keywords cast the active load to
   /// HarvestLoad.
   /// </summary>
   [Keyword("loaddata")]
   [Keyword("LoadData")]
   public class LoadDataKeyword : KeywordIntValue
   {
      #region Constructor

      public LoadDataKeyword()
      {
         KeywordName = "LoadData";
      }

      #endregion Constructor

      #region Functions

      public override void Store(GSDReader reader)
      {
         if (reader == null)
            throw new ArgumentNullException("reader");

         // After points were recorded, a missing load or a different number moves following
         // points into a new cloned task region, so the earlier points keep their load.
         if (reader.PointsAssignedToTaskRegion == true)
         {
            if (reader.ActiveTaskRegion.Load == null || reader.ActiveTaskRegion.Load.LoadNumber != this.Value)
            {
               reader.CloneTaskRegion();
            }
         }

         // An existing HarvestLoad is kept and renumbered; any other load is replaced.
         if (!(reader.ActiveTaskRegion.Load is RallaRia.EIC.Models.GSx.Import.HarvestLoad))
              reader.ActiveTaskRegion.Load = new RallaRia.EIC.Models.GSx.Import.HarvestLoad();

         reader.ActiveTaskRegion.Load.LoadNumber = this.Value;
      }

      #endregion Functions
   }
}
