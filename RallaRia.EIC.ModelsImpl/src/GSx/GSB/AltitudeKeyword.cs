/*
 * Parses an altitude keyword's argument into a whole number that Altitude then exposes. Process
 * keeps the raw text in Parameters and trims a working copy. It rejects an empty argument and
 * converts the rest with the invariant culture. The parsed value stays in a field until the next
 * Process call overwrites it.
 */
using System;
using System.Diagnostics;
using System.Globalization;

using RallaRia.Exceptions;
using RallaRia.EIC.Models.UFF;
using RallaRia.EIC.Models.CropHealth;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.GSB;
using RallaRia.EIC.Models.GSx.Export;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.Models.GSx.SaveToCard;
using RallaRia.EIC.Models.Geometry;
using RallaRia.EIC.ModelsRemoter;
using RallaRia.EIC.Models.Exceptions;
using RallaRia.EIC.Models.MachineData;
using System.Drawing.Drawing2D;
using RallaRia.EIC.Models.SpatialTools;
using RallaRia.EIC.SpatialTools;
using RallaRia.GIS.Geometry;

using LightingInfo=RallaRia.EIC.Models.MachineData.LightingInfo;
using CornHeadInfo=RallaRia.EIC.Models.MachineData.CornHeadInfo;
using LatitudeLongitude=RallaRia.EIC.Models.Geometry.LatitudeLongitude;

namespace RallaRia.EIC.ModelsImpl.GSx.GSB
{
	[Keyword("altitude")]
	[Keyword("Altitude")]
	
	public class AltitudeKeyword : IKeyword
	{
		private string myKeywordName;
		private string myParameters;
		/// <summary>
		/// Holds 0 until Process succeeds. After that it keeps the last parsed value.
		/// </summary>
		private int myAltitude;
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
		/// Altitude in the GSB file format >= 1.6 for the current coordinate.
		/// </summary>
		public int Altitude
		{
			get
			{
				return myAltitude;
			}
		}
		/// <summary>
		/// IKeyword interface method 'Process'
		/// </summary>
		public void Process( Parser parser, string parameters )
		{
			Parameters = parameters;
			// Parameters was assigned before this line, so it keeps the untrimmed text, such as "
			// 120 ". A null argument fails here with NullReferenceException after Parameters has
			// already been set to null.
			parameters = parameters.Trim();
			// An argument of only whitespace becomes empty after trimming and is reported through
			// ExceptionManager.Throw.
			if( parameters.Length == 0 )
			{
				ExceptionManager.Throw( new ArgumentException( ModelsImpl.CanNotProcessEmptyParameters, "parameters" ) );
			}

			// Accepts only an integer within Int32 range: "  120 " gives 120. "12.5" raises
			// FormatException, and "3000000000" raises OverflowException.
			myAltitude = Convert.ToInt32( parameters , CultureInfo.InvariantCulture );
		}
	}
}
