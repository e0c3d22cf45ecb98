/*
 * Reads a shapetype keyword whose first token names the shape and whose optional second token is a
 * numeric feature type. Process trims the text, rejects an empty argument and splits it on single
 * spaces. The first token always sets ShapeType. FeatureType changes only when a second token
 * exists, and any further tokens are ignored.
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
	[Keyword("shapetype")]
	[Keyword("ShapeType")]
	public class ShapeTypeKeyword : IKeyword
	{
		/// <summary>
		/// -1 marks that no feature type has been read. Nothing resets it, so a later call without
		/// a second token keeps the earlier value.
		/// </summary>
		private int featureType = -1;

		private string myKeywordName;
		private string myParameters;
		private string myShapeType;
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
		///  Name of the shape type that was detected.
		/// </summary>
		public string ShapeType
		{
			get
			{
				return myShapeType;
			}
		}
		/// <summary>
		/// Feature ID from the GSx file format.
		/// </summary>
		public int FeatureType
		{
			get
			{
				return featureType;
			}
		}
		public void Process( Parser parser, string parameters )
		{
			Parameters = parameters;
			parameters = parameters.Trim();
			if( parameters.Length == 0 )
			{
				ExceptionManager.Throw( new ArgumentException( ModelsImpl.CanNotProcessEmptyParameters, "parameters" ) );
			}
			
			// Consecutive spaces yield empty tokens: "polygon  3" puts an empty string in the
			// second slot, and the conversion below then fails with FormatException.
			string[] parametersSplit = parameters.Split( ' ' );

			// Split always returns at least one element, so index 0 is present even for a one-word
			// argument.
			myShapeType = parametersSplit[0];
			if( parametersSplit.Length > 1 )
			{
				// "polygon 3" gives ShapeType "polygon" and FeatureType 3. The value must be an
				// integer within Int32 range.
				featureType = Convert.ToInt32( parametersSplit[1], CultureInfo.InvariantCulture );
			}
		}
	}
}
