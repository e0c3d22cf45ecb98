/*
 * Turns a satellites keyword's space-separated argument into a list of integers that Satellites
 * returns as an array. Process trims the text and rejects an empty argument. It then converts each
 * token with the invariant culture and appends it to a list held by the instance. That list is
 * never cleared, so calling Process again on the same object adds to the values already read.
 */
using System;
using System.Collections;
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
	[Keyword("satellites")]
	[Keyword("Satellites")]
	
	public class SatellitesKeyword : IKeyword
	{
		private const char SatellitesFieldDelimiter = ' ';
		/// <summary>
		/// Holds boxed ints. Values from every Process call on this instance accumulate here in
		/// order.
		/// </summary>
		private ArrayList mySatellitesList = new ArrayList();
		private string myKeywordName;
		private string myParameters;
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
		/// Number of Satellites from the keyword "satellites".
		/// </summary>
		public int[] Satellites
		{
			get
			{
				// Copies into a new array on each read, so a caller who changes the result does
				// not change the stored list.
				int[] satellites = new int[ mySatellitesList.Count ];
				mySatellitesList.CopyTo( satellites );
				return satellites;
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

			// Splitting on a single space means doubled spaces produce an empty token.
			// Convert.ToInt32 rejects an empty token with FormatException.
			string[] parametersSplit = parameters.Split( SatellitesFieldDelimiter );
			for( int i = 0 ; i < parametersSplit.Length ; ++i )
			{
				// Values are appended one by one: "4 7 12" adds 4, 7 and 12. If a later token
				// fails to convert, the values already added remain in the list.
				mySatellitesList.Add( Convert.ToInt32( parametersSplit[i], CultureInfo.InvariantCulture ) );
			}
		}
	}
}
