/*
 * Parses a Machine line of a machine type ID and a machine ID, then writes both as tags on the
 * reader's single MachineType and Machine objects. Store also names both objects from matching
 * Assign entries. Process must run first, because Store uses only the two parsed IDs.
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
   [Keyword("machine")]
   [Keyword("Machine")]
   public class MachineKeyword : GSDKeyword
   {
      #region Variables


      private int _machineTypeID;
      private int _machineID;

      #endregion Variables

      #region Constructor

      public MachineKeyword()
      {
         KeywordName = "Machine";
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
		
         // At least two values are needed or the indexer throws. Any values beyond the second are
         // ignored.
         _machineTypeID = Convert.ToInt32(alParameters[0], CultureInfo.InvariantCulture.NumberFormat);
         
         _machineID = Convert.ToInt32(alParameters[1], CultureInfo.InvariantCulture.NumberFormat);
         
      }

      public override void Store(GSDReader reader)
      {
         if (reader == null)
            throw new ArgumentNullException("reader");

         // These are the reader's shared objects rather than new ones, so a later Machine line
         // overwrites both tags.
         reader.MachineType.Tag = this._machineTypeID;

         reader.Machine.Tag = this._machineID;

         if (reader.RootModelObjects.Assign != null)
            foreach (Assign assign in reader.RootModelObjects.Assign)
            {
               // Machine names come from Assign entries with the Machine entity and a matching
               // machine ID. The last match wins.
               if (assign.Entity == AssignEntity.Machine)
                  if (assign.ID == this._machineID)
                  {
                     reader.Machine.Name = assign.Name;
                  }
            }

         if (reader.RootModelObjects.Assign != null)
            foreach (Assign assign in reader.RootModelObjects.Assign)
            {
               // The machine type name comes from Assign entries whose entity is ImplementType and
               // whose type is Machine, matched against the machine type ID.
               if (assign.Entity == AssignEntity.ImplementType)
                  if (assign.Type == AssignType.Machine)
                     if (assign.ID == this._machineTypeID)
                     {
                        reader.MachineType.Name = assign.Name;
                     }
            }
      }

      #endregion Functions
   }
}
