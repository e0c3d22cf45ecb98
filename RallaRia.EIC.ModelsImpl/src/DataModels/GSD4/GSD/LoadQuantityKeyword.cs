/*
 * Reads a seeding load quantity counted in bags and stores it on the active SeedingLoad, creating
 * that load when needed.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.UnitSystem;
using RallaRia.EIC.Models.GSx.Import;
namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
   [Keyword("LoadQuantity")]
   [Keyword("loadquantity")]
   public class LoadQuantityKeyword : KeywordVariableNumberValue
   {
      /// <summary>
      /// Returned by SourceUnitOfMeasure as the unit the parsed number is given in.
      /// </summary>
      private UnitOfMeasure _uomBag = UnitSystemManager.Instance.UnitOfMeasures["bag"];

      public LoadQuantityKeyword()
      {
         KeywordName = "LoadQuantity";
      }

      protected override UnitOfMeasure SourceUnitOfMeasure
      {
         get
         {
            return _uomBag;
         }
      }

      protected override VariableRepresentation Representation
      {
         get
         {
            return RepresentationInstanceList.vrSeedLoadQuantity;
         }
      }

      public override void Store(GSDReader reader)
      {
         if (reader == null)
            throw new ArgumentNullException("reader");

         // A load of another type, or no load at all, is replaced with a new SeedingLoad. Values
         // already set on a replaced HarvestLoad are therefore dropped.
         if (!(reader.ActiveTaskRegion.Load is RallaRia.EIC.Models.GSx.Import.SeedingLoad))
            reader.ActiveTaskRegion.Load = new RallaRia.EIC.Models.GSx.Import.SeedingLoad();

         ((SeedingLoad)reader.ActiveTaskRegion.Load).LoadQuantity = Value;
      }

   }
}
