/*
 * Adds the integer module number to the active task region's current load.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
   [Keyword("LoadModule")]
   [Keyword("loadmodule")]
   public class LoadModuleKeyword : KeywordIntValue
   {
      #region Constructor

      public LoadModuleKeyword()
      {
         KeywordName = "LoadModule";
      }

      #endregion Constructor

      #region Functions

      public override void Store(GSDReader reader)
      {
         if (reader == null)
            throw new ArgumentNullException("reader");

         // Works on any load type, not only a HarvestLoad, but the load must not be null.
         reader.ActiveTaskRegion.Load.AddLoadModule(this.Value);
      }

      #endregion Functions
   }
}
