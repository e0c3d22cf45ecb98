/*
 * Static helpers that convert values and columns between the model types and the RCD serialization
 * classes, check arguments, and handle file streams and XML. Conversions go through domain IDs: a
 * model value gives its representation's DomainID, which is written into an XmlQualifiedName with
 * no namespace, and reading back looks the name up in the RepresentationManager.Instance and
 * UnitSystemManager.Instance registries. The Validate* methods throw standard argument or IO
 * exceptions with messages built from the ModelsImpl format strings; the matching Is* methods give
 * the same checks as booleans. The class keeps no state of its own; every lookup reads the shared
 * registries, so they must be filled before any conversion or validation runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.UnitSystem;
using System.Collections.Generic;
using System.Reflection;
using RallaRia.RepresentationSystem;
using RCD = RallaRia.EIC.ModelsImpl.RCD;

namespace RallaRia.EIC.ModelsImpl
{
	public static class ModelUtil
	{
		/// <summary>
		/// Returns the first entry whose Name equals name using ordinal, case-sensitive string
		/// equality; a null collection or no match gives default, which is null for reference
		/// types.
		/// </summary>
		internal static INAMEDENTITY FindNamedEntityByName<INAMEDENTITY>(ICollection<INAMEDENTITY> collection, string name) where INAMEDENTITY : INamedEntity<Guid>
		{
			if (collection != null)
			{
				foreach (INAMEDENTITY namedEntity in collection)
				{
					if (namedEntity.Name == name)
						return namedEntity;
				}
			}
			return default(INAMEDENTITY);
		}

		internal static ATTR[] GetAttributeFromAssembly<ATTR>(Assembly assembly)
		{
			// A null assembly gives an empty array; otherwise the object array from
			// GetCustomAttributes goes through an 'as' cast, which yields null rather than
			// throwing if the array is not an ATTR[].
			return (null != assembly) ? assembly.GetCustomAttributes(typeof(ATTR), false) as ATTR[] : new ATTR[0];
		}

		internal static VariableRepresentation VariableRepresentationFromVariableRepresentationColumn(VariableRepresentationColumn column)
		{
			// The column's RepresentationDomainId string is the registry key; a null column or
			// null ID gives null without a lookup.
			return (null != column && null != column.RepresentationDomainId) ? FindVariableRepresentation(column.RepresentationDomainId) : null;
		}

		internal static VariableRepresentation VariableRepresentationFromVariableRepresentationColumn(RallaRia.EIC.ModelsImpl.RCD.VariableRepresentationColumn column)
		{
			// Only the local Name of the qualified name is used as the registry key, so its
			// namespace plays no part in the lookup.
			return (null != column && null != column.variableRepresentation) ? FindVariableRepresentation(column.variableRepresentation.Name) : null;
		}

		internal static VariableRepresentation FindVariableRepresentation(string repDomainId)
		{
			// The cast throws InvalidCastException if the key maps to a representation of another
			// kind.
			return (null != repDomainId) ? (VariableRepresentation)RepresentationManager.Instance.Representations[repDomainId] : null;
		}

		internal static DefinedRepresentation DefinedRepresentationFromDefinedTypeColumn(DefinedTypeColumn column)
		{
			// Mirrors the variable-representation lookup, but for defined (enumerated) types.
			return (null != column && null != column.RepresentationDomainId) ? FindDefinedRepresentation(column.RepresentationDomainId)
																			 : null;
		}

		internal static DefinedRepresentation DefinedRepresentationFromDefinedTypeColumn(RallaRia.EIC.ModelsImpl.RCD.DefinedTypeRepresentationColumn column)
		{
			// As with the variable column, only the local name of the qualified name reaches the
			// registry.
			return (null != column && null != column.definedTypeRepresentation) ? FindDefinedRepresentation(column.definedTypeRepresentation.Name)
																				: null;
		}

		internal static DefinedRepresentation FindDefinedRepresentation(string repDomainId)
		{
			return (null != repDomainId) ? (DefinedRepresentation)RepresentationManager.Instance.Representations[repDomainId] : null;
		}

		internal static UnitOfMeasure UnitOfMeasureFromVariableRepresentationColumn(VariableRepresentationColumn column)
		{
			// Unit lookup is keyed by the column's source unit domain ID; a null column or null ID
			// yields null.
			return (null != column && column.SourceUnitOfMeasureDomainId != null) ? UnitSystemManager.Instance.UnitOfMeasures[column.SourceUnitOfMeasureDomainId]
																					: null;
		}

		/// <summary>
		/// Joins the domain IDs of repIds in enumeration order, used to list the allowed
		/// representations in validation messages.
		/// </summary>
		internal static string BuildRepList(System.Collections.Generic.ICollection<int> repIds, char repListSeparater)
		{
			var repIdList = "";

			foreach (var repId in repIds)
			{
				// RepDomainId gives "" for a null representation, so such an entry still adds its
				// separator.
				repIdList += RepDomainId(repId);
				repIdList += repListSeparater;
			}

			// The separator is one character, so dropping one character removes exactly the last
			// one. For example, two IDs whose domain IDs are X and Y with ',' build "X,Y," and
			// return "X,Y"; an empty collection returns "".
			if (!String.IsNullOrEmpty(repIdList))
			{
				// remove the trailing separator
				repIdList = repIdList.Remove(repIdList.Length - 1, 1);
			}

			return repIdList;
		}

		internal static string RepDomainId(RepresentationList repList)
		{
			// The enum value is cast to its integer value and used as the registry key.
			return RepDomainId((int)repList);
		}

		internal static string RepDomainId(int rep)
		{
			return RepDomainId(RepresentationManager.Instance.Representations[rep]);
		}

		internal static string RepDomainId(Representation rep)
		{
			// A null representation maps to "" so callers can format messages without null checks.
			return rep != null ? rep.DomainID : "";
		}

		internal static string RepDomainId(DefinedTypeValue value)
		{
			return (value == null) ? "" : RepDomainId(value.Representation);
		}

		internal static string RepDomainId(VariableNumber value)
		{
			return (value == null) ? "" : RepDomainId(value.Representation);
		}

		/// <summary>
		/// Creates a <see cref="FileStream"/> that is ready for importing.
		/// Opens the file for reading. The file is opened with <see cref="FileMode"/> = Open,
		/// <see cref="FileAccess"/> = Read and <see cref="FileShare"/> = ReadWrite.
		/// </summary>
		/// <param name="filePath">
		/// The path of the file to open.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// If <paramref name="filePath"/> is null.
		/// </exception>
		/// <exception cref="FileNotFoundException">
		/// If <paramref name="filePath"/> specifies a file that does not exist.
		/// </exception>
		public static FileStream CreateImportStream(string filePath)
		{
			ModelUtil.ValidateFileExists(filePath);
			// FileShare.ReadWrite lets other handles keep the file open for reading or writing
			// while this stream reads it.
			return new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
		}

		public static FileStream CreateExportStream(string filePath, out string createdDir, out string createdFile)
		{
			// Defaults to not overwriting.
			return CreateExportStream(filePath, out createdDir, out createdFile, false);
		}

		/// <summary>
		/// createdDir and createdFile tell the caller what this call created, presumably so it can
		/// remove them if the export fails; each stays empty when nothing of that kind applies.
		/// </summary>
		public static FileStream CreateExportStream(string filePath, out string createdDir, out string createdFile, bool overwrite)
		{
			createdDir = string.Empty;
			createdFile = string.Empty;
			var fileInfo = new FileInfo(filePath);

			// Missing parent directories are created, and only then is createdDir set to the full
			// directory path.
			if (!fileInfo.Directory.Exists)
			{
				fileInfo.Directory.Create();
				createdDir = fileInfo.Directory.FullName;
			}

			// Without overwrite, OpenOrCreate opens an existing file and writes from its start
			// without truncating it; createdFile is set in this branch only.
			if (!overwrite)
			{
				createdFile = fileInfo.FullName;
				return new FileStream(fileInfo.FullName, FileMode.OpenOrCreate, FileAccess.Write);
			}

			// With overwrite, FileMode.Create truncates an existing file; createdFile stays empty
			// here.
			return new FileStream(fileInfo.FullName, FileMode.Create, FileAccess.Write);
		}

		internal static VariableRepresentationColumn ToVariableRepresentationColumn(RallaRia.EIC.ModelsImpl.RCD.VariableRepresentationColumn c)
		{
			// The representation is carried forward by its local name; a null input gives a null
			// column.
			return ((null != c)
					? new VariableRepresentationColumn(c.columnID, c.sourceUOM, c.variableRepresentation.Name)
					: default(VariableRepresentationColumn));
		}

		internal static VariableNumber ToVariableNumber(RallaRia.EIC.ModelsImpl.RCD.VariableRepresentationValueType value)
		{
			// The unit is looked up by the sourceUOM domain ID and wrapped with the raw value in a
			// BaseNumber, then paired with the representation name.
			return (null != value)
					   ? new VariableNumber(
						   value.variableRepresentation.Name,
						   new BaseNumber(value.value, RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures[value.sourceUOM]))
					   : default(VariableNumber);
		}

		internal static RallaRia.EIC.ModelsImpl.RCD.VariableRepresentationValueType ToVariableRepresentationValueType(VariableNumber number)
		{
			if (null == number)
				return default(RallaRia.EIC.ModelsImpl.RCD.VariableRepresentationValueType);

			// The reverse of ToVariableNumber: source value, source unit domain ID, and
			// representation domain ID as a qualified name with no namespace.
			var value = new RallaRia.EIC.ModelsImpl.RCD.VariableRepresentationValueType();
			value.value = number.SourceValue;
			value.sourceUOM = number.SourceUnitOfMeasure.DomainID;
			value.variableRepresentation = new XmlQualifiedName(number.Representation.DomainID);
			return value;
		}

		internal static DefinedTypeColumn ToDefinedTypeColumn(RallaRia.EIC.ModelsImpl.RCD.DefinedTypeRepresentationColumn c)
		{
			return (null != c) ? new DefinedTypeColumn(c.columnID, c.definedTypeRepresentation.Name) : default(DefinedTypeColumn);
		}

		internal static DefinedTypeValue ToDefinedTypeValue(RallaRia.EIC.ModelsImpl.RCD.DefinedTypeRepresentationValue value)
		{
			if (null == value)
				return default(DefinedTypeValue);

			// The representation is looked up by the local name of the qualified name and must be
			// a DefinedRepresentation for the cast to succeed.
			var rep = (RallaRia.RepresentationSystem.DefinedRepresentation)RepresentationManager.Instance.Representations[value.definedTypeRepresentation.Name];

			// A failed lookup is reported as ArgumentNullException naming "rep" rather than
			// returning null.
			if (null == rep)
				throw new ArgumentNullException("rep");

			// The enumeration member is found by the local name of the stored value inside the
			// representation's member set.
			var member = rep.EnumerationMembers[value.value.Name];

			if (null == member)
				throw new ArgumentNullException("member");

			return new DefinedTypeValue(rep, member);
		}

		/// <summary>
		/// Same conversion as the overload above for the DefinedTypeRepresentationValue1 shape,
		/// which has the same two qualified-name fields.
		/// </summary>
		internal static DefinedTypeValue ToDefinedTypeValue(RallaRia.EIC.ModelsImpl.RCD.DefinedTypeRepresentationValue1 value)
		{
			if (null == value)
				return default(DefinedTypeValue);

			DefinedRepresentation rep = (RallaRia.RepresentationSystem.DefinedRepresentation)RepresentationManager.Instance.Representations[value.definedTypeRepresentation.Name];

			if (null == rep)
				throw new ArgumentNullException("rep");

			EnumerationMember member = rep.EnumerationMembers[value.value.Name];

			if (null == member)
				throw new ArgumentNullException("member");

			return new DefinedTypeValue(rep, member);
		}

		internal static RallaRia.EIC.ModelsImpl.RCD.DefinedTypeRepresentationValue ToDefinedTypeRepresentationValue(DefinedTypeValue value)
		{
			if (null == value)
				return default(RallaRia.EIC.ModelsImpl.RCD.DefinedTypeRepresentationValue);

			var repValue = new RallaRia.EIC.ModelsImpl.RCD.DefinedTypeRepresentationValue();
			// The enumeration member is cast to Representation to read its DomainID, which becomes
			// the stored value name.
			repValue.value = new System.Xml.XmlQualifiedName(((Representation)(value.EnumerationMember)).DomainID);
			repValue.definedTypeRepresentation = new System.Xml.XmlQualifiedName(value.Representation.DomainID);
			return repValue;
		}

		/// <summary>
		/// The ref overload replaces the caller's field: a null number clears it, otherwise a new
		/// instance is created and filled.
		/// </summary>
		internal static void SetVariableNumber(ref RCD.VariableRepresentationValueType value, VariableNumber number)
		{
			if (null == number)
				value = null;
			else
			{
				value = new RCD.VariableRepresentationValueType();
				SetVariableNumber(value, number);
			}
		}

		internal static void SetVariableNumber(RCD.VariableRepresentationValueType value, VariableNumber number)
		{
			// A number whose IsNull is true leaves the target's fields as they were, so a freshly
			// created target keeps its defaults.
			if (!number.IsNull)
			{
				value.value = number.SourceValue;
				value.sourceUOM = number.SourceUnitOfMeasure.DomainID;
				value.variableRepresentation = new XmlQualifiedName(number.Representation.DomainID);
			}
		}

		/// <summary>
		/// Same ref pattern as SetVariableNumber, for defined-type values.
		/// </summary>
		internal static void SetValue(ref RCD.DefinedTypeRepresentationValue rcdValue, DefinedTypeValue value)
		{
			if (null == value)
				rcdValue = null;
			else
			{
				rcdValue = new RCD.DefinedTypeRepresentationValue();
				SetValue(rcdValue, value);
			}
		}

		internal static void SetValue(RCD.DefinedTypeRepresentationValue rcdValue, DefinedTypeValue value)
		{
			// Fields are written only for a non-null value; otherwise the target keeps its current
			// contents.
			if (!value.IsNull)
			{
				rcdValue.value = new XmlQualifiedName(((Representation)(value.EnumerationMember)).DomainID);
				rcdValue.definedTypeRepresentation = new XmlQualifiedName(value.Representation.DomainID);
			}
		}

		/// <summary>
		/// A null column clears the caller's reference; otherwise a new RCD column is built and
		/// filled.
		/// </summary>
		internal static void SetColumn(ref RCD.DefinedTypeRepresentationColumn rcdColumn, DefinedTypeColumn column)
		{
			if (null == column)
				rcdColumn = null;
			else
			{
				rcdColumn = new RCD.DefinedTypeRepresentationColumn();
				SetColumn(rcdColumn, column);
			}
		}

		internal static void SetColumn(RCD.DefinedTypeRepresentationColumn rcdColumn, DefinedTypeColumn column)
		{
			// Copies the column ID and the defined representation's domain ID, with no namespace
			// on the qualified name.
			rcdColumn.columnID = column.ColumnId;
			rcdColumn.definedTypeRepresentation = new XmlQualifiedName(column.DefinedRepresentation.DomainID);
		}

		internal static void SetColumn(ref RCD.VariableRepresentationColumn rcdColumn, VariableRepresentationColumn column)
		{
			if (null == column)
				rcdColumn = null;
			else
			{
				rcdColumn = new RCD.VariableRepresentationColumn();
				SetColumn(rcdColumn, column);
			}
		}

		internal static void SetColumn(RCD.VariableRepresentationColumn rcdColumn, VariableRepresentationColumn column)
		{
			rcdColumn.columnID = column.ColumnId;
			// The source unit is stored as its domain ID string, which
			// UnitOfMeasureFromVariableRepresentationColumn later uses as its lookup key.
			rcdColumn.sourceUOM = column.SourceUnitOfMeasure.DomainID;
			rcdColumn.variableRepresentation = new XmlQualifiedName(column.VariableRepresentation.DomainID);
		}

		internal static void ValidateNotDefaultGuid(Guid arg, string paramName)
		{
			// An empty Guid is treated like a missing argument and reported as
			// ArgumentNullException.
			if (Guid.Empty == arg)
				throw new ArgumentNullException(paramName);
		}

		internal static void ValidateNotNull(object arg, string paramName)
		{
			if (arg == null)
				throw new ArgumentNullException(paramName);
		}

		internal static void ValidateDirectoryExists(string dirPath)
		{
			// The null check runs first, so a null path gives ArgumentNullException rather than
			// DirectoryNotFoundException.
			ModelUtil.ValidateNotNull(dirPath, "dirPath");
			if (false == System.IO.Directory.Exists(dirPath))
				throw new DirectoryNotFoundException(String.Format(ModelsImpl.NotFoundErrorFmt, dirPath));
		}

		internal static void ValidateFileExists(string filePath)
		{
			// Used by CreateImportStream; the missing path is passed both in the message and as
			// FileName.
			ModelUtil.ValidateNotNull(filePath, "filePath");
			if (false == File.Exists(filePath))
				throw new FileNotFoundException(String.Format(ModelsImpl.NotFoundErrorFmt, filePath), filePath);
		}

		internal static void ValidateDefinedTypeValue(DefinedTypeValue val, int rep, string paramName)
		{
			// The message names the value's own domain ID, or "" when the value or its
			// representation is null, next to the one expected domain ID.
			if (!IsDefinedTypeValueValid(val, rep))
			{
				var repDomainId = null != val && null != val.Representation ? val.Representation.DomainID : "";

				throw new ArgumentOutOfRangeException(paramName,
													  String.Format(
																	ModelsImpl.InvalidRepDomainIdErrorFmt,
																	repDomainId, RepDomainId(rep)));
			}
		}

		internal static void ValidateDefinedTypeValueInGroup(
			DefinedTypeValue val,
			RepresentationGroup group,
			string paramName)
		{
			// Passes when the value's representation matches any member of the group; the message
			// names the group's DomainID.
			if (!IsDefinedTypeValueInGroup(val, group))
				throw new ArgumentOutOfRangeException(paramName,
													  String.Format(
																	ModelsImpl.DomainIdNotInGroupErrorFmt,
																	RepDomainId(val), group.DomainID));
		}


		internal static void ValidateDefinedTypeValue(DefinedTypeValue val, System.Collections.Generic.ICollection<int> repList, string paramName)
		{
			// The expected domain IDs in the message are joined with ','.
			if (!IsDefinedTypeValueInList(val, repList))
			{
				var repDomainId = null != val && null != val.Representation ? val.Representation.DomainID : "";

				throw new ArgumentOutOfRangeException(
					paramName,
					String.Format(
								  ModelsImpl.InvalidRepDomainIdErrorFmt,
								  repDomainId, BuildRepList(repList, ',')));
			}
		}

		internal static void ValidateVarNumber(VariableNumber number, int rep, string paramName)
		{
			if (!IsVariableNumberValid(number, rep))
			{
				var repDomainId = null != number && null != number.Representation ? number.Representation.DomainID : "";

				throw new ArgumentOutOfRangeException(
					paramName,
					String.Format(
								  ModelsImpl.InvalidRepDomainIdErrorFmt,
								  repDomainId, RepDomainId(rep)));
			}
		}

		internal static void ValidateVarNumber(VariableNumber number, System.Collections.Generic.ICollection<int> repList, string paramName)
		{
			// Unlike the defined-type list check, the expected domain IDs here are joined with
			// '/'.
			if (!IsVariableNumberInList(number, repList))
			{
				var repDomainId = null != number && null != number.Representation ? number.Representation.DomainID : "";

				throw new ArgumentOutOfRangeException(
					paramName,
					String.Format(
								  ModelsImpl.InvalidRepDomainIdErrorFmt,
								  repDomainId, BuildRepList(repList, '/')));
			}
		}

		internal static void ValidateVarNumberInGroup(VariableNumber val, RepresentationGroup group, string paramName)
		{
			if (!IsVariableNumberInGroup(val, group))
				throw new ArgumentOutOfRangeException(paramName,
													  String.Format(
																	ModelsImpl.DomainIdNotInGroupErrorFmt,
																	RepDomainId(val), group.DomainID));
		}

		/// <summary>
		/// Checks run in order: null, empty, longer than 20 characters, then leading or trailing
		/// white space. The empty check must come before the white-space check, which indexes the
		/// first and last character. For example, " ab" and a 21-character name are both rejected.
		/// </summary>
		internal static void ValidateName(string name)
		{
			ModelUtil.ValidateNotNull(name, "Name");

			if (name.Length == 0)
				throw new ArgumentOutOfRangeException("Name", String.Format(ModelsImpl.ParamIsNullOrEmptyErrorFmt, "Name"));

			if (name.Length > 20)
				throw new ArgumentOutOfRangeException("Name",
													  String.Format(ModelsImpl.StringTooBigErrorFmt, "Name", 20));

			if (char.IsWhiteSpace(name, 0) || char.IsWhiteSpace(name, name.Length - 1))
				throw new ArgumentException(String.Format(ModelsImpl.StringBeginsWithOrEndsWithWhiteSpaceErrorFmt, "Name"), "Name");
		}

		internal static object DeserializeText(System.Xml.Serialization.XmlSerializer serializer, System.IO.Stream stream)
		{
			if (null == stream)
				throw new ArgumentNullException("stream");

			// Setting XmlResolver to null keeps the reader from resolving external resources such
			// as DTDs or entities referenced by the document.
			var reader = new XmlTextReader(stream);
			reader.XmlResolver = null;
			return serializer.Deserialize(reader);
		}

		internal static object DeserializeText(System.Xml.Serialization.XmlSerializer serializer, System.IO.Stream stream, System.Text.Encoding encoding)
		{
			if (null == stream)
				throw new ArgumentNullException("stream");

			// The given encoding decides how the bytes are decoded, rather than any encoding the
			// XML declares.
			return serializer.Deserialize(new StreamReader(stream, encoding));
		}

		internal static void SerializeText(System.Xml.Serialization.XmlSerializer serializer, System.IO.Stream stream, System.Text.Encoding encoding, Object value, System.Xml.Serialization.XmlSerializerNamespaces ns)
		{
			// Output is indented and written in the given encoding.
			var writer = new XmlTextWriter(stream, encoding);
			writer.Formatting = System.Xml.Formatting.Indented;
			serializer.Serialize(writer, value, ns);
		}

		internal static string SerializeText(System.Xml.Serialization.XmlSerializer serializer, Object value, System.Xml.Serialization.XmlSerializerNamespaces ns)
		{
			// A StringWriter collects the XML in memory; the finally block closes it whether or
			// not serialization throws.
			System.IO.TextWriter writer = new System.IO.StringWriter();
			try
			{
				serializer.Serialize(writer, value, ns);
				return writer.ToString();
			}
			finally
			{
				if (null != writer)
					writer.Close();
			}
		}

		/// <summary>
		/// Returns true only when Validate reports no errors.
		/// </summary>
		internal static bool ValidateObject(RallaRia.EIC.Models.IValidate o)
		{
			ICollection<string> errors;
			o.Validate(out errors);

			return (0 == errors.Count);
		}

		internal static void ValidateStream(Stream stream, System.Xml.Schema.XmlSchemaSet schemaSet, System.Xml.Schema.ValidationEventHandler onValidationeEvent)
		{
			// Open XmlReader on the input stream.
			XmlReaderSettings settings = new XmlReaderSettings();
			// Schema validation problems go to the supplied handler instead of throwing, because a
			// ValidationEventHandler is attached.
			settings.ValidationType = ValidationType.Schema;
			settings.Schemas = schemaSet;
			settings.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(onValidationeEvent.Invoke);
			XmlReader textReader = XmlReader.Create(stream, settings);
			try
			{
				// The loop reads every node so the whole stream is validated; nothing is kept.
				while (textReader.Read()) { }
			}
			finally
			{
				textReader.Close();
			}
		}

		internal static void SetVariableNumberRep(int rep, RallaRia.EIC.ModelsImpl.RCD.VariableRepresentationValueType val)
		{
			// Rewrites the qualified name only when its local name differs from the expected
			// representation's DomainID, and the new name has no namespace.
			var repType = RepresentationManager.Instance.Representations[rep];
			if (repType.DomainID != val.variableRepresentation.Name)
				val.variableRepresentation = new XmlQualifiedName(repType.DomainID);
		}

		internal static bool IsDefinedTypeValueValid(DefinedTypeValue val, int rep)
		{
			// A null value is never valid.
			return null != val && IsRepDomainIdEqual(val.Representation, rep);
		}

		internal static bool IsDefinedTypeValueInGroup(DefinedTypeValue val, RepresentationGroup group)
		{
			// Compares against each group member's DomainTag, which is used as the integer
			// registry key, and returns at the first match.
			foreach (Representation rep in group.Representations)
			{
				if (!IsDefinedTypeValueValid(val, rep.DomainTag))
					continue;
				else
					return true;
			}

			return false;
		}

		internal static bool IsDefinedTypeValueInList(DefinedTypeValue val, System.Collections.Generic.ICollection<int> repList)
		{
			// Returns true at the first ID in repList that matches; an empty list gives false.
			foreach (var i in repList)
			{
				if (!IsDefinedTypeValueValid(val, i))
					continue;
				else
					return true;
			}

			return false;
		}

		internal static bool IsVariableNumberValid(VariableNumber number, int rep)
		{
			return null != number && IsRepDomainIdEqual(number.Representation, rep);
		}

		/// <summary>
		/// Same scan as IsDefinedTypeValueInGroup, for variable numbers.
		/// </summary>
		internal static bool IsVariableNumberInGroup(VariableNumber number, RepresentationGroup group)
		{
			foreach (Representation rep in group.Representations)
			{
				if (!IsVariableNumberValid(number, rep.DomainTag))
					continue;
				else
					return true;
			}

			return false;
		}

		internal static bool IsVariableNumberInList(VariableNumber number, System.Collections.Generic.ICollection<int> repList)
		{
			foreach (var i in repList)
			{
				if (!IsVariableNumberValid(number, i))
					continue;
				else
					return true;
			}

			return false;
		}

		internal static bool IsRepDomainIdEqual(Representation rep, int repDomainIdToCompare)
		{
			// Looks up the expected representation by integer key and compares it with Equals, so
			// equality follows the Representation type's own Equals.
			var rep2 = RepresentationManager.Instance.Representations[repDomainIdToCompare];
			return rep2.Equals(rep);
		}

		internal static bool AreStringsEqual(string str1, string str2, bool ignoreCase)
		{
			// Ordinal rules are not used; the comparison is culture-aware under the invariant
			// culture, so two nulls compare equal and null differs from any string.
			return String.Compare(
						   str1, str2, ignoreCase, System.Globalization.CultureInfo.InvariantCulture) == 0;
		}

		/// <summary>
		/// On a match the meter gets the log operation and is appended to meterList; returns false
		/// and changes nothing if no meter has that ID.
		/// </summary>
		internal static bool FindMeterByID(int meterID, System.Collections.Generic.IList<IMeter> meterList, System.Collections.Generic.IList<IEquipmentConfiguration> equipList, ILogOperation logOperation)
		{
			var meter = FindMeterByID(meterID, equipList);

			if (null != meter)
			{
				((RCD.InitialBlockTypeEquipmentConfigurationMeter)meter).LogOperation = logOperation;
				// The cast assumes every meter found is an RCD
				// InitialBlockTypeEquipmentConfigurationMeter; any other meter type makes it throw
				// InvalidCastException.
				meterList.Add(meter);
				return true;
			}

			return false;
		}

		internal static IMeter FindMeterByID(int meterID, System.Collections.Generic.IList<IEquipmentConfiguration> equipList)
		{
			// Searches equipment in list order and each equipment's meters in order, returning the
			// first meter whose ID matches.
			foreach (IEquipmentConfiguration equip in equipList)
			{
				foreach (IMeter meter in equip.Meters)
				{
					if (meterID == meter.ID)
					{
						return meter;
					}
				}
			}

			return null;
		}

		internal static string GuidToString(Guid guid)
		{
			return GuidToString(guid, false);
		}

		internal static string GuidToString(Guid guid, bool noBrackets)
		{
			// The "B" format wraps the 36-character hyphenated form in braces, giving 38
			// characters.
			var guidToString = guid.ToString("B");

			if (noBrackets)
				guidToString = StripBrackets(guidToString);

			return guidToString;
		}

		internal static string StripBrackets(string str)
		{
			var brackets = new char[] { '{', '}' };
			// TrimStart and TrimEnd remove every leading and trailing brace, so "{{a}}" becomes
			// "a", while braces in the middle stay.
			str = str.TrimStart(brackets);
			str = str.TrimEnd(brackets);
			return str;
		}

		internal static string EnumerateToString(System.Collections.Generic.ICollection<string> values)
		{
			var ret = String.Empty;

			// Every value, the last included, is followed by Environment.NewLine; an empty
			// collection gives "".
			foreach (var val in values)
			{
				ret += val;
				ret += Environment.NewLine;
			}

			return ret;
		}

		internal static string CsvHeader(string deviceName, string elementType, string dlvName)
		{
			// For example, elementType "Meter", deviceName "Dev1" and dlvName "Rate" give "Meter
			// (Dev1) - Rate"; with a null or empty device name the result is "Meter - Rate".
			if (false == String.IsNullOrEmpty(deviceName))
				return String.Format("{0} ({1}) - {2}", elementType, deviceName, dlvName);
			else
				return String.Format("{0} - {1}", elementType, dlvName);
		}

		internal static string CsvHeader(string elementType, string dlvName)
		{
			return CsvHeader(null, elementType, dlvName);
		}

		internal static System.Collections.Generic.IList<A> CreateReadOnlyCollection<A>(A[] arr)
		{
			// The array is copied into a new list, so later changes to arr do not show in the
			// result; a null array gives an empty read-only list.
			var list = new System.Collections.Generic.List<A>();

			if (null != arr)
				list.AddRange(arr);

			return list.AsReadOnly();
		}

		/// <summary>
		/// Converts one client-side item into its RCD (provider) form for CreateRCDStructure.
		/// </summary>
		internal delegate Provider ConvertMethod<T, Provider>(T t);

		internal static void CreateRCDStructure<Provider, Client>(
			ref Provider[] providerArray,
			System.Collections.Generic.IList<Client> clientList,
			ConvertMethod<Client, Provider> convert)
		{
			CreateRCDStructure(ref providerArray, clientList, convert, false);
		}

		internal static void CreateRCDStructure<Provider, Client>(
			ref Provider[] providerArray,
			System.Collections.Generic.IList<Client> clientList,
			ConvertMethod<Client, Provider> convert,
			bool allowNull)
		{
			// With allowNull, an empty client list becomes a null array; otherwise the array has
			// one converted element per client item, in order, and an empty list gives a
			// zero-length array.
			if (allowNull && clientList.Count == 0)
				providerArray = null;
			else
			{
				providerArray = new Provider[clientList.Count];

				for (var i = 0; i < clientList.Count; i++)
					providerArray[i] = convert(clientList[i]);
			}
		}

		internal static void SetDefinedTypeRepresentation(RCD.DefinedTypeRepresentationValue value)
		{
			if (value == null)
				return;

			// Both qualified names lose their namespace so only the local names remain.
			SetQNameToXmlNamespace(ref value.definedTypeRepresentation);
			SetQNameToXmlNamespace(ref value.value);
		}

		internal static void SetDefinedTypeRepresentation(RCD.DefinedTypeRepresentationColumn column)
		{
			if (column == null)
				return;

			SetQNameToXmlNamespace(ref column.definedTypeRepresentation);
		}


		internal static void SetDefinedTypeRepresentation(RCD.DefinedTypeRepresentationValue1 value)
		{
			if (value == null)
				return;

			SetQNameToXmlNamespace(ref value.definedTypeRepresentation);
			SetQNameToXmlNamespace(ref value.value);
		}

		internal static void SetVariableRepresentation(RCD.VariableRepresentationValueType val)
		{
			if (val == null)
				return;

			SetQNameToXmlNamespace(ref val.variableRepresentation);
		}


		internal static void SetVariableRepresentation(RCD.VariableRepresentationColumn column)
		{
			if (column == null)
				return;

			SetQNameToXmlNamespace(ref column.variableRepresentation);
		}


		/// <summary>
		/// XmlQualifiedName is replaced rather than changed, so the field is passed by ref; the new
		/// name keeps the local Name and has an empty namespace, and a null name is left null.
		/// </summary>
		internal static void SetQNameToXmlNamespace(ref XmlQualifiedName qname)
		{
			if (qname != null)
			{
				qname = new XmlQualifiedName(qname.Name, "");
			}
		}

		internal static bool HasInvalidFileNameChar(string str, out string invalidChar)
		{
			invalidChar = null;
			// Returns true and the first illegal character as a one-character string; invalidChar
			// stays null when none is found.
			var chars = RallaRia.EIC.Models.Constants.IllegalFileNameChars;

			var len = str.Length;
			for (var i = 0; i < len; i++)
			{
				var c = str[i];
				if (chars.Contains(c))
				{
					invalidChar = new string(new char[] { c });
					return true;
				}
			}

			return false;
		}

		internal static void ValidateCanWriteRestrictedGuidanceData(RallaRia.EIC.Models.ILicensedFeatures obj)
		{
			// Each license check throws LicenseFeatureRestrictedException carrying the feature's
			// enum name when the matching restriction flag is set.
			if (obj.WriteGuidanceDataRestricted)
				throw new LicenseFeatureRestrictedException(RallaRia.EIC.Models.LicensedFeature.WriteGuidanceData.ToString());
		}

		internal static void ValidateCanReadRestrictedGuidanceData(RallaRia.EIC.Models.ILicensedFeatures obj)
		{
			if (obj.ReadGuidanceDataRestricted)
				throw new LicenseFeatureRestrictedException(RallaRia.EIC.Models.LicensedFeature.ReadGuidanceData.ToString());
		}

		internal static void ValidateSurfaceWaterManagementRestricted(RallaRia.EIC.Models.ILicensedFeatures obj)
		{
			if (obj.SurfaceWaterManagementRestricted)
				throw new LicenseFeatureRestrictedException(RallaRia.EIC.Models.LicensedFeature.SurfaceWaterManagement.ToString());
		}
	}
}
