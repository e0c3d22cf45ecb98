/*
 * Splits an assign keyword line into entity, optional type, numeric ID and name, then offers them
 * together as an Assign. Process peels one space-separated token at a time off the front of the
 * string. When the entity is exactly "Type", it takes an extra type token. What remains after the
 * ID becomes the name. The Assign property builds a new object from the current fields on each
 * read.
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
	[Keyword("assign")]
	[Keyword("Assign")]
	
	public class AssignKeyword : IKeyword
	{
		private string myKeywordName;
		private string myParameters;
		/// <summary>
		/// The three string fields start empty, so Type stays empty when the entity is not "Type".
		/// </summary>
		private string myEntity = string.Empty;
		private string myType = string.Empty;
		private int myID;
		private string myName = string.Empty;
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
		/// Each read creates a new Assign from the current field values, so changing a field
		/// through its setter changes later results.
		/// </summary>
		public Assign Assign
		{
			get
			{
				return new Assign( myEntity, myType, myID, myName );
			}
		}
		public string Entity
		{
			get
			{
				return myEntity;
			}
			set
			{
				myEntity = value;
			}
		}
		public string Type
		{
			get
			{
				return myType;
			}
			set
			{
				myType = value;
			}
		}
		public int ID
		{
			get
			{
				return myID;
			}
			set
			{
				myID = value;
			}
		}
		public string Name
		{
			get
			{
				return myName;
			}
			set
			{
				myName = value;
			}
		}
		public AssignKeyword()
		{
			// Parameterless construction fixes the name to "Assign", whichever of the two
			// attribute spellings matched.
			KeywordName = "Assign";
		}
		public void Process( Parser parser, string parameters )
		{
			parameters = parameters.Trim();
			// Unlike the other keyword classes, this one stores the trimmed text in Parameters.
			Parameters = parameters;
			string[] parametersSplit = parameters.Split( ' ' );
			// Each Remove drops one token and the single space after it. Tokens must be separated
			// by exactly one space: with two spaces, an empty token is read as the next field.
			parameters = parameters.Remove(0, parametersSplit[0].Length + 1);
			myEntity = parametersSplit[0];
			// The comparison is case-sensitive, so "type" is treated as an ordinary entity and no
			// type token is taken.
			if( String.Compare( Entity, "Type", false, CultureInfo.InvariantCulture ) == 0 )
			{
				 parametersSplit = parameters.Split( ' ' );
				 parameters = parameters.Remove(0, parametersSplit[0].Length + 1);
				 myType = parametersSplit[0];
 			}
			parametersSplit = parameters.Split( ' ' );
			parameters = parameters.Remove(0, parametersSplit[0].Length + 1);
			// Trace of "Type Crop 5 Corn Field": the entity is "Type", the type is "Crop", the ID
			// is 5 and the name is "Corn Field". The ID must be followed by a space: for "Field
			// 3", the Remove above runs past the end and throws ArgumentOutOfRangeException.
			myID = Convert.ToInt32( parametersSplit[0], CultureInfo.InvariantCulture );
 			// The name is the whole remainder, so it may contain spaces.
 			myName = (parameters);
		}
	}
}
