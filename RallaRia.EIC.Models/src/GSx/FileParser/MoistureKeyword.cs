#region Using Statement
using System;
using System.Globalization;

using RallaRia.EIC;
#endregion

namespace RallaRia.EIC.Models.GSx.FileParser
{
	/// <summary>
	/// Represents the Moisture keyword.
	/// </summary>
	[Keyword(keywordTagName:"moisture")]
	[Keyword(keywordTagName:"Moisture")]
	public sealed class MoistureKeyword:IKeyword
	{
		#region Data Members
		private string _keywordName;
		private double _moisture;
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

			// Kept before trimming, so Parameters returns the exact input.
			this._parameters=parameters;
			string parameter=parameters;
			parameter=parameter.TrimStart();
			parameter=parameter.TrimEnd();
			// Whitespace-only input keeps the last moisture value and sends it again.
			if(parameter.Length!=0)
				_moisture=System.Convert.ToDouble(parameter,NumberFormatInfo.InvariantInfo);
			parser.ABinaryParser.SetMoisture(_moisture);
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
		/// Property for the moisture.
		/// </summary>
		public double Moisture
		{
			get {return _moisture;}
		}
		/// <summary>
		/// Property for the keyword paramters.
		/// </summary>
		public string Parameters
		{
			get {return _parameters;}
		}
		#endregion
	}
}
