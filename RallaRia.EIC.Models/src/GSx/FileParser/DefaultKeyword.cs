#region Using Statement


using RallaRia.EIC;
#endregion

namespace RallaRia.EIC.Models.GSx.FileParser
{
	/// <summary>
	/// Represents the Default keyword.
	/// </summary>
	[KeywordDefault]
	public sealed class DefaultKeyword:IKeyword
	{
		#region Data Members
		/// <summary>
		/// Stays null unless a caller assigns it; Process never sets it.
		/// </summary>
		private string _keywordName;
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
			// The parser argument is not used or checked here, and the text is kept unparsed;
			// nothing is passed on to the binary parser.
			_parameters= parameters;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Property for the keyword name. 
		/// </summary>
		public string KeywordName
		{
			get{return _keywordName;}
			set{ _keywordName=value;}
		}

		/// <summary>
		/// Property for the keyword parameters.
		/// </summary>
		public string Parameters
		{
			// Null until Process has run, and then exactly the string that was passed in,
			// untrimmed.
			get{return _parameters;}
		}
		#endregion
	}
}
