#region Using Statement
using System;
using System.Globalization;

using RallaRia.EIC;
#endregion

namespace RallaRia.EIC.Models.GSx.FileParser
{
	/// <summary>
	/// Represents the flow keyword.
	/// </summary>
	[Keyword(keywordTagName:"flow")]
	public sealed class FlowKeyword:IKeyword
	{
		#region Data Members
		private string _keywordName;
		private double _flow;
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
			// Stored as received, before any trimming.
			this._parameters=parameters;
			string parameter=parameters;
			parameter=parameter.TrimStart();
			parameter=parameter.TrimEnd();
			// Whitespace-only input keeps the last flow value, 0 for a new instance, and still
			// sends it to SetFlow.
			if(parameter.Length!=0)
				_flow=System.Convert.ToDouble(parameter,NumberFormatInfo.InvariantInfo);
			parser.ABinaryParser.SetFlow(_flow);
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
		/// Property for the flow keyword.
		/// </summary>
		public double Flow
		{
			get {return _flow;}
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
