#region Using Statement
using System;
using System.Globalization;

using RallaRia.EIC;
#endregion

namespace RallaRia.EIC.Models.GSx.FileParser
{
	/// <summary>
	/// Represents a distance keyword.
	/// </summary>
	[Keyword(keywordTagName:"Dist")]
	[Keyword(keywordTagName:"dist")]
	public sealed class DistanceKeyword:IKeyword
	{
		#region Data Members
		private string _keywordName;
		/// <summary>
		/// Keeps its last value between calls, which is what an empty parameter falls back to.
		/// </summary>
		private double _distance;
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
			// Raw text is stored before trimming, so Parameters keeps any surrounding whitespace.
			this._parameters=parameters;
			string parameter=parameters;
			parameter=parameter.TrimStart();
			parameter=parameter.TrimEnd();
			// Blank or whitespace-only parameters skip parsing, so the previous distance (0 on a
			// fresh instance) is sent again.
			if(parameter.Length!=0)
				_distance=System.Convert.ToDouble(parameter,NumberFormatInfo.InvariantInfo);
			parser.ABinaryParser.SetDistance(_distance);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Property for the Keyword Name.
		/// </summary>
		public string KeywordName
		{
			get {return _keywordName;}
			set {_keywordName=value;}
		}
		/// <summary>
		/// Property for the Distance
		/// </summary>
		public double Distance
		{
			get {return _distance;} 
		}
		/// <summary>
		/// Property for the Keyword Parameters.
		/// </summary>
		public string Parameters
		{
			get {return _parameters;}
		}
		#endregion
	}
}
