/*
 * Parses the LoadExtent parameter text into the LoadExtent enumeration during Process, then copies
 * that value onto the active HarvestLoad in Store.
 */
using System;
using System.Globalization;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
   [Keyword("LoadExtent")]
   [Keyword("loadextent")]
   public class LoadExtentKeyword : GSDKeyword
   {
      #region Variables

      /// <summary>
      /// Holds the value parsed by Process until Store runs, so Store depends on Process having
      /// succeeded first.
      /// </summary>
      private RallaRia.EIC.Models.GSx.Import.LoadExtent _loadExtent;

      #endregion Variables

      #region Constructor

      public LoadExtentKeyword()
      {
         KeywordName = "LoadExtent";
      }

      #endregion Constructor

      #region Functions

      public override void Process(Parser parser, String parameters)
      {
         base.Process(parser, parameters);

         try
         {
            // Case is ignored, so "partial" and "Partial" give the same member.
            _loadExtent = (RallaRia.EIC.Models.GSx.Import.LoadExtent)Enum.Parse(typeof(RallaRia.EIC.Models.GSx.Import.LoadExtent), this.Parameters, true);
         }
         catch
         {
            // Any parse failure is rethrown as an ArgumentException carrying the keyword name and
            // the raw text, and the original exception is not kept.
            throw new System.ArgumentException(String.Format(CultureInfo.CurrentCulture, Strings.UnexpectedLoadExtentValue, this.KeywordName, this.Parameters));
         }
      }

      /// <summary>
      /// As with the other harvest load keywords, the active load must be a HarvestLoad or the cast
      /// throws.
      /// </summary>
      public override void Store(GSDReader reader)
      {
         if (reader == null)
            throw new ArgumentNullException("reader");

         ((HarvestLoad)reader.ActiveTaskRegion.Load).LoadExtent = _loadExtent;
      }

      #endregion Functions
   }
}
