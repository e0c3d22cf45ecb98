/*
 * Checks that a source keyword names one of two accepted data sources and keeps that name in
 * Source. Process stores the raw text in Parameters, then trims a working copy. It rejects an
 * empty argument and any value other than the two constants, reporting each through
 * ExceptionManager.Throw. Only after both checks does it assign Source, which otherwise stays null
 * or keeps the value from an earlier call.
 */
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
	[Keyword("source")]
	[Keyword("Source")]
	
	public class SourceKeyword : IKeyword
	{
		/// <summary>
		/// These two constants are the only source values Process accepts, compared
		/// case-sensitively after trimming.
		/// </summary>
		private const string SourceField = "Field";
		private const string SourceJDMap = "JDmap";

		private string myKeywordName;
		private string myParameters;
		private string mySource;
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
		/// Data source from the keyword "source".
		/// </summary>
		public string Source
		{
			get
			{
				return mySource;
			}
		}
		/// <summary>
		/// Method used to process the keyword through the Parser.
		/// </summary>
		/// <param name="parameters">A set of arguments to the keyword.</param>
		public void Process( Parser parser, string parameters )
		{
			Parameters = parameters;
			parameters = parameters.Trim();
			if( parameters.Length == 0 )
			{
				ExceptionManager.Throw( new ArgumentException( ModelsImpl.CanNotProcessEmptyParameters, "parameters" ) );
			}

			// Because ignoreCase is false, " Field " passes after trimming, while "field" or
			// "JDMAP" fails.
			if( String.Compare( SourceJDMap, parameters, false, CultureInfo.InvariantCulture ) != 0 && String.Compare( SourceKeyword.SourceField, parameters, false, CultureInfo.InvariantCulture ) != 0 )
			{
				ExceptionManager.Throw( new ArgumentException( ModelsImpl.InvalidParameters, "parameters" ) );
				return;
			}

			// This line is reached only when the trimmed text equals one of the two constants
			// exactly.
			mySource = parameters;
		}
	}
}
