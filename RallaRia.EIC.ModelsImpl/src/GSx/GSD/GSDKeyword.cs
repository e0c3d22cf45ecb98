/*
 * Supplies the base class for GSD keyword handlers, plus abstract subclasses that turn the
 * parameter text into a typed Value. A parser calls Process with the text after the keyword. Each
 * subclass first runs the base Process, which trims and stores Parameters, then converts the text
 * to an int, double, BaseNumber, VariableNumber, date or string. Store later writes the result
 * into a GSDReader, and each concrete keyword decides what it writes. Static helpers compare
 * numbers by value and unit, and read decimals written with either a comma or a dot.
 */
using System;
using System.Globalization;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationSystem.Implementation;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
    public abstract class GSDKeyword : IKeyword
    {
        private string keywordName;
        private string parameters;

        public string KeywordName
        {
            get { return keywordName; }
            set { keywordName = value; }
        }

        public string Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }

        protected GSDKeyword()
            : base()
        {
            keywordName = String.Empty;
            parameters = String.Empty;
        }

        public virtual void Process(Parser parser, string parameters)
        {
            // Trimming changes only this method's copy, so derived classes that read their own
            // parameters argument still see the untrimmed text.
            parameters = parameters.Trim();
            this.Parameters = parameters;
        }

        public abstract void Store(GSDReader reader);

        protected static bool AreEqual(VariableNumber number1, VariableNumber number2)
        {
            // The same instance, or both null, counts as equal.
            if (object.ReferenceEquals(number1, number2))
            {
                return true;
            }

            if (object.ReferenceEquals(null, number1) || object.ReferenceEquals(null, number2))
            {
                return false;
            }

            // Source values are compared exactly and never converted, so the same quantity written
            // in two different units is unequal.
            if (number1.SourceValue != number2.SourceValue)
            {
                return false;
            }

            if (number1.SourceUnitOfMeasure.DomainID != number2.SourceUnitOfMeasure.DomainID)
            {
                return false;
            }

            // Unlike the BaseNumber overload, two VariableNumbers must also share the
            // representation's DomainID.
            return (number1.Representation.DomainID == number2.Representation.DomainID);
        }

        protected static bool AreEqual(BaseNumber number1, BaseNumber number2)
        {
            if (object.ReferenceEquals(number1, number2))
            {
                return true;
            }

            if (object.ReferenceEquals(null, number1) || object.ReferenceEquals(null, number2))
            {
                return false;
            }

            if (number1.SourceValue != number2.SourceValue)
            {
                return false;
            }

            return (number1.SourceUnitOfMeasure.DomainID == number2.SourceUnitOfMeasure.DomainID);
        }

        protected static double ConvertToDouble(object stringValue)
        {
            // Commas become dots before invariant parsing, so "12,5" yields 12.5. A value with a
            // thousands separator such as "1,234.5" becomes "1.234.5" and fails with
            // FormatException. A null argument fails at ToString.
            String tmpValue = stringValue.ToString().Replace(",", ".");
            return Convert.ToDouble(tmpValue, CultureInfo.InvariantCulture.NumberFormat);
        }
    }

    public abstract class KeywordIntValue : GSDKeyword
    {
        #region "Properties"

        public int Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        #endregion

        private int value;

        protected KeywordIntValue()
        {
        }

        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            // This parses the untrimmed argument; Convert.ToInt32 tolerates surrounding white
            // space, so " 42 " gives 42.
            value = Convert.ToInt32(parameters, CultureInfo.InvariantCulture.NumberFormat);
        }
    }

    public abstract class KeywordDoubleValue : GSDKeyword
    {
        #region "Properties"

        protected double Value
        {
            get { return value; }
            set { this.value = value; }
        }

        #endregion

        private double value;

        protected KeywordDoubleValue()
        {
        }

        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            // Going through ConvertToDouble means comma decimals are accepted.
            Value = ConvertToDouble(parameters);
        }
    }

    public abstract class KeywordBaseNumberValue : GSDKeyword
    {
        private BaseNumber value;

        #region "Properties"

        protected abstract UnitOfMeasure SourceUnitOfMeasure { get; }

        protected BaseNumber Value
        {
            get { return value; }
            set { this.value = value; }
        }

        #endregion

        protected KeywordBaseNumberValue()
        {
            // Stays null until Process runs.
            value = null;
        }

        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);

            // Pairs the parsed value with the unit the subclass supplies through
            // SourceUnitOfMeasure.
            Value = new BaseNumber(ConvertToDouble(parameters), SourceUnitOfMeasure);
        }        
    }

    public abstract class KeywordVariableNumberValue : GSDKeyword
    {
        private VariableNumber number;

        #region "Properties"

        protected abstract UnitOfMeasure SourceUnitOfMeasure { get; }

        protected abstract VariableRepresentation Representation { get; }

        protected VariableNumber Value
        {
            get { return number; }
            set { number = value; }
        }

        #endregion
        
        protected KeywordVariableNumberValue()
            : base()
        {
            number = null;            
        }

        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            // Representation and SourceUnitOfMeasure are read on every Process call, so a subclass
            // must be able to supply both by then.
            Value = new VariableNumber(Representation, SourceUnitOfMeasure, ConvertToDouble(parameters));
        }        
    }

    public abstract class KeywordDateValue : GSDKeyword
    {
        #region "Properties"

        /// <summary>
        /// Gets or sets a DateTime value.
        /// </summary>
        public DateTime Value
        {
            get { return value; }
            set { this.value = value; }
        }

        #endregion

        DateTime value;

        protected KeywordDateValue()
            : base()
        {
        }

        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            // Reads the trimmed Parameters; the text must match the yyyyMMdd pattern exactly, or
            // ParseExact throws FormatException.
            Value = DateTime.ParseExact(this.Parameters, "yyyyMMdd", CultureInfo.InvariantCulture);
        }
    }

    public abstract class KeywordStringValue : GSDKeyword
    {
        #region "Properties"

        protected string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        #endregion

        private string value;

        protected KeywordStringValue()
            : base()
        {
            value = String.Empty;
        }

        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            // Copies the trimmed text unchanged, so an empty parameter gives an empty string.
            this.Value = this.Parameters;
        }        
    }
}
