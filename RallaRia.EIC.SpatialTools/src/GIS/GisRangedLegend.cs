using System;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using RallaRia.GISGeneral;
using RallaRia.RepresentationSystem;
using RallaRia.Utilities;
using RallaRia.UnitSystem;
using System.Globalization;
using RallaRia.EIC.SpatialTools.GIS;

namespace RallaRia.EIC.SpatialTools.GIS
{
	/// <summary>
	/// A legend entry covering a range of values.
	/// </summary>
	public class GisRangedLegend : IGisRangedLegend, ICloneable
	{
		/// <summary>
		/// Defaults apply until a caller sets them; a new legend is gray, solid and 3 pixels wide.
		/// </summary>
		private Color _legendColor = Color.Gray;
		private LayerPattern _pattern = LayerPattern.Solid;
		private int _width = 3; //Minimum sizable pixel width visable on most screens 
		/// <summary>
		/// By default a range includes its minimum and excludes its maximum, so adjacent ranges
		/// sharing a bound do not overlap.
		/// </summary>
		private bool _minInc = true;
		private double _minimum;
		private bool _maxInc = false;
		private double _maximum;
		private int _representationId;
		private VariableNumber _filterMax;
		private VariableNumber _filterMin;
		private UnitOfMeasure _sourceUnitOfMeasure;
		private UnitOfMeasure _targetUnitOfMeasure;
		private LayerPen _pen = null;
		private LabelPosition _shapeLabelPosition = LabelPosition.MiddleCenter;

		public GisRangedLegend()
		{
		}
		#region Public Properties

		/// <summary>
		/// Gets or sets the legend color.	
		/// </summary>
		/// <value>The legend color.</value>
		public Color LegendColor
		{
			get {return _legendColor;}
			set {_legendColor = value;}
		}

		/// <summary>
		/// Gets or sets the legend pattern.	
		/// </summary>
		public LayerPattern Pattern 
		{
			get { return _pattern; }
			set { _pattern = value; }
		}

		/// <summary>
		/// Gets or sets the line width.
		/// </summary>
		public int Width
		{
			get { return _width; }
			set 
			{
				if ( value < 0)
				{
					// Zero is accepted; only negative widths are rejected.
					throw new ArgumentOutOfRangeException("Width");
				}
				_width = value;
			}
		}

		/// <summary>
		/// gets or sets the line's pen settings.
		/// </summary>
		public LayerPen Pen
		{
			get { return _pen; }
			set { _pen = value; }
		}

		/// <summary>
		/// Gets or Sets the ShapeLabelPosition
		/// </summary>
		public LabelPosition ShapeLabelPosition
		{
			get { return _shapeLabelPosition; }
			set { _shapeLabelPosition = value; }
		}

		/// <summary>
		/// Gets or sets filter min.	
		/// </summary>
		/// <value>The filter min.</value>
		public VariableNumber FilterMin
		{
			get {return _filterMin;}
			set {_filterMin = value;}
		}

		/// <summary>
		/// Gets or sets filter max.	
		/// </summary>
		/// <value>The filter max.</value>
		public VariableNumber FilterMax
		{
			get {return _filterMax;}
			set {_filterMax = value;}
		}

		/// <summary>
		/// Gets or sets if the minimum value is inclusive.	
		/// </summary>
		/// <value>The IsMinimumInclusive.</value>
		public bool IsMinValueInclusive
		{
			get {return _minInc;}
			set {_minInc = value;}
		}

		/// <summary>
		/// Gets or sets if the maximum value is inclusive.	
		/// </summary>
		/// <value>The IsMaximumInclusive.</value>
		public bool IsMaxValueInclusive
		{ 
			get {return _maxInc;}
			set {_maxInc = value;}
		}

		/// <summary>
		/// Gets or sets the representation id.	
		/// </summary>
		/// <value>The representation id.</value>
		public int RepresentationId
		{
			get {return _representationId;}
			set {_representationId = value;}
		}

		/// <summary>
		/// Gets or sets a unit of measure.	
		/// </summary>
		/// <value>The source unit of measure.</value>
		public UnitOfMeasure SourceUnitOfMeasure
		{
			get {return _sourceUnitOfMeasure;}
			set {_sourceUnitOfMeasure = value;}
		}
		
		/// <summary>
		/// Gets or sets a unit of measure.	
		/// </summary>
		/// <value>The target unit of measure.</value>
		public UnitOfMeasure TargetUnitOfMeasure
		{
			get {return _targetUnitOfMeasure;}
			set {_targetUnitOfMeasure = value;}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Sets the minimum and maximum values;
		/// </summary>
		/// <param name="minimumValue">The minimum value.</param>
		/// <param name="minimumValueInclusive">Whether the minimum value is inclusive.</param>
		/// <param name="maximumValue">The maximum value.</param>
		/// <param name="maximumValueInclusive">Whether the maximum value is inclusive.</param>
		/// <param name="representationId">The representation used.</param>
		/// <param name="sourceUnitOfMeasure">source unit of measure.</param>
		public void SetValues(double minimumValue, bool minimumValueInclusive, double maximumValue, bool maximumValueInclusive, int representationId, UnitOfMeasure sourceUnitOfMeasure)
		{
			SourceUnitOfMeasure = sourceUnitOfMeasure;
			// The target unit starts equal to the source unit, so no conversion applies until a
			// caller changes it.
			TargetUnitOfMeasure = SourceUnitOfMeasure;

			RepresentationId = representationId;
			IsMinValueInclusive = minimumValueInclusive;
			IsMaxValueInclusive = maximumValueInclusive;

			// The filters and the raw bounds are both stored in the source unit; later updates
			// keep that rule.
			FilterMin = new VariableNumber(RepresentationId, SourceUnitOfMeasure, minimumValue);
			FilterMax = new VariableNumber(RepresentationId, SourceUnitOfMeasure, maximumValue);

			_minimum = minimumValue;
			_maximum = maximumValue;
		}

	    /// <summary>
		/// Sets the minimum value;
		/// </summary>
		/// <param name="minimumTargetValue">The minimum value in the target unit of measure.</param>
		public void UpdateMinimumValue(double minimumTargetValue, UnitOfMeasure targetUnitOfMeasure) 
		{
			BaseNumber tempBaseNumber;
			// The value arrives in the caller's unit and is converted back to the source unit, so
			// FilterMin.SourceValue and _minimum stay in the source unit.
			tempBaseNumber = new BaseNumber(minimumTargetValue, targetUnitOfMeasure);
			tempBaseNumber.TargetUnitOfMeasure = SourceUnitOfMeasure;

			FilterMin = new VariableNumber(RepresentationId, SourceUnitOfMeasure,
				tempBaseNumber.TargetValue);
			// Only the display unit of the filter changes; its stored source value is the
			// converted number.
			FilterMin.TargetUnitOfMeasure = targetUnitOfMeasure;

			_minimum = tempBaseNumber.TargetValue;
  		}

		/// <summary>
		/// Sets the maximum value;
		/// </summary>
		/// <param name="maximumTargetValue">The maximum value in the target unit of measure.</param>
		public void UpdateMaximumValue(double maximumTargetValue, UnitOfMeasure targetUnitOfMeasure) 
		{
			BaseNumber tempBaseNumber;
			tempBaseNumber = new BaseNumber(maximumTargetValue, targetUnitOfMeasure);
			// Same conversion as UpdateMinimumValue: the stored bound is always in the source
			// unit.
			tempBaseNumber.TargetUnitOfMeasure = SourceUnitOfMeasure;

			FilterMax = new VariableNumber(RepresentationId, SourceUnitOfMeasure,
				tempBaseNumber.TargetValue);
			FilterMax.TargetUnitOfMeasure = targetUnitOfMeasure;

		    _maximum = tempBaseNumber.TargetValue;
  		}
		#endregion

		#region Private Methods
		/// <summary>
        /// Builds the legend by combining the value constraints with relational
        /// operators into a where clause.
		/// </summary>
		/// <param name="column"> spatial field.</param>
		/// <param name="rule"> legend rule.</param>
        /// <returns></returns>
		internal string BuildLegendSQLString(string column, LegendRule rule)
		{
            StringBuilder whereClause = new StringBuilder();

            // IgnoreNeither gives "col >= min AND  col < max"; IgnoreMinimum drops the first part,
            // IgnoreMaximum the second. With IgnoreMaximum the result has no leading space;
            // otherwise the max part starts with a space.
            if (rule != LegendRule.IgnoreMinimum)
            {
                // Bounds go through ToLegendString so the SQL never holds exponent notation or
                // culture-specific decimal separators.
                whereClause.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} {2}", column, _minInc ? ">=" : ">", ToLegendString(_minimum));
            }

            if (rule == LegendRule.IgnoreNeither)
            {
                whereClause.AppendFormat(CultureInfo.InvariantCulture, " AND ");
            }

            if (rule != LegendRule.IgnoreMaximum)
            {
                whereClause.AppendFormat(CultureInfo.InvariantCulture, " {0} {1} {2}", column, _maxInc ? "<=" : "<", ToLegendString(_maximum));
            }
			
			// Any clause naming a Distance column, in any letter case, also excludes zero
			// distances.
			Regex regex = new Regex("Distance", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

			Match match = regex.Match(whereClause.ToString());

			if (match.Success)
			{
				whereClause.Append(" AND Distance > 0");
			}

			return whereClause.ToString();
		}

		/// <summary>
		/// An overload of BuildLegendSQLString. Given an ILayerMoniker, the spatial
		/// field is retrieved and pass with the legend rule to the BuildLegendSQLString
		/// method.
		/// </summary>
		/// <param name="moniker">The moniker.</param>
		/// <param name="rule">The rule.</param>
		/// <returns></returns>
		internal string BuildLegendSQLString(ILayerMoniker moniker, LegendRule rule)
		{
		    return BuildLegendSQLString(moniker.Column, rule);
		}
       
		/// <summary>
		/// Gets the format string for the legend.
		/// </summary>
		/// <returns></returns>
		internal string GetAutoViewFormatString()
		{
			StringBuilder formatString = new StringBuilder();

			// Bytes are packed as blue, green, red from high to low, so pure red (255,0,0) becomes
			// 0x0000FF and prints as "ff".
			long colorValue = ((((long)LegendColor.B << 16) |
				((long)LegendColor.G << 8)) |
				LegendColor.R) & 0x00FFFFFF;

			// Hex output has no leading zeros; for example blue gives "ff0000" but red gives "ff".
			String legendColor = System.Convert.ToString(colorValue, 16);

			// Output has the form "min,max,$colour", for example "0,10.5,$ff".
			formatString.AppendFormat(CultureInfo.InvariantCulture, "{0},{1},${2}",ToLegendString(_minimum), ToLegendString(_maximum), legendColor);

			return formatString.ToString();
		}

		/// <summary>
		/// Overload for GetJDSpatialQuery
		/// This method passes the column name portion of the
		/// ILayerMoniker to the BuildLegendSQLString method
		/// </summary>
		public string GetJDSpatialQuery(ILayerMoniker moniker)
		{
            return BuildLegendSQLString(moniker.Column, LegendRule.IgnoreNeither);
		}

        /// <summary>
        /// Converts a <see cref="double"/> value into a <see cref="string"/> 
        /// that reflects the distinction between the <see cref="double"/>
        /// <see cref="Double.Epsilon"/> and zero.
        /// </summary>
        /// <param name="value">A <see cref="double"/>.</param>
        /// <returns>The converted <see cref="double"/>.</returns>
        public static string ToLegendString(double value)
        {
            // A cloned, writable copy is needed because NumberDecimalDigits is changed below, and
            // the invariant culture's own instance is read-only.
            NumberFormatInfo numberFormatInfo = CultureInfo.InvariantCulture.NumberFormat.Clone() as NumberFormatInfo;
            if (numberFormatInfo == null)
            {
                throw new ApplicationException("NoNumberFormatInfo");
            }
            // "R" round-trips the value but may switch to exponent form, for example 1E-05 or
            // Double.Epsilon.
            string result = value.ToString("R", numberFormatInfo);

            // convert it based on whether or not it is expressed in exponential format.
            int exponentIndex = result.IndexOf("E", StringComparison.InvariantCultureIgnoreCase);

            if (exponentIndex >= 0)
            {
                // Very small values are forced into fixed notation; Double.Epsilon then prints as
                // 0.00000000000000000, and 1E+20 as 100000000000000000000.00000000000000000.
                numberFormatInfo.NumberDecimalDigits = 17;
                return value.ToString("F17", numberFormatInfo);
            }

            return result;
        }

		/// <summary>
		/// Creates an objects that is an exact representation of the original instance.
		/// </summary>
		/// <returns>An object that is independent of the original instance</returns>
		public object Clone()
		{
			GisRangedLegend trueCopy = new GisRangedLegend();

			trueCopy.LegendColor = LegendColor;
			trueCopy.Pattern = Pattern;
			// The pen is shared by reference with the copy, not duplicated.
			trueCopy.Pen = Pen;
			trueCopy.Width = Width;
			trueCopy.IsMinValueInclusive = IsMinValueInclusive;
			trueCopy.IsMaxValueInclusive = IsMaxValueInclusive;
			trueCopy.RepresentationId = RepresentationId;
			trueCopy.SourceUnitOfMeasure = SourceUnitOfMeasure;
			trueCopy.TargetUnitOfMeasure = TargetUnitOfMeasure;

			// New filter objects are built so that changing a unit on the copy does not affect the
			// original.
			trueCopy.FilterMin = new VariableNumber(RepresentationId, SourceUnitOfMeasure, FilterMin.SourceValue);
			trueCopy.FilterMin.TargetUnitOfMeasure = FilterMin.TargetUnitOfMeasure;

			trueCopy.FilterMax = new VariableNumber(RepresentationId, SourceUnitOfMeasure, FilterMax.SourceValue);
			trueCopy.FilterMax.TargetUnitOfMeasure = FilterMax.TargetUnitOfMeasure;

			// Bounds are taken from the filters' source values, not from the private fields.
			trueCopy._minimum = FilterMin.SourceValue;
			trueCopy._maximum = FilterMax.SourceValue;
            trueCopy.ShapeLabelPosition = ShapeLabelPosition;
				
			return trueCopy;
		}
		#endregion
	}
}
