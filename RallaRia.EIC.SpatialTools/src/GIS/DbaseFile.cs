/*
 * Reads dBase III table files record by record. The constructor opens the file read-only and
 * parses the header and field descriptors once. GetDataRow then seeks to a record by index and
 * decodes each field into a dictionary keyed by column name, using the .NET types worked out from
 * the header. The reader and the stream share one position that stays open across calls, so
 * consecutive rows need no seek. Close releases both, and no rows can be read after it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using RallaRia.Core;
namespace RallaRia.EIC.SpatialTools.GIS
{
	public class DbaseFile
	{
		/// <summary>
		/// Reads both the header and the records; its position is the state that GetDataRow checks
		/// before seeking.
		/// </summary>
		private BinaryReader _dbaseBinaryReader;

		private FileStream _dbaseFileStream;

		private DateTime _fileLastUpdateDate;

		private int _recordCount;

		/// <summary>
		/// Byte offset of the first record, as stored in the header.
		/// </summary>
		private short _headerLength;

		/// <summary>
		/// Bytes per record, including the one-byte deletion flag that starts each record.
		/// </summary>
		private short _recordLength;

		/// <summary>
		/// Chosen from the language driver byte and used only to decode character fields.
		/// </summary>
		private Encoding _fileEncoding;

		/// <summary>
		/// Derived from the header length, not read from the file.
		/// </summary>
		private int _numberOfColumns;

		private DbaseFieldDescriptor[] _dbaseColumns;

		/// <summary>
		/// Parses the header immediately, so a bad version byte or an unknown field type makes
		/// construction throw. The stream stays open until Close.
		/// </summary>
		public DbaseFile (string fileName)
		{
			if (!FileSystem.Current.FileExists (fileName)) {
				throw new FileNotFoundException (fileName);
			}
			this._dbaseFileStream = new FileStream (fileName, FileMode.Open, FileAccess.Read);
			this._dbaseBinaryReader = new BinaryReader (_dbaseFileStream);
			this.ReadDbaseHeader ();
		}

		/// <summary>
		/// Gets the row given by the offset
		/// </summary>
		/// <param name="i">Offset of the given table row</param>
		/// <returns>Row with the given offset</returns>
		[CLSCompliant (false)]
		public Dictionary<string, object> GetDataRow (uint i)
		{
			// A row that is out of range returns null, just as a deleted row does, so callers
			// cannot tell the two cases apart.
			if (i >= _recordCount) {
				return null;
			}

			// Record i starts at headerLength + i * recordLength. For example, with a header of 97
			// and records of 21 bytes, row 2 starts at byte 139. A seek happens only when the
			// reader is not already there, so reading rows in order skips it.
			if (_dbaseBinaryReader.BaseStream.Position != _headerLength + (long)i * _recordLength) {
				_dbaseBinaryReader.BaseStream.Seek (_headerLength + i * _recordLength, SeekOrigin.Begin);
			}

			// Reading the deletion flag also moves the reader onto the first field byte.
			if (_dbaseBinaryReader.ReadChar () == '*') {//Record is deleted
				return null;
			}

			// Fields are read in descriptor order because the reader moves straight through the
			// record, with no per-field seek. Every key is added as null first, so any field that
			// fails to parse stays null.
			Dictionary<string, object> dictionary = new Dictionary<string, object> (_dbaseColumns.Length);
			for (int j = 0; j < _numberOfColumns; j++) {
				dictionary.Add (_dbaseColumns [j].FieldName, null);
				byte[] array;
				string text, columnType;
				// The types are only those GetFieldType returns, plus the Int16, Int32 and Int64
				// that the header promotes them to, so each column matches a case.
				columnType = _dbaseColumns [j].FieldType.ToString ();
				switch (columnType) {
				case "System.String":
					array = _dbaseBinaryReader.ReadBytes (_dbaseColumns [j].Length);
					text = _fileEncoding.GetString (array);
					// Character fields are padded, so NULs and surrounding spaces are removed
					// after decoding.
					text = text.Replace ("\0", "").Trim ();
					dictionary [_dbaseColumns [j].FieldName] = text;
					break;
				case "System.Double":
					array = _dbaseBinaryReader.ReadBytes (_dbaseColumns [j].Length);
					// Numeric fields are right-aligned text padded with blanks. An all-blank field
					// fails to parse and stays null.
					text = Encoding.UTF7.GetString (array).Replace ("\0", "").Trim ();
					double result;
					// Numbers are parsed with the invariant culture, as dBase stores a dot as the
					// decimal separator.
					if (double.TryParse (text, NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out result)) {
						dictionary [_dbaseColumns [j].FieldName] = result;
					}
					break;
				case "System.Int16":
					array = _dbaseBinaryReader.ReadBytes (_dbaseColumns [j].Length);
					text = Encoding.UTF7.GetString (array).Replace ("\0", "").Trim ();
					short shortValue;
					if (short.TryParse (text, NumberStyles.Float, CultureInfo.CurrentCulture.NumberFormat, out shortValue)) {
						dictionary [_dbaseColumns [j].FieldName] = shortValue;
					}
					break;
				case "System.Int32":
					array = _dbaseBinaryReader.ReadBytes (_dbaseColumns [j].Length);
					text = Encoding.UTF7.GetString (array).Replace ("\0", "").Trim ();
					int intValue;
					if (int.TryParse (text, NumberStyles.Float, CultureInfo.CurrentCulture.NumberFormat, out intValue)) {
						dictionary [_dbaseColumns [j].FieldName] = intValue;
					}
					break;
				case "System.Int64":
					array = _dbaseBinaryReader.ReadBytes (_dbaseColumns [j].Length);
					text = Encoding.UTF7.GetString (array).Replace ("\0", "").Trim ();
					long longValue;
					if (long.TryParse (text, NumberStyles.Float, CultureInfo.CurrentCulture.NumberFormat, out longValue)) {
						dictionary [_dbaseColumns [j].FieldName] = longValue;
					}
					break;
				case "System.Single":
					array = _dbaseBinaryReader.ReadBytes (_dbaseColumns [j].Length);
					text = Encoding.UTF8.GetString (array);
					
					float floatValue;
					if (float.TryParse (text, NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out floatValue)) {
						dictionary [_dbaseColumns [j].FieldName] = floatValue;
					}
					break;
				case "System.Boolean":
					// A logical field is true only for T or Y, in either case. Any other
					// character, such as F, N or ?, yields false.
					char c = _dbaseBinaryReader.ReadChar ();
					bool logicalValue = c == 'T' || c == 't' || c == 'Y' || c == 'y';
					dictionary [_dbaseColumns [j].FieldName] = logicalValue;
					break;
				case "System.DateTime":
					// Dates are read as eight digits in year, month, day order. Blank or malformed
					// text leaves the value null.
					array = _dbaseBinaryReader.ReadBytes (8);
					text = Encoding.UTF7.GetString (array);
					DateTime dateValue;
					if (DateTime.TryParseExact (text, "yyyyMMdd", CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.None, out dateValue)) {
						dictionary [_dbaseColumns [j].FieldName] = dateValue;
					}
					break;
				case "System.Byte[]":
					// Binary fields are stored as raw bytes, with no decoding.
					array = _dbaseBinaryReader.ReadBytes (_dbaseColumns [j].Length);
					dictionary [_dbaseColumns [j].FieldName] = array;
					break;
				}
			}
			return dictionary;
		}

		public void Close ()
		{
			// Closing the BinaryReader also closes the underlying FileStream.
			_dbaseBinaryReader.Close ();
		}

		public DbaseFieldDescriptor[] DbaseFieldColumns {
			get {
				return _dbaseColumns;
			}
		}

		/// <summary>
		/// Reads the dBase III named .DBF file format: http://en.wikipedia.org/wiki/DBase
		/// </summary>
		private void ReadDbaseHeader ()
		{
			// Only the dBase III version byte is accepted; any other version throws before further
			// parsing.
			byte versionByte = _dbaseBinaryReader.ReadByte ();
			if (versionByte != 3) {
				throw new NotSupportedException ("Unsupported DBF File Type");
			}
			// The year is stored as an offset from 1900 in one byte, followed by one byte for the
			// month and one for the day.
			int year = (int)_dbaseBinaryReader.ReadByte () + 1900;
			int month = _dbaseFileStream.ReadByte ();
			int day = _dbaseFileStream.ReadByte ();
			_fileLastUpdateDate = new DateTime (year, month, day);
			// The BinaryReader reads these counts little-endian, which is the byte order dBase
			// uses.
			_recordCount = _dbaseBinaryReader.ReadInt32 ();
			_headerLength = _dbaseBinaryReader.ReadInt16 ();
			_recordLength = _dbaseBinaryReader.ReadInt16 ();
			// The header is a 32-byte block, plus 32 bytes for each field, plus a one-byte
			// terminator. With two fields the header length is 97, so (97 - 31) / 32 gives 2.
			_numberOfColumns = ((int)_headerLength - 31) / 32;
			if (_recordCount < 0) {
				throw new Exception ("invalid file record count");
			}
			// Byte 29 of the header holds the language driver ID.
			_dbaseBinaryReader.BaseStream.Seek (29L, SeekOrigin.Begin);
			byte dbaseLanguageID = _dbaseBinaryReader.ReadByte ();
			_fileEncoding = GetEncoding (dbaseLanguageID);
			// Field descriptors start at byte 32, straight after the fixed header block.
			_dbaseBinaryReader.BaseStream.Seek (32L, SeekOrigin.Begin);
			_dbaseColumns = new DbaseFieldDescriptor[_numberOfColumns];
			for (int i = 0; i < _numberOfColumns; i++) {
				_dbaseColumns [i] = new DbaseFieldDescriptor ();
				// Each descriptor takes 32 bytes: an 11-byte name, a type letter, a 4-byte
				// address, a length byte and a decimals byte, followed by the 14 bytes skipped
				// below.
				string fieldName = Encoding.UTF7.GetString (_dbaseBinaryReader.ReadBytes (11));
				_dbaseColumns [i].FieldName = fieldName.Replace ("\0", "").Trim ();
				_dbaseColumns [i].FieldType = GetFieldType (_dbaseBinaryReader.ReadChar ());
				_dbaseColumns [i].Address = _dbaseBinaryReader.ReadInt32 ();
				int fieldLength = (int)_dbaseBinaryReader.ReadByte ();
				if (_dbaseColumns [i].Length < 0) {
					fieldLength += 256;
				}
				
				_dbaseColumns [i].Length = fieldLength;
				_dbaseColumns [i].Decimals = _dbaseBinaryReader.ReadByte ();
				_dbaseBinaryReader.BaseStream.Seek (14L, SeekOrigin.Current);
				// Numeric fields with no decimals become integers sized by their width. N(2,0)
				// becomes short, N(4,0) becomes int and N(10,0) becomes long, while N(10,2) stays
				// double.
				if (_dbaseColumns [i].FieldType == typeof(double) && _dbaseColumns [i].Decimals == 0) {
					if (_dbaseColumns [i].Length <= 2) {
						_dbaseColumns [i].FieldType = typeof(short);
					} else if (_dbaseColumns [i].Length <= 4) {
						_dbaseColumns [i].FieldType = typeof(int);
					} else {
						_dbaseColumns [i].FieldType = typeof(long);
					}
				}
			}
		}

		/// <summary>
		/// Maps the language driver byte to a code page. Zero and any unlisted value fall back to
		/// UTF-7.
		/// </summary>
		private Encoding GetEncoding (byte dbaseLanguageID)
		{
			switch (dbaseLanguageID) {
			case 1:
				return Encoding.GetEncoding (437);
			case 2:
				return Encoding.GetEncoding (850);
			case 3:
				return Encoding.GetEncoding (1252);
			case 4:
				return Encoding.GetEncoding (10000);
			case 100:
				return Encoding.GetEncoding (852);
			case 101:
				return Encoding.GetEncoding (866);
			case 102:
				return Encoding.GetEncoding (865);
			case 103:
				return Encoding.GetEncoding (861);
			case 104:
				return Encoding.GetEncoding (895);
			case 105:
				return Encoding.GetEncoding (620);
			case 106:
				return Encoding.GetEncoding (737);
			case 107:
				return Encoding.GetEncoding (857);
			case 150:
				return Encoding.GetEncoding (10007);
			case 151:
				return Encoding.GetEncoding (10029);
			case 152:
				return Encoding.GetEncoding (10006);
			case 200:
				return Encoding.GetEncoding (1250);
			case 201:
				return Encoding.GetEncoding (1251);
			case 202:
				return Encoding.GetEncoding (1254);
			case 203:
				return Encoding.GetEncoding (1253);
			case 122:
				return Encoding.GetEncoding (936);
			case 123:
				return Encoding.GetEncoding (932);
			case 124:
				return Encoding.GetEncoding (874);
			case 125:
				return Encoding.GetEncoding (1255);
			case 126:
				return Encoding.GetEncoding (1256);
			case 121:
				return Encoding.GetEncoding (949);
			case 120:
				return Encoding.GetEncoding (950);
			case 0:
				return Encoding.UTF7;
			}
			return Encoding.UTF7;
		}

		/// <summary>
		/// Any type letter not listed here, such as M, throws, and that makes the whole file
		/// unreadable.
		/// </summary>
		private Type GetFieldType (char type)
		{
			switch (type) {
			case 'L':
				return typeof(bool);
			case 'C':
				return typeof(string);
			case 'D':
				return typeof(DateTime);
			case 'N':
				return typeof(double);
			case 'F':
				return typeof(float);
			case 'B':
				return typeof(byte[]);
			}
			throw new NotSupportedException ("invalid column");
		}
	}
}
