/*
 * Creates a new operator for the active task region, tags it with the integer value, and names it
 * from matching Operator Assign entries.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.RepresentationReference;
using RallaRia.UnitSystem;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
   [Keyword("OperName")]
   [Keyword("opername")]
   public class OperNameKeyword : KeywordIntValue
   {
      #region Constructor

      public OperNameKeyword()
      {
         KeywordName = "OperName";
      }

      #endregion Constructor

      #region Functions
      public override void Store(GSDReader reader)
      {
         if (reader == null)
            throw new ArgumentNullException("reader");

         // A new Operator replaces the previous one each time, so only the last OperName line
         // before a clone takes effect.
         reader.ActiveTaskRegion.Operator = new RallaRia.EIC.Models.GSx.Import.Operator();

         reader.ActiveTaskRegion.Operator.Tag = Value;

         if (reader.RootModelObjects.Assign != null)
            foreach (Assign assign in reader.RootModelObjects.Assign)
            {
               // The last Assign entry with the Operator entity and this ID gives the name. With
               // no match, the name stays unset.
               if (assign.Entity == AssignEntity.Operator)
                  if (assign.ID == this.Value)
                  {
                     reader.ActiveTaskRegion.Operator.Name = assign.Name;
                  }
            }
      }

      #endregion Functions
   }
}
