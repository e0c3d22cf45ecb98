/*
 * Reads an Assign line that gives a display name to a tagged entity and applies it to objects
 * already loaded into the reader. Process splits the parameters into an entity word, an optional
 * type word, a numeric ID and the remaining name. The Assign property builds a new Assign from
 * those four fields each time it is read. Store records that Assign in the root model objects,
 * then renames every loaded object of the named kind whose tag or ID matches.
 */
using System;
using System.Globalization;
using RallaRia.Exceptions;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
    [Keyword("Assign")]
    [Keyword("assign")]
    public class AssignKeyword : GSDKeyword
    {
        /// <summary>
        /// These stay empty or zero until Process fills them; type is set only when the entity word
        /// is Type.
        /// </summary>
        private string entity = String.Empty;
        private string type = String.Empty;
        private int reference;
        private string name = String.Empty;

        #region "Properties"

        public Assign Assign
        {
            get
            {
                return new Assign(entity, type, reference, name);
            }
        }

        #endregion

        public AssignKeyword()
            : base()
        {
            base.KeywordName = "Assign";
        }

        public override void Process(Parser parser, string parameters)
        {
            // base.Process stores a trimmed copy in Parameters, but the splits below work on the
            // argument as passed. Each Remove cuts off the first word plus the single space after
            // it.
            base.Process(parser, parameters);
            string[] split = parameters.Split(' ');
            // Example: "Farm 12 North Field" leaves "12 North Field", with entity Farm. If no
            // space follows the word, Remove asks for one character more than exists and throws
            // ArgumentOutOfRangeException.
            parameters = parameters.Remove(0, split[0].Length + 1);
            this.entity = split[0].Trim();

            // The comparison ignores case, so "type" also takes this branch and consumes a second
            // word; "Type ImplementType 3 Sprayer" gives type ImplementType.
            if (string.Compare(this.entity, "Type", true, CultureInfo.InvariantCulture) == 0)
            {
                split = parameters.Split(' ');

                parameters = parameters.Remove(0, split[0].Length + 1);
                this.type = split[0].Trim();
            }

            split = parameters.Split(' ');
            parameters = parameters.Remove(0, split[0].Length + 1);
            // Everything after the ID, inner spaces included, becomes the name: "12 North Field"
            // gives reference 12 and name "North Field". A non-numeric ID makes Convert.ToInt32
            // throw FormatException.
            this.reference = Convert.ToInt32(split[0], CultureInfo.InvariantCulture.NumberFormat);
            this.name = parameters;
        }

        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("reader"));
            }

            Assign assign = this.Assign;
            // The Assign is recorded before any matching, so it is kept even when no loaded object
            // carries its ID.
            reader.RootModelObjects.AddAssign(assign);

            switch (assign.Entity)
            {
                // Farm, Field, Machine and Task each have one current object on the reader. That
                // object is renamed only if it exists and its Tag or TaskID equals the ID.
                case AssignEntity.Farm:
                    if (reader.Farm != null && reader.Farm.Tag == assign.ID) { reader.Farm.Name = assign.Name; }
                    break;
                case AssignEntity.Field:
                    if (reader.Field != null && reader.Field.Tag == assign.ID) { reader.Field.Name = assign.Name; }
                    break;
                case AssignEntity.Implement:
                    if (reader.ActiveTaskRegion.Operation != null)
                    {
                        // The loops do not stop at the first hit, so every implement with this tag
                        // is renamed, across all operations of the active task region.
                        foreach (Operation operation in reader.ActiveTaskRegion.Operation)
                        {
                            foreach (Implement implement in operation.Implements)
                            {
                                if (implement.Tag == assign.ID) { implement.Name = assign.Name; }
                            }
                        }
                    }
                    break;
                case AssignEntity.Machine:
                    if (reader.Machine != null && reader.Machine.Tag == assign.ID) { reader.Machine.Name = assign.Name; }
                    break;
                case AssignEntity.Operator:
                    // The operator is cast to TaggedEntity to read its Tag.
                    if (reader.ActiveTaskRegion.Operator != null && ((TaggedEntity)reader.ActiveTaskRegion.Operator).Tag == assign.ID) { reader.ActiveTaskRegion.Operator.Name = assign.Name; }
                    break;
                case AssignEntity.Product:
                    if (reader.ActiveTaskRegion.Operation != null)
                    {
                        foreach (Operation operation in reader.ActiveTaskRegion.Operation)
                        {
                            if (operation.Product != null && operation.Product.ProductId == assign.ID) { operation.Product.ProductName = assign.Name; }
                        }
                    }
                    break;
                case AssignEntity.TankMix:
                    if (reader.ActiveTaskRegion.Operation != null)
                    {
                        foreach (Operation operation in reader.ActiveTaskRegion.Operation)
                        {
                            // Only products that are TankMix instances qualify here, while the
                            // Product case matches any product by ProductId.
                            if (operation.Product != null && operation.Product is TankMix && operation.Product.ProductId == assign.ID) { operation.Product.ProductName = assign.Name; }
                        }
                    }
                    break;
                case AssignEntity.Task:
                    if (reader.Task != null && reader.Task.TaskID == assign.ID) { reader.Task.Name = assign.Name; }
                    break;
                case AssignEntity.Type:
                    switch (assign.Type)
                    {
                        case AssignType.ImplementType:
                            foreach (ImplementType type in reader.RootModelObjects.ImplementType)
                            {
                                if (type.Tag == assign.ID) { type.Name = assign.Name; }
                            }
                            break;
                        case AssignType.MachineType:
                            foreach (MachineType type in reader.RootModelObjects.MachineType)
                            {
                                if (type.Tag == assign.ID) { type.Name = assign.Name; }
                            }
                            break;
                        case AssignType.ProductType:
                            if (reader.ActiveTaskRegion.Operation != null)
                            {
                                foreach (Operation operation in reader.ActiveTaskRegion.Operation)
                                {
                                    // Here the ID is compared with ProductType rather than
                                    // ProductId, and the matching product's ProductName is set.
                                    if (operation.Product != null && operation.Product.ProductType == assign.ID) { operation.Product.ProductName = assign.Name; }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
