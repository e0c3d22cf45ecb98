/*
 * Parses a Pests line of operation ID, pest type ID and pest ID, then attaches a new pest record
 * to that operation in the active task region. Process must run before Store, because Store uses
 * only these parsed IDs. If the operation is not found, the import stops with an exception.
 */
using System;
using System.Collections;
using System.Globalization;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.RepresentationReference;
using RallaRia.UnitSystem;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
   [Keyword("pests")]
   [Keyword("Pests")]
   public class PestsKeyword : GSDKeyword
   {
      #region Variables

      private int _operationID;
      private int _pestTypeID;
      private int _pestID;

      #endregion Variables

      #region Constructor

      public PestsKeyword()
      {
         KeywordName = "Pests";
      }

      #endregion Constructor

      #region Functions

      public override void Process(Parser parser, String parameters)
      {
         base.Process(parser, parameters);
         string[] arrayParameters;
         arrayParameters = parameters.Split(' ');
         System.Collections.ArrayList alParameters;
         alParameters = Utility.ArrayTakeOutSpaces(arrayParameters);

         // Exactly this order is expected. Fewer than three values make the indexer throw, and any
         // extra values are ignored.
         _operationID = Convert.ToInt32(alParameters[0], CultureInfo.InvariantCulture.NumberFormat);
         _pestTypeID = Convert.ToInt32(alParameters[1], CultureInfo.InvariantCulture.NumberFormat);
         _pestID = Convert.ToInt32(alParameters[2], CultureInfo.InvariantCulture.NumberFormat);
      }

      /// <summary>
      /// A new Pests object is created on every call. Unlike Product and OperDelay, this does not
      /// clone the task region after points have been assigned.
      /// </summary>
      public override void Store(GSDReader reader)
      {
         if (reader == null)
            throw new ArgumentNullException("reader");

         // Create Pest
         RallaRia.EIC.Models.GSx.Import.Pests pest = new RallaRia.EIC.Models.GSx.Import.Pests();

         // Set Pest ID
         pest.PestID = _pestID;

         // Set Pest Type
         pest.PestType = _pestTypeID;

         // Get Operation
         RallaRia.EIC.Models.GSx.Import.Operation operation = reader.ActiveTaskRegion.GetOperation(_operationID);

         // Check for Operation ID
         if (operation == null)
            throw new ApplicationException(String.Format(CultureInfo.CurrentCulture, Strings.MissingOperation, _operationID, KeywordName));

         //Associate Pests to Operation
         operation.AddPests(pest);
      }

      #endregion Functions
   }
}
