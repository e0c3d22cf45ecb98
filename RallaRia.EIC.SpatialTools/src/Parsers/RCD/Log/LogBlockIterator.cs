using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace RallaRia.EIC.SpatialTools.Parsers.RCD.Log
{
    /// <summary>
    /// Enumerator for iterate log blocks
    /// </summary>
    public sealed class LogBlockIterator : IEnumerator<LogBlock>, IEnumerable<LogBlock>, ICloneable
    {
        /// <summary>
        /// Offsets are appended in increasing stream order, which MoveToOffset's binary search
        /// depends on. The row-count map is filled only by caching, so DataRowCount is 0 otherwise.
        /// </summary>
        private bool _disposed;
        private bool _isCached;
        private long _startPos;
        private long _endPos;
        private Stream _stream;
        private StreamCreator _creator;
        private LogBlock _current;
        /// <summary>
        /// This stays -1 until Reset. Uncached iteration never uses it.
        /// </summary>
        private int _currIndex = -1;
        private List<long> _offsets = new List<long>();
        private Dictionary<long, int> _offsetRowCountMap = new Dictionary<long, int>();

        /// <summary>
        /// Prevents a default instance of the <see cref="LogBlockIterator"/> class from being created.
        /// </summary>
        private LogBlockIterator()
        { 
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="LogBlockIterator"/> class.
        /// </summary>
        /// <param name="creator">The creator.</param>
        /// <param name="stream">The underlying stream.</param>
        /// <param name="endPos">The ending pos.</param>
        /// <param name="cacheLogBlocks">Whether gets log blocks before using them.</param>
        public LogBlockIterator(
            StreamCreator creator,
            Stream stream,
            long endPos,
            bool cacheLogBlocks)
        {
            _creator = creator;
            _stream = stream;
            // The stream must already be positioned at the first log block. Reset and caching
            // rewind to this position.
            _startPos = stream.Position;
            _endPos = endPos;

            if (cacheLogBlocks)
            {
                CacheLogBlocks();
                // The caching scan leaves the stream at the end position, so it is rewound before
                // enumeration starts.
                Reset();
            }
        }
        
        /// <summary>
        /// Finalizes an instance of the <see cref="LogBlockIterator"/> class. 
        /// Releases unmanaged resources.
        /// </summary>
        ~LogBlockIterator()
        {
            Dispose(false);
        }

        /// <summary>
        /// Gets the log block element in the collection at the current position of the enumerator.
        /// </summary>
        /// <returns>
        /// The log block element in the collection at the current position of the enumerator.
        /// </returns>
        public LogBlock Current
        {
            get
            {
                // In cached mode MoveNext only seeks. The block is parsed here on first access,
                // reading from the current stream position.
                return _current ?? (_current = new LogBlock(_stream, _endPos));
            }
        }

        /// <summary>
        /// Gets the element in the collection at the current position of the enumerator.
        /// </summary>
        /// <returns>
        /// The element in the collection at the current position of the enumerator.
        /// </returns>
        object IEnumerator.Current
        {
            get { return Current; }
        }

        /// <summary>
        /// Gets the offset of current log block stream,
        /// start from 0.
        /// </summary>
        /// <value>The offset.</value>
        public long Offset
        {
            get { return _currIndex <= 0 || _offsets.Count < _currIndex ? 0 : _offsets[_currIndex - 1]; }
        }

        /// <summary>
        /// Gets the offsets of current log blocks.
        /// </summary>
        /// <value>The offsets.</value>
        public List<long> Offsets
        {
            get { return this._offsets; }
        }

        /// <summary>
        /// Gets the total data row count of all log blocks.
        /// </summary>
        /// <value>The data row count.</value>
        public int DataRowCount
        {
            get
            {
                int count = 0;
                foreach (int num in _offsetRowCountMap.Values)
                {
                    count += num;
                }

                return count;
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A 
        /// <see>
        ///     <cref>IEnumerator</cref>
        /// </see>
        /// object that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<LogBlock> GetEnumerator()
        {
            // Each enumeration gets its own rewound clone with its own stream, so the Dispose at
            // the end of a foreach leaves this iterator and its stream open.
            LogBlockIterator iterator = (LogBlockIterator)Clone();
            iterator.Reset();
            return iterator;
        }
        
        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Advances the enumerator to the next element of the collection.
        /// </summary>
        /// <returns>
        /// True if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
        /// </returns>
        public bool MoveNext()
        {
            bool result = false;
            if (_isCached)
            {
                if (_currIndex < _offsets.Count)
                {
                    // The relative seek lands on the absolute offset. The post-increment leaves
                    // the index at the following block, so the next call advances.
                    _stream.Seek(_offsets[_currIndex++] - _stream.Position, SeekOrigin.Current);
                    _current = null;
                    result = true;
                }
            }
            else
            {
                if (_stream.Position < _endPos)
                {
                    try
                    {
                        // Constructing the block consumes it, leaving the stream at the start of
                        // the next block.
                        _current = new LogBlock(_stream, _endPos);
                        result = true;
                    }
                    catch (Exception)
                    {
                        _current = null;
                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the enumerator to its initial position, which is before the first element in the collection.
        /// </summary>
        public void Reset()
        {
            _current = null;
            _currIndex = 0;

            // move stream to the start pos.
            _stream.Position = _startPos;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public object Clone()
        {
            // Clone stream.
            long offset;
            // The returned offset is not used. The clone gets its own stream, but that stream's
            // position is not set here.
            Stream cloneStream = _creator.Invoke(out offset);

            // The offset list and row-count map are the same instances as in the original, not
            // copies.
            LogBlockIterator iterator = new LogBlockIterator
                                            {
                                                _creator = _creator,
                                                _current = _current,
                                                _currIndex = _currIndex,
                                                _disposed = _disposed,
                                                _endPos = _endPos,
                                                _isCached = _isCached,
                                                _offsets = _offsets,
                                                _offsetRowCountMap = _offsetRowCountMap,
                                                _startPos = _startPos,
                                                _stream = cloneStream
                                            };
            return iterator;
        }
        
        #region Dispose related methods

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or
        /// resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The stream is already closed, so the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
        {
            Dispose();
        }

        #endregion

        #region Other public methods.

        /// <summary>
        /// Moves to offset of this iterator, same as underlying stream,
        /// must be the log blocks' offsets.
        /// </summary>
        /// <param name="offset">The offset.</param>
        /// <returns>Move success or not.</returns>
        public bool MoveToOffset(long offset)
        {
            // The value must exactly match a cached block start. Without caching the list is empty
            // and this returns false.
            int index = _offsets.BinarySearch(offset);
            if (index >= 0)
            {
                _currIndex = index;
                // This mirrors MoveNext, so Current parses the block at the offset and the next
                // MoveNext goes to the block after it.
                _stream.Seek(_offsets[_currIndex++] - _stream.Position, SeekOrigin.Current);
                _current = null;
                return true;
            }

            return false;
        }
        #endregion
        
        /// <summary>
        /// Caches the log blocks.
        /// </summary>
        private void CacheLogBlocks() 
        {
             _offsets.Clear();
             _offsetRowCountMap.Clear();

             while (_stream.Position < _endPos)
             {
                 long pos = _stream.Position;
                 _offsets.Add(pos);
                 // Skip returns the block's row count and leaves the stream at the next block.
                 _offsetRowCountMap.Add(pos, LogBlock.Skip(_stream, _endPos));
                 // This stops an endless loop on a block that consumes no bytes. It also keeps
                 // offsets strictly increasing, so Add never sees a duplicate key.
                 if (_stream.Position <= pos)
                 {
                     throw new InvalidDataException("Log block does not advance the stream position.");
                 }
             }

             _isCached = true;
        }
        
        /// <summary>
        /// Dispose all specified resources and close all specified streams.
        /// </summary>
        /// <param name="disposing">Whether is disposing.</param>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // From the finalizer the stream is not touched, because it may already have been
                // finalized itself.
                if (disposing && _stream != null)
                {
                    _stream.Close();
                }
            }

            _disposed = true;
        }
    }
}
