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
	/// Handles the "diff" keyword, which records whether differential correction was on or off for
	/// the data.
	/// </summary>
	[Keyword("Diff")]
	[Keyword("diff")]
	
	public class DiffKeyword : IKeyword
	{
		private const string OnConstant = "on";
		private const string OffConstant = "off";
		private string myKeywordName;
		private string myParameters;
		private string myDiff;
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
		/// Indication of the state of differential correction in the current data being processed. 
		/// The current states are either on or off. If the GPS status is marked on, the data has been corrected.
		/// </summary>
		public string Diff
		{
			get
			{
				return myDiff;
			}
		}
		/// <summary>
		/// IKeyword interface method 'Process'
		/// </summary>
		public void Process( Parser parser, string parameters )
		{
			// Parameters keeps the text as read, including whitespace that the checks below
			// ignore.
			Parameters = parameters;
			parameters = parameters.Trim();
			if( parameters.Length == 0 )
			{
				ExceptionManager.Throw( new ArgumentException( ModelsImpl.CanNotProcessEmptyParameters, "parameters" ) );
			}

			// The comparison is case-sensitive, so only lower-case "on" or "off" is accepted; "On"
			// or "ON" is rejected.
			if( String.Compare( parameters, OnConstant, false, CultureInfo.InvariantCulture ) != 0 && String.Compare( parameters, OffConstant, false, CultureInfo.InvariantCulture ) != 0 )
			{
				ExceptionManager.Throw( new ArgumentException( ModelsImpl.DiffParametersInvalid, "parameters" ) );
				// The return stops myDiff from being set to an invalid value in case the throw
				// call returns.
				return;
			}

			// Only "on" or "off" can reach this assignment, so Diff is either one of them or null
			// if Process never succeeded.
			myDiff = parameters;
		}
	}
}
