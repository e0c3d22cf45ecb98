/*
 * Marks the active task region as having no points. The keyword takes no parameters.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.RepresentationReference;
using RallaRia.UnitSystem;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
   [Keyword("nopoints")]
   [Keyword("NoPoints")]
   public class NoPointsKeyword : GSDKeyword
   {
      #region Constructor

      public NoPointsKeyword()
      {
         KeywordName = "NoPoints";
      }

      #endregion Constructor

      #region Overridden methods

      public override void Store(GSDReader reader)
      {
         if (reader == null)
            throw new ArgumentNullException("reader");

         // Only sets the flag. Points already attached to the region are left untouched.
         reader.ActiveTaskRegion.NoPoints = true;
      }

      #endregion Overridden methods
   }
}
