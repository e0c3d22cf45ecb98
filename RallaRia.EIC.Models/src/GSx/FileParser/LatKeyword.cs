#region Using Statement
using System;
using System.Globalization;

using RallaRia.EIC;
#endregion

namespace RallaRia.EIC.Models.GSx.FileParser
{
	/// <summary>
	/// Represents the Latitude keyword.
	/// </summary>
	[Keyword(keywordTagName:"Lat")]
	[Keyword(keywordTagName:"lat")]
	public sealed class LatKeyword:IKeyword
	{
		#region Data Members
		private string _keywordName;
		private double _lat;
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
			// Saved before trimming, so Parameters keeps the original spacing.
			this._parameters=parameters;
			string parameter=parameters;
			parameter=parameter.TrimStart();
			parameter=parameter.TrimEnd();
			// Blank input keeps the previous latitude, 0 when fresh, and it is still sent to
			// SetLat.
			if(parameter.Length!=0)
				_lat=System.Convert.ToDouble(parameter,NumberFormatInfo.InvariantInfo);
			parser.ABinaryParser.SetLat(_lat);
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
		/// Property for the latitude.
		/// </summary>
		public double Lat
		{
			get {return _lat;}
		}
		/// <summary>
		/// Property for teh keyword parameters.
		/// </summary>
		public string Parameters
		{
			get {return _parameters;}
		}
		#endregion
	}
}
