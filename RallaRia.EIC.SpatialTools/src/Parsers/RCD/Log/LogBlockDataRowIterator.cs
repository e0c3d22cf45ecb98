using System;
using System.IO;
using System.Collections.Generic;
using RallaRia.Core.IO;

namespace RallaRia.EIC.SpatialTools.Parsers.RCD.Log
{
	/// <summary>
	/// Iterates log block rows from a specified stream.  The stream
	/// is assumed to be positioned immediately before the definition row.
	/// </summary>
	public sealed class LogBlockDataRowIterator : IEnumerator<LogBlockDataRow>, IEnumerable<LogBlockDataRow>, ICloneable
	{
		bool _disposed;
		bool _isFinal;
		readonly bool _ownsStream;
		readonly Stream _stream;
		readonly long _startPos;	 // starting position of definition block
		readonly long _endPos;		 // ending position of definition block
		readonly LogBlockHeader _header;
		LogBlockDefRow _defRow;
		LogBlockDataRow _current;

		/// <param name="stream">Stream to parse for data rows.</param>
		/// <param name="header">Log block header associated with documents.</param>
		/// <param name="endPos">Ending position to enumerate data rows.</param>
		/// <param name="ownsStream">Whether this object owns the underlying stream.</param>
		public LogBlockDataRowIterator(Stream stream, LogBlockHeader header, long endPos, bool ownsStream)
		{
			_stream = stream;
			_ownsStream = ownsStream;
			_header = header;
			// Reset returns here, so construct the iterator only when the stream is at the
			// definition row.
			_startPos = stream.Position;
			_endPos = endPos;
		}

		/// <param name="stream">Stream to parse for data rows.</param>
		/// <param name="header">Log block header associated with documents.</param>
		/// <param name="endPos">Ending position to enumerate data rows.</param>
		public LogBlockDataRowIterator(Stream stream, LogBlockHeader header, long endPos) : this(stream, header, endPos, false)
		{
		}

		/// <summary>
		/// Object's finalizer.
		/// </summary>
		~LogBlockDataRowIterator()
		{
			Dispose(false);
		}

		public LogBlockDefRow DefinitionRow
		{
			get {return _defRow;}
		}

		#region IEnumerator<LogBlockDataRow> Members

		/// <summary>
		/// Returns the row of the log data at which the stream is current.
		/// This requires MoveNext() to be called at least once.
		/// </summary>
		public LogBlockDataRow Current
		{
			get {return _current;}
		}

		object System.Collections.IEnumerator.Current
		{
			get {return Current;}
		}

		public IEnumerator<LogBlockDataRow> GetEnumerator()
		{
			// Enumerating twice shares one stream position, so call Reset or Clone first.
			return this;
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Advances the stream to the next data row of the log block.
		/// </summary>
		/// <returns>Whether the position of the stream can be moved at data row.</returns>
		public bool MoveNext()
		{
			if(!_isFinal)
			{
				try
				{
					JdBinaryReader reader = LogFileParser.CreateReader(_stream);
					bool isDone = false;

					// Reading continues past a definition row, and past a data row flagged
					// RedefinitionIsNext, so each call stops on a data row, a redefinition, the
					// final row or the end position.
					while(!isDone && (_stream.Position < _endPos))
					{
						LogBlockRowType rowType;

						rowType = (LogBlockRowType)(reader.ReadInt16());

						switch(rowType)
						{
							case LogBlockRowType.Definition:
							if(_defRow != null)
								throw new InvalidDataException(SpatialTools.RcdLogDefRowAlreadyDefinedError);

								_defRow = new LogBlockDefRow(_header, reader);
								_current = null;
								break;

							case LogBlockRowType.Redefinition:
								ProcessInfrequentlyChangingColumns(_defRow,
									new LogBlockRedefRow(_defRow, reader));
								isDone = true;
								break;

							case LogBlockRowType.Data:
								// PreviousRow is set before the new row is built, so the
								// definition row holds the prior row while the new one is read.
								_defRow.PreviousRow = _current;
								_current = new LogBlockDataRow(_defRow, reader, _defRow.Header.Encoding);
								_defRow.CurrentRow = _current;
								// When a redefinition follows, this row is returned only after
								// that redefinition has been applied.
								isDone =  !_current.RedefinitionIsNext;
								break;

							case LogBlockRowType.Final:
								_current = null;
								_isFinal = true;
								isDone = true;
								break;

							default:
								// An unknown row type is reported as corrupt data.
								throw new InvalidDataException(string.Format(
									SpatialTools.InvalidEnumeratedTypeErrorFmt, rowType));
						}
					}
				}
				catch(EndOfStreamException)
				{
						return false;
				}
			}	// if(!_isFinal)

			if (_stream.Position >= _endPos)
				return false;

			return (!_isFinal);
		}

		public void Reset()
		{
			// Clearing _defRow is required; otherwise re-reading the definition row would throw as
			// already defined.
			_stream.Seek(_startPos, SeekOrigin.Begin);
			_defRow = null;
			_current = null;
			_isFinal = false;
		}

		public object Clone() 
		{
			// The copy shares the same stream and definition row.
			return this.MemberwiseClone();
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		void Dispose(bool disposing)
		{
			if(!_disposed)
			{
				// A stream this object owns is also closed on the finalizer path.
				if (_ownsStream && _stream != null)
					_stream.Close();

				_disposed = true;
			}
		}

		static void ProcessInfrequentlyChangingColumns(LogBlockDefRow defRow, LogBlockRedefRow reDefRow)
		{
			// Carried-forward values have no row to go into until a data row has been read.
			if(defRow.CurrentRow == null)
				return;

			for(int i = 0; i < defRow.Columns.Count; ++i)
			{
				LogBlockDefCol defCol = defRow.Columns[i];

				if(defCol.IsNullBitSet &&
					defCol.InfrequentlyChanging &&
					!reDefRow.Columns[i].IsNull)
				{
					object buffer;

					switch(reDefRow.Columns[i].RedefinitionType)
					{
						case LogBlockRedefType.Choice:
						LogBlockChoiceRedefCol redefCol = reDefRow.Columns[i] as LogBlockChoiceRedefCol;
							buffer = redefCol.BaseChoice;
							break;

						case LogBlockRedefType.Base:
						case LogBlockRedefType.Double:
						LogBlockDeltaRedefCol baseCol = reDefRow.Columns[i] as LogBlockDeltaRedefCol;
						buffer = baseCol.BaseChoice;
						break;

					default:
						throw new InvalidDataException(
							String.Format(SpatialTools.InvalidEnumeratedTypeErrorFmt,
							reDefRow.Columns[i].RedefinitionType));
					
					}  // switch(reDefRow.Columns[i].RedefinitionType)

					// Redefinition columns are matched to definition columns by index.
					defRow.CurrentRow[i] = buffer;
				}
			}	// for(i)
		}
	}
}
