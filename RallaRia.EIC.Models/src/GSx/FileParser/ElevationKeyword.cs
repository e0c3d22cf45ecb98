#region Using Statement
using System;
using System.Globalization;

using RallaRia.EIC;
#endregion

namespace RallaRia.EIC.Models.GSx.FileParser
{
	/// <summary>
	/// Represents the Elevation keyword.
	/// </summary>
	[Keyword(keywordTagName:"elevation")]
	[Keyword(keywordTagName:"Elevation")]
	public sealed class ElevationKeyword:IKeyword
	{
		#region Data Members
		private string _keywordName;
		/// <summary>
		/// Holds the last parsed elevation across calls.
		/// </summary>
		private double _elevation;
		private string _parameters;
		#endregion

		#region Methods
		/// <summary>
		/// Set the object properties to the keyword paramterers.
		/// </summary>
		/// <param name="parser">The parser object.</param>
		/// <param name="parameters">The keyword parameters.</param>
		public void Process(Parser parser,string parameters)
		{
			if(parser==null)
				throw new System.ArgumentNullException(Models.NullArgument);
			this._parameters=parameters;
			string parameter=parameters;
			parameter=parameter.TrimStart();
			parameter=parameter.TrimEnd();
			// Empty after trimming leaves the last elevation in place, so both setters below
			// receive the earlier value, or 0 the first time.
			if(parameter.Length!=0)
				_elevation=System.Convert.ToDouble(parameter,NumberFormatInfo.InvariantInfo);
			// The same value goes to both setters, in this order, on every call.
			parser.ABinaryParser.SetElevation(_elevation);
			parser.ABinaryParser.SetElevationCM(_elevation);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Property for the keyword name.
		/// </summary>
		public string KeywordName
		{
			get{ return _keywordName;}
			set{ _keywordName=value;}
		}

		/// <summary>
		/// Property for the Elevation.
		/// </summary>
		public double Elevation
		{
			get {return _elevation;}
		}
		/// <summary>
		/// Property for the parameter.
		/// </summary>
		public string Parameters
		{
			get {return _parameters;}
		}
		#endregion
	}
}
