namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using System.Globalization;
	using RallaRia.EIC.Models.GSx.Common;
	using RallaRia.EIC.Models.GSx.FileParser;
	using RallaRia.EIC.Models.GSx.Import;
	using RallaRia.RepresentationSystem;
	using RallaRia.UnitSystem;

	#endregion

	/// <summary>
	/// Class contains functionality common to all GSY keywords.
	/// </summary>
	public abstract class GSYKeyword : IKeyword
	{
		#region Private Members

		private string _keywordName = string.Empty;
		private string _parameters = string.Empty;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the keyword name.
		/// </summary>
		/// <value>The name of the keyword.</value>
		public string KeywordName
		{
			get { return _keywordName; }
			set { _keywordName = value; }
		}

		/// <summary>
		/// Gets or sets the keyword parameters.
		/// </summary>
		/// <value>The parameters.</value>
		public string Parameters
		{
			get { return _parameters; }
			set { _parameters = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Parses the specified keyword parameters.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="parameters">keyword parameters.</param>
		public virtual void Process(Parser parser, string parameters)
		{
			// Trimming happens before any subclass parses the text, so the numeric, date and enum
			// parsers below never see leading or trailing blanks. A null argument throws here.
			parameters = parameters.Trim();
			// Subclasses read either Parameters or their own trimmed argument. The two always hold
			// the same text after this line.
			Parameters = parameters;
		}

		/// <summary>
		/// Stores the keyword processing results in the specified reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		public abstract void Store(GSYReader reader);

		/// <summary>
		/// Compares two VariableNumber objects.
		/// </summary>
		/// <param name="number1">The first VariableNumber.</param>
		/// <param name="number2">The second VariableNumber.</param>
		/// <returns>Returns true is both objects are the same otherwise returns false.</returns>
		protected static bool AreEqual(VariableNumber number1, VariableNumber number2)
		{
			// Two nulls count as equal, so a delay that was never set matches a missing keyword
			// value.
			if (object.ReferenceEquals(number1, number2))
			{
				return true;
			}
			// Exactly one null means the values differ. The delay keywords then open a new task
			// region.
			if (object.ReferenceEquals(null, number1)
				|| object.ReferenceEquals(null, number2))
			{
				return false;
			}
			// The comparison is on the raw source value, unit and representation IDs, not on
			// converted values. So 1 sec and 1000 ms compare as different.
			return number1.SourceValue == number2.SourceValue
				&& number1.SourceUnitOfMeasure.DomainID == number2.SourceUnitOfMeasure.DomainID
				&& number1.Representation.DomainID == number2.Representation.DomainID;
		}

		/// <summary>
		/// Compares two BaseNumber objects.
		/// </summary>
		/// <param name="number1">The first BaseNumber.</param>
		/// <param name="number2">The second BaseNumber.</param>
		/// <returns>Returns true is both objects are the same otherwise returns false.</returns>
		protected static bool AreEqual(BaseNumber number1, BaseNumber number2)
		{
			if (object.ReferenceEquals(number1, number2))
			{
				return true;
			}
			if (object.ReferenceEquals(null, number1)
				|| object.ReferenceEquals(null, number2))
			{
				return false;
			}
			// Unlike the VariableNumber overload, the representation is ignored here. Only the
			// value and the unit must match.
			return number1.SourceValue == number2.SourceValue
				&& number1.SourceUnitOfMeasure.DomainID == number2.SourceUnitOfMeasure.DomainID;
		}

		#endregion

		#region Support Methods

		/// <summary>
		/// Converts an object into a <see cref="double"/>.
		/// </summary>
		/// <param name="stringValue">The object to be converted.</param>
		/// <returns>The resulting double.</returns>
		protected static double ConvertToDouble(object stringValue)
		{
			// A comma is read as a decimal separator, so "2,5" and "2.5" both parse to 2.5. A
			// thousands separator such as "1,234.5" becomes "1.234.5" and fails to parse.
			string doubleString = stringValue.ToString().Replace(",", ".");
			// Invariant culture keeps parsing independent of the machine locale. Empty or
			// non-numeric text throws FormatException.
			return Convert.ToDouble(doubleString, CultureInfo.InvariantCulture.NumberFormat);
		}

		#endregion
	}

	/// <summary>
	/// Class contains common functionality for keywords expecting an int type as a parameter.
	/// </summary>
	public abstract class KeywordIntValue : GSYKeyword
	{
		#region Private Members

		private int _value;

		#endregion

		#region Properties

		/// <summary>
		/// Gets keyword value.
		/// </summary>
		/// <value>The value.</value>
		public int Value
		{
			get { return _value; }
			set { _value = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Parses the specified keyword parameters.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="parameters">keyword parameters.</param>
		public override void Process(Parser parser, string parameters)
		{
			base.Process(parser, parameters);
			// The untrimmed argument is parsed here, but Convert.ToInt32 tolerates surrounding
			// white space. Text that is not an integer throws, and the keyword is rejected.
			Value = Convert.ToInt32(
				parameters, CultureInfo.InvariantCulture.NumberFormat);
		}

		#endregion
	}

	/// <summary>
	/// Class contains common functionality for keywords expecting a double type as a parameter.
	/// </summary>
	public abstract class KeywordDoubleValue : GSYKeyword
	{
		#region Private Members

		private double _value;

		#endregion

		#region Properties

		/// <summary>
		/// Gets keyword value.
		/// </summary>
		/// <value>The value.</value>
		protected double Value
		{
			get { return _value; }
			set { _value = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Parses the specified keyword parameters.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="parameters">keyword parameters.</param>
		public override void Process(Parser parser, string parameters)
		{
			base.Process(parser, parameters);

			Value = ConvertToDouble(parameters);
		}

		#endregion
	}

	/// <summary>
	/// Class contains common functionality for keywords expecting a <see cref="BaseNumber"/> as a parameter.
	/// </summary>
	public abstract class KeywordBaseNumberValue : GSYKeyword
	{
		#region Private Members

		private BaseNumber _value;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the source unit of measure for the number.
		/// </summary>
		/// <value>The source unit of measure.</value>
		protected abstract UnitOfMeasure SourceUnitOfMeasure
		{
			get;
		}

		/// <summary>
		/// Gets keyword value.
		/// </summary>
		/// <value>The value.</value>
		protected BaseNumber Value
		{
			get { return _value; }
			set { _value = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Parses the specified keyword parameters.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="parameters">keyword parameters.</param>
		public override void Process(Parser parser, string parameters)
		{
			base.Process(parser, parameters);

			double doubleValue = ConvertToDouble(parameters);
			// The unit comes from the subclass, so each keyword decides what the plain number in
			// the file means.
			Value = new BaseNumber(doubleValue, SourceUnitOfMeasure);
		}

		#endregion
	}

	/// <summary>
	/// Class contains common functionality for keywords expecting a <see cref="VariableNumber"/> as a parameter.
	/// </summary>
	public abstract class KeywordVariableNumberValue : GSYKeyword
	{
		#region Private Members

		private VariableNumber _value;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the source unit of measure for the number.
		/// </summary>
		/// <value>The source unit of measure.</value>
		protected abstract UnitOfMeasure SourceUnitOfMeasure
		{
			get;
		}

		/// <summary>
		/// Gets the representation for the number.
		/// </summary>
		/// <value>The representation.</value>
		protected abstract string RepresentationDomainId
		{
			get;
		}

		/// <summary>
		/// Gets keyword value.
		/// </summary>
		/// <value>The value.</value>
		protected VariableNumber Value
		{
			get { return _value; }
			set { _value = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Parses the specified keyword parameters.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="parameters">keyword parameters.</param>
		public override void Process(Parser parser, string parameters)
		{
			base.Process(parser, parameters);

			double doubleValue = ConvertToDouble(parameters);
			// The representation and unit are fixed per subclass. For example, a LoadArea of
			// "12,5" gives 12.5 in acres with vrLoadArea.
			Value = new VariableNumber(RepresentationDomainId, SourceUnitOfMeasure, doubleValue);
		}

		#endregion
	}

	/// <summary>
	/// Class contains common functionality for keywords expecting a DateTime type as a parameter.
	/// </summary>
	public abstract class KeywordDateValue : GSYKeyword
	{
		#region Private Members

		private DateTime _value;

		#endregion

		#region Properties

		/// <summary>
		/// Gets keyword value.
		/// </summary>
		/// <value>The value.</value>
		public DateTime Value
		{
			get { return _value; }
			set { _value = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Parses the specified keyword parameters.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="parameters">keyword parameters.</param>
		public override void Process(Parser parser, string parameters)
		{
			base.Process(parser, parameters);

			// Exactly eight digits are required, for example "20230915". Any other layout throws
			// FormatException.
			Value = DateTime.ParseExact(Parameters, "yyyyMMdd", CultureInfo.InvariantCulture);
		}

		#endregion
	}

	/// <summary>
	/// Class contains common functionality for keywords expecting a string type as a parameter.
	/// </summary>
	public abstract class KeywordStringValue : GSYKeyword
	{
		#region Private Members

		private string _value = string.Empty;

		#endregion

		#region Properties

		/// <summary>
		/// Gets keyword value.
		/// </summary>
		/// <value>The value.</value>
		protected string Value
		{
			get { return _value; }
			set { _value = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Parses the specified keyword parameters.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="parameters">keyword parameters.</param>
		public override void Process(Parser parser, string parameters)
		{
			base.Process(parser, parameters);
			Value = parameters;
		}

		#endregion
	}
}
