/*
 * Defines the GSD keyword handlers that a Parser uses while reading a GSD file. Each keyword first
 * gets Process, which stores the trimmed parameter text and parses it into a typed value, and then
 * Store, which writes that value into the state of a GSDReader; Store relies on what Process set.
 * The abstract Keyword*Value bases share parsing for int, double, BaseNumber, VariableNumber, date
 * and string parameters. Concrete keywords carry Keyword attributes for both spellings of their
 * name. Assign and Calibration parse several space-separated tokens and change objects the reader
 * has already built.
 */
using System;
using System.Collections;
using System.Globalization;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    public abstract class GSDKeyword : IKeyword
    {
        private string _keywordName = String.Empty;
        private string _parameters = String.Empty;

        public string KeywordName
        {
            get { return _keywordName; }
            set { _keywordName = value; }
        }

        public string Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }

        /// <summary>
        /// Only the trimmed text is kept in Parameters; subclasses that call this and then parse
        /// their own parameters argument still see the text as it was passed in.
        /// </summary>
        public virtual void Process(Parser parser, string parameters)
        {
            parameters = parameters.Trim();
            this.Parameters = parameters;
        }

        public abstract void Store(GSDReader reader);

        /// <summary>
        /// Same reference, including both null, counts as equal and exactly one null as unequal.
        /// Otherwise the source value must match exactly and both the unit domain ID and the
        /// representation domain ID must agree.
        /// </summary>
        protected static bool AreEqual(VariableNumber number1, VariableNumber number2)
        {
            if (Object.ReferenceEquals(number1, number2)) return true;
            if (Object.ReferenceEquals(null, number1) ||
                Object.ReferenceEquals(null, number2)) return false;

            return (number1.SourceValue == number2.SourceValue) &&
                (number1.SourceUnitOfMeasure.DomainID == number2.SourceUnitOfMeasure.DomainID) &&
                (number1.Representation.DomainID == number2.Representation.DomainID);
        }

        /// <summary>
        /// Same null rules as the VariableNumber overload, but only the source value and unit
        /// domain ID are compared, since a BaseNumber has no representation here.
        /// </summary>
        protected static bool AreEqual(BaseNumber number1, BaseNumber number2)
        {
            if (Object.ReferenceEquals(number1, number2)) return true;
            if (Object.ReferenceEquals(null, number1) ||
                Object.ReferenceEquals(null, number2)) return false;

            return (number1.SourceValue == number2.SourceValue) &&
                (number1.SourceUnitOfMeasure.DomainID == number2.SourceUnitOfMeasure.DomainID);
        }

        /// <summary>
        /// Commas become dots before parsing with the invariant culture, so "12,5" parses as 12.5.
        /// A value with both separators, such as "1,234.5", becomes "1.234.5" and fails with a
        /// FormatException.
        /// </summary>
        protected static double ConvertToDouble(Object stringValue)
        {
            string s = (stringValue.ToString()).Replace(",", ".");
            return Convert.ToDouble(s, CultureInfo.InvariantCulture.NumberFormat);
        }
    }

    public abstract class KeywordIntValue : GSDKeyword
    {
        private int _value;

        public int Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            // Text that is not a whole number, such as "3.5", throws a FormatException.
            Value = Convert.ToInt32(parameters, CultureInfo.InvariantCulture.NumberFormat);
        }
    }

    public abstract class KeywordDoubleValue : GSDKeyword
    {
        private double _value;

        protected double Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            Value = ConvertToDouble(parameters);
        }
    }

    public abstract class KeywordBaseNumberValue : GSDKeyword
    {
        private BaseNumber _value;

        protected abstract UnitOfMeasure SourceUnitOfMeasure { get; }

        protected BaseNumber Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            // The parsed double is combined with the unit the subclass supplies.
            Value = new BaseNumber(ConvertToDouble(parameters), SourceUnitOfMeasure); 
        }
    }

    public abstract class KeywordVariableNumberValue : GSDKeyword
    {
        private VariableNumber _value;

        protected abstract UnitOfMeasure SourceUnitOfMeasure { get; }
        protected abstract VariableRepresentation Representation { get; }

        protected VariableNumber Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            // The representation and unit come from the subclass; the number is parsed with the
            // comma-tolerant conversion.
            Value = new VariableNumber(Representation, SourceUnitOfMeasure, ConvertToDouble(parameters));
        }
    }

    public abstract class KeywordDateValue : GSDKeyword
    {
        private DateTime _value;

        public DateTime Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            // Parses the trimmed Parameters, which must be exactly four year digits, two month
            // digits and two day digits; any other form throws a FormatException.
            Value = DateTime.ParseExact(this.Parameters, "yyyyMMdd", CultureInfo.InvariantCulture);
        }
    }

    public abstract class KeywordStringValue : GSDKeyword
    {
        private string _value = String.Empty;

        protected string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            // Stores the argument as passed, not the trimmed copy held in Parameters.
            Value = parameters;
        }
    }

    [Keyword("airtemp"),
     Keyword("AirTemp")]
    public class AirTempKeyword : KeywordVariableNumberValue
    {
        /// <summary>
        /// Looked up by symbol when each instance is created; this is the unit for the parsed
        /// temperature.
        /// </summary>
        private UnitOfMeasure _uomCelsius = UnitSystemManager.Instance.UnitOfMeasures["C"];

        public AirTempKeyword()
        {
            KeywordName = "AirTemp";
        }

        protected override UnitOfMeasure SourceUnitOfMeasure
        {
            get { return _uomCelsius; }
        }

        protected override VariableRepresentation Representation
        {
            get { return RepresentationInstanceList.vrAirTemperature; }
        }

        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            // The temperature goes into the reader's infrequently changing data map, not into the
            // active task region.
            reader.InfrequentlyChangingDataMap.SetAirTemp(this.Value);
        }
    }

    [Keyword("Altitude"),
     Keyword("altitude")]
    public class AltitudeKeyword : GSDKeyword
    {
        public AltitudeKeyword()
        {
            KeywordName = "Altitude";
        }

        /// <summary>
        /// Only the null check runs; the parsed text stays in Parameters and nothing is written to
        /// the reader.
        /// </summary>
        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
        }
    }

    [Keyword("Assign"),
     Keyword("assign")]
    public class AssignKeyword : GSDKeyword
    {
        /// <summary>
        /// These four fields are filled by Process and combined by the Assign property.
        /// </summary>
        private string _entity = string.Empty;
        private string _type = string.Empty;
        private int _id;
        private string _name = string.Empty;

        /// <summary>
        /// Builds a new Assign object from the parsed fields on every read.
        /// </summary>
        public Assign Assign
        {
            get
            {
               return new Assign(_entity, _type, _id, _name);
            }
        }

        public AssignKeyword()
        {
            KeywordName = "Assign";
        }

        /// <summary>
        /// Takes one space-delimited token at a time, each Remove dropping the token and one space.
        /// For "Field 12 North Pasture" this gives entity Field, id 12 and name "North Pasture";
        /// for "Type Machine 5 Tractor" the extra type token gives type Machine, id 5, name
        /// Tractor.
        /// </summary>
        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            string[] stringArray = parameters.Split(new char[] { ' ' });
            parameters = parameters.Remove(0, stringArray[0].Length + 1);
            _entity = stringArray[0].Trim();
            // Only an entity equal to "Type", compared without case, has a type token before the
            // id.
            if (String.Compare(_entity, "Type", true, CultureInfo.InvariantCulture) == 0)
            {
                stringArray = parameters.Split(new char[] { ' ' });
                parameters = parameters.Remove(0, stringArray[0].Length + 1);
                _type = stringArray[0].Trim();
            }
            stringArray = parameters.Split(new char[] { ' ' });
            // A name must follow the id: for "Field 12" the remainder "12" is shorter than token
            // plus space, so Remove throws ArgumentOutOfRangeException.
            parameters = parameters.Remove(0, stringArray[0].Length + 1);
            // Two spaces in a row give an empty token here, which throws a FormatException.
            _id = Convert.ToInt32(stringArray[0], CultureInfo.InvariantCulture.NumberFormat);
            _name = parameters;
        }

        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // Assigns have to be stored in two places:
            //  1) in Root Model (for assign retrieval at the time of model persistence)
            //  2) in accordance w/GSx specification (for identification updates)
            //     since the correspondent model objects could be processed by the time
            //     of the ASSIGN keyword processing. Once GSx spec evolves to model
            //     post-processing the functionality in item 2) is expected to be removed.
            Assign assign = Assign;
            // The assign is recorded in the root model before any renaming, whatever its entity.
            reader.RootModelObjects.AddAssign(assign);

            // Only objects the reader has already created and whose tag or id equals the assign id
            // are renamed; entities with no matching object fall through with no change.
            switch (assign.Entity)
            {
                case AssignEntity.Crop:
                    break;

                case AssignEntity.Customer:
                    break;

                case AssignEntity.Farm:
                    if (reader.Farm != null && reader.Farm.Tag == assign.ID)
                        reader.Farm.Name = assign.Name;
                    break;

                case AssignEntity.Field:
                    if (reader.Field != null && reader.Field.Tag == assign.ID)
                        reader.Field.Name = assign.Name;
                    break;

                case AssignEntity.Implement:
                    if (reader.ActiveTaskRegion.Operation != null)
                    {
                        // Every implement in every operation of the active task region is checked,
                        // so all matches are renamed.
                        foreach (Operation operation in reader.ActiveTaskRegion.Operation)
                        {
                            foreach (Implement implement in operation.Implements)
                            {
                                if (implement.Tag == assign.ID)
                                    implement.Name = assign.Name;
                            }
                        }
                    }
                    break;

                case AssignEntity.Machine:
                    if (reader.Machine != null && reader.Machine.Tag == assign.ID)
                        reader.Machine.Name = assign.Name;
                    break;

                case AssignEntity.Vendor:
                    break;

                case AssignEntity.Operator:
                    if (reader.ActiveTaskRegion.Operator != null
                        && reader.ActiveTaskRegion.Operator.Tag == assign.ID)
                        reader.ActiveTaskRegion.Operator.Name = assign.Name;
                    break;

                case AssignEntity.Product:
                    if (reader.ActiveTaskRegion.Operation != null)
                    {
                        foreach (Operation operation in reader.ActiveTaskRegion.Operation)
                        {
                            // Products are matched by ProductId here, while the Product type case
                            // below matches ProductType instead.
                            if (operation.Product != null && operation.Product.ProductId == assign.ID)
                                operation.Product.ProductName = assign.Name;
                        }
                    }
                    break;

                case AssignEntity.TankMix:
                    if (reader.ActiveTaskRegion.Operation != null)
                    {
                        foreach (Operation operation in reader.ActiveTaskRegion.Operation)
                        {
                            // Same id match as Product, but only for operations whose product is a
                            // TankMix.
                            if (operation.Product != null && operation.Product is TankMix
                                && operation.Product.ProductId == assign.ID)
                                operation.Product.ProductName = assign.Name;
                        }
                    }
                    break;

                case AssignEntity.Task:
                    if (reader.Task != null && reader.Task.TaskID == assign.ID)
                        reader.Task.Name = assign.Name;
                    break;

                case AssignEntity.Unknown:
                    break;

                case AssignEntity.Type:
                    // A Type assign uses the second token to choose what to rename; three of its
                    // cases change nothing.
                    switch (assign.Type)
                    {
                        case AssignType.AdapterImplementType:
                            // nothing to assign
                            break;
                        case AssignType.AdapterMachineType:
                            // nothing to assign
                            break;
                        case AssignType.Implement:
                            // Implement and machine types are searched in the root model objects
                            // rather than in the active task region.
                            foreach (ImplementType implementType in reader.RootModelObjects.ImplementType)
                            {
                                if (implementType.Tag == assign.ID)
                                    implementType.Name = assign.Name;
                            }
                            break;

                        case AssignType.Machine:
                            foreach (MachineType machineType in reader.RootModelObjects.MachineType)
                            {
                                if (machineType.Tag == assign.ID)
                                    machineType.Name = assign.Name;
                            }
                            break;

                        case AssignType.Product:
                            if (reader.ActiveTaskRegion.Operation != null)
                            {
                                foreach (Operation operation in reader.ActiveTaskRegion.Operation)
                                {
                                    if (operation.Product != null && operation.Product.ProductType == assign.ID)
                                        operation.Product.ProductName = assign.Name;
                                }
                            }
                            break;
                        case AssignType.ProductType:
                            // nothing to assign
                            break;
                    }
                    break;

                case AssignEntity.Vehicle:
                    break;
            }
        }
    }

    [Keyword("BoomData"),
     Keyword("boomdata")]
    public class BoomDataKeyword : GSDKeyword
    {
        public BoomDataKeyword()
        {
            KeywordName = "BoomData";
        }

        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
        }
    }

    [Keyword("calibration"),
     Keyword("Calibration")]
    public class CalibrationKeyword : GSDKeyword
    {
        private int _value;
        private int _rateID;

        public CalibrationKeyword()
        {
            KeywordName = "Calibration";
        }

        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            // Expects the rate id and then the calibration value, for example "3 250" gives rate 3
            // and value 250.
            string[] stringArray = parameters.Split(new char[] { ' ' });
            // Entries are read from this list after Utility.ArrayTakeOutSpaces, so the rate id and
            // value come from its first two items rather than from fixed split positions.
            ArrayList stringArrayList = Utility.ArrayTakeOutSpaces(stringArray);
            _rateID = Convert.ToInt32(stringArrayList[0], CultureInfo.InvariantCulture.NumberFormat);
            // With fewer than two entries left the ArrayList indexer throws
            // ArgumentOutOfRangeException.
            _value = Convert.ToInt32(stringArrayList[1], CultureInfo.InvariantCulture.NumberFormat);
        }

        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            // When points are already assigned to the current task region, CloneTaskRegion runs
            // first, so the lookup and the change below use the active region as it is after
            // cloning.
            if (reader.PointsAssignedToTaskRegion)
            {
                reader.CloneTaskRegion();
            }

            SectionRate sectionRate = reader.ActiveTaskRegion.GetSectionRate(_rateID);
            // A rate id with no section rate in the active region stops the import with a message
            // that names the rate id and keyword.
            if (sectionRate == null)
                throw new ApplicationException(
                    String.Format(CultureInfo.CurrentCulture,
                                  Strings.MissingSectionRate, _rateID, this.KeywordName));
            sectionRate.Calibration = _value;
        }
    }
}
