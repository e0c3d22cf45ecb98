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
	/// Handles the "date" keyword in either spelling listed, holding the calendar date it names.
	/// </summary>
	[Keyword("Date")]
	[Keyword("date")]
	
	public class DateKeyword : IKeyword
	{
		private string myKeywordName;
		private string myParameters;
		private DateTime myDate;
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
		/// Date from the keyword "date".
		/// </summary>
		public DateTime Date
		{
			get
			{
				return myDate;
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

			// The text must be exactly eight digits in year, month, day order, for example
			// "20031225" becomes 25 December 2003; any other shape throws FormatException. The
			// time part of the result is midnight.
			myDate = DateTime.ParseExact( parameters, "yyyyMMdd", CultureInfo.InvariantCulture );
		}
	}
}
