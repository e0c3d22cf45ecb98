/*
 * Turns the keyword lines of a GSY text file into keyword objects and applies them to a
 * GSYReader's model. Each keyword's Process receives the keyword's parameter text, trims it into
 * Parameters and converts it into a typed value. Store then writes that value into reader state
 * such as the crop, farm, field, calibration settings, active task region and flags. The typed
 * base classes parse int, double, BaseNumber, VariableNumber, yyyyMMdd date and string values, so
 * concrete keywords mostly implement only Store. Process must run before Store, and several Store
 * methods call reader.NewCalibration when a setting changes after points were already assigned to
 * the active task region.
 */
namespace RallaRia.EIC.ModelsImpl.GSx.GSY
{
    using System;
    using System.Collections;
    using System.Globalization;

    using RallaRia.EIC.Models.GSx.FileParser;
    using RallaRia.EIC.Models.GSx.Import;

    using RallaRia.Exceptions;
    using RallaRia.RepresentationSystem;
    using RallaRia.UnitSystem;
    using RallaRia.Utilities;

    /// <summary>
    /// Keyword Base class.
    /// </summary>
    public abstract class GSYKeyword : IKeyword
    {
        /// <summary>
        /// Concrete constructors set the name to the capitalised spelling, even though each class
        /// also carries a lower-case Keyword attribute; CropKeyword never sets it and leaves it
        /// empty.
        /// </summary>
        private string keywordName = string.Empty;
        /// <summary>
        /// Stays empty until Process runs, so a Store call without a preceding Process sees empty
        /// text.
        /// </summary>
        private string parameters = string.Empty;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        protected GSYKeyword()
        {
        }

        /// <summary>
        /// Gets or sets the keyword name.
        /// </summary>
        /// <value>
        /// The name of the keyword.
        /// </value>
        public string KeywordName
        {
            get
            {
                return this.keywordName;
            }

            set
            {
                this.keywordName = value;
            }
        }

        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        /// <value>The parameters string.</value>
        public string Parameters
        {
            get
            {
                return this.parameters;
            }

            set
            {
                this.parameters = value;
            }
        }

        /// <summary>
        /// Processes the specified KEYWORD tokens from the specified GSY <see cref="String"/> array.
        /// </summary>
        /// <param name="parser">parser</param>
        /// <param name="parameters">parameters</param>
        public virtual void Process(Parser parser, string parameters)
        {
            // Reassigning the argument trims only this method's own copy. Overrides that parse
            // their own parameters argument after calling base still get the untrimmed text, while
            // overrides that read Parameters get the trimmed text.
            parameters = parameters.Trim();
            this.Parameters = parameters;
        }

        /// <summary>
        /// Performs necessary logic to model the data represented in this instance in the specified reader.
        /// </summary>
        /// <param name="reader">The GSY reader.</param>
        public abstract void Store(GSYReader reader);


        /// <summary>
        /// Determines whether the two specified variable numbers are equal.
        /// </summary>
        /// <param name="number1">The first number.</param>
        /// <param name="number2">The second number.</param>
        /// <returns>True if the numbers are equal, false otherwise.</returns>
        protected static bool AreEqual(VariableNumber number1, VariableNumber number2)
        {
            // Reference equality covers both arguments being the same object and both being null,
            // so the later checks only run when at least one side is non-null.
            if (ReferenceEquals(number1, number2))
                return true;

            // Casting to object makes this a pure reference null test that bypasses any ==
            // operator VariableNumber may define, which could otherwise recurse or dereference
            // null.
            if (null == (object) number1)
                return false;

            if (ReferenceEquals(null, number2))
                return false;

            // Two numbers count as equal only if representation, unit and value all match; no unit
            // conversion is done, so 1 foot and 12 inches compare unequal because their unit
            // domain IDs differ.
            if (number1.Representation.DomainID != number2.Representation.DomainID)
                return false;

            if (number1.SourceUnitOfMeasure.DomainID != number2.SourceUnitOfMeasure.DomainID)
                return false;

            // Values are compared exactly with no tolerance, so 2.0 and 2.0000001 in the same unit
            // and representation are reported as different.
            if (number1.SourceValue != number2.SourceValue)
                return false;

            return true;
        }

        /// <summary>
        /// Determines whether the two specified base numbers are equal.
        /// </summary>
        /// <param name="number1">The first number.</param>
        /// <param name="number2">The second number.</param>
        /// <returns>True if the numbers are equal, false otherwise.</returns>
        protected static bool AreEqual(BaseNumber number1, BaseNumber number2)
        {
            // Same ordering as the VariableNumber overload, but with no representation check
            // because a BaseNumber is compared only by unit domain ID and source value.
            if (ReferenceEquals(number1, number2))
            {
                return true;
            }
            else if (null == (object) number1)
            {
                return false;
            }
            else if (ReferenceEquals(null, number2))
            {
                return false;
            }
            else if (number1.SourceUnitOfMeasure.DomainID != number2.SourceUnitOfMeasure.DomainID)
            {
                return false;
            }
            else if (number1.SourceValue != number2.SourceValue)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Converts the specified parameter into double format.
        /// </summary>
        /// <param name="stringValue">The string to be converted.</param>
        /// <returns>Converted value.</returns>
        protected static double ConvertToDouble(object stringValue)
        {
            // Commas become dots so decimal-comma input still parses under the invariant culture;
            // for example "12,5" becomes "12.5" and yields 12.5. The argument is converted with
            // ToString first, so any object whose text is numeric is accepted.
            string str = stringValue.ToString().Replace(",", ".");
            return Convert.ToDouble(str, CultureInfo.InvariantCulture.NumberFormat);
        }
    }

    /// <summary>
    /// The base class to all keywords holding an int value.
    /// </summary>
    public abstract class KeywordIntValue : GSYKeyword
    {
        /// <summary>
        /// Holds 0 until Process parses a value.
        /// </summary>
        private int intValue;

        /// <summary>
        /// Gets or sets the integer value.
        /// </summary>
        /// <value>The integer value.</value>
        public int Value
        {
            get { return this.intValue; }
            set { this.intValue = value; }
        }

        /// <summary>
        /// Processes the specified KEYWORD tokens from the specified GSY <see cref="String"/> array.
        /// </summary>
        /// <param name="parser">
        /// The <see cref="GSYStringParser"/> building the model.
        /// </param>
        /// <param name="parameters">The parameters associated with the keyword.</param>
        /// <exception cref="FormatException">
        /// Thrown when the <c>Parameter</c> cannot be parsed into an integer.
        /// </exception>
        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            // Parses the untrimmed argument with invariant formatting. Text such as "12.5" throws
            // FormatException, and numbers outside the Int32 range throw OverflowException;
            // neither is caught here.
            this.Value = Convert.ToInt32(parameters, NumberFormatInfo.InvariantInfo);
        }
    }

    /// <summary>
    /// The base class to all keywords holding a double value.
    /// </summary>
    public abstract class KeywordDoubleValue : GSYKeyword
    {
        /// <summary>
        /// Holds 0.0 until Process parses a value.
        /// </summary>
        private double doubleValue;

        /// <summary>
        /// Gets or sets the double value.
        /// </summary>
        /// <value>The double value.</value>
        protected double Value
        {
            get { return this.doubleValue; }
            set { this.doubleValue = value; }
        }

        /// <summary>
        /// Processes the specified KEYWORD tokens from the specified GSY <see cref="String"/> array.
        /// </summary>
        /// <param name="parser">
        /// The <see cref="GSYStringParser"/> building the model.
        /// </param>
        /// <param name="parameters">The parameters associated with the keyword.</param>
        /// <exception cref="FormatException">
        /// Thrown when the <c>Parameter</c> cannot be parsed into a double.
        /// </exception>
        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            // Goes through ConvertToDouble, so both "3.5" and "3,5" store 3.5.
            this.Value = ConvertToDouble(parameters);
        }
    }

    /// <summary>
    /// The base class for any keyword parsing a <see cref="BaseNumber"/>.
    /// </summary>
    public abstract class KeywordBaseNumberValue : GSYKeyword
    {
        /// <summary>
        /// Gets the source unit of measure for reading the input value.
        /// </summary>
        /// <value>The source unit of measure.</value>
        protected abstract UnitOfMeasure SourceUnitOfMeasure
        {
            get;
        }

        /// <summary>
        /// Null until Process builds it, so Store implementations read null if Process was skipped.
        /// </summary>
        private BaseNumber numberValue;

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        protected BaseNumber Value
        {
            get { return this.numberValue; }
            set { this.numberValue = value; }
        }

        /// <summary>
        /// Processes the specified KEYWORD tokens from the specified GSY <see cref="String"/> array.
        /// </summary>
        /// <param name="parser">The parser.</param>
        /// <param name="parameters">The parameters.</param>
        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            // The parsed double is paired with the unit the subclass supplies. For example, "3,5"
            // with a subclass unit U yields a BaseNumber of 3.5 in U; the value is stored in the
            // source unit, not converted.
            this.Value = new BaseNumber(ConvertToDouble(parameters), this.SourceUnitOfMeasure);
        }
    }

    /// <summary>
    /// The base class for any keyword parsing a <see cref="VariableNumber"/>.
    /// </summary>
    public abstract class KeywordVariableNumberValue : GSYKeyword
    {
        /// <summary>
        /// Gets the source unit of measure for reading the input value.
        /// </summary>
        /// <value>The source unit of measure.</value>
        protected abstract UnitOfMeasure SourceUnitOfMeasure
        {
            get;
        }

        /// <summary>
        /// Gets the representation domain id.
        /// </summary>
        /// <value>The representation domain id.</value>
        protected abstract string RepresentationDomainId
        {
            get;
        }

        /// <summary>
        /// Null until Process builds it.
        /// </summary>
        private VariableNumber numberValue;

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        protected VariableNumber Value
        {
            get { return this.numberValue; }
            set { this.numberValue = value; }
        }

        /// <summary>
        /// Processes the specified KEYWORD tokens from the specified GSY <see cref="String"/> array.
        /// </summary>
        /// <param name="parser">The parser.</param>
        /// <param name="parameters">The parameters.</param>
        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            // Combines the subclass's representation domain ID and source unit with the parsed
            // value, for example "40" becomes a VariableNumber holding 40 in that representation
            // and unit.
            this.Value = new VariableNumber(
                this.RepresentationDomainId, this.SourceUnitOfMeasure, ConvertToDouble(parameters));
        }
    }

    /// <summary>
    /// The base class to all keywords holding a <see cref="DateTime"/> value.
    /// </summary>
    public abstract class KeywordDateValue : GSYKeyword
    {
        /// <summary>
        /// Holds DateTime.MinValue until Process parses a value.
        /// </summary>
        private DateTime dateValue;

        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        /// <value>The date value.</value>
        public DateTime Value
        {
            get { return this.dateValue; }
            set { this.dateValue = value; }
        }

        /// <summary>
        /// Processes the specified KEYWORD tokens from the specified GSY <see cref="String"/> array.
        /// </summary>
        /// <param name="parser">
        /// parser.
        /// </param>
        /// <param name="parameters">The parameters associated with the keyword.</param>
        /// <exception cref="FormatException">
        /// Thrown when the <c>Parameter</c> cannot be parsed into a <see cref="DateTime"/>.
        /// </exception>
        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            // Uses the trimmed Parameters and the exact pattern of four-digit year, two-digit
            // month and two-digit day with no separators. Any other shape, including a time part
            // or separators, throws FormatException. The parsed value has midnight as its time of
            // day.
            this.Value = DateTime.ParseExact(
                this.Parameters, "yyyyMMdd", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The base class to all keywords holding a <see cref="string"/> value.
    /// </summary>
    public abstract class KeywordStringValue : GSYKeyword
    {
        /// <summary>
        /// Starts empty so Store sees an empty string rather than null when Process was not called.
        /// </summary>
        private string stringValue = string.Empty;

        /// <summary>
        /// Gets or sets the string value.
        /// </summary>
        /// <value>The string value.</value>
        protected string Value
        {
            get { return this.stringValue; }
            set { this.stringValue = value; }
        }

        /// <summary>
        /// Processes the specified KEYWORD tokens from the specified GSY <see cref="String"/> array.
        /// </summary>
        /// <param name="parser">
        /// The <see cref="GSYStringParser"/> building the model.
        /// </param>
        /// <param name="parameters">The parameters associated with the keyword.</param>
        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            // Stores the trimmed text, so surrounding whitespace never reaches Store.
            this.Value = this.Parameters;
        }
    }

    /// <summary>
    /// This class provides the context for the handling of the altitude.
    /// </summary>
    [Keyword("Altitude")]
    [Keyword("altitude")]
    public class AltitudeKeyword : GSYKeyword
    {
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public AltitudeKeyword()
        {
            // Whichever attribute spelling applies, KeywordName is always the capitalised form.
            this.KeywordName = "Altitude";
        }

        /// <summary>
        /// Performs necessary logic to model the data represented in this instance in the specified reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public override void Store(GSYReader reader)
        {
            // The parsed altitude text stays only in Parameters; Store checks the reader and
            // writes nothing to the model.
            if (reader == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("reader"));
            }

            // Nothing is stored, but the keyword exists, so no error message.
        }
    }

    /// <summary>
    /// This class provides the context for the handling of calibration reference.
    /// </summary>
    [Keyword("Calibration")]
    [Keyword("calibration")]
    public class CalibrationKeyword : GSYKeyword
    {
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public CalibrationKeyword()
        {
            this.KeywordName = "Calibration";
        }

        /// <summary>
        /// Calibration number parsed in Process; 0 if Process was skipped.
        /// </summary>
        private int calibration;

        /// <summary>
        /// Processes the specified KEYWORD tokens from the specified GSY <see cref="String"/> array.
        /// </summary>
        /// <param name="parser">parser</param>
        /// <param name="parameters">The parameters associated with the keyword.</param>
        /// <exception cref="FormatException">
        /// Thrown when the <c>Parameters</c> cannot be parsed into an integer.
        /// </exception>
        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            // Reads the trimmed Parameters, so " 4 " parses as 4; non-integer text throws
            // FormatException.
            this.calibration = Convert.ToInt32(this.Parameters, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Performs necessary logic to model the data represented in this instance in the specified reader.
        /// </summary>
        /// <param name="reader">reader</param>
        public override void Store(GSYReader reader)
        {
            if (reader == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("reader"));
            }

            // NewCalibration is called before the new number is written, so it runs while
            // WetMassRate still holds the previous number. For example, with points assigned and
            // current calibration 3, keyword value 4 triggers NewCalibration and then stores 4.
            // Keyword value 3 only reassigns 3. Before any points are assigned, the number is
            // simply overwritten.
            if (reader.PointsAssignedToTaskRegion && reader.WetMassRate.Calibration != this.calibration)
            {
                reader.NewCalibration();
            }

            // Always written, even when unchanged, so the last Calibration keyword processed
            // decides the value.
            reader.WetMassRate.Calibration = this.calibration;
        }
    }

    /// <summary>
    /// Parses an integer contract number and writes it onto the active task region's load, which
    /// must already be a HarvestLoad.
    /// </summary>
    [Keyword("Contract")]
    [Keyword("contract")]
    public class ContractKeyword : KeywordIntValue
    {
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public ContractKeyword()
        {
            this.KeywordName = "Contract";
        }

        /// <summary>
        ///Performs necessary logic to model the data represented in this instance in the underlying reader.
        /// </summary>
        /// <param name="reader">The GSY reader.</param>
        public override void Store(GSYReader reader)
        {
            if (reader == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("reader"));
            }

            // The type test also fails when Load is null, so a missing load and a load of another
            // type both report the missing-load error naming "Contract".
            if (!(reader.ActiveTaskRegion.Load is HarvestLoad))
            {
                ExceptionManager.Throw(new ApplicationException(string.Format(ModelsImpl.MissingLoadData, "Contract")));
            }

            ((HarvestLoad)reader.ActiveTaskRegion.Load).Contract = this.Value;
        }
    }

    /// <summary>
    /// This class provides the context for the handling of crops.
    /// </summary>
    [Keyword("crop")]
    [Keyword("Crop")]
    public class CropKeyword : GSYKeyword
    {
        /// <summary>
        /// Set only when the parameter text could not be parsed as an unsigned integer; it then
        /// selects name lookup in Store.
        /// </summary>
        private bool isCropAsString;
        /// <summary>
        /// Numeric crop code used when isCropAsString is false.
        /// </summary>
        private uint cropNumber;
        /// <summary>
        /// Crop name kept for name lookup; empty unless the numeric parse failed.
        /// </summary>
        private string cropName = string.Empty;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public CropKeyword()
        {
        }

        /// <summary>
        /// Processes the specified KEYWORD tokens from the specified GSY <see cref="String"/> array.
        /// </summary>
        /// <param name="parser">parser</param>
        /// <param name="parameters">The parameters associated with the keyword.</param>
        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            try
            {
                // Only FormatException is caught. Text like "12" stores 12, "Barley" falls back to
                // the name path, and "-1" throws OverflowException, which propagates instead of
                // being treated as a name.
                this.cropNumber = Convert.ToUInt32(this.Parameters);
            }
            catch (FormatException)
            {
                // The crop was expressed as a string instead of as an integer so save it for now
                // and deal with it in the Store method.
                this.isCropAsString = true;
                // Stores the untrimmed argument rather than the trimmed Parameters, so surrounding
                // whitespace reaches the name lookup in Store.
                this.cropName = parameters;
            }
        }

        /// <summary>
        ///Performs necessary logic to model the data represented in this instance in the specified
        ///GSY reader.
        /// </summary>
        /// <param name="reader">The GSY reader.</param>
        public override void Store(GSYReader reader)
        {
            if (reader == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("reader"));
            }

            // The lookup result is used only on the name path, where it supplies the numeric ID.
            LegacyCropMapEntry lcr = null;
            if (this.isCropAsString)
            {
                // If no map entry matches the stored name, the error names that crop.
                lcr = LegacyCropMap.Instance.FindByName(this.cropName);
                if (null == lcr)
                {
                    ExceptionManager.Throw(new ApplicationException(String.Format(CultureInfo.CurrentCulture, ModelsImpl.NoCropByName, this.cropName)));
                }

                // The map's LegacyTag becomes the numeric crop ID, and the text from the file is
                // kept as the crop name.
                reader.Crop.CropId = lcr.LegacyTag;
                reader.Crop.CropName = this.cropName;
            }
            else
            {
                // On the numeric path only CropId changes; any CropName set earlier is left as it
                // was.
                reader.Crop.CropId = (int) this.cropNumber;
            }

            // Only an existing standard crop weight is adjusted; when it is null the
            // representation checks are skipped entirely.
            if (reader.Crop.StdCropWeight != null)
            {
                // Cottonseed weights are expressed per bale, all other crops per volume.
                if (reader.Crop.CropId == 48)
                {
                    // Representation IDs are compared ignoring case. A weight already in the bale
                    // representation is left untouched; otherwise it is rebuilt in the bale
                    // representation with the lb1bale-1 unit.
                    if (String.Compare(reader.Crop.StdCropWeight.Representation.DomainID, "vrCropWeightBale", true, CultureInfo.InvariantCulture) != 0)
                    {
                        var uom = UnitSystemManager.Instance.UnitOfMeasures["lb1bale-1"];
                        // Only the labels change, not the number: a weight of 60 in another
                        // representation becomes 60 in the bale unit, with no conversion applied.
                        reader.Crop.StdCropWeight = new VariableNumber(
                            "vrCropWeightBale",
                            uom,
                            reader.Crop.StdCropWeight.SourceValue);
                    }
                }
                else if (String.Compare(reader.Crop.StdCropWeight.Representation.DomainID, "vrCropWeightVolume", true, CultureInfo.InvariantCulture) != 0)
                {
                    // For every other crop, a weight not already in the volume representation is
                    // relabelled to vrCropWeightVolume with the lb1bu-1 unit, keeping SourceValue
                    // unchanged.
                    var uom = UnitSystemManager.Instance.UnitOfMeasures["lb1bu-1"];
                    reader.Crop.StdCropWeight = new VariableNumber("vrCropWeightVolume", uom, reader.Crop.StdCropWeight.SourceValue);
                }
            }

            // Both the flow and moisture operations take the final crop ID, so they follow
            // whichever Crop keyword was stored last.
            reader.FlowOperation.Product.ProductType = reader.Crop.CropId;
            reader.MoistureOperation.Product.ProductType = reader.Crop.CropId;
        }
    }

    /// <summary>
    /// This class provides the context for the handling of the CropTracer on and off parameter.
    /// </summary>
    [Keyword("CropTracer")]
    [Keyword("croptracer")]
    public class CropTracerKeyword : KeywordStringValue
    {
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public CropTracerKeyword()
        {
            this.KeywordName = "CropTracer";
        }

        /// <summary>
        /// Performs necessary logic to model the data represented in this instance in the specified reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public override void Store(GSYReader reader)
        {
            if (reader == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("reader"));
            }

            // Only a case-insensitive "on" enables the tracer; "off", an empty string or any other
            // text such as "yes" disables it.
            reader.CropTracerOn = String.Compare(this.Value, "on", true, CultureInfo.InvariantCulture) == 0;

            if (!reader.CropTracerOn)
            {
                // A new calibration is started only if points are already assigned and a load
                // exists, and it runs before the load is cleared.
                if (reader.PointsAssignedToTaskRegion && reader.ActiveTaskRegion.Load != null)
                {
                    reader.NewCalibration();
                }

                // The load is cleared whenever the tracer is off, even when no points were
                // assigned; this dereferences ActiveTaskRegion, so it must be set.
                reader.ActiveTaskRegion.Load = null;
            }
        }
    }

    /// <summary>
    /// This class provides the context for the handling of a GSYFile date.
    /// </summary>
    [Keyword("Date")]
    [Keyword("date")]
    public class DateKeyword : KeywordDateValue
    {
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public DateKeyword()
        {
            this.KeywordName = "Date";
        }

        /// <summary>
        /// Performs necessary logic to model the data represented in this instance in the specified reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public override void Store(GSYReader reader)
        {
            if (reader == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("reader"));
            }

            // The date applies only before any points are assigned and while reading the first
            // ASCII block; Date keywords outside that window are parsed but ignored.
            if (!reader.PointsAssignedToTaskRegion && reader.InFirstAsciiBlock)
            {
                // BaseYear is midnight on 1 January of the parsed date's year.
                reader.BaseYear = new DateTime(Value.Date.Year, 1, 1, 0, 0, 0, 0);
                reader.ProcSeason.Date = Value;

                // A start time that is already set keeps its position within the year but moves
                // into the base year.
                if (reader.ActiveTaskRegion.StartTimeSpecified)
                {
                    DateTime activeStartTime = reader.ActiveTaskRegion.StartTime;
                    // The offset is measured from 1 January of the start time's own year. A start
                    // 40 days and 8 hours after that point ends up 40 days and 8 hours after 1
                    // January of the base year. Because this is a fixed span, a late-year offset
                    // taken from a leap year lands one calendar day later in a non-leap base year.
                    TimeSpan timeOffset = activeStartTime - new DateTime(activeStartTime.Year, 1, 1, 0, 0, 0, 0);
                    DateTime baseYear = reader.BaseYear;
                    activeStartTime = new DateTime(baseYear.Year, 1, 1, 0, 0, 0, 0);
                    activeStartTime += timeOffset;
                    reader.ActiveTaskRegion.StartTime = activeStartTime;
                }
                else
                {
                    // Without a start time, the region starts at the beginning of the base year.
                    reader.ActiveTaskRegion.StartTime = reader.BaseYear;
                }
            }
        }
    }

    /// <summary>
    /// This class provides the context for the handling of the Diff keyword.
    /// </summary>
    [Keyword("Diff")]
    [Keyword("diff")]
    public class DiffKeyword : GSYKeyword
    {
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public DiffKeyword()
        {
            // Only the base trimming happens for this keyword; Store validates the reader and
            // changes nothing.
            this.KeywordName = "Diff";
        }

        /// <summary>
        /// Performs necessary logic to model the data represented in this instance in the specified reader.
        /// </summary>
        /// <param name="reader">The reader whose model is to be populated with data from this keyword.</param>
        public override void Store(GSYReader reader)
        {
            // While the Diff keyword is a valid GSY keyword it is not processed here.
            if (reader == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("reader"));
            }
        }
    }

    /// <summary>
    /// Provides the context for handling of a farm.
    /// </summary>
    [Keyword("farm")]
    [Keyword("Farm")]
    public class FarmKeyword : KeywordIntValue
    {
        /// <summary>
        /// Sets KeywordName to the capitalised spelling; the integer is parsed by KeywordIntValue.
        /// </summary>
        public FarmKeyword()
        {
            this.KeywordName = "Farm";
        }

        /// <summary>
        /// Performs necessary logic to model the data represented in this instance in the specified reader.
        /// </summary>
        /// <param name="reader">the GSY reader</param>
        public override void Store(GSYReader reader)
        {
            if (reader == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("reader"));
            }

            ((TaggedEntity)reader.Farm).Tag = this.Value;

            // If RootModelObjects assign is null, the only intent is this exchange file was exported from a system that
            // does not model the Farm entity. As such, need not proceed.
            if (reader.RootModelObjects.Assign == null)
            {
                // Without assignment records the farm keeps its tag but no name is looked up.
                return;
            }

            // Every record whose ID and entity both match overwrites the name, so with duplicates
            // the last match wins. Records with the same ID but another entity are ignored, and
            // the name is unchanged when nothing matches.
            foreach (var assign in reader.RootModelObjects.Assign)
            {
                if (assign.ID == Value && assign.Entity == AssignEntity.Farm)
                {
                    reader.Farm.Name = assign.Name;
                }
            }
        }
    }

    /// <summary>
    /// Provides the context for handling of a field.
    /// </summary>
    [Keyword("Field")]
    [Keyword("field")]
    public class FieldKeyword : KeywordIntValue
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public FieldKeyword()
        {
            this.KeywordName = "Field";
        }

        /// <summary>
        /// Performs necessary logic to model the data represented in this instance in the specified reader.
        /// </summary>
        /// <param name="reader">the GSY reader</param>
        public override void Store(GSYReader reader)
        {
            if (reader == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("reader"));
            }

            ((TaggedEntity)reader.Field).Tag = this.Value;

            // If RootModelObjects assign is null, the only intent is this exchange file was exported from a system that
            // does not model the Field entity. As such, need not proceed.
            if (reader.RootModelObjects.Assign == null)
            {
                // Without assignment records the field keeps its tag but no name is looked up.
                return;
            }

            // Same matching rule as FarmKeyword but restricted to field entries; with duplicates
            // the last matching record supplies the name.
            foreach (var assign in reader.RootModelObjects.Assign)
            {
                if (assign.ID == this.Value && assign.Entity == AssignEntity.Field)
                {
                    reader.Field.Name = assign.Name;
                }
            }
        }
    }

    /// <summary>
    /// This class provides the context for the handling of the on and off keyword used to
    /// set the FixRate for moisture.
    /// </summary>
    [Keyword("fixmoisture")]
    [Keyword("FixMoisture")]
    public class FixMoistureKeyword : GSYKeyword
    {
        /// <summary>
        /// Defaults to On, so Store without a prior Process writes On.
        /// </summary>
        private FixRate fixRate = FixRate.On;

        /// <summary>
        /// Processes the specified KEYWORD tokens from the specified GSY <see cref="String"/> array.
        /// </summary>
        /// <param name="parser">parser</param>
        /// <param name="parameters">The parameters associated with the keyword.</param>
        /// <exception cref="ArgumentException">
        /// Thrown when an undefined value for this keyword is detected.
        /// </exception>
        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            // Checking against the defined names first limits input to a single case-insensitive
            // FixRate name. Enum.Parse alone would also accept numeric text such as "7" or
            // comma-separated name lists.
            if (!Array.Exists(Enum.GetNames(typeof(FixRate)), name => string.Equals(name, this.Parameters, StringComparison.OrdinalIgnoreCase)))
            {
                ExceptionManager.Throw(new ArgumentException(string.Format(CultureInfo.CurrentCulture, ModelsImpl.UnexpectedFixRateValue, this.KeywordName, this.Parameters)));
            }

            // Parses the argument rather than Parameters, ignoring case, once the name check above
            // has passed.
            this.fixRate = (FixRate) Enum.Parse(typeof(FixRate), parameters, true);
        }

        /// <summary>
        /// Performs necessary logic to model the data represented in this instance in the specified reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public override void Store(GSYReader reader)
        {
            if (reader == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("reader"));
            }

            // Same rule as the Calibration keyword: with points assigned, a changed fix rate
            // starts a new calibration before the new rate is written.
            if (reader.PointsAssignedToTaskRegion && reader.MoistureRate.FixRate != this.fixRate)
            {
                reader.NewCalibration();
            }

            reader.MoistureRate.FixRate = this.fixRate;
        }
    }

    /// <summary>
    /// This class provides the context for the handling of Region Lines and Flags.
    /// </summary>
    [Keyword("Flag")]
    [Keyword("flag")]
    public class FlagKeyword : GSYKeyword
    {
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public FlagKeyword()
        {
            this.KeywordName = "Flag";
        }

        /// <summary>
        /// Absolute flag number read from the first token.
        /// </summary>
        private int flagNumber;
        /// <summary>
        /// Point number read from the second token.
        /// </summary>
        private int pointNumber;
        /// <summary>
        /// True when the signed flag number was positive; decides whether Store adds or removes a
        /// flag layer.
        /// </summary>
        private bool isStartOfFlagLayer = true;

        /// <summary>
        /// Processes the specified KEYWORD tokens from the specified GSY <see cref="String"/> array.
        /// </summary>
        /// <param name="parser">parser</param>
        /// <param name="parameters">The parameters associated with the keyword.</param>
        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            // Splits on single spaces; the first remaining token is read as the flag number and
            // the second as the point number. Fewer than two tokens makes the ArrayList indexer
            // throw ArgumentOutOfRangeException, and non-integer tokens throw FormatException.
            string[] arrayTokens = parameters.Split(' ');
            ArrayList procTokens = Utility.ArrayTakeOutSpaces(arrayTokens);
            this.flagNumber = Convert.ToInt32(procTokens[0], NumberFormatInfo.InvariantInfo);

            // The sign of the flag number tells whether a new flag layer starts.
            this.isStartOfFlagLayer = flagNumber > 0;
            // For example, "3 17" gives flag 3 at point 17 starting a layer, while "-3 17" gives
            // flag 3 at point 17 that does not start one. Zero is not greater than zero, so flag 0
            // also counts as not starting a layer.
            this.flagNumber = Math.Abs(flagNumber);
            this.pointNumber = Convert.ToInt32(procTokens[1], NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Performs necessary logic to model the data represented in this instance in the specified reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public override void Store(GSYReader reader)
        {
            if (reader == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("reader"));
            }

            // The flag is added to the season in both cases, and only then is the layer map
            // updated.
            Flag flag = reader.ProcSeason.AddFlag(this.flagNumber, this.pointNumber, ShapeType.None, FeatureType.Unknown);
            if (this.isStartOfFlagLayer)
            {
                // A positive number in the file registers a new flag layer for this flag.
                reader.FlagLayerMap.AddFlagLayer(flag);
            }
            else
            {
                // A non-positive number removes the layer keyed by this flag's number, after the
                // flag itself has been added.
                reader.FlagLayerMap.RemoveFlagLayer(flag.FlagNumber);
            }
        }
    }
}
