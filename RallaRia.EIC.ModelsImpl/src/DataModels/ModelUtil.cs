/*
 * Static helpers for the data-model layer. They open file streams for import and export, and
 * convert between the XML-bound display types and the runtime VariableNumber, DefinedTypeValue and
 * column types. They also check arguments and representations, read and write XML, detect card
 * folders and build paths under them, apply license gates, and copy objects by reflection. Most
 * converters come in pairs: a ref overload that nulls or allocates the target, and a plain
 * overload that fills an existing one. Representation and unit lookups resolve domain ids or tags
 * through the RepresentationManager.Instance and UnitSystemManager.Instance registries. The class
 * holds no mutable state; besides methods it has one constant and two read-only pattern arrays.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
using System.Globalization;

using RallaRia.Core;
using RallaRia.Core.Util;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Log;

using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;

using VariableRepresentationColumn = RallaRia.RepresentationSystem.VariableRepresentationColumn;

namespace RallaRia.EIC.ModelsImpl.DataModels
{
    public static class ModelUtil
    {
        #region Public Methods

        /// <summary>
        /// Checks first that the path names an existing file, so a missing file surfaces as
        /// FileNotFoundException with a formatted message rather than a FileStream error. The
        /// stream is read-only, while FileShare.ReadWrite lets other handles keep the file open for
        /// reading or writing during the import. The caller owns and disposes the returned stream.
        /// </summary>
        public static FileStream CreateImportStream(String filePath)
        {
            VerifyIsFile(filePath);

            return new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        }

        /// <summary>
        /// Same as the four-argument overload with overwrite false, so an existing file is opened
        /// without being truncated.
        /// </summary>
        public static FileStream CreateExportStream(String filePath, out string createdDir, out string createdFile)
        {
            return CreateExportStream(filePath, out createdDir, out createdFile, false);
        }

        /// <summary>
        /// Creates the parent directory when it is missing. The out parameters report what did not
        /// exist before this call: createdDir holds the full directory path only when it was
        /// created here, and createdFile holds the full file path only when the file was absent.
        /// For example, exporting to f.xml inside a new folder X sets both; exporting over an
        /// existing file leaves both empty.
        /// </summary>
        public static FileStream CreateExportStream(String filePath, out string createdDir, out string createdFile, bool overwrite)
        {
            createdDir = String.Empty;
            createdFile = String.Empty;

            FileInfo fi = new FileInfo(filePath);

            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
                createdDir = fi.Directory.FullName;
            }

            // The file itself is created by the FileStream opened below; this only records that it
            // did not exist yet.
            if (!fi.Exists)
            {
                createdFile = fi.FullName;
            }

            // OpenOrCreate keeps an existing file's length and writes from offset 0, while Create
            // truncates an existing file to zero length first.
            if (!overwrite)
            {
                return CreateExportStream(fi, FileMode.OpenOrCreate);
            }
            else
            {
                return CreateExportStream(fi, FileMode.Create);
            }
        }

        /// <summary>
        /// Write-only stream using this FileStream constructor's default sharing, which lets other
        /// handles only read.
        /// </summary>
        private static FileStream CreateExportStream(FileSystemInfo fi, FileMode mode)
        {
            return new FileStream(fi.FullName, mode, FileAccess.Write);
        }
        #endregion

        #region Internal Methods

        #region Model Utilities

        /// <summary>
        /// Builds the runtime column from the XML column's id, source unit id and representation
        /// id; a null input gives null, so an absent XML element maps to an absent column.
        /// </summary>
        internal static VariableRepresentationColumn CreateVariableCol(DataModels.RCD.Displays.Common.VariableRepresentationColumn col)
        {
            if (col == null)
            {
                return null;
            }

            VariableRepresentationColumn variableCol = new VariableRepresentationColumn(col.columnID, col.sourceUOM, col.variableRepresentation);

            return variableCol;
        }

        /// <summary>
        /// Goes through the string overload, which also turns a missing representation or unit id
        /// into null.
        /// </summary>
        internal static VariableNumber CreateVariableNum(DataModels.RCD.Displays.Common.VariableRepresentationValueType val)
        {
            if (val == null)
            {
                return null;
            }

            return CreateVariableNum(val.variableRepresentation, val.sourceUOM, val.value);
        }

        /// <summary>
        /// Rebuilds a VariableNumber from the representation id, unit id and source value of the
        /// given one, resolving them again through the registries instead of returning the given
        /// instance.
        /// </summary>
        internal static VariableNumber CreateVariableNum(VariableNumber val)
        {
            if (val == null)
            {
                return null;
            }

            return CreateVariableNum(val.Representation.DomainID, val.SourceUnitOfMeasure.DomainID, val.SourceValue);
        }

        /// <summary>
        /// Returns null when either id is null or empty. Otherwise the unit id is resolved in
        /// UnitSystemManager and the value is wrapped as a BaseNumber in that unit, so 12.5 with
        /// unit id U becomes a VariableNumber of representation rep whose source value is 12.5 in
        /// U.
        /// </summary>
        internal static VariableNumber CreateVariableNum(string rep, string uom, double val)
        {
            if ((String.IsNullOrEmpty(rep)) || (String.IsNullOrEmpty(uom)))
            {
                return null;
            }

            VariableNumber variableNum = new VariableNumber(rep, new BaseNumber(val, UnitSystemManager.Instance.UnitOfMeasures[uom]));

            return variableNum;
        }

        /// <summary>
        /// Reverse of CreateVariableNum: copies the source value, source unit id and representation
        /// id into a new XML value; null in gives null out.
        /// </summary>
        internal static DataModels.RCD.Displays.Common.VariableRepresentationValueType CreateVariableVal(VariableNumber num)
        {
            if (num == null)
            {
                return null;
            }

            DataModels.RCD.Displays.Common.VariableRepresentationValueType variableVal = new DataModels.RCD.Displays.Common.VariableRepresentationValueType();
            variableVal.value = num.SourceValue;
            variableVal.sourceUOM = num.SourceUnitOfMeasure.DomainID;
            variableVal.variableRepresentation = num.Representation.DomainID;

            return variableVal;
        }

        /// <summary>
        /// Builds the runtime column from the XML column's id and defined-type representation id;
        /// null gives null.
        /// </summary>
        internal static DefinedTypeColumn CreateDefinedTypeCol(DataModels.RCD.Displays.Common.DefinedTypeRepresentationColumn col)
        {
            if (col == null)
            {
                return null;
            }

            DefinedTypeColumn definedTypeCol = new DefinedTypeColumn(col.columnID, col.definedTypeRepresentation);

            return definedTypeCol;
        }

        /// <summary>
        /// Resolves the representation id in RepresentationManager and casts it to
        /// DefinedRepresentation, so an id naming another kind of representation throws
        /// InvalidCastException. The stored value then serves as the key into that representation's
        /// enumeration members.
        /// </summary>
        internal static DefinedTypeValue CreateDefinedTypeVal(DataModels.RCD.Displays.Common.DefinedTypeRepresentationValue val)
        {
            if (val == null)
            {
                return null;
            }

            DefinedRepresentation rep = (DefinedRepresentation)RepresentationManager.Instance.Representations[val.definedTypeRepresentation];
            EnumerationMember enumRep = rep.EnumerationMembers[val.value];

            DefinedTypeValue definedTypeVal = new DefinedTypeValue(rep, enumRep);

            return definedTypeVal;
        }

        /// <summary>
        /// Same resolution as the overload above, for the second XML value type, which carries the
        /// same two fields.
        /// </summary>
        internal static DefinedTypeValue CreateDefinedTypeVal(DataModels.RCD.Displays.Common.DefinedTypeRepresentationValue1 val)
        {
            if (val == null)
            {
                return null;
            }

            DefinedRepresentation rep = (DefinedRepresentation)RepresentationManager.Instance.Representations[val.definedTypeRepresentation];
            EnumerationMember enumRep = rep.EnumerationMembers[val.value];

            DefinedTypeValue definedTypeVal = new DefinedTypeValue(rep, enumRep);

            return definedTypeVal;
        }

        /// <summary>
        /// Stores the enumeration member's id as the value and the representation's id alongside
        /// it, so CreateDefinedTypeVal on the result resolves back to the same pair.
        /// </summary>
        internal static DataModels.RCD.Displays.Common.DefinedTypeRepresentationValue CreateDefinedTypeVal(DefinedTypeValue typeVal)
        {
            if (typeVal == null)
            {
                return null;
            }

            DataModels.RCD.Displays.Common.DefinedTypeRepresentationValue definedTypeVal = new DataModels.RCD.Displays.Common.DefinedTypeRepresentationValue();
            definedTypeVal.value = typeVal.EnumerationMember.DomainID;
            definedTypeVal.definedTypeRepresentation = typeVal.Representation.DomainID;

            return definedTypeVal;
        }

        /// <summary>
        /// Unlike the other overloads this has no null guard: rep must name a DefinedRepresentation
        /// and enumRep one of its members.
        /// </summary>
        internal static DefinedTypeValue CreateDefinedTypeVal(string rep, string enumRep)
        {
            DefinedRepresentation deRep = (DefinedRepresentation)RepresentationManager.Instance.Representations[rep];
            EnumerationMember enumMemebr = deRep.EnumerationMembers[enumRep];

            DefinedTypeValue definedTypeVal = new DefinedTypeValue(deRep, enumMemebr);

            return definedTypeVal;
        }

        /// <summary>
        /// The ref overloads make the XML field follow the runtime object: null clears it,
        /// otherwise a fresh instance replaces whatever was there and is filled by the plain
        /// overload.
        /// </summary>
        internal static void SetType(ref DataModels.RCD.Displays.Common.VariableRepresentationValueType type, VariableNumber num)
        {
            if (num == null)
            {
                type = null;
                return;
            }

            type = new DataModels.RCD.Displays.Common.VariableRepresentationValueType();
            SetType(type, num);
        }

        /// <summary>
        /// num must not be null. When num reports IsNull the fields of type are left unchanged, so
        /// a freshly allocated target keeps its defaults of 0 and null ids.
        /// </summary>
        internal static void SetType(DataModels.RCD.Displays.Common.VariableRepresentationValueType type, VariableNumber num)
        {
            if (!(num.IsNull))
            {
                type.value = num.SourceValue;
                type.sourceUOM = num.SourceUnitOfMeasure.DomainID;
                type.variableRepresentation = num.Representation.DomainID;
            }
        }

        /// <summary>
        /// Same ref pattern as for variable values: null clears the XML field, otherwise it is
        /// replaced by a new, filled instance.
        /// </summary>
        internal static void SetType(ref DataModels.RCD.Displays.Common.DefinedTypeRepresentationValue type, DefinedTypeValue val)
        {
            if (val == null)
            {
                type = null;
                return;
            }

            type = new DataModels.RCD.Displays.Common.DefinedTypeRepresentationValue();
            SetType(type, val);
        }

        /// <summary>
        /// val must not be null; a value whose IsNull is true leaves type untouched.
        /// </summary>
        internal static void SetType(DataModels.RCD.Displays.Common.DefinedTypeRepresentationValue type, DefinedTypeValue val)
        {
            if (!(val.IsNull))
            {
                type.value = val.EnumerationMember.DomainID;
                type.definedTypeRepresentation = val.Representation.DomainID;
            }
        }

        /// <summary>
        /// Same ref pattern for defined-type columns.
        /// </summary>
        internal static void SetType(ref DataModels.RCD.Displays.Common.DefinedTypeRepresentationColumn type, DefinedTypeColumn col)
        {
            if (col == null)
            {
                type = null;
                return;
            }

            type = new DataModels.RCD.Displays.Common.DefinedTypeRepresentationColumn();
            SetType(type, col);
        }

        /// <summary>
        /// No null guard: col and its DefinedRepresentation must be set.
        /// </summary>
        internal static void SetType(DataModels.RCD.Displays.Common.DefinedTypeRepresentationColumn type, DefinedTypeColumn col)
        {
            type.columnID = col.ColumnId;
            type.definedTypeRepresentation = col.DefinedRepresentation.DomainID;
        }

        /// <summary>
        /// Same ref pattern for variable columns.
        /// </summary>
        internal static void SetType(ref DataModels.RCD.Displays.Common.VariableRepresentationColumn type, VariableRepresentationColumn col)
        {
            if (col == null)
            {
                type = null;
                return;
            }

            type = new DataModels.RCD.Displays.Common.VariableRepresentationColumn();
            SetType(type, col);
        }

        /// <summary>
        /// Copies the column id, source unit id and representation id; col and its unit and
        /// representation must be non-null.
        /// </summary>
        internal static void SetType(DataModels.RCD.Displays.Common.VariableRepresentationColumn type, VariableRepresentationColumn col)
        {
            type.columnID = col.ColumnId;
            type.sourceUOM = col.SourceUnitOfMeasure.DomainID;
            type.variableRepresentation = col.VariableRepresentation.DomainID;
        }

        /// <summary>
        /// A null column or a missing representation id yields null before any registry lookup.
        /// </summary>
        internal static VariableRepresentation GetVr(VariableRepresentationColumn col)
        {
            if ((col == null) || (col.RepresentationDomainId == null))
            {
                return null;
            }

            return GetVr(col.RepresentationDomainId);
        }

        /// <summary>
        /// Same as the overload above, reading the id from the XML column.
        /// </summary>
        internal static VariableRepresentation GetVr(DataModels.RCD.Displays.Common.VariableRepresentationColumn col)
        {
            if ((col == null) || (col.variableRepresentation == null))
            {
                return null;
            }

            return GetVr(col.variableRepresentation);
        }

        /// <summary>
        /// Looks the id up and casts the result, so an id that names a non-variable representation
        /// throws InvalidCastException.
        /// </summary>
        internal static VariableRepresentation GetVr(string domainId)
        {
            if (domainId == null)
            {
                return null;
            }

            return (VariableRepresentation)RepresentationManager.Instance.Representations[domainId];
        }

        /// <summary>
        /// A null column or a missing id gives null; otherwise the id is resolved through the
        /// string overload.
        /// </summary>
        internal static DefinedRepresentation GetDr(DefinedTypeColumn col)
        {
            if ((col == null) || (col.RepresentationDomainId == null))
            {
                return null;
            }

            return GetDr(col.RepresentationDomainId);
        }

        /// <summary>
        /// Same as the overload above, reading the id from the XML column.
        /// </summary>
        internal static DefinedRepresentation GetDr(DataModels.RCD.Displays.Common.DefinedTypeRepresentationColumn col)
        {
            if ((col == null) || (col.definedTypeRepresentation == null))
            {
                return null;
            }

            return GetDr(col.definedTypeRepresentation);
        }

        /// <summary>
        /// The cast to DefinedRepresentation throws InvalidCastException when the id names another
        /// kind of representation.
        /// </summary>
        internal static DefinedRepresentation GetDr(string domainId)
        {
            if (domainId == null)
            {
                return null;
            }

            return (DefinedRepresentation)RepresentationManager.Instance.Representations[domainId];
        }

        /// <summary>
        /// A null column or a missing unit id gives null; otherwise the unit is taken from
        /// UnitSystemManager by that id.
        /// </summary>
        internal static UnitOfMeasure GetUom(VariableRepresentationColumn col)
        {
            if ((col == null) || (col.SourceUnitOfMeasureDomainId == null))
            {
                return null;
            }

            return UnitSystemManager.Instance.UnitOfMeasures[col.SourceUnitOfMeasureDomainId];
        }

        /// <summary>
        /// Joins the domain ids of the given tags with separator. Each id is followed by the
        /// separator and the trailing one is removed afterwards: tags resolving to "A" and "B" with
        /// ',' build "A,B," and return "A,B". An empty collection returns "", and a tag whose
        /// representation is null contributes an empty segment.
        /// </summary>
        internal static string GetRepDomainIDs(ICollection<int> domainTags, char separator)
        {
            string domainIds = "";
            foreach (int domainTag in domainTags)
            {
                domainIds += GetRepDomainId(domainTag);
                domainIds += separator;
            }

            // The string is empty only when the loop never ran, and Remove at index Length - 1
            // would throw on it.
            if (!String.IsNullOrEmpty(domainIds))
            {
                domainIds = domainIds.Remove(domainIds.Length - 1, 1);
            }

            return domainIds;
        }

        /// <summary>
        /// The enum value is used directly as the integer tag.
        /// </summary>
        internal static string GetRepDomainId(RepresentationList domainTag)
        {
            return GetRepDomainId((int)domainTag);
        }

        /// <summary>
        /// Resolves the tag in RepresentationManager, then reads the id through the null-tolerant
        /// overload.
        /// </summary>
        internal static string GetRepDomainId(int domainTag)
        {
            return GetRepDomainId(RepresentationManager.Instance.Representations[domainTag]);
        }

        /// <summary>
        /// A null representation gives "" instead of throwing, which lets the error messages below
        /// format the id of a missing value.
        /// </summary>
        internal static string GetRepDomainId(Representation rep)
        {
            if (rep == null)
            {
                return "";
            }

            return rep.DomainID;
        }

        /// <summary>
        /// A null value gives "".
        /// </summary>
        internal static string GetRepDomainId(DefinedTypeValue val)
        {
            if (val == null)
            {
                return "";
            }

            return GetRepDomainId(val.Representation);
        }

        /// <summary>
        /// A null number gives "".
        /// </summary>
        internal static string GetRepDomainId(VariableNumber num)
        {
            if (num == null)
            {
                return "";
            }

            return GetRepDomainId(num.Representation);
        }

        #endregion

        #region Validation

        /// <summary>
        /// Guid.Empty is rejected with an ArgumentException whose message names paramName.
        /// </summary>
        internal static void VerifyNotEmpty(Guid guid, string paramName)
        {
            if (guid == Guid.Empty)
            {
                throw new ArgumentException(String.Format(Strings.EmptyGuidNotValidErrorFmt, paramName));
            }
        }

        /// <summary>
        /// Only null is rejected; empty strings and default values pass.
        /// </summary>
        internal static void VerifyNotNull(Object value, string paramName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(paramName);
            }
        }

        /// <summary>
        /// A null path throws ArgumentNullException first. Existence is then checked through
        /// RallaRia.Core.FileSystem.Current rather than System.IO directly.
        /// </summary>
        internal static void VerifyIsDir(string dirPath)
        {
            VerifyNotNull(dirPath, "dirPath");

            if (RallaRia.Core.FileSystem.Current.DirectoryExists(dirPath) == false)
            {
                throw new DirectoryNotFoundException(String.Format(Strings.NotFoundErrorFmt, dirPath));
            }
        }

        /// <summary>
        /// Same order as VerifyIsDir: null check, then existence through FileSystem.Current,
        /// throwing a FileNotFoundException that carries the path.
        /// </summary>
        internal static void VerifyIsFile(string filePath)
        {
            VerifyNotNull(filePath, "filePath");

            if (RallaRia.Core.FileSystem.Current.FileExists(filePath) == false)
            {
                throw new FileNotFoundException(String.Format(Strings.NotFoundErrorFmt, filePath), filePath);
            }
        }

        /// <summary>
        /// Passes when val's representation equals the one registered under expectedDomainTag. On
        /// failure the message shows the actual id ("" for a null value or representation) next to
        /// the expected id.
        /// </summary>
        internal static void VerifyRepresentation(DefinedTypeValue val, int expectedDomainTag, string paramName)
        {
            if (!RepresentationMatches(val, expectedDomainTag))
            {
                string repDomainId = (val == null || val.Representation == null) ? "" : val.Representation.DomainID;
                throw new ArgumentOutOfRangeException(paramName, String.Format(Strings.InvalidRepDomainIdErrorFmt, repDomainId, GetRepDomainId(expectedDomainTag)));
            }
        }

        /// <summary>
        /// Passes when val matches any representation of the group; the message names the value's
        /// id and the group's id.
        /// </summary>
        internal static void VerifyRepresentation(DefinedTypeValue val, RepresentationGroup group, string paramName)
        {
            if (!RepresentationMatches(val, group))
            {
                throw new ArgumentOutOfRangeException(paramName, String.Format(Strings.DomainIdNotInGroupErrorFmt, GetRepDomainId(val), group.DomainID));
            }
        }

        /// <summary>
        /// Passes when val matches any of the tags; the expected ids in the message are joined with
        /// ','.
        /// </summary>
        internal static void VerifyRepresentation(DefinedTypeValue val, ICollection<int> expectedRepDomainTags, string paramName)
        {
            if (!RepresentationMatches(val, expectedRepDomainTags))
            {
                string repDomainId = (val == null || val.Representation == null) ? "" : val.Representation.DomainID;
                throw new ArgumentOutOfRangeException(paramName, String.Format(Strings.InvalidRepDomainIdErrorFmt, repDomainId, GetRepDomainIDs(expectedRepDomainTags, ',')));
            }
        }

        /// <summary>
        /// VariableNumber counterpart of the single-tag check, with the same message layout.
        /// </summary>
        internal static void VerifyRepresentation(VariableNumber num, int expectedDomainTag, string paramName)
        {
            if (!RepresentationMatches(num, expectedDomainTag))
            {
                string repDomainId = (num == null || num.Representation == null) ? "" : num.Representation.DomainID;
                throw new ArgumentOutOfRangeException(paramName, String.Format(Strings.InvalidRepDomainIdErrorFmt, repDomainId, GetRepDomainId(expectedDomainTag)));
            }
        }

        /// <summary>
        /// num must be non-null. When ValidatePresentationRange fails, the allowed minimum and
        /// maximum are read from the target unit preference for the message only. The message
        /// reports paramName, the source value and that range.
        /// </summary>
        internal static void VerifyRepresentationRange(VariableNumber num, string paramName)
        {
            if (num.ValidatePresentationRange() == false)
            {
                double min, max;
                num.TargetUnitOfMeasurePreference.GetMinMaxRange(out min, out max);

                throw new ArgumentOutOfRangeException(paramName, String.Format(Strings.InvalidRowsRangeErrorFmt, paramName, num.SourceValue, min, max));
            }
        }

        /// <summary>
        /// Same as the DefinedTypeValue list check, except that the expected ids are joined with
        /// '/'.
        /// </summary>
        internal static void VerifyRepresentation(VariableNumber num, ICollection<int> expectedRepDomainTags, string paramName)
        {
            if (!RepresentationMatches(num, expectedRepDomainTags))
            {
                string repDomainId = (num == null || num.Representation == null) ? "" : num.Representation.DomainID;
                throw new ArgumentOutOfRangeException(paramName, String.Format(Strings.InvalidRepDomainIdErrorFmt, repDomainId, GetRepDomainIDs(expectedRepDomainTags, '/')));
            }
        }

        /// <summary>
        /// Group check for VariableNumber; any representation of the group is accepted.
        /// </summary>
        internal static void VerifyRepresentation(VariableNumber num, RepresentationGroup group, string paramName)
        {
            if (!RepresentationMatches(num, group))
            {
                throw new ArgumentOutOfRangeException(paramName, String.Format(Strings.DomainIdNotInGroupErrorFmt, GetRepDomainId(num), group.DomainID));
            }
        }

        /// <summary>
        /// A valid name is non-null, 1 to 20 characters long, and neither starts nor ends with
        /// whitespace; inner spaces are allowed. For example "Field 1" passes, while " Field" and a
        /// 21-character name fail. The checks run in order: null gives ArgumentNullException, empty
        /// or too long gives ArgumentOutOfRangeException, and edge whitespace gives
        /// ArgumentException.
        /// </summary>
        internal static void VerifyName(string name)
        {
            VerifyNotNull(name, "Name");

            if (name.Length == 0)
            {
                throw new ArgumentOutOfRangeException("Name", String.Format(Strings.ParamIsNullOrEmptyErrorFmt, "Name"));
            }

            if (name.Length > 20)
            {
                throw new ArgumentOutOfRangeException("Name", String.Format(Strings.StringTooBigErrorFmt, "Name", 20));
            }

            // The length checks above guarantee that indexes 0 and Length - 1 exist.
            if (Char.IsWhiteSpace(name, 0) || Char.IsWhiteSpace(name, name.Length - 1))
            {
                throw new ArgumentException(String.Format(Strings.StringBeginsWithOrEndsWithWhiteSpaceErrorFmt, "Name"), "Name");
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Reads through an XmlTextReader whose XmlResolver is null, so DTDs or external entities
        /// referenced by the document are not fetched. The caller keeps ownership of the stream.
        /// </summary>
        internal static object Deserialize(XmlSerializer serializer, Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            XmlTextReader reader = new XmlTextReader(stream);
            reader.XmlResolver = null;

            return serializer.Deserialize(reader);
        }

        /// <summary>
        /// Decodes the stream with the given encoding through a StreamReader instead of letting the
        /// XML reader detect the encoding from the document.
        /// </summary>
        internal static object Deserialize(XmlSerializer serializer, Stream stream, Encoding encoding)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            return serializer.Deserialize(new StreamReader(stream, encoding));
        }

        /// <summary>
        /// Writes indented XML in the given encoding straight to the stream; namespaces controls
        /// which prefixes are declared.
        /// </summary>
        internal static void Serialize(XmlSerializer serializer, Stream stream, Encoding encoding, Object obj, XmlSerializerNamespaces namespaces)
        {
            XmlTextWriter writer = new XmlTextWriter(stream, encoding);
            writer.Formatting = Formatting.Indented;

            serializer.Serialize(writer, obj, namespaces);
        }

        /// <summary>
        /// Serializes to an in-memory string. Because the target is a StringWriter, XmlSerializer
        /// declares UTF-16 in the XML declaration, whatever encoding the string is later saved in.
        /// </summary>
        internal static string Serialize(XmlSerializer serializer, Object obj, XmlSerializerNamespaces namespaces)
        {
            using (TextWriter tw = new StringWriter())
            {
                serializer.Serialize(tw, obj, namespaces);
                return tw.ToString();
            }
        }
        #endregion

        #region Misc

        /// <summary>
        /// Validate reports problems through its out collection, and the object counts as valid
        /// only when that collection is empty; Validate must assign a non-null collection.
        /// </summary>
        internal static bool IsValid(IValidate tovalidate)
        {
            ICollection<String> errors;
            tovalidate.Validate(out errors);

            return errors.Count == 0;
        }

        /// <summary>
        /// Replaces only the representation id of an XML value with the one registered under
        /// expectedDomainTag; value and unit stay as they are. Nothing changes when either the
        /// representation or type is null.
        /// </summary>
        internal static void ChangeDomainId(int expectedDomainTag, DataModels.RCD.Displays.Common.VariableRepresentationValueType type)
        {
            Representation rep = RepresentationManager.Instance.Representations[expectedDomainTag];

            if ((rep != null) && (type != null))
            {
                type.variableRepresentation = rep.DomainID;
            }
        }

        /// <summary>
        /// A null value never matches; otherwise its representation is compared.
        /// </summary>
        internal static bool RepresentationMatches(DefinedTypeValue val, int expectedDomainTag)
        {
            return val != null && RepresentationMatches(val.Representation, expectedDomainTag);
        }

        /// <summary>
        /// True as soon as val matches one representation of the group, each resolved again from
        /// its DomainTag; an empty group gives false.
        /// </summary>
        internal static bool RepresentationMatches(DefinedTypeValue val, RepresentationGroup group)
        {
            foreach (var rep in group.Representations)
            {
                if (RepresentationMatches(val, rep.DomainTag))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when any tag matches; an empty collection gives false.
        /// </summary>
        internal static bool RepresentationMatches(DefinedTypeValue val, ICollection<int> expectedRepDomainTags)
        {
            foreach (int expectedRepDomainTag in expectedRepDomainTags)
            {
                if (RepresentationMatches(val, expectedRepDomainTag))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A null number never matches.
        /// </summary>
        internal static bool RepresentationMatches(VariableNumber num, int expectedDomainTag)
        {
            return num != null && RepresentationMatches(num.Representation, expectedDomainTag);
        }

        /// <summary>
        /// Same group scan as for DefinedTypeValue; an empty group gives false.
        /// </summary>
        internal static bool RepresentationMatches(VariableNumber num, RepresentationGroup group)
        {
            foreach (var rep in group.Representations)
            {
                if (RepresentationMatches(num, rep.DomainTag))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when any tag matches; an empty collection gives false.
        /// </summary>
        internal static bool RepresentationMatches(VariableNumber num, ICollection<int> expectedRepDomainTags)
        {
            foreach (int expectedRepDomainTag in expectedRepDomainTags)
            {
                if (RepresentationMatches(num, expectedRepDomainTag))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The registered representation is the receiver of Equals, so a null rep is passed to
        /// Equals as an argument rather than dereferenced here.
        /// </summary>
        internal static bool RepresentationMatches(Representation rep, int expectedRepDomainTag)
        {
            Representation expectedRep = RepresentationManager.Instance.Representations[expectedRepDomainTag];

            return expectedRep.Equals(rep);
        }

        /// <summary>
        /// Culture-invariant comparison, optionally ignoring case. String.Compare treats two nulls
        /// as equal and a null as less than any string, so a single null gives false.
        /// </summary>
        internal static bool AreEqual(string s1, string s2, bool ignoreCase)
        {
            return String.Compare(s1, s2, ignoreCase, CultureInfo.InvariantCulture) == 0;
        }

        /// <summary>
        /// Looks the meter up across all equipment configurations; when found, it is tied to
        /// operation and appended to meters. The found meter must be an
        /// InitialBlockTypeEquipmentConfigurationMeter, or the cast throws InvalidCastException.
        /// When nothing matches, it returns false and leaves meters unchanged.
        /// </summary>
        internal static bool AddMeterIfFound(int meterRef, IList<IMeter> meters, IList<IEquipmentConfiguration> equipConfigs, ILogOperation operation)
        {
            IMeter meter = FindMeter(meterRef, equipConfigs);
            if (meter != null)
            {
                ((InitialBlockTypeEquipmentConfigurationMeter)meter).LogOperation = operation;
                meters.Add(meter);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Searches the configurations in list order and each one's meters in order, returning the
        /// first meter whose ID equals meterRef, or null.
        /// </summary>
        internal static IMeter FindMeter(int meterRef, IList<IEquipmentConfiguration> equipConfigs)
        {
            foreach (IEquipmentConfiguration equipConfig in equipConfigs)
            {
                foreach (IMeter meter in equipConfig.Meters)
                {
                    if (meterRef == meter.ID)
                    {
                        return meter;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns false when the folder does not exist. Otherwise the folder counts as a card if
        /// setup.fds is present (checked only with checkForSetupFile), if any top-level file
        /// matches RcdTopLevelFilePatterns, or if a GUID-named subfolder holds a file matching
        /// RcdFieldLevelFilePatterns. The tests run in that order and stop at the first hit.
        /// </summary>
        internal static bool IsRcdCardModel(string cardPath, bool checkForSetupFile)
        {
            DirectoryInfo di = new DirectoryInfo(cardPath);

            if (di.Exists == false)
            {
                return false;
            }
            else if (checkForSetupFile)
            {
                // Check for setup.fds
                if (DirUtil.ContainsFiles(di.FullName.ToLower(), new string[] { "setup.fds" }))
                {
                    return true;
                } // do not return false here
            }

            // Check for .fdl, .fdd, .fdr, .tfc files
            if (DirUtil.ContainsFiles(di.FullName, RcdTopLevelFilePatterns))
            {
                return true;
            }
            else
            {
                // Check for a GUID folder
                foreach (var subDi in di.GetDirectories())
                {
                    // Only immediate subfolders whose names parse as GUIDs are searched, one level
                    // deep.
                    if (subDi.Name.IsGuidString())
                    {
                        if (DirUtil.ContainsFiles(subDi.FullName, RcdFieldLevelFilePatterns))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        internal static bool IsRcdCardModel(string cardPath)
        {
            return IsRcdCardModel(cardPath, false);
        }

        /// <summary>
        /// Requires the last folder name to equal "RCD" after ToUpper, then runs the card check
        /// with the setup-file test enabled; for example a folder named rcd holding setup.fds
        /// qualifies.
        /// </summary>
        internal static bool IsCooperatorRcdCardModel(string cardPath)
        {
            return DirUtil.GetFolderName(cardPath).ToUpper() == RcdDirName && IsRcdCardModel(cardPath, true);
        }

        /// <summary>
        /// The bucket name is the ToHexString form of the first byte of Guid.ToByteArray.
        /// ToByteArray stores the first group little-endian, so for a GUID starting "12345678-" the
        /// byte used is 0x78, not 0x12. guidString must parse as a GUID, otherwise the Guid
        /// constructor throws FormatException.
        /// </summary>
        internal static string GetGuidHashId(string guidString)
        {
            byte[] guidBytes = new Guid(guidString).ToByteArray();
            string hashFolder = guidBytes[0].ToHexString();

            return hashFolder;
        }

        /// <summary>
        /// Builds cardPath\Documentation\&lt;bucket of sessionId&gt;; only the one-byte bucket
        /// folder is appended, not the session id itself.
        /// </summary>
        internal static string GetHashedDocumentationDir(string cardPath, string sessionId)
        {
            return Path.Combine(Path.Combine(cardPath, "Documentation"), ModelUtil.GetGuidHashId(sessionId));
        }

        /// <summary>
        /// Same path from a Guid; the bucket does not depend on the string form, since braced and
        /// unbraced forms parse to the same bytes.
        /// </summary>
        internal static string GetHashedDocumentationDir(string cardPath, Guid sessionId)
        {
            return Path.Combine(Path.Combine(cardPath, "Documentation"), ModelUtil.GetGuidHashId(ModelUtil.ConvertGuid(sessionId, true)));
        }

        /// <summary>
        /// fieldId is used as given, so its brace form decides the folder name for the card types
        /// that place fields directly under cardPath.
        /// </summary>
        public static string GetFieldDir(string cardPath, DisplayInfo displayInfo, string fieldId)
        {
            return GetSpatialDir(cardPath, displayInfo, "Fields", fieldId);
        }

        /// <summary>
        /// Formats the Guid without braces before building the path.
        /// </summary>
        public static string GetFieldDir(string cardPath, DisplayInfo displayInfo, Guid fieldId)
        {
            return GetSpatialDir(cardPath, displayInfo, "Fields", ConvertGuid(fieldId, true));
        }

        /// <summary>
        /// The first three card model types put the folder at cardPath\&lt;guidString&gt; exactly
        /// as passed. on30CardModel spreads folders over buckets as
        /// cardPath\folderName\&lt;first-byte bucket&gt;\&lt;GUID without braces&gt;. Any other
        /// CardModelType throws NotSupportedException.
        /// </summary>
        private static string GetSpatialDir(string cardPath, DisplayInfo displayInfo, string folderName, string guidString)
        {
            switch (displayInfo.CardModelType)
            {
                case CardModelType.GenericCardModel:
                case CardModelType.CommonCardModel:
                case CardModelType.on20CardModel:

                    return Path.Combine(cardPath, guidString);

                case CardModelType.on30CardModel:

                    return Path.Combine(Path.Combine(Path.Combine(cardPath, folderName), GetGuidHashId(guidString)), RemoveGuidBraces(guidString));

            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Defaults to the braced "B" form, such as {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}.
        /// </summary>
        internal static string ConvertGuid(Guid guid)
        {
            return ConvertGuid(guid, false);
        }

        internal static string ConvertGuid(Guid guid, bool removeBraces)
        {
            string guidString = guid.ToString("B");
            if (removeBraces)
            {
                guidString = RemoveGuidBraces(guidString);
            }

            return guidString;
        }

        /// <summary>
        /// Trim strips only leading and trailing braces, so a string without braces comes back
        /// unchanged.
        /// </summary>
        internal static string RemoveGuidBraces(string guid)
        {
            return guid.Trim(new char[] { '{', '}' });
        }

        #endregion

        #region Error/Validation

        /// <summary>
        /// Given a list of errors, it adds all the errors in it and returns it.
        /// If there are no errors an empty string is returned.
        /// </summary>
        /// <param name="errors"></param>
        /// <returns></returns>
        internal static string FormError(ICollection<string> errors)
        {
            // Every error, the last one included, is followed by Environment.NewLine.
            string error = string.Empty;
            foreach (string str in errors)
            {
                error += str;
                error += Environment.NewLine;
            }

            return error;
        }

        /// <summary>
        /// With an id the text is "type (id) - message", so FormValidationError("12", "Field", "too
        /// long") gives "Field (12) - too long"; a null or empty id gives "Field - too long".
        /// </summary>
        internal static string FormValidationError(string id, string type, string message)
        {
            if (!(string.IsNullOrEmpty(id)))
            {
                return string.Format("{0} ({1}) - {2}", type, id, message);
            }

            return string.Format("{0} - {1}", type, message);
        }

        internal static string FormValidationError(string type, string message)
        {
            return FormValidationError(null, type, message);
        }

        #endregion

        /// <summary>
        /// A null array gives an empty list rather than null. The elements go into a new list, so
        /// later changes to the list do not touch the array.
        /// </summary>
        internal static List<T> CreateList<T>(T[] array)
        {
            var list = new List<T>();
            if (array != null)
            {
                list.AddRange(array);
            }

            return list;
        }

        /// <summary>
        /// Wraps that new list in a read-only view: callers cannot add or remove items, but the
        /// items are the same objects.
        /// </summary>
        internal static IList<T> CreateReadOnlyList<T>(T[] array)
        {
            return CreateList(array).AsReadOnly();
        }

        /// <summary>
        /// Defaults to turning an empty list into a zero-length array.
        /// </summary>
        internal static void CopyToArray<TK, T>(ref TK[] array, IList<T> list, TypeCreator<T, TK> creator)
        {
            CopyToArray(ref array, list, creator, false);
        }

        /// <summary>
        /// Replaces array with a new one holding creator's result for each list element, in the
        /// same order; here TypeCreator&lt;T, TK&gt; turns each T into a TK. With
        /// setArrayNullIfListIsEmpty an empty list sets array to null; otherwise it becomes a
        /// zero-length array. A list of 3 entities yields an array of length 3.
        /// </summary>
        internal static void CopyToArray<TK, T>(ref TK[] array, IList<T> list, TypeCreator<T, TK> creator, bool setArrayNullIfListIsEmpty)
        {
            if (setArrayNullIfListIsEmpty && list.Count == 0)
            {
                array = null;
                return;
            }

            array = new TK[list.Count];
            for (int i = 0; i < list.Count; ++i)
            {
                array[i] = creator(list[i]);
            }
        }

        /// <summary>
        /// Passes each string field by reference so the single-string overload can reassign it in
        /// place; a null holder is ignored.
        /// </summary>
        internal static void ClearNamespace(DataModels.RCD.Displays.Common.DefinedTypeRepresentationValue val)
        {
            if (val == null) return;

            ClearNamespace(ref val.definedTypeRepresentation);
            ClearNamespace(ref val.value);
        }

        internal static void ClearNamespace(DataModels.RCD.Displays.Common.DefinedTypeRepresentationColumn col)
        {
            if (col == null) return;

            ClearNamespace(ref col.definedTypeRepresentation);
        }

        internal static void ClearNamespace(DataModels.RCD.Displays.Common.DefinedTypeRepresentationValue1 val)
        {
            if (val == null) return;

            ClearNamespace(ref val.definedTypeRepresentation);
            ClearNamespace(ref val.value);
        }

        internal static void ClearNamespace(DataModels.RCD.Displays.Common.VariableRepresentationValueType val)
        {
            if (val == null) return;

            ClearNamespace(ref val.variableRepresentation);
        }

        internal static void ClearNamespace(DataModels.RCD.Displays.Common.VariableRepresentationColumn col)
        {
            if (col == null) return;

            ClearNamespace(ref col.variableRepresentation);
        }

        /// <summary>
        /// Replaces the string with the Name of an XmlQualifiedName built from it; a null string
        /// stays null.
        /// </summary>
        internal static void ClearNamespace(ref string name)
        {
            if (name == null) return;

            name = new XmlQualifiedName(name).Name;
        }

        /// <summary>
        /// val must not be null. Stops at the first character listed in
        /// Constants.IllegalFileNameChars and reports it as a one-character string; illegalChar
        /// stays null when none is found.
        /// </summary>
        internal static bool ContainsIllegalFileNameChar(String val, out string illegalChar)
        {
            illegalChar = null;

            IList<char> illegalChars = Constants.IllegalFileNameChars;

            foreach (char c in val)
            {
                if (illegalChars.Contains(c))
                {
                    illegalChar = new string(new char[] { c });
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region License Validation

        /// <summary>
        /// Each ThrowIf method checks one restriction flag. When the flag is set it throws
        /// LicenseFeatureRestrictedException carrying the matching LicensedFeature name; otherwise
        /// it returns silently.
        /// </summary>
        internal static void ThrowIfReadGuidanceDataRestricted(ILicensedFeatures features)
        {
            if (features.ReadGuidanceDataRestricted)
            {
                throw new LicenseFeatureRestrictedException(LicensedFeature.ReadGuidanceData.ToString());
            }
        }

        /// <summary>
        /// Same gate for writing guidance data.
        /// </summary>
        internal static void ThrowIfWriteGuidanceDataRestricted(ILicensedFeatures features)
        {
            if (features.WriteGuidanceDataRestricted)
            {
                throw new LicenseFeatureRestrictedException(LicensedFeature.WriteGuidanceData.ToString());
            }
        }

        /// <summary>
        /// Same gate for the SurfaceWaterManagement feature.
        /// </summary>
        internal static void ThrowIfSurfaceWaterManagementRestricted(ILicensedFeatures features)
        {
            if (features.SurfaceWaterManagementRestricted)
            {
                throw new LicenseFeatureRestrictedException(LicensedFeature.SurfaceWaterManagement.ToString());
            }
        }

        /// <summary>
        /// Same gate for the UniversalSwathControlPro feature.
        /// </summary>
        internal static void ThrowIfUniversalSwathControlProRestricted(ILicensedFeatures features)
        {
            if (features.UniversalSwathControlProRestricted)
            {
                throw new LicenseFeatureRestrictedException(LicensedFeature.UniversalSwathControlPro.ToString());
            }
        }

        /// <summary>
        /// Same gate for the ContractorDoc feature.
        /// </summary>
        internal static void ThrowIfContractorDocRestricted(ILicensedFeatures features)
        {
            if (features.ContractorDocRestricted)
            {
                throw new LicenseFeatureRestrictedException(LicensedFeature.ContractorDoc.ToString());
            }
        }

        /// <summary>
        /// Same gate for the Jobs feature.
        /// </summary>
        internal static void ThrowIfJobsRestricted(ILicensedFeatures features)
        {
            if (features.JobsRestricted)
            {
                throw new LicenseFeatureRestrictedException(LicensedFeature.Jobs.ToString());
            }
        }

        /// <summary>
        /// Pairs items by index and lets objectSetter copy from toCopyEntityList[i] into
        /// toSetEntityList[i]. The copy list must hold at least as many items as the target list;
        /// any extra items in it are ignored.
        /// </summary>
        internal static void SetEntityProperties<T>(IList<T> toSetEntityList, IList<T> toCopyEntityList, ObjectSetter<T> objectSetter)
        {
            for (int i = 0; i < toSetEntityList.Count; ++i)
            {
                objectSetter(toSetEntityList[i], toCopyEntityList[i]);
            }
        }

        #endregion

        #region Setting the References for Entities

        /// <summary>
        /// A null processor is skipped; setup is handed to the processor for resolving its
        /// references.
        /// </summary>
        internal static void SetReferences(IRcdEntityProcessor processor, ISetup setup)
        {
            if (processor != null)
            {
                processor.SetReferences(setup);
            }
        }

        /// <summary>
        /// The array may be null, but its elements are called without a null check, so each element
        /// must be non-null.
        /// </summary>
        internal static void SetReferences(IRcdEntityProcessor[] processors, ISetup setup)
        {
            if (processors != null)
            {
                foreach (var processor in processors)
                {
                    processor.SetReferences(setup);
                }
            }
        }

        /// <summary>
        /// A null processor is skipped.
        /// </summary>
        internal static void SetReferences(IEntityProcessor processor)
        {
            if (processor != null)
            {
                processor.SetReferences();
            }
        }

        /// <summary>
        /// The array may be null; its elements must be non-null.
        /// </summary>
        internal static void SetReferences(IEntityProcessor[] processors)
        {
            if (processors != null)
            {
                foreach (var processor in processors)
                {
                    processor.SetReferences();
                }
            }
        }

        /// <summary>
        /// The processor appends to errors; a null processor leaves errors unchanged.
        /// </summary>
        internal static void ValidateReferences(IEntityProcessor processor, ICollection<string> errors)
        {
            if (processor != null)
            {
                processor.ValidateReferences(errors);
            }
        }

        /// <summary>
        /// Errors from every processor accumulate in the same collection, in array order.
        /// </summary>
        internal static void ValidateReferences(IEntityProcessor[] processors, ICollection<string> errors)
        {
            if (processors != null)
            {
                foreach (var processor in processors)
                {
                    processor.ValidateReferences(errors);
                }
            }
        }

        #endregion

        #region File utility methods
        /// <summary>
        /// Copies the fields that <typeparamref name="T"/> and its base classes declare from one
        /// instance to another (the base part of the older entity classes' Set methods).
        /// </summary>
        internal static void CopyFields<T>(T toSet, T toCopy) where T : class
        {
            // Walks from the static type T, not the runtime type, up to object, using DeclaredOnly
            // so each field is visited once, base-class private fields included. Fields added only
            // by a more derived runtime type are not copied. Reference-type fields end up pointing
            // at the same objects in both instances.
            for (Type type = typeof(T); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(toSet, field.GetValue(toCopy));
                }
            }
        }

        /// <summary>
        /// fileName must not be null. Each pass replaces every occurrence of the first illegal
        /// character found with "_" and searches again, so with ':' and '?' illegal, "a:b?c:d"
        /// becomes "a_b?c_d" and then "a_b_c_d".
        /// </summary>
        internal static String MakeValidFileName(string fileName)
        {
            String newFileName = fileName;
            string illegalChar;
            while (ModelUtil.ContainsIllegalFileNameChar(newFileName, out illegalChar) == true)
            {
                newFileName = newFileName.Replace(illegalChar, "_");
            }

            return newFileName;
        }

        #endregion

        #region Reflection Utility Methods

        /// <summary>
        /// This method performs a shallow copy of the source to a new object of type TDestination and it returns
        /// it. For r the copy to be successful
        /// the following conditions need to be true
        /// 1. The source and desintation should have the same type name in the same namespace
        /// 2. Each of the members in TDestination have the exact same namespace, type and member name
        ///    as the members in the source.
        /// </summary>
        /// <typeparam name="TDestination"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static TDestination CreateShallowCopy<TDestination>(Object source) where TDestination : class, new()
        {
            // A null source gives null. Otherwise a new TDestination from its parameterless
            // constructor is filled, driven by the runtime type of source rather than a declared
            // type.
            if (source == null)
            {
                return null;
            }

            Type sourceType = source.GetType();
            TDestination destination = new TDestination();
            Type destinationType = typeof(TDestination);

            DoShallowCopy(sourceType, source, destinationType, destination);

            return destination;
        }

        private static void DoShallowCopy(Type sourceType, Object source, Type destinationType, Object destination)
        {
            // Walks both hierarchies in lockstep, one base level per pass, and stops when either
            // reaches the top, so level n of the source is matched only with level n of the
            // destination. Fields are copied before properties at each level; this matters because
            // the property pass skips reference properties that already hold a value.
            while (sourceType != null && destinationType != null)
            {
                DoShallowFieldCopy(sourceType, source, destinationType, destination);
                DoShallowPropertyCopy(sourceType, source, destinationType, destination);

                sourceType = sourceType.BaseType;
                destinationType = destinationType.BaseType;
            }
        }

        /// <summary>
        /// For each public or non-public instance field of the destination level, a source field is
        /// found by name and its value copied according to its runtime type. Same type or an object
        /// destination: assigned directly. Interface destination implemented by the value: assigned
        /// directly. Arrays are rebuilt element by element; other class values get a new
        /// destination instance copied recursively. Null source values and mismatched value types
        /// are skipped: an int field is not copied into a long one.
        /// </summary>
        private static void DoShallowFieldCopy(IReflect sourceType, Object source, IReflect destinationType, Object destination)
        {
            BindingFlags bf = BindingFlags.NonPublic;
            bf = bf | BindingFlags.Public;
            bf = bf | BindingFlags.Instance;

            FieldInfo[] destinationFields = destinationType.GetFields(bf);
            foreach (FieldInfo destinationField in destinationFields)
            {
                FieldInfo sourceField = GetSourceField(bf, sourceType, destinationField);
                if (sourceField == null)
                {
                    continue;
                }

                Object sourceFieldValue = sourceField.GetValue(source);

                if (sourceFieldValue == null)
                {
                    continue;
                }

                Type sourceFieldValueType = sourceFieldValue.GetType();
                Type destinationFieldType = destinationField.FieldType;

                if ((sourceFieldValueType == destinationFieldType) || (destinationFieldType == typeof(Object)))
                {
                    destinationField.SetValue(destination, sourceFieldValue);
                }
                else if (destinationFieldType.IsInterface && TypeImplementsSameInterface(destinationFieldType, sourceFieldValueType.GetInterfaces()))
                {
                    destinationField.SetValue(destination, sourceFieldValue);
                }
                else if (sourceFieldValueType.IsArray)
                {
                    // Reached only when the array's runtime type differs from the destination
                    // field type, since equal types were assigned above.
                    DoArrayTypeCopy(destinationFieldType, destinationField, destination, sourceFieldValue);
                }
                else if (sourceFieldValueType.IsClass)
                {
                    // The recursion builds a new destination object, so only the leaf values end
                    // up shared with the source.
                    DoReferenceTypeCopy(destinationFieldType, destinationField, destination, sourceFieldValueType, sourceFieldValue);
                }
            }
        }

        /// <summary>
        /// Tries an exact name match first and a case-insensitive one second, so a destination
        /// field count can pick up a source field Count.
        /// </summary>
        private static FieldInfo GetSourceField(BindingFlags bf, IReflect sourceType, FieldInfo destinationField)
        {
            FieldInfo sourceField = sourceType.GetField(destinationField.Name, bf);
            if (sourceField == null)
            {
                sourceField = sourceType.GetField(destinationField.Name, bf | BindingFlags.IgnoreCase);
            }

            return sourceField;
        }

        /// <summary>
        /// A destination type without a public parameterless constructor leaves the destination
        /// field unchanged. Otherwise the new instance is filled from the source value's runtime
        /// type and then assigned.
        /// </summary>
        private static void DoReferenceTypeCopy(Type destinationFieldType, FieldInfo destinationField, Object destination, Type sourceFieldValueType, Object sourceFieldValue)
        {
            ConstructorInfo constructor = destinationFieldType.GetConstructor(Type.EmptyTypes);
            if (constructor == null)
            {
                return;
            }

            Object destinationFieldValue = constructor.Invoke(null);
            DoShallowCopy(sourceFieldValueType, sourceFieldValue, destinationFieldValue.GetType(), destinationFieldValue);
            destinationField.SetValue(destination, destinationFieldValue);
        }

        /// <summary>
        /// Builds a new array of the destination element type. Enum elements are parsed by name
        /// ignoring case and dropped when the name is not in the destination enum, so the result
        /// can be shorter than the source. Class elements need a public parameterless constructor,
        /// or they are dropped too. Any other element type, such as int or a struct, throws
        /// NotSupportedException.
        /// </summary>
        private static void DoArrayTypeCopy(Type destinationFieldType, FieldInfo destinationField, Object destination, Object sourceFieldValue)
        {
            Array sourceFieldArray = (Array)sourceFieldValue;
            Type destinationFieldElementType = destinationFieldType.GetElementType();

            // GetElementType returns null when the destination field is not an array type; the
            // field is then left unchanged.
            if (destinationFieldElementType == null)
            {
                return;
            }

            ArrayList arrayList = new ArrayList();
            for (int i = 0; i < sourceFieldArray.Length; ++i)
            {
                Object sourceFieldArrayElement = sourceFieldArray.GetValue(i);

                if (destinationFieldElementType.IsEnum)
                {
                    Object destinationFieldArrayElement = SafeGetEnum(destinationFieldElementType, sourceFieldArrayElement.ToString());

                    if (destinationFieldArrayElement != null)
                    {
                        arrayList.Add(destinationFieldArrayElement);
                    }
                }
                else if (destinationFieldElementType.IsClass)
                {
                    ConstructorInfo constructor = destinationFieldElementType.GetConstructor(Type.EmptyTypes);
                    if (constructor != null)
                    {
                        Object destinationFieldArrayElement = constructor.Invoke(null);
                        // When the element type is object itself, the source element is kept as is
                        // rather than copied into an empty object.
                        if (destinationFieldArrayElement.GetType() != typeof(Object))
                        {
                            DoShallowCopy(sourceFieldArrayElement.GetType(), sourceFieldArrayElement, destinationFieldArrayElement.GetType(), destinationFieldArrayElement);
                        }
                        else
                        {
                            destinationFieldArrayElement = sourceFieldArrayElement;
                        }

                        arrayList.Add(destinationFieldArrayElement);
                    }
                }
                else
                {
                    throw new NotSupportedException(destinationFieldElementType.ToString());
                }
            }

            // ToArray with the element type yields a typed array, such as Foo[] rather than
            // object[], which SetValue needs for a Foo[] field.
            destinationField.SetValue(destination, arrayList.ToArray(destinationFieldElementType));
        }

        /// <summary>
        /// Copies public instance properties matched by name, ignoring case. A property is copied
        /// only when the destination can write it, does not already hold a non-null reference
        /// value, and the source value's runtime type equals the property type exactly. Exceptions
        /// from the setter are swallowed, leaving that property unchanged.
        /// </summary>
        private static void DoShallowPropertyCopy(IReflect sourceType, Object source, IReflect destinationType, Object destination)
        {
            BindingFlags bf = BindingFlags.Public;
            bf = bf | BindingFlags.IgnoreCase;
            bf = bf | BindingFlags.Instance;

            PropertyInfo[] destinationProperties = destinationType.GetProperties(bf);
            foreach (PropertyInfo destinationProperty in destinationProperties)
            {
                if (destinationProperty.CanWrite == false)
                {
                    continue;
                }

                Type propertyType = destinationProperty.PropertyType;

                // Skips properties already filled, for instance by the field pass through their
                // backing field, so those values are not overwritten.
                if (PropertyIsSet(destination, propertyType, destinationProperty))
                {
                    continue;
                }

                PropertyInfo sourceProperty = sourceType.GetProperty(destinationProperty.Name, bf);
                if (sourceProperty == null)
                {
                    continue;
                }

                Object sourcePropertyValue = sourceProperty.GetValue(source, null);

                if (sourcePropertyValue == null)
                {
                    continue;
                }

                Type sourcePropertyValueType = sourcePropertyValue.GetType();

                if (sourcePropertyValueType == propertyType)
                {
                    try
                    {
                        destinationProperty.SetValue(destination, sourcePropertyValue, null);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Value-type properties always count as unset, so they are copied whenever the types
        /// match; a getter that throws also counts as unset.
        /// </summary>
        private static bool PropertyIsSet(Object obj, Type propertyType, PropertyInfo property)
        {
            bool isSet = false;

            try
            {
                isSet = (propertyType.IsValueType == false && property.GetValue(obj, null) != null);
            }
            catch (Exception)
            {
            }

            return isSet;
        }

        /// <summary>
        /// GetInterfaces also lists inherited interfaces, so a destination typed as a base
        /// interface matches a value that implements a derived one. A null list gives false.
        /// </summary>
        private static bool TypeImplementsSameInterface(Type type, IEnumerable<Type> interfaceTypes)
        {
            if (interfaceTypes == null)
            {
                return false;
            }

            foreach (Type interfaceType in interfaceTypes)
            {
                if (interfaceType == type)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Parses by name ignoring case; any parse failure yields null, and the caller then drops
        /// that element.
        /// </summary>
        private static Object SafeGetEnum(Type enumType, string value)
        {
            try
            {
                return Enum.Parse(enumType, value, true);
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region Constants

        /// <summary>
        /// Folder name a cooperator card must carry, compared after ToUpper.
        /// </summary>
        internal const string RcdDirName = "RCD";
        /// <summary>
        /// Card data files looked for directly in the card folder.
        /// </summary>
        private static readonly string[] RcdTopLevelFilePatterns = new string[] { "*.fdl", "*.fdd", "*.fdr", "*.tfc" };
        /// <summary>
        /// Data files looked for only inside GUID-named subfolders of the card folder.
        /// </summary>
        private static readonly string[] RcdFieldLevelFilePatterns = new string[] { "*.SpatialCatalog", "*.fdData", "*.fdShape" };

        #endregion
        
        #region ID Finder methods
        
        /// <summary>
        /// Returns the first entity whose Guid ID equals id, or default (null for reference types)
        /// when none matches or entities is null.
        /// </summary>
        internal static TEntity FindById<TEntity>(ICollection<TEntity> entities, Guid id)
            where TEntity : IEntity<Guid>
        {
            return Find(entities, delegate(TEntity entity) { return entity.ID == id; });
        }

        /// <summary>
        /// Same search on integer IDs of named entities.
        /// </summary>
        internal static TEntity FindById<TEntity>(ICollection<TEntity> entities, int id)
            where TEntity : INamedEntity<int>
        {
            return Find(entities, delegate(TEntity entity) { return entity.ID == id; });
        }

        /// <summary>
        /// Names are compared with string ==, which is ordinal and case-sensitive, so "Field" does
        /// not match "field".
        /// </summary>
        internal static TEntity FindByName<TEntity>(ICollection<TEntity> entities, String name)
            where TEntity : INamedEntity<Guid>
        {
            return Find(entities, delegate(TEntity entity) { return entity.Name == name; });
        }

        /// <summary>
        /// Linear scan in enumeration order, where the first match wins. A null collection or no
        /// match gives default(TEntity).
        /// </summary>
        internal static TEntity Find<TEntity>(ICollection<TEntity> entities, EntityComparer<TEntity> comparer)
        {
            if (entities != null)
            {
                foreach (TEntity entity in entities)
                {
                    if (comparer(entity))
                    {
                        return entity;
                    }
                }
            }

            return default(TEntity);
        }

        /// <summary>
        /// For each entity in order, getter extracts its instance collection and finder searches it
        /// with token. The first non-null result is returned, or null when entities is null, empty
        /// or has no match.
        /// </summary>
        internal static TEntityInstance FindEntityInstance<TEntity, TEntityInstance, TToken>(ICollection<TEntity> entities, EntityFinder<TEntityInstance, TToken> finder, TToken token, EntityInstanceGetter<TEntity, TEntityInstance> getter)
            where TEntityInstance: class
        {
            TEntityInstance matchingInstance = null;
           if (entities != null)
            {
                foreach (TEntity entity in entities)
                {
                    matchingInstance = finder(getter(entity), token);
                    
                    //If we find the matching instance exit the loop
                    if (matchingInstance != null)
                    {
                        break;
                    }
                }
            }

            return matchingInstance;
        }

        internal delegate bool EntityComparer<in TEntity>(TEntity entity);

        internal delegate TEntity EntityFinder<TEntity, in TToken>(ICollection<TEntity> entities, TToken token);

        internal delegate ICollection<TEntityInstance> EntityInstanceGetter<in TEntity, TEntityInstance>(TEntity entity);

        #endregion

        #region Delegates

        /// <summary>
        /// Converts a TK into a T; CopyToArray writes it as TypeCreator&lt;T, TK&gt;, so there the
        /// list element type is the input.
        /// </summary>
        internal delegate T TypeCreator<in TK, out T>(TK type);

        #endregion

        #region Attribute Utility functions

        /// <summary>
        /// Returns the assembly's own attributes of type T, without inherited ones; a null assembly
        /// gives an empty array.
        /// </summary>
        internal static T[] GetAttributes<T>(Assembly assembly)
        {
            if (assembly != null)
            {
                return assembly.GetCustomAttributes(typeof(T), false) as T[];
            }

            return new T[0];
        }

        #endregion
    }
}
