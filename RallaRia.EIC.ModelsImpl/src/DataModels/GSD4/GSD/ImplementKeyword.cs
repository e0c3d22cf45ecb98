/*
 * Parses an Implement line of two or three integers and records it in the reader's model. Store
 * finds or creates an implement type and an implement under it, names both from matching Assign
 * entries, and attaches the implement to one operation or to every operation of the active task
 * region. Process must run before Store, because Store reads only the IDs that Process parsed.
 * With three numbers the first is an operation ID. With two, no operation is named and the
 * implement goes to all operations.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.RepresentationReference;
using RallaRia.UnitSystem;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
   [Keyword("Implement")]
   [Keyword("implement")]
   public class ImplementKeyword : GSDKeyword
   {
      #region Variables

      /// <summary>
      /// Set only when three parameters are given, and read by Store only when
      /// _operationIDSpecified is true.
      /// </summary>
      private int _operationID;
      private bool _operationIDSpecified;
      private int _implementTypeID;
      private int _implementID;

      #endregion Variables

      #region Constructor

      public ImplementKeyword()
      {
         KeywordName = "Implement";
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
         int parameterIndex = 0;
         // With three numbers such as "5 2 7" this gives operation 5, type 2 and implement 7. With
         // two numbers such as "2 7" the index stays at 0, so type and implement come from the
         // first two slots. Fewer than two values make the list indexer throw.
         if (3 == alParameters.Count)
         {
            _operationID = Convert.ToInt32(alParameters[parameterIndex++], CultureInfo.InvariantCulture.NumberFormat);
            _operationIDSpecified = true;
         }
         _implementTypeID = Convert.ToInt32(alParameters[parameterIndex++], CultureInfo.InvariantCulture.NumberFormat);
		   _implementID = Convert.ToInt32(alParameters[parameterIndex], CultureInfo.InvariantCulture.NumberFormat);
         
      }

      public override void Store(GSDReader reader)
      {
         if (reader == null)
            throw new ArgumentNullException("reader");
         List<ImplementType> implementTypes = reader.RootModelObjects.ImplementType;

         ImplementType implementType = null;

         //Check for existing ImplementType
         foreach (ImplementType impType in implementTypes)
         {
            // Besides a type whose tag matches, the first untagged type in the list is also taken
            // and then given this tag.
            if (impType.TagSpecified == false || this._implementTypeID == impType.Tag)
            {
               implementType = impType;
               break;
            }
         }

         if (implementType == null)
         {
            implementType = new ImplementType();
         }

         implementType.Tag = _implementTypeID;

         //Set ImplementTypeName
         reader.RootModelObjects.AddImplementType(implementType);

         // A name is taken only from an Assign entry whose entity is ImplementType, whose type is
         // Tag and whose ID matches. When several entries match, the last one wins because the
         // loop does not stop.
         if (reader.RootModelObjects.Assign != null)
            foreach (Assign assign in reader.RootModelObjects.Assign)
            {
               if (assign.Entity == AssignEntity.ImplementType)
                  if (assign.Type == AssignType.Tag)
                     if (assign.ID == _implementTypeID)
                     {
                        implementType.Name = assign.Name;
                     }
            }

         //Create Implement
         Implement implement = null;

         //Check for existing Implement
         foreach (Implement imp in implementType.Implement)
         {
            // Uses the same rule as the type lookup, but searches only the implements of the
            // chosen type.
            if (imp.TagSpecified == false || this._implementID == imp.Tag)
            {
               implement = imp;
               break;
            }
         }

         if (implement == null)
         {
            implement = new Implement();
         }

         implement.Tag = this._implementID;

         implementType.AddImplement(implement);

         //Set Name
         if (reader.RootModelObjects.Assign != null)
            foreach (Assign assign in reader.RootModelObjects.Assign)
            {
               // Unlike the type naming loop, this checks only the entity and the ID and ignores
               // the Assign type.
               if (assign.Entity == AssignEntity.Implement)
                  if (assign.ID == _implementID)
                  {
                     implement.Name = assign.Name;
                  }
            }

         //Associate with operation
         if (_operationIDSpecified)
         {
            // If the named operation is missing, the import stops with an exception that carries
            // the operation ID and the keyword name.
            Operation operation = reader.ActiveTaskRegion.GetOperation(_operationID);

            // Check for Operation ID
            if (operation == null)
               throw new ApplicationException(String.Format(CultureInfo.CurrentCulture, Strings.MissingOperation, _operationID, KeywordName));

            //Associate Implement to Operation
            operation.AddImplement(implement);
         }
         else
         {
            //Associate Implement to all operation
            foreach (Operation operation in reader.ActiveTaskRegion.Operation)
            {
               // When no operation was named, the same implement instance is added to every
               // operation present in the active task region at this point.
               operation.AddImplement(implement);

            }
         }
      }

      #endregion Functions
   }
}
