/*
 * Parses a Product line of operation ID and product ID, and sets that product on the operation in
 * the active task region, cloning the region first if points were already assigned. The product is
 * named from matching Assign entries. When the operation is a yield or moisture map operation,
 * every other yield or moisture map operation in the region is given the same product ID.
 */
using System;
using System.Collections;
using System.Globalization;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.RepresentationReference;
using RallaRia.UnitSystem;
using RallaRia.EIC.Models.GSx.Import;
using Enums = RallaRia.EIC.Models.GSx.Enums;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
   [Keyword("product")]
   [Keyword("Product")]
   public class ProductKeyword : GSDKeyword
   {
      #region Variables

      private int _productID;
      private int _operationID;

      #endregion Variables

      #region Constructor

      public ProductKeyword()
      {
         KeywordName = "Product";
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

         // Operation ID comes first, then product ID. At least two values are needed or the
         // indexer throws.
         _operationID = Convert.ToInt32(alParameters[0], CultureInfo.InvariantCulture.NumberFormat);			
         _productID = Convert.ToInt32(alParameters[1], CultureInfo.InvariantCulture.NumberFormat);
      }

      public override void Store(GSDReader reader)
      {
         if (reader == null)
            throw new ArgumentNullException("reader");

         // This check runs before any clone, so a missing operation fails without cloning the
         // region.
         Operation operation = reader.ActiveTaskRegion.GetOperation(_operationID);
       
         // Check for Operation ID
         if (operation == null)
            throw new ApplicationException(String.Format(CultureInfo.CurrentCulture, Strings.MissingOperation, _operationID, KeywordName));

         // Cloning after points were assigned keeps the earlier points tied to the earlier
         // product.
         if (reader.PointsAssignedToTaskRegion == true)
         {
            reader.CloneTaskRegion();
         }

         // The operation is fetched again after a possible clone so the changes land in whichever
         // region is now active.
         operation = reader.ActiveTaskRegion.GetOperation(_operationID);
         // An existing Product object is kept and only its ID changes. Its old name remains until
         // a matching Assign entry replaces it.
         if (operation.Product == null)
         {
            operation.Product = new Product(_productID);
         }
         else
         {
            operation.Product.ProductId = _productID;
         }

         if (reader.RootModelObjects.Assign != null)
            foreach (Assign assign in reader.RootModelObjects.Assign)
            {
               if (assign.Entity == AssignEntity.Product)
                  if (assign.ID == operation.Product.ProductId)
                  {
                     // Product Assign entries set the product name, and the last match wins.
                     operation.Product.ProductName = assign.Name;
                  }
            }

         // Set all subsequent *Product* harvest operations to the same ProductId
         if (operation.OperType == Enums.OperType.MoistureMapData || operation.OperType == Enums.OperType.YieldMapData)
         {
            int i, count;
            // The count is read once before the loop. The loop does not add operations, so this
            // stays valid.
            for (i = 0, count = reader.ActiveTaskRegion.Operation.Count; i < count; i++)
            {
               Operation op = reader.ActiveTaskRegion.Operation[i];
               // Skips the operation already handled above.
               if (op.OperId != _operationID)
               {
                  if (op.OperType == Enums.OperType.MoistureMapData || op.OperType == Enums.OperType.YieldMapData)
                  {
                     // The other operations receive only the product ID. Their product names are
                     // not set from Assign entries here.
                     if (op.Product == null)
                     {
                        op.Product = new Product(_productID);
                     }
                     else
                     {
                        op.Product.ProductId = _productID;
                     }
                  }
               }
            }
         }
      }

      #endregion Functions 
   }
}
