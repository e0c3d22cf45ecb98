/*
 * Copies the integer logging interval onto the reader, where it is held for the whole import
 * rather than per task region.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
   [Keyword("loginterval")]
   [Keyword("LogInterval")]
   public class LogIntervalKeyword : KeywordIntValue
   {
      #region Constructor

      public LogIntervalKeyword()
      {
         KeywordName = "LogInterval";
      }

      #endregion Constructor

      #region Functions

      public override void Store(GSDReader reader)
      {
         if (reader == null)
            throw new ArgumentNullException("reader");

         // A later LogInterval line overwrites this value.
         reader.LogInterval = this.Value;
      }

      #endregion Functions
   }
}
