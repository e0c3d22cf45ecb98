/*
 * Reads the GSB keywords Sequence, Lat and Lon, in capitalized and lowercase spellings, without
 * parsing them. Process keeps only the raw argument text, so callers read Parameters for any
 * value.
 */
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
	/// The six attributes list the spellings tied to this class. Matching is by the exact spelling,
	/// so a mixed form such as "LAT" is not among them.
	/// </summary>
	[Keyword("Sequence")]
	[Keyword("Lat")]
	[Keyword("lon")]
	[Keyword("Lon")]
	[Keyword("lat")]
	[Keyword("sequence")]
	public class AllKeywords : IKeyword
	{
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
		/// Stores the arguments exactly as given, with no trimming, no empty check and no
		/// conversion. The parser argument is unused.
		/// </summary>
		public void Process( Parser parser, string parameters )
		{
			Parameters = parameters;
		}
	}
}
