/*
 * Reads a load's wet mass in kilograms, tagged with the yield wet-mass representation, and writes
 * it to the active HarvestLoad.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.UnitSystem;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
   [Keyword("LoadWetMass")]
   [Keyword("loadwetmass")]
   public class LoadWetMassKeyword : KeywordVariableNumberValue
   {
      /// <summary>
      /// Returned by SourceUnitOfMeasure as the unit the parsed number is given in.
      /// </summary>
      private UnitOfMeasure _uomKg = UnitSystemManager.Instance.UnitOfMeasures["kg"];
      
      public LoadWetMassKeyword()
      {
         KeywordName = "LoadWetMass";
      }

      protected override UnitOfMeasure SourceUnitOfMeasure
      {
         get
         {
            return _uomKg;
         }
      }

      protected override VariableRepresentation Representation
      {
         get
         {
            return RepresentationInstanceList.vrYieldWetMass;
         }
      }

      /// <summary>
      /// The active load must be a HarvestLoad. Any other load type makes the cast throw.
      /// </summary>
      public override void Store(GSDReader reader)
      {
         if (reader == null)
            throw new ArgumentNullException("reader");

         ((HarvestLoad)reader.ActiveTaskRegion.Load).WetMass = Value;
      }

   }
}
