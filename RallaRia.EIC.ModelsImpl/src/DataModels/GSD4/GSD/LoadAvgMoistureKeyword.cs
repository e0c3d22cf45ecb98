/*
 * Reads the average moisture of a load as a percentage, tagged with the harvest-moisture
 * representation, and writes it to the active HarvestLoad.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.UnitSystem;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
   [Keyword("LoadAvgMoisture")]
   [Keyword("loadavgmoisture")]
   public class LoadAvgMoistureKeyword : KeywordVariableNumberValue
   {
      /// <summary>
      /// Returned by SourceUnitOfMeasure as the unit the parsed number is given in.
      /// </summary>
      private UnitOfMeasure _uomPercent = UnitSystemManager.Instance.UnitOfMeasures["prcnt"];

      public LoadAvgMoistureKeyword()
      {
         KeywordName = "LoadAvgMoisture";
      }

      protected override UnitOfMeasure SourceUnitOfMeasure
      {
         get
         {
            return _uomPercent;
         }
      }

      protected override VariableRepresentation Representation
      {
         get
         {
            return RepresentationInstanceList.vrHarvestMoisture;
         }
      }

      /// <summary>
      /// The active load must be a HarvestLoad. A SeedingLoad, or no load at all, makes the cast or
      /// the assignment throw.
      /// </summary>
      public override void Store(GSDReader reader)
      {
         if (reader == null)
            throw new ArgumentNullException("reader");

        ((HarvestLoad)reader.ActiveTaskRegion.Load).AvgMoisture = Value;

      }

   }
}
