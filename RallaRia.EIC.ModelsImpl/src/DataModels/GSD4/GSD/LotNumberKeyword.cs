/*
 * Stores a lot number string on the active SeedingLoad, replacing the current load with a new
 * SeedingLoad when it is of another type or missing.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.UnitSystem;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
   [Keyword("lotnumber")]
   [Keyword("LotNumber")]
   public class LotNumberKeyword : KeywordStringValue
   {
      public LotNumberKeyword()
      {
         KeywordName = "LotNumber";
      }

      public override void Store(GSDReader reader)
      {
         if (reader == null)
            throw new ArgumentNullException("reader");

         // Replacing a HarvestLoad here discards the harvest values already set on it.
         if (!(reader.ActiveTaskRegion.Load is RallaRia.EIC.Models.GSx.Import.SeedingLoad))
            reader.ActiveTaskRegion.Load = new RallaRia.EIC.Models.GSx.Import.SeedingLoad();

         ((RallaRia.EIC.Models.GSx.Import.SeedingLoad)reader.ActiveTaskRegion.Load).LotNumber = Value;
      }

   }
}
