/*
 * Stores the parsed date as the value of the reader's processing season.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
   [Keyword("procseason")]
   [Keyword("ProcSeason")]
   public class ProcSeasonKeyword : KeywordDateValue
   {
      #region Constructor

      public ProcSeasonKeyword()
      {
         KeywordName = "ProcSeason";
      }

      #endregion Constructor

      #region Functions

      public override void Store(GSDReader reader)
      {
         if (reader == null)
            throw new ArgumentNullException("reader");

         // ProcSeason belongs to the reader, so a later line overwrites this value.
         reader.ProcSeason.Value = this.Value;
      }

      #endregion Functions
   }
}
