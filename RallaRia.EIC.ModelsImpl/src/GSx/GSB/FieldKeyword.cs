using System;
using System.Globalization;
using System.Diagnostics;

using RallaRia.Exceptions;
using RallaRia.EIC.Models.UFF;
using RallaRia.EIC.Models.CropHealth;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.GSB;
using RallaRia.EIC.Models.GSx.Export;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.Models.MachineData;
using RallaRia.EIC.Models.GSx.SaveToCard;
using RallaRia.EIC.Models.Geometry;
using RallaRia.EIC.Models.SpatialTools;
using RallaRia.EIC.ModelsRemoter;

using LightingInfo=RallaRia.EIC.Models.MachineData.LightingInfo;
using CornHeadInfo=RallaRia.EIC.Models.MachineData.CornHeadInfo;

namespace RallaRia.EIC.ModelsImpl.GSx.GSB
{
	/// <summary>
	/// Handles the "field" keyword in either spelling listed, holding the field number as an
	/// integer.
	/// </summary>
	[Keyword("field")]
	[Keyword("Field")]
	
	public class FieldKeyword : IKeyword
	{
		private string myKeywordName;
		private string myParameters;
		private int myField;
		/// <summary>
		/// IKeyword interface property 'KeywordName'
		/// </summary>
		public string KeywordName
		{
			get
			{
				return myKeywordName;
			}
			set
			{
				myKeywordName = value;
			}
		}
		/// <summary>
		/// IKeyword interface property 'Parameters'
		/// </summary>
		public string Parameters
		{
			get
			{
				return myParameters;
			}
			set
			{
				myParameters = value;
			}
		}
		/// <summary>
		/// Field from the keyword "field".
		/// </summary>
		public int Field
		{
			get
			{
				return myField;
			}
		}
		/// <summary>
		/// Method used to process the keyword through the Parser.
		/// </summary>
		/// <param name="parameters">A set of arguments to the keyword.</param>
		public void Process( Parser parser, string parameters )
		{
			// The untrimmed text is kept in Parameters, while parsing uses the trimmed copy.
			Parameters = parameters;
			parameters = parameters.Trim();
			if( parameters.Length == 0 )
			{
				ExceptionManager.Throw( new ArgumentException( ModelsImpl.CanNotProcessEmptyParameters, "parameters" ) );
			}

			// Invariant culture keeps the digits independent of regional settings; a non-integer
			// or a value outside the Int32 range throws from Convert.
			myField = Convert.ToInt32( parameters , CultureInfo.InvariantCulture );
		}
	}
}
