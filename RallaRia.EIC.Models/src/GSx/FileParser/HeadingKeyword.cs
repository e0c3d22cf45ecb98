#region Using Statement
using System;
using System.Globalization;

using RallaRia.EIC;
#endregion

namespace RallaRia.EIC.Models.GSx.FileParser
{
	/// <summary>
	/// Represents the heading keyword.
	/// </summary>
	[Keyword(keywordTagName:"Heading")]
	public sealed class HeadingKeyword:IKeyword
	{
		#region Data Members
		private string _keywordName;
		private double _heading;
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
			
			// Kept untrimmed, so Parameters shows the input exactly as given.
			this._parameters=parameters;
			string parameter=parameters;
			parameter=parameter.TrimStart();
			parameter=parameter.TrimEnd();
			// An empty or blank value resends the previous heading rather than clearing it.
			if(parameter.Length!=0)
				_heading=System.Convert.ToDouble(parameter,NumberFormatInfo.InvariantInfo);
			parser.ABinaryParser.SetHeading(_heading);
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
		/// Property for the heading. 
		/// </summary>
		public double Heading
		{
			get {return _heading;}
		}
		/// <summary>
		/// Property for the keyword parameters.
		/// </summary>
		public string Parameters
		{
			get {return _parameters;}
		}
		#endregion
	}
}
