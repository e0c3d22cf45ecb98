/*
 * Checks names and free-text attributes against per-attribute length limits and a set of
 * prohibited characters, and repairs text into strings that pass those checks. The Validate
 * methods only report problems, through ExceptionManager.Throw with length, prohibited-character
 * or leading/trailing-space exceptions. The MakeValid methods accept any non-null text and trim,
 * replace or drop characters, then truncate. Both sides read the same character tables at the end
 * of the class, so ContainsProhibitedCharacters and MakeValidStringAttribute must be kept in step.
 * Limits come from JDStringLimit, which AttributeLength looks up by member name.
 */
using System;
using RallaRia.Exceptions;

namespace RallaRia.Utilities
{
	/// <summary>
	/// Validation and repair of names and string attributes
	/// </summary>
	public sealed class StringValidation
	{
		/// <summary>
		/// All members are static; the private constructor keeps the class from being instantiated.
		/// </summary>
		private StringValidation()
		{
		}

		#region Attribute Lengths
		/// <summary>
		/// Length attributes corresponding to String Validation Class
		/// </summary>
		public enum JDStringLimit
		{
			/// <summary>
			/// Maximum lengths keyed by attribute name. A value of -1 (Length.NoLimit) means the
			/// length is not checked. Several members share a value: Name and SerialNumber are both
			/// 20, and ColumnName is 256 / 2 = 128.
			/// </summary>
			Comments = Length.NoLimit,
			ReferenceDataName = Length.Medium,
			LegacyName = Length.Small,
			Name = Length.Small,
			ReferenceName = Length.NoLimit,
			EPARegistrationNumber = Length.Medium,
			SerialNumber = Length.Small,
			Location = Length.Medium,
			ActiveIngredient = Length.Medium,
			WebSite = Length.Medium,
			FSAFarmNumber = Length.Small,
			FSAFarm = Length.Small,
			FSAField = Length.Small,
			FSATract = Length.Small,
			LegalDescription = Length.NoLimit,
			Section = Length.Small,
			Township = Length.Medium,
			Range = Length.Small,
			EMail = Length.Medium,
			TaxID = Length.Small,
			LogoFileName = Length.XL,
			ContactName = Length.Medium,
			BulkUnitDescription = Length.Long,
			ApplicatorLicense = Length.Small,
			ClassName = Length.Small,
			BoundaryClassName = Length.Small,
			Brand = Length.Small,
			Lot = Length.Small,
			TreatmentType = Length.Medium,
			CommonLandUnit = Length.Medium,
			Line1 = Length.Medium,
			Line2 = Length.Medium,
			Line3 = Length.Medium,
			City = Length.Medium,
			State = Length.Medium,
			PostalCode = Length.Small,
			Country = Length.Medium,
			Phone = Length.Small,
			Extension = Length.VerySmall,
			TraitDescription = Length.NoLimit,
			MachineName = Length.Small,
			MappingProcessorSerialNumber = Length.Small,
			ImageFileName = Length.XL,
			/// <summary>
			/// Some members use literal counts instead of a Length tier, e.g. PolicyNumber allows 9
			/// characters and DatumCode 5.
			/// </summary>
			License = 30,
			DurationUnit = 36,
			SqlTableName = 30,
			PhoneNumber = Length.Small,
			SeedSize = 36,
			SeedOrigin = 36,
			Comment = 255,
			LoadNumber = Length.Small,
			LotNumber = Length.Small,
			FileName = Length.Long,
			ArchiveFileName = Length.Long,
			LoadModule = Length.Small,
			PolicyNumber = 9,
			UnitNumber = 6,
			JDRPType = 10,
			Practice = 10,
			Usage = 36,
			DatumCode = 5,
			ApplicationName = 50,
			ConnectionString = Length.NoLimit,
			DataDirectory = Length.NoLimit,
			ColumnName = Length.Long / 2,
			UserDefinedTypeName = Length.Medium,
			SpatialLayerName = Length.Medium,
			MaturityRepresentation = Length.Medium,
			AreaRepresentation = Length.Medium,
			FSAAreaRepresentation = Length.Medium,
			DatabaseName = Length.Small,
			Description = Length.NoLimit,
			TaskName = Length.Small,
			TemplateName = Length.Long
		}

		/// <summary>
		/// Shared size tiers for JDStringLimit. NoLimit (-1) is a sentinel rather than a length, so
		/// callers must test for it before comparing lengths.
		/// </summary>
		private enum Length
		{
			VerySmall = 10,
			Small = 20,
			Medium = 64,
			Long = 256,
			XL = 512,
			XXL = 1024,
			VeryBig = 2048,
			NoLimit = -1
		}
		#endregion Attribute Lengths

		#region Functions to Validate strings per OMF
		/// <summary>
		/// Validating the lengths of attributes according to OMF guidelines
		/// </summary>
		public static void ValidateName(string name)
		{
			if (null == name)
			{
				ExceptionManager.Throw(new ArgumentNullException("name"));
			}
			// Accepts 1 to 20 characters, the JDStringLimit.Name limit. A 21-character name or an
			// empty one fails here, before the whitespace and character checks run.
			if (((int) JDStringLimit.Name < name.Length) || 0 == name.Length)
			{
				ExceptionManager.Throw(new LengthException("Name", (long) JDStringLimit.Name));
			}
			ValidateCommonNameProperties(name);
		}


		/// <summary>
		/// Validating the lengths of reference data names according to OMF guidelines
		/// </summary>
		public static void ValidateReferenceDataName(string name)
		{
			if (null == name)
			{
				ExceptionManager.Throw(new ArgumentNullException("name"));
			}
			// Same rule as ValidateName, but with the 64-character ReferenceDataName limit.
			if (((int) JDStringLimit.ReferenceDataName < name.Length) || 0 == name.Length)
			{
				ExceptionManager.Throw(new LengthException("ReferenceDataName", (long) JDStringLimit.ReferenceDataName));
			}
			ValidateCommonNameProperties(name);
		}


		/// <summary>
		/// Validating length and common properties of any general String
		/// </summary>
		public static void ValidateStringAttribute(string attributeName, string attributeValue)
		{
			if (null == attributeName)
			{
				ExceptionManager.Throw(new ArgumentNullException("attributeName"));
			}
			if (null == attributeValue)
			{
				ExceptionManager.Throw(new ArgumentNullException("attributeValue"));
			}

			// Enum.IsDefined with a string matches member names exactly, including case, so "Name"
			// is accepted and "name" is rejected.
			if (!Enum.IsDefined(typeof (JDStringLimit), attributeName))
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException("attributeName",
				                                                       string.Format("{0} is not recognized", attributeName)));
			}

			// AttributeLength is looked up again at each use. A -1 limit, as for Comments or
			// Description, skips the length test entirely. Unlike the name validators, an empty
			// value passes.
			if ((-1 != AttributeLength(attributeName)) && (attributeValue.Length > AttributeLength(attributeName)))
			{
				ExceptionManager.Throw(new LengthException(attributeName, AttributeLength(attributeName)));
			}

			// Only prohibited characters are checked here; leading or trailing spaces are allowed
			// in attribute values.
			if (ContainsProhibitedCharacters(attributeValue))
			{
				ExceptionManager.Throw(new ProhibitedCharactersValidationException());
			}
		}


		/// <summary>
		/// Validating spatial layer names according to OMF guidelines
		/// </summary>
		public static void ValidateSpatialLayerName(string name)
		{
			// spatial layer names may not contain white space.
			char[] prohibitedCharacters = new[] {'-', '{', '}'};
			// Stops at the first whitespace character or '-', '{' or '}' and reports it as
			// prohibited. This runs before the length test, so an empty name passes this loop and
			// fails at the length check below.
			bool wasError = false;
			for (int charPos = 0; charPos < name.Length; charPos++)
			{
				if (char.IsWhiteSpace(name[charPos]))
				{
					wasError = true;
					break;
				}
				foreach (char prohibited in prohibitedCharacters)
				{
					if (name[charPos] == prohibited)
					{
						wasError = true;
						break;
					}
				}
				if (wasError)
				{
					break;
				}
			}
			if (wasError)
			{
				ExceptionManager.Throw(new ProhibitedCharactersValidationException());
			}

			// The exception carries the label "Name" together with the 64-character
			// SpatialLayerName limit.
			if (((int) JDStringLimit.SpatialLayerName < name.Length) || 0 == name.Length)
			{
				ExceptionManager.Throw(new LengthException("Name", (long) JDStringLimit.SpatialLayerName));
			}
			ValidateCommonNameProperties(name);
		}
		#endregion Functions to Validate strings per OMF

		#region Functions to Make Junk-Names per OMF
		/// <summary>
		/// Making valid legacy names
		/// </summary>
		public static string MakeValidLegacyName(string text)
		{
			if (null == text)
			{
				ExceptionManager.Throw(new ArgumentNullException("Text"));
			}

			// Trims before replacing, so surrounding tabs and other whitespace are removed.
			// Without this, control characters such as tab (9) would be turned into '_': "\tField
			// A " becomes "Field A".
			string validName = Normalize(text);
			validName = MakeValidLegacyString(validName);

			// Trim to the maximum name length
			if (validName.Length > (int) Length.Small)
			{
				// Cuts to 20 characters (Length.Small, the LegacyName limit) and trims again,
				// because the cut can expose a space. "Northwest quarter A  B" (22 chars) is cut
				// to "Northwest quarter A " and trimmed to 19 characters.
				validName = validName.Remove((int) Length.Small, (validName.Length - (int) Length.Small));
				validName = Normalize(validName);
			}

			return validName;
		}
		/// <summary>
		/// Making valid legacy strings
		/// </summary>
		public static string MakeValidLegacyString(string text)
		{
			if (null == text)
			{
				ExceptionManager.Throw(new ArgumentNullException("Text"));
			}

			// Applies the standard replacements first: non-breaking space becomes a space, and
			// control and listed characters become '_'. The loop below then replaces the legacy
			// ranges 128–159 and 161–255. Code 160 is left out of those ranges because it has
			// already become a plain space. Each step emits one character per input character, so
			// "Café" becomes "Caf_".
			var recursiveText = MakeValidStringAttribute(text);
			var translatedString = new System.Text.StringBuilder(recursiveText.Length);

			for (int pos = 0; pos < recursiveText.Length; pos++)
			{
				// In addition to the 'standard' prohibited characters, we do not allow
				// some extra Legacy characters.  The following replaces these chars.
				if ((recursiveText[pos] >= _prohibitedLegacyCharStart1 && recursiveText[pos] <= _prohibitedLegacyCharEnd1) ||
				    (recursiveText[pos] >= _prohibitedLegacyCharStart2 && recursiveText[pos] <= _prohibitedLegacyCharEnd2))
				{
					translatedString.Append('_');
				}
				else
				{
					translatedString.Append(recursiveText[pos]);
				}
			}

			return translatedString.ToString();
		}

		/// <summary>
		/// Making valid column names
		/// </summary>
		public static string MakeValidColumnName(string text)
		{
			// Relies on MakeValidLegacyString for the null check. Spaces and hyphens are then
			// deleted outright rather than replaced, so "Soil type-A 2" becomes "SoiltypeA2".
			string validColumnString = MakeValidLegacyString(text);

			validColumnString = validColumnString.Replace(" ", "");
			validColumnString = validColumnString.Replace("-", "");

			return validColumnString;
		}


		/// <summary>
		/// Making valid names
		/// </summary>
		public static string MakeValidStringAttribute(string text)
		{
			if (null == text)
			{
				ExceptionManager.Throw(new ArgumentNullException("Text"));
			}

			// Emits exactly one character per input character, so positions are preserved and the
			// result length equals text.Length. Nothing is trimmed or truncated here.
			var validString = new System.Text.StringBuilder(text.Length);

			for (int pos = 0; pos < text.Length; pos++)
			{
				// The non-breaking space (160) lies just outside the 127–159 range and becomes an
				// ordinary space rather than '_'.
				if (text[pos] == _nonBreakingSpaceChar)
				{
					validString.Append(" ");
				}
				else if ((text[pos] >= _prohibitedCharStart1 && text[pos] <= _prohibitedCharEnd1) ||
				         (text[pos] >= _prohibitedCharStart2 && text[pos] <= _prohibitedCharEnd2))
				{
					validString.Append("_");
				}
				else
				{
					// Characters listed in _prohibitedCharacters also become '_', e.g. "a:b?c"
					// gives "a_b_c".
					bool prohibitedCharacterFound = false;
					foreach (char prohibited in _prohibitedCharacters)
					{
						if (text[pos] == prohibited)
						{
							prohibitedCharacterFound = true;
							break;
						}
					}

					if (prohibitedCharacterFound)
					{
						validString.Append("_");
					}
					else
					{
						validString.Append(text[pos]);
					}
				}
			}

			return validString.ToString();
		}

		/// <summary>
		/// Making valid common names
		/// </summary>
		public static string MakeValidName(string name)
		{
			if (null == name)
			{
				ExceptionManager.Throw(new ArgumentNullException("name"));
			}

			// Follows the same trim, replace, truncate-to-20 and retrim sequence as
			// MakeValidLegacyName, but without the legacy-range replacement, so accented letters
			// are kept.
			string validName = Normalize(name);
			validName = MakeValidStringAttribute(validName);

			// Trim to the maximum name length
			if (validName.Length > (int) Length.Small)
			{
				validName = validName.Remove((int) Length.Small, (validName.Length - (int) Length.Small));
				validName = Normalize(validName);
			}

			return validName;
		}


		/// <summary>
		/// Making valid reference data names
		/// </summary>
		public static string MakeValidReferenceDataName(string name)
		{
			if (null == name)
			{
				ExceptionManager.Throw(new ArgumentNullException("name"));
			}

			// Same sequence as MakeValidName, with the 64-character Medium limit that matches
			// JDStringLimit.ReferenceDataName.
			string validName = Normalize(name);
			validName = MakeValidStringAttribute(validName);

			// Trim to the maximum name length
			if (validName.Length > (int) Length.Medium)
			{
				validName = validName.Remove((int) Length.Medium, (validName.Length - (int) Length.Medium));
				validName = Normalize(validName);
			}

			return validName;
		}


		/// <summary>
		/// Making valid spatial layer names
		/// This function will transform any passed-in string into a viable 
		/// spatial layer name.  White space and invalid characters are removed.
		/// </summary>
		public static string MakeValidSpatialLayerName(string name)
		{
			if (null == name)
			{
				ExceptionManager.Throw(new ArgumentNullException("name"));
			}

			// Unlike MakeValidStringAttribute, whitespace and these three characters are dropped
			// rather than replaced. This matches what ValidateSpatialLayerName rejects: "North
			// {A}-B field" becomes "NorthABfield".
			var prohibitedSpatialLayerCharacters = new[] { '-', '{', '}' };

			var validSpatialLayerName = new System.Text.StringBuilder(name.Length);

			for (int pos = 0; pos < name.Length; pos++)
			{
				if (!Char.IsWhiteSpace(name[pos]))
				{
					bool prohibitedCharacterFound = false;
					foreach (char prohibited in prohibitedSpatialLayerCharacters)
					{
						if (name[pos] == prohibited)
						{
							prohibitedCharacterFound = true;
							break;
						}
					}

					if (!prohibitedCharacterFound)
					{
						validSpatialLayerName.Append(name[pos]);
					}
				}
			}

			// Whitespace was removed in the loop, so the remaining change here is replacing other
			// prohibited characters with '_'.
			string validName = Normalize(validSpatialLayerName.ToString());
			validName = MakeValidStringAttribute(validName);
 


			// Trim to the maximum name length
			if (validName.Length > (int) Length.Medium)
			{
				// Cuts to 64 characters, the SpatialLayerName limit, and trims again.
				validName = validName.Remove((int) Length.Medium, (validName.Length - (int) Length.Medium));
				validName = Normalize(validName);
			}

			return validName;
		}
		#endregion Functions to Make Junk-Names per OMF

		#region Obtaining different lengths of varchar2 attributes
		/// <summary>
		/// Obtaining the length of string attributes in ABs
		/// </summary>
		public static int AttributeLength(string attributeName)
		{
			if (null == attributeName)
			{
				ExceptionManager.Throw(new ArgumentNullException("attributeName"));
			}

			if (!Enum.IsDefined(typeof (JDStringLimit), attributeName))
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException("attributeName",
				                                                       string.Format("{0} is not recognized", attributeName)));
			}
			 
			// Enum.Parse yields the member's value, so "ColumnName" gives 128, "Phone" gives 20
			// and "Comments" gives -1. Callers must treat -1 as unlimited.
			return Convert.ToInt32(Enum.Parse(typeof (JDStringLimit), attributeName));
		}
		#endregion Obtaining different lengths of varchar2 attributes

		#region Private functions

		private static void ValidateCommonNameProperties(string name)
		{
			// The length guard avoids indexing an empty string. Both ends are tested with
			// char.IsWhiteSpace, so a tab or a non-breaking space at either end also fails.
			if (name.Length > 0)
			{
				if (char.IsWhiteSpace(name[0]) || char.IsWhiteSpace(name[name.Length - 1]))
				{
					ExceptionManager.Throw(new StartsOrEndsWithSpaceException());
				}
			}
			if (ContainsProhibitedCharacters(name))
			{
				ExceptionManager.Throw(new ProhibitedCharactersValidationException());
			}
		}

		private static bool ContainsProhibitedCharacters(string inputString)
		{
			// Returns true at the first prohibited character; an empty string yields false. The
			// non-breaking space counts as prohibited here, even though the MakeValid methods turn
			// it into a space rather than '_'.
			int pos = 0;
			while (pos < inputString.Length)
			{
				if ((inputString[pos] >= _prohibitedCharStart1 && inputString[pos] <= _prohibitedCharEnd1) ||
				    (inputString[pos] >= _prohibitedCharStart2 && inputString[pos] <= _prohibitedCharEnd2) ||
				    inputString[pos] == _nonBreakingSpaceChar)
				{
					return true;
				}

				foreach (char prohibited in _prohibitedCharacters)
				{
					if (inputString[pos] == prohibited)
					{
						return true;
					}
				}

				pos++;
			}

			return false;
		}

		private static string Normalize(string inputString)
		{
			// Null passes through unchanged; otherwise String.Trim removes leading and trailing
			// whitespace.
			if (null == inputString)
			{
				return inputString;
			}

			return inputString.Trim();
		}

		#endregion Private functions

		#region Private properties

		/// <summary>
		/// Individual characters that ContainsProhibitedCharacters rejects and
		/// MakeValidStringAttribute replaces with '_', in addition to the ranges below.
		/// </summary>
		private static char[] _prohibitedCharacters = new[] {'"', '*', ':', '<', '>', '?', '\\', '|', '¶'};
		/// <summary>
		/// Both ranges are inclusive: 0–31 and 127–159 cover the C0 and C1 control characters plus
		/// DEL (127).
		/// </summary>
		private static char _prohibitedCharStart1 = (char) 0;
		private static char _prohibitedCharEnd1 = (char) 31;
		private static char _prohibitedCharStart2 = (char) 127;
		private static char _prohibitedCharEnd2 = (char) 159;
		/// <summary>
		/// Extra ranges that only MakeValidLegacyString replaces. Together with the non-breaking
		/// space at 160, they cover every code from 128 up to 255.
		/// </summary>
		private static char _prohibitedLegacyCharStart1 = (char) 128;
		private static char _prohibitedLegacyCharEnd1 = (char) 159;
		private static char _prohibitedLegacyCharStart2 = (char) 161;
		private static char _prohibitedLegacyCharEnd2 = (char) 255;
		private static char _nonBreakingSpaceChar = (char) 160;

		#endregion Private properties
	}

	/// <summary>
	/// Thrown for strings holding a character from the prohibited tables, with its message taken
	/// from the Strings.Prohibited resource. The overload that takes an inner exception rejects
	/// null.
	/// </summary>
	public sealed class ProhibitedCharactersValidationException : ApplicationException
	{
		public ProhibitedCharactersValidationException()
			: base(Strings.Prohibited)
		{
		}

		public ProhibitedCharactersValidationException(Exception innerException)
			: base(Strings.Prohibited, innerException)
		{
			if (null == innerException)
			{
				ExceptionManager.Throw(new ArgumentNullException("InnerException"));
			}
		}
	}

	/// <summary>
	/// Thrown by ValidateCommonNameProperties when a name begins or ends with whitespace. It
	/// follows the same constructor pattern as ProhibitedCharactersValidationException.
	/// </summary>
	public sealed class StartsOrEndsWithSpaceException : ApplicationException
	{
		public StartsOrEndsWithSpaceException()
			: base(Strings.StartsOrEndsWithSpace)
		{
		}

		public StartsOrEndsWithSpaceException(Exception innerException)
			: base(Strings.StartsOrEndsWithSpace, innerException)
		{
			if (null == innerException)
			{
				ExceptionManager.Throw(new ArgumentNullException("InnerException"));
			}
		}
	}
}
