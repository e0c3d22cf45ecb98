#region Using Statement
using System;
using System.Globalization;

using RallaRia.EIC;
#endregion

namespace RallaRia.EIC.Models.GSx.FileParser
{
	/// <summary>
	/// Represents the longitude keyword.
	/// </summary>
	[Keyword(keywordTagName:"Lon")]
	[Keyword(keywordTagName:"lon")]
	public sealed class LonKeyword:IKeyword
	{
		#region Data Members
		private string _keywordName;
		private double _lon;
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
			// The untrimmed text is stored exactly as received.
			this._parameters=parameters;
			string parameter=parameters;
			parameter=parameter.TrimStart();
			parameter=parameter.TrimEnd();
			// Empty after trimming resends the previous longitude, 0 the first time.
			if(parameter.Length!=0)
				_lon=System.Convert.ToDouble(parameter,NumberFormatInfo.InvariantInfo);
			parser.ABinaryParser.SetLon(_lon);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Property for the keyword name.
		/// </summary>
		public string KeywordName
		{
			get {return _keywordName;}
			set {_keywordName=value;}
		}
		/// <summary>
		/// Property for the longitude.
		/// </summary>
		public double Lon
		{
			get {return _lon;}
		}
		/// <summary>
		/// Property for the keyword paramterers.
		/// </summary>
		public string Parameters
		{
			get {return _parameters;}
		}
		#endregion
	}
}
