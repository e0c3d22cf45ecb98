/*
 * Reads an integer destination for the current load and stores it on the active task region's
 * HarvestLoad.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.UnitSystem;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
   [Keyword("LoadDest")]
   [Keyword("loaddest")]
   public class LoadDestKeyword : KeywordIntValue
   {
      #region Constructor

      public LoadDestKeyword()
      {
         KeywordName = "LoadDest";
      }

      #endregion Constructor

      #region Functions

      /// <summary>
      /// The active load must be a HarvestLoad. With any other load type the cast throws.
      /// </summary>
      public override void Store(GSDReader reader)
      {
         if (reader == null)
            throw new ArgumentNullException("reader");

         ((HarvestLoad)reader.ActiveTaskRegion.Load).Destination = this.Value;
      }

      #endregion Functions
   }
}
