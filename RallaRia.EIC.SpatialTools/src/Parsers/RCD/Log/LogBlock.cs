/*
 * Reads blocks of rows from a binary log stream, with little-endian type codes and masks. A
 * LogBlock reads its header when constructed and remembers where the rows begin. Each access to
 * DefinitionRow or DataRows moves the shared stream back to that point and builds a new iterator.
 * The static Skip walks a block without decoding any values: it counts data rows and works out
 * each row's byte length from the definition row's column types and mask bits. Data rows decode
 * delta columns relative to the previous row's values, and reuse the previous row's mask maps when
 * the mask bytes are unchanged.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.IO;
using Jac = RallaRia.Core;
using Jai = RallaRia.Core.IO;
using Jau = RallaRia.Core.Util;
#endregion

namespace RallaRia.EIC.SpatialTools.Parsers.RCD.Log
{
	/// <summary>
	/// Represents a block of rows within a log file.
	/// </summary>
	public class LogBlock
	{
		/// <summary>
		/// Stream position just after the header, where the first row starts; CreateIterator
		/// rewinds to it.
		/// </summary>
		private long _startPos;
		/// <summary>
		/// Stream position where this block ends; it bounds the iterator.
		/// </summary>
		private long _endPos;
		
		// Header
		private LogBlockHeader _header;
		
		// Iteration stuff
		private Stream _stream;
		
		/// <summary>
		/// The header is read at once from the current position, so the stream must already sit at
		/// the block's start. Afterwards the stream sits just past the header.
		/// </summary>
		public LogBlock (Stream stream, long endPos)
		{
			Init(stream, endPos, LogFileParser.CreateReader(stream));
		}
		
		public LogBlockDefRow DefinitionRow
		{
			get
			{
				// Builds a fresh iterator and advances it once, so the definition row is read anew
				// on every get, and the shared stream position moves.
				var iterator = CreateIterator();
				iterator.MoveNext();
				return iterator.DefinitionRow;
			}
		}
		
		public LogBlockDataRowIterator DataRows
		{
			get
			{
				// Every get rewinds the shared stream to _startPos, so an iterator obtained
				// earlier from this block will find the position changed under it.
				return CreateIterator();
			}
		}
		
		#region Static
		// Return the number of data rows
		internal static int Skip(Stream stream, long endPos)
		{
			// Only data rows are counted; definition, redefinition and final rows are consumed
			// without adding to the count.
			int dataRows = 0;
			
			bool finalRowExists = false;
			bool firstRow = true;
			
			// Header
			var header = new LogBlockHeader(LogFileParser.CreateReader(stream));
			// Starts as an empty definition row, so a redefinition or data row that comes before
			// any definition row is skipped using an empty column list.
			LogBlockDefRow lastDefRow = new LogBlockDefRow();
			
			// Run datarows
			try
			{
				// Stops at the first final row or at endPos, whichever comes first.
				while (!finalRowExists && stream.Position < endPos)
				{
					// Check the type first
					var enumType = Jau.StreamUtil.ExtractInt16(stream, Jai.Endian.Little);
					// Each row begins with a 16-bit little-endian type code, read before the row
					// body.
					switch((LogBlockRowType) enumType)
					{
						case LogBlockRowType.Definition:
							// A definition row is accepted only as the block's first row. The
							// resulting InvalidDataException is not caught below and reaches the
							// caller.
							if (!firstRow)
							{
								// throw new exception
								throw new InvalidDataException(SpatialTools.RcdLogDefRowNotFirstError);
							}
							
							// Create the definition row
							lastDefRow = new LogBlockDefRow(header, stream, false);
							break;
						case LogBlockRowType.Redefinition:
							LogBlockRedefRow.Skip(lastDefRow, stream);
							break;
						case LogBlockRowType.Data:
							// Increment the dataRow counter
							dataRows++;
							
							// Create and skip
							LogBlockDataRow.Skip(lastDefRow, stream);
							break;
						case LogBlockRowType.Final:
							finalRowExists = true;
							break;
						default:
							// An unknown type code is raised as EndOfStreamException, so the catch
							// below ends the block quietly and returns the rows counted so far.
							throw new EndOfStreamException(string.Format(SpatialTools.InvalidEnumeratedTypeErrorFmt, enumType));
					}
					
					// Cleared after every row of any type, so only the very first row may be a
					// definition row.
					firstRow = false;
				}
			}
			catch(EndOfStreamException)
			{
				// Jumps to the block's end, so the caller can carry on with the next block even
				// after a truncated or unreadable block.
				stream.Position = endPos;
			}
			
			return dataRows;
		}
		#endregion
		
		#region Private
		private void Init(Stream stream, long endPos, Jac.IO.JdBinaryReader reader)
		{
			_stream = stream;
			
			_endPos = endPos;
			
			// Header
			_header = new LogBlockHeader(reader);
			// The reader wraps the same stream, so its position after the header is where the rows
			// start.
			_startPos = reader.BaseStream.Position;
		}
		
		// Creates a new datarow iterator
		private LogBlockDataRowIterator CreateIterator()
		{
			_stream.Position = _startPos;
			return new LogBlockDataRowIterator(_stream, _header, _endPos);
		}
		#endregion
	}
	
	
	
	
	/// <summary>
	/// Represents all base column information needed in both Data and Definition rows
	/// </summary>
	public abstract class LogBlockCol
	{
		/// <summary>
		/// Set by the constructor and never changed afterwards.
		/// </summary>
		private readonly bool _isNull;
		
		protected LogBlockCol(bool isNull)
		{
			_isNull = isNull;
		}
		
		/// <summary>
		/// If this is true, then this column in row is undefined. This is different then a null value.
		/// Null values are known, whereas columns with IsNull == true are not known at this time.
		/// </summary>
		public bool IsNull
		{ get { return _isNull; } }
	}
	
	
	
	
	/// <summary>
	/// Represents the column attribute of a definition row.
	/// </summary>
	public abstract class LogBlockDefCol : LogBlockCol
	{
		LogBlockColType _type;
		string _name;
		bool _infrequentlyChanging;
		int _index;
		
		/// <summary>
		/// A column built without a reader counts as not yet known, so IsNull is true.
		/// </summary>
		protected LogBlockDefCol() : base(true)
		{
		}
		
		protected LogBlockDefCol(int index, LogBlockColType type, Jac.IO.JdBinaryReader reader, System.Text.Encoding encoding) : base(false)
		{
			Init(index, type, reader, encoding);
		}
		
		/// <summary>
		/// Looks up this column's index in the maps passed to SetMaskMaps, so SetMaskMaps must have
		/// been called first.
		/// </summary>
		public bool IsNullBitSet
		{ get { return _nullMaskMap[_index]; } }
		public bool IsDuplicateBitSet
		{ get { return _duplicateMaskMap[_index]; } }
		public bool IsRedefinedBitSet
		{ get { return _redefinitionMaskMap[_index]; } }
		
		public LogBlockColType ColumnType
		{ get { return _type; } }
		
		public int Index
		{ get { return _index; } }
		
		public string Name
		{ get { return _name; } }
		
		public bool InfrequentlyChanging
		{ get { return _infrequentlyChanging; } }
		
		#region Private
		private Dictionary<int, bool> _nullMaskMap;
		private Dictionary<int, bool> _duplicateMaskMap;
		private Dictionary<int, bool> _redefinitionMaskMap;
		
		
		/// <summary>
		/// The same column objects are shared by every row of a definition. Each data row's Init or
		/// Skip overwrites these maps, so the Is*BitSet properties describe the row that was read
		/// or skipped most recently.
		/// </summary>
		internal void SetMaskMaps(
			Dictionary<int, bool> nullMaskMap,
			Dictionary<int, bool> duplicateMaskMap,
			Dictionary<int, bool> redefinitionMaskMap)
		{
			_nullMaskMap = nullMaskMap;
			_duplicateMaskMap = duplicateMaskMap;
			_redefinitionMaskMap = redefinitionMaskMap;
		}
		
		
		// Skip over this column in the stream
		protected static void Skip(Stream stream)
		{
			// Seek to the desired location of the column
			stream.Seek(2, SeekOrigin.Current);
			// Column layout on disk: two bytes, a 16-bit name length, the name bytes, then one
			// boolean byte. This matches the reads in Init.
			int strLen = Jau.StreamUtil.ExtractInt16(stream, Jai.Endian.Little);
			stream.Seek(strLen, SeekOrigin.Current);
			stream.Seek(1, SeekOrigin.Current);
		}
		private void Init(int index, LogBlockColType type, Jac.IO.JdBinaryReader reader, System.Text.Encoding encoding)
		{
			if(reader == null)
				throw new ArgumentNullException("reader");
			_index = index;
			_type = type;
			
			// Extract name string
			int strLen = reader.ReadInt16();
			strLen = reader.ReadInt16();
			_name = encoding.GetString(reader.ReadBytes(strLen));
			
			// Extract bool
			_infrequentlyChanging = reader.ReadBoolean();
		}
		#endregion
	}
	
	
	
	
	/// <summary>Represents a choice column type in a definition row.</summary>
	public class LogBlockChoiceDefCol : LogBlockDefCol
	{
		private readonly List<string> _choices = new List<string>();
		
		public LogBlockChoiceDefCol(int index, Jac.IO.JdBinaryReader reader, System.Text.Encoding encoding) : base(index, LogBlockColType.Choice, reader, encoding)
		{
			Init(reader, encoding);
		}
		
		public IList<string> Choices
		{ get { return _choices.AsReadOnly(); } }

		// Skip over this column in the stream
		internal static void Skip(Stream stream)
		{
			// The base column fields come first, then a 16-bit choice count, which is skipped,
			// then the 16-bit byte length of the string table. For Skip to stay aligned with Init,
			// that length must cover each string's 2-byte length prefix as well as its bytes.
			LogBlockDefCol.Skip(stream);
			
			// Seek to the start of the choice string table
			stream.Seek(2, SeekOrigin.Current);
			int strTableLen = Jau.StreamUtil.ExtractInt16(stream, Jai.Endian.Little);
			
			// Skip over the string table
			stream.Seek(strTableLen, SeekOrigin.Current);
		}
		
		private void Init(Jac.IO.JdBinaryReader reader, System.Text.Encoding encoding)
		{
			if(reader == null)
				throw new ArgumentNullException("reader");
			
			// Extract number of choices and total string length
			int choices = reader.ReadInt16();	// Unsigned
			// The total string length is read only to move past it; the strings themselves are
			// located by their own prefixes.
			reader.ReadInt16(); // stringLength		// Unsigned
			
			// Loop over the choice strings and create strings
			for(int i = 0; i < choices; i++)
			{
				// Each choice string is stored with a 16-bit length prefix in front of its bytes.
				int strLen = reader.ReadInt16(); // Unsigned
				byte[] strBuffer = reader.ReadBytes(strLen);
				_choices.Add(encoding.GetString(strBuffer));
			}
		}
	}
	
	
	
	
	/// <summary>
	/// Represents a Column within a redefinition row.
	/// </summary>
	public abstract class LogBlockRedefCol : LogBlockCol
	{
		private LogBlockRedefType _redefType;
		private LogBlockColType _colType;
		private int _colLength;
		
		/// <summary>
		/// _redefType still has its default value here, so an unknown column gets the default
		/// redefinition type.
		/// </summary>
		protected LogBlockRedefCol(LogBlockColType colType) : base(true)
		{
			Init(_redefType, colType);
		}
		
		protected LogBlockRedefCol(LogBlockRedefType redefType, LogBlockColType colType, Jac.IO.JdBinaryReader reader, System.Text.Encoding encoding) : base(false)
		{
			Init(redefType, colType, reader, encoding);
		}
		
		protected LogBlockRedefCol(LogBlockRedefType redefType, LogBlockColType colType, Stream stream, System.Text.Encoding encoding, bool skip) : base(false)
		{
			// In skip mode only the column's bytes are passed over; the type fields keep their
			// defaults.
			if(skip)
			{
				Skip(stream);
				return;
			}
			Init(redefType, colType, LogFileParser.CreateReader(stream), encoding);
		}
		
		public LogBlockRedefType RedefinitionType
		{ get { return _redefType; } }
		
		// Skip over this column in the stream
		internal static void Skip(Stream stream)
		{
			// A base redefinition column takes 2 bytes on disk: the 16-bit length that Init reads.
			stream.Seek(2, SeekOrigin.Current);
		}
		private void Init(LogBlockRedefType redefType, LogBlockColType colType)
		{
			_redefType = redefType;
			_colType = colType;
		}
		
		private void Init(LogBlockRedefType redefType, LogBlockColType colType, Jac.IO.JdBinaryReader reader, System.Text.Encoding encoding)
		{
			if(reader == null)
				throw new ArgumentNullException("reader");
			
			Init(redefType, colType);
			
			_colLength = reader.ReadInt16();
		}
	}
	
	
	
	
	/// <summary>Represents a choice column within a redefinition row.</summary>
	public class LogBlockChoiceRedefCol : LogBlockRedefCol
	{
		public LogBlockChoiceRedefCol() : base(LogBlockColType.Choice)
		{
		}
		
		public LogBlockChoiceRedefCol(LogBlockRedefType redefType, Jac.IO.JdBinaryReader reader, System.Text.Encoding encoding) : base(redefType, LogBlockColType.Choice, reader, encoding)
		{
			Init(reader, encoding);
		}
		
		public short BaseChoice
		{ get; private set; }

		// Skip over this column in the stream
		internal static void Skip(Stream stream)
		{
			// A choice redefinition takes 4 bytes: the base 2-byte length, then a 2-byte base
			// choice.
			LogBlockRedefCol.Skip(stream);
			stream.Seek(2, SeekOrigin.Current);
		}
		private void Init(Jac.IO.JdBinaryReader reader, System.Text.Encoding encoding)
		{
			BaseChoice = reader.ReadInt16(); //Signed
		}
	}
	
	
	
	
	/// <summary>Represents a Row in either the defintiion, redefinition, data, or final
	/// types of rows.
	/// </summary>
	public abstract class LogBlockRow
	{
		LogBlockRowType _type;
		
		protected LogBlockRow()
		{
			_type = LogBlockRowType.Undefined;
		}
		
		protected LogBlockRow(LogBlockRowType type, Jac.IO.JdBinaryReader reader, System.Text.Encoding encoding)
		{
			Init(type, reader, encoding);
		}
		/// <summary>
		/// With skip set, only the type is recorded and no bytes are consumed.
		/// </summary>
		protected LogBlockRow(LogBlockRowType type, Stream stream, System.Text.Encoding encoding, bool skip)
		{
			if(skip)
			{
				_type = type;
				return;
			}
			
			Init(type, LogFileParser.CreateReader(stream), encoding);
		}
		
		/// <summary>
		/// The type code has already been read by the caller, so nothing is read from the stream
		/// here.
		/// </summary>
		private void Init(LogBlockRowType type, Jac.IO.JdBinaryReader reader, System.Text.Encoding encoding)
		{
			if(reader == null)
				throw new ArgumentNullException("reader");
			
			_type = type;
			// NOTE: We've already read the type in order to get info about what the row is
		}

		// Skip over this column in the stream
		protected static void Skip(Stream stream)
		{
			// Do nothing, we don't need to know the type right now, we've already read it
		}
	}
	
	
	
	
	/// <summary>
	/// Represents a DataRow in any given Log Block.
	/// </summary>
	public class LogBlockDataRow : LogBlockRow
	{
		/// <summary>
		/// The definition row supplies the column layout, the mask length and the previous row.
		/// </summary>
		private LogBlockDefRow _definitionRow;
		/// <summary>
		/// One slot per definition column. It holds a double, a string or null.
		/// </summary>
		private object[] _dataArray;
		
		private Dictionary<int, bool> _nullMaskMap;
		private Dictionary<int, bool> _duplicateMaskMap;
		private Dictionary<int, bool> _redefinitionMaskMap;
		
		private byte[] _nullMask;
		private byte[] _duplicateMask;
		private byte[] _redefinitionMask;
		
		public LogBlockDataRow(LogBlockDefRow defRow, Jac.IO.JdBinaryReader reader, System.Text.Encoding encoding) : base(LogBlockRowType.Data, reader, encoding)
		{
			Init(defRow, reader);
		}
		
		public IList<LogBlockDefCol> Columns
		{ get { return _definitionRow.Columns; } }
		
		/// <summary>
		/// Taken from the boolean byte that follows the row type.
		/// </summary>
		public bool RedefinitionIsNext
		{ get; private set; }
		
		/// <summary>
		/// A null, redefined or unknown value comes back as 0 and cannot be told apart from a
		/// stored zero. A slot holding a choice string throws InvalidCastException.
		/// </summary>
		public double GetDouble(string colName)
		{
			return GetValidDouble(this[_definitionRow.GetColumn(colName).Index]);
		}
		
		public double GetDouble(int colIndex)
		{
			return GetValidDouble(this[colIndex]);
		}
		
		public string GetString(string colName)
		{
			return GetValidString(this[_definitionRow.GetColumn(colName).Index]);
		}
		
		public string GetString(int colIndex)
		{
			return GetValidString(this[colIndex]);
		}
		#region Private
		
		// Readonly value after row has been initiumerated.
		internal object this[int colIndex]
		{
			// Values are filled in by Init; the setter is internal only.
			get { return _dataArray[colIndex]; }
			set { _dataArray[colIndex] = value; }
		}

		// Skip over this column in the stream
		internal static void Skip(LogBlockDefRow defRow, Stream stream)
		{
			// Data row layout: a 1-byte flag, then the null, duplicate and redefinition masks of
			// MaskLen bytes each, then the column payload.
			LogBlockRow.Skip(stream);	// Type
			stream.Seek(1, SeekOrigin.Current);
			
			// Read the null mask
			byte[] nullMask = Jau.StreamUtil.ExtractBytes(stream, 0, defRow.MaskLen);
			// Read the duplicate mask
			byte[] dupMask = Jau.StreamUtil.ExtractBytes(stream, 0, defRow.MaskLen);
			// Read the redefinition mask
			byte[] redefMask = Jau.StreamUtil.ExtractBytes(stream, 0, defRow.MaskLen);
			
			// No previous masks are passed, so Skip always builds fresh maps.
			var nullMaskMap = GetMaskMap(nullMask, null, null);
			var dupMaskMap = GetMaskMap(dupMask, null, null);
			var redefMaskMap = GetMaskMap(redefMask, null, null);
			
			// Get count of byte length of this row
			int byteCount = 0;
			for(var colIndex = 0; colIndex < defRow.Columns.Count; colIndex++)
			{
				var current = defRow.Columns[colIndex];
				
				// This overwrites the shared columns' maps as a side effect, the same as Init
				// does.
				current.SetMaskMaps(nullMaskMap, dupMaskMap, redefMaskMap);
				// A column flagged as null, duplicate or redefined has no bytes in the payload.
				if(current.IsNullBitSet || current.IsDuplicateBitSet || current.IsRedefinedBitSet)
				{
					continue;
				}
				
				switch(current.ColumnType)
				{
					// Sizes are Delta8 1, Choice and Delta16 2, Delta32 4 and Double 8 bytes. For
					// example, Delta16, Double and Delta8 with internal logging on gives 2+8+1
					// plus 8 for each of the two delta columns, so 27 bytes.
					case LogBlockColType.Delta8:
						byteCount += sizeof(sbyte);
						break;
					
					case LogBlockColType.Choice:
					case LogBlockColType.Delta16:
						byteCount += sizeof(short);
						break;
					
					case LogBlockColType.Delta32:
						byteCount += sizeof(int);
						break;
					
					case LogBlockColType.Double:
						byteCount += sizeof(double);
						break;
					
					default:
						throw new NotSupportedException(current.ColumnType.ToString());
				}
				
				// With internal logging, every delta column carries an extra 8-byte double after
				// its value.
				if(defRow.Header.InternalLogging && ColHasInternalData(current.ColumnType))
				{
					byteCount += sizeof(double);
				}
			}
			
			stream.Seek(byteCount, SeekOrigin.Current);
		}
		
		
		private void Init(LogBlockDefRow defRow, Jac.IO.JdBinaryReader reader)
		{
			// The previous row supplies duplicated values and the base for delta decoding.
			var previousRow = defRow.PreviousRow;
			var defColumns = defRow.Columns;
			
			_dataArray = new object[defColumns.Count];
			_definitionRow = defRow;
			
			RedefinitionIsNext = reader.ReadBoolean();
			
			// Set masks
			_nullMask = reader.ReadBytes(defRow.MaskLen);
			_duplicateMask = reader.ReadBytes(defRow.MaskLen);
			_redefinitionMask = reader.ReadBytes(defRow.MaskLen);
			
			// Create mask maps
			InitializeMaskMaps(previousRow);
			
			// For all columns, set the column member
			for(int colIndex = 0; colIndex < defColumns.Count; colIndex++)
			{
				var current = defColumns[colIndex];
				current.SetMaskMaps(_nullMaskMap, _duplicateMaskMap, _redefinitionMaskMap);
				
				// Null and redefined columns both store null, and they consume no payload bytes.
				if(current.IsNullBitSet)
				{
					_dataArray[colIndex] = null;
					continue;
				}
				if(current.IsRedefinedBitSet)
				{
					_dataArray[colIndex] = null;
					continue;
				}
				if(current.IsDuplicateBitSet)
				{
					if(previousRow != null)
					{
						// A duplicate copies the previous row's decoded value from the same column
						// index.
						_dataArray[colIndex] = previousRow[colIndex];
						continue;
					}
					
					// Error: Prev row was not defined and was
					// needed to set this one's duplicate bit
					throw new InvalidDataException(SpatialTools.RcdLogPrevRowNotDefinedError);
				}
				
				// A delta column decodes as raw * precision + base. The base is the previous row's
				// decoded value, or the column's BaseValue for the first row. For example, with
				// precision 0.01 and a previous value of 12.5, a Delta16 raw value of -30 gives
				// 12.2.
				double baseValue = 0, precision = 0;
				var current_d = current as LogBlockDeltaDefCol;
				if(current_d != null)
				{
					precision = current_d.Precision;
					// If the previous row held null at this column, GetDouble yields 0, so the
					// delta is applied to 0.
					baseValue = (previousRow != null) ? previousRow.GetDouble(colIndex) : current_d.BaseValue;
				}
				
				switch(current.ColumnType)
				{
					case LogBlockColType.Delta8:
						sbyte int8 = reader.ReadSByte();
						baseValue = ((double)int8) * precision + baseValue;
						_dataArray[colIndex] = baseValue;
						break;
					
					case LogBlockColType.Delta16:
						short int16 = reader.ReadInt16();
						baseValue = ((double)int16) * precision + baseValue;
						_dataArray[colIndex] = baseValue;
						break;
					
					case LogBlockColType.Delta32:
						int int32 = reader.ReadInt32();
						baseValue = ((double)int32) * precision + baseValue;
						_dataArray[colIndex] = baseValue;
						break;
					
					case LogBlockColType.Double:
						_dataArray[colIndex] = reader.ReadDouble();
						break;
					
					case LogBlockColType.Choice:
						int choice = reader.ReadInt16();
						// An index outside the choice list yields an empty string rather than an
						// exception.
						if(choice < 0 || choice >= (current as LogBlockChoiceDefCol).Choices.Count)
							_dataArray[colIndex] = "";
						else
							_dataArray[colIndex] = (current as LogBlockChoiceDefCol).Choices[choice];
						break;
					default:
						throw new InvalidDataException(current.ColumnType.ToString());
				}
				
				if(defRow.Header.InternalLogging && ColHasInternalData(current.ColumnType))
				{
					// The internal-logging double is read only to move past it and is thrown away.
					reader.ReadDouble();
				}
			}
		}

		/// <summary>
		/// When the mask bytes equal the previous row's, that row's dictionary is reused by
		/// reference instead of being rebuilt.
		/// </summary>
		private void InitializeMaskMaps(LogBlockDataRow previousRow)
		{
			if(previousRow == null)
			{
				_nullMaskMap = GetMaskMap(_nullMask, null, null);
				_duplicateMaskMap = GetMaskMap(_duplicateMask, null, null);
				_redefinitionMaskMap = GetMaskMap(_redefinitionMask, null, null);
				return;
			}

			_nullMaskMap = GetMaskMap(_nullMask, previousRow._nullMask, previousRow._nullMaskMap);
			_duplicateMaskMap = GetMaskMap(_duplicateMask, previousRow._duplicateMask, previousRow._duplicateMaskMap);
			_redefinitionMaskMap = GetMaskMap(_redefinitionMask, previousRow._redefinitionMask, previousRow._redefinitionMaskMap);
		}
		
		/// <summary>
		/// Bit i of mask byte j (least significant bit first) maps to column j*8+i. For example,
		/// the mask {0x05} marks columns 0 and 2 true and columns 1 and 3 to 7 false.
		/// </summary>
		private static Dictionary<int, bool> GetMaskMap(byte[] mask, byte[] previousMask, Dictionary<int, bool> previousMaskMap)
		{
			// A previousMask of null never equals a mask read from the stream, so the first row
			// always gets a new map.
			if(AreEqual(mask, previousMask))
				return previousMaskMap;
			
			var maskMap = new Dictionary<int, bool>();
			for(int maskIndex = 0; maskIndex < mask.Length; maskIndex++)
			{
				for(int shiftIndex = 0; shiftIndex < 8; shiftIndex++)
				{
					int index = (maskIndex * 8) + shiftIndex;
					
					// Does bit exist?
					bool bit = ((mask[maskIndex] >> shiftIndex) & 1) != 0;
					
					// Set mask map
					maskMap[index] = bit;
				}
			}
			return maskMap;
		}
		
		private static bool AreEqual(byte[] lhs, byte[] rhs)
		{
			// Two null arrays count as equal; one null array counts as unequal.
			if(lhs == null && rhs == null)
				return true;
			if(lhs == null || rhs == null)
				return false;
			if(lhs.Length != rhs.Length)
				return false;
			return AreEqual(lhs, 0, rhs, 0, lhs.Length);
		}
		private static bool AreEqual(byte[] lhs, int indexLhs, byte[] rhs, int indexRhs, int length)
		{
			if(lhs == null && rhs == null)
				return true;
			if(lhs == null || rhs == null)
				return false;
			// A range that runs past either array returns false instead of throwing.
			try
			{
				for(int index = 0; index < length; index++)
				{
					if(lhs[indexLhs + index] != rhs[indexRhs + index])
						return false;
				}
			}
			catch(IndexOutOfRangeException)
			{
				return false;
			}
			return true;
		}
		
		
		/// <summary>
		/// Only delta columns carry the extra internal-logging double; Double and Choice columns do
		/// not.
		/// </summary>
		private static bool ColHasInternalData(LogBlockColType type)
		{
			return type == LogBlockColType.Delta16 ||
				type == LogBlockColType.Delta32 ||
				type == LogBlockColType.Delta8;
		}
		
		
		
		private static double GetValidDouble(object obj)
		{
			// A missing value reads as 0.
			if(obj == null)
				return 0;
			return (double) obj;
		}
		
		private static string GetValidString(object obj)
		{
			if(obj == null)
				return null;
			return (string) obj;
		}
		#endregion
	}
}
