using System;
using System.Globalization;
using System.Collections;

namespace RallaRia.EIC.Models.GSx.FileParser
{
	/// <summary>
	/// <P>The Rate keyword encapsulates one calibration rate.</P> 
	/// </summary>
	/// <remarks>
	/// <p>Rate: this structure is described in the Telemetric Parameter Data Dictionary
	/// document. </p>
	/// 
	/// Example: "Rate1 is a 1 Hz rate with scale factor 10" 
	/// <code> Rate 0 10 1 # 1 </code>
	/// 
	/// <p>Example: "Rate 5 has base rate of 1Hz and scale factor of 10"
	/// <code> Rate 5 10 1 # comment </code>
	/// </p>
	/// <p>Example:  
	/// <code> Rate 0 10 1 # Fast rate 4 signals / 40 Hz bus </code>		  
	/// <code> IndividualSignal hitch_calib_1 0 3 -32768 32767</code>
	/// </p>
	/// 
	/// <p>Example:  
	/// <code> Rate 4 10 1  # Slow rate 4 signals / bus </code>		  
	/// <code> IndividualSignal engine_speed 0 2 -32768 32767</code>
	/// </p>
	/// 
	/// <p>Example:  
	/// <code> Rate 1 10 1 # Quick rate 1 signals/4 Hz bus </code>		  
	/// <code> IndividualSignal hitch_position 0 2 0 32767</code>
	/// </p>
	/// 
	/// <p>Example:  
	/// <code> Rate 2 10 1 # Derived rate has 1 signal/1 Hz  </code>		  
	/// <code> IndividualSignal wheel_speed 0 2 -32768 32767</code>
	/// </p>
	/// 
	/// <p>Example:  
	/// <code> Rate 0 10 1       # Very quick rate 4 signals/40 Hz bus  </code>
	/// <code> IndividualSignal hitch_calib_1 0 3 -32768 32767</code>
	/// <code> IndividualSignal hitch_calib_2 0 3 -32768 32767</code>
	/// <code> IndividualSignal hitch_calib_3 0 3 -32768 32767</code>
	/// <code> IndividualSignal hitch_calib_4 0 3 -32768 32767</code>
	/// <code> Rate 4 10 1       # Slow rate 4 signals/bus</code>
	/// <code> IndividualSignal engine_speed 0 2 -32768 32767</code>
	/// <code> IndividualSignal gpsage 0 1 0 255</code>
	/// <code> Rate 1 10 1       # Quick rate 2 signals/4 Hz bus</code>
	/// <code> IndividualSignal unloading_NOT_{3710-007} 0 1 0 1</code>
	/// <code> IndividualSignal sensor_power_current 0 1 0 8192</code>
	/// <code> Rate 2 10 1       # Derived rate has 1 signal/1 Hz</code>
	/// <code> IndividualSignal wheel_speed 0 2 -32768 32767</code> 
	/// </p>
	/// 
	/// <p>Note: One could arguably place the rate 4/5 IndividualSignals anywhere in the 
	/// rate 0 group of signals, and this Rate would still function properly. Rate 0 signals 
	/// should be listed after a "Rate 0" statement, Rate 1 IndividualSignals should be 
	/// listed after a "Rate 1" statement, etc.</p>
	/// </remarks>


	[Keyword("Rate")]
	public class RateKeyword : IKeyword
	{
		// Private data members
		const string _offRate = "off";

		private int _rateId;
		private string _keywordName;
		private double _baseRate;
		private int _scaleFactor;
		private string[] _parameters;
		/// <summary>
		/// Starts at -1 because GetNextValidParameter increments before reading, so the first call
		/// reads index 0.
		/// </summary>
		private int _parameterIndex = -1; // index of last parameter extracted.
		/// <summary>
		/// Stays true unless the third token is "off"; a rate line with fewer than three tokens
		/// leaves it on.
		/// </summary>
		private bool _baseRateOn = true;

		/// <summary>
		/// Constructor for RateKeyword object.
		/// </summary>
		public RateKeyword()
		{
		}

		/// <summary>
		/// This method removes blank parameters and checks that there is the correct
		/// number of parameters. If this is not the case, a user keyword is tried with
		/// the parser. Otherwise, the parameters are processed and the rate is handed
		/// to the calling parser.
		/// </summary>
		/// <remarks>If there are not exactly 3 parameters, user keyword handling is
		/// called. Example:
		///		Rate 0 10 1 # 1 
		///		Rate 2 10 1		#2 
		///		Rate 1 10 off
		///		Handled as user keyword if one is defined:
		///		Rate 1 2 3 4 #
		/// </remarks>
		/// <param name="parser">AGVParser</param>
		/// <param name="parameters">A list of parameters, delimited by white space.</param>
		public void Process(Parser parser, string parameters)
		{
			if (parser == null)
			{
				throw new ArgumentNullException(Models.NullArgument);
			}

			// Parse the first three parameters and store them.
			string delimiter = " ";
			// Splitting on single spaces yields empty entries for runs of spaces, so the tokens
			// are compacted below before the count check.
			_parameters = parameters.Split(delimiter.ToCharArray());
			// Do not remove, this cleans up the parameters
			ArrayList actualParameters = Utility.ArrayTakeOutSpaces(_parameters);
			
			// Replaces the raw split array so the count check and GetNextValidParameter see only
			// non-blank tokens in their original order.
			_parameters = new string[actualParameters.Count];
			actualParameters.CopyTo(_parameters);

			// Verify the number of parameters
			if(3 != _parameters.Length)
			{
				// The untouched parameter string is passed on, so a user keyword sees the line
				// exactly as written. If no user keyword takes it, parsing falls through and reads
				// whatever tokens exist.
				if (parser.ParseUsingUserKeyword("Rate", parameters))
				{   // user word replacement, so return
					return;
				}
			}

			// Each later field is read only if the one before it was present. Missing tokens leave
			// the defaults: id 0, scale 0, base rate 0 and BaseRateOn true. Tokens past the third
			// are never read.
			string parameter="";
			// [Rate] RateID ScaleFactor Base, Rate, ID -Parameter
			parameter =  GetNextValidParameter();
			if (parameter != null)
			{
				// Convert.ToInt32 throws FormatException for a non-numeric id and
				// OverflowException outside the Int32 range, which aborts the whole line.
				_rateId = Convert.ToInt32(parameter);

				// [Rate] RateID ScaleFactor Base Rate, ID -Parameter
				parameter =  GetNextValidParameter();
				if (parameter != null)
				{
					_scaleFactor = Convert.ToInt32(parameter);

					// [Rate] RateID ScaleFactor Base Rate ID -Parameter
					parameter =  GetNextValidParameter();
					if(parameter !=null)
					{
						// Lowercasing makes "OFF" and "Off" match "off" as well.
						parameter = parameter.ToLower();
						if (parameter.CompareTo(_offRate) == 0)
						{
							// An "off" rate is flagged through BaseRateOn rather than only a zero
							// base rate, so a literal "0" base rate stays distinguishable from
							// "off".
							_baseRate =0;
							_baseRateOn = false;
						}
						else
						{
							// The invariant culture makes "0.5" parse as one half whatever the
							// machine's regional decimal separator is.
							_baseRate = Convert.ToDouble(parameter, CultureInfo.InvariantCulture.NumberFormat );
						}
					}
				}
			}
			
			// At this point all the properties of this object are filled in,
			// so give the parser a chance to have the rate read the rest of the information
			// on the line as it sees fit.
			parser.ABinaryParser.SetRate(this);
		}

		/// <summary>
		/// The number of the rate, i.e. Rate1 this is useful for sorting purposes
		/// when loading the definition file.
		/// </summary>
		public int RateId
		{
			get
			{
				return _rateId;
			}
			set 
			{
				_rateId = value;
			}
		}
		/// <summary>
		/// Parser keyword. 
		/// </summary>
		public string KeywordName
		{
			get
			{
				return _keywordName;
			}
			set
			{
				_keywordName = value;
			}
		}

		/// <summary>
		/// This is the Hertz BaseRate at which signals in this Rate will sample.
		/// </summary>
		public double BaseRate 
		{
			get
			{
				return _baseRate;
			}
		}
		
		/// <summary>
		/// This is the scaling factor that is to be used in conjuction with the 
		/// base rate. Common scale factors are 10 (tenths of an hertz) and 100 (1/100th 
		/// of an Hertz).
		/// </summary>
		public int ScaleFactor
		{
			get
			{
				return _scaleFactor;
			}
		}

		/// <summary>
		/// Array of parameters that were not keywords. Could be used for debugging
		/// or for feeding back to the docs about variable parameters on a keyword.
		/// </summary>
		public string[] Parameters
		{
			get
			{
				return _parameters;
			}
		}

		/// <summary>
		/// Test to see if the base rate is on
		/// </summary>
		public bool BaseRateOn
		{
			get
			{
				return _baseRateOn;
			}
		}

		
		/// <summary>
		/// This method will extract the next valid parameter from the Parameters array.
		/// </summary>
		/// <returns>A valid parameter, upon which the next call will return the nextOne.
		/// returns null if no parameters are remaining. Blank parameters are discarded.</returns>
		private string GetNextValidParameter()
		{
			string parameter = null; 
			string tempParameter = "";
			// The post-increment compares the old index, then advances it. With 3 tokens, calls
			// read indices 0, 1 and 2; a fourth call compares 2 < 2, leaves the index at 3 and
			// returns null.
			while(_parameterIndex++ < _parameters.Length-1)
			{
				tempParameter = _parameters[_parameterIndex];
				// Tokens have already been compacted, so this trim and the length check guard only
				// against whitespace that the split on single spaces did not remove.
				tempParameter = tempParameter.TrimStart().TrimEnd();
				if (tempParameter.Length != 0) 
				{
					parameter = tempParameter;
					break;
				}
			}
			return parameter;
		}
	}
}
