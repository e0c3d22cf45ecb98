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
	/// Handles the "serialnumber" keyword in either spelling listed, holding the number as a long.
	/// </summary>
	[Keyword("serialnumber")]
	[Keyword("SerialNumber")]
	
	public class SerialNumberKeyword : IKeyword
	{
		private string myKeywordName;
		private string myParameters;
		private long mySerialNumber;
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
		/// Serial number from the keyword "serialnumber".
		/// </summary>
		public long SerialNumber
		{
			get
			{
				return mySerialNumber;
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

			// A 64-bit integer is used so serial numbers larger than the Int32 range still parse;
			// text that is not an integer throws from Convert.
			mySerialNumber = Convert.ToInt64( parameters , CultureInfo.InvariantCulture );
		}
	}
}
