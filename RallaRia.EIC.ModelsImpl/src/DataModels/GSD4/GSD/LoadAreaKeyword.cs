/*
 * Reads a LoadArea value, taken as hectares and tagged with the load-area representation, and
 * writes it as the area of the active task region's load.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.UnitSystem;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
   [Keyword("loadarea")]
   [Keyword("LoadArea")]
   public class LoadAreaKeyword : KeywordVariableNumberValue
   {
      /// <summary>
      /// Returned by SourceUnitOfMeasure as the unit the parsed number is given in.
      /// </summary>
      private UnitOfMeasure _uomHa = UnitSystemManager.Instance.UnitOfMeasures["ha"];

      public LoadAreaKeyword()
      {
         KeywordName = "LoadArea";
      }

      protected override UnitOfMeasure SourceUnitOfMeasure
      {
         get
         {
            return _uomHa;
         }
      }

      protected override VariableRepresentation Representation
      {
         get
         {
            return RepresentationInstanceList.vrLoadArea;
         }
      }

      /// <summary>
      /// The active load must be a HarvestLoad, such as the one LoadData creates. With any other
      /// load type the cast throws, and with no load at all the assignment fails.
      /// </summary>
      public override void Store(GSDReader reader)
      {
         if (reader == null)
            throw new ArgumentNullException("reader");

         ((HarvestLoad)reader.ActiveTaskRegion.Load).Area = Value;
      }

   }
}
