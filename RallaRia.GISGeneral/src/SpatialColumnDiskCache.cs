using System;
using System.IO;

namespace RallaRia.GISGeneral
{
    /// <summary>
    /// This is a Region of the disk that is being cached.
    /// It is a strictly internal class and should not be 
    /// referenced outside of SpatialColumnDiskCache{T}.
    /// </summary>
    class DiskCacheRegion<T>
       
    {
        private int _startIndex;
        private int _endIndex;
        private int _itemsInRegion;
        private int _regionSize;

        private int _integralSize;

        private ulong _age;
        private bool _dirty;

        private ValueRow<T>[] _cachedDataItemArray;
        private ISpatialColumnCallbacks<T> _spatialColumnCallbacks;

        public DiskCacheRegion(int integralSize,int regionSize,ISpatialColumnCallbacks<T> spatialColumnCallbacks)
        {
            _regionSize = regionSize;
            _cachedDataItemArray = new ValueRow<T>[regionSize];
            _spatialColumnCallbacks = spatialColumnCallbacks;
            // -1 bounds make IsHit false for every non-negative index until Initialize runs.
            _startIndex= -1;
            _endIndex = -1;
            _integralSize = integralSize;
            _itemsInRegion = 0;
           
        }

        /// <summary>
        /// Unsaved data must be flushed before this, because Read overwrites the array.
        /// </summary>
        public void Initialize(int startIndex,FileStream fileStream)
        {
            _startIndex = startIndex;
            _endIndex = _startIndex+_regionSize-1;
            Read(fileStream);
        }

        public void Flush(FileStream fileStream)
        {
            if (_dirty)
            {
                Write(fileStream);
                _dirty = false;
            }
        }

        public int StartIndex
        {
            get { return _startIndex; }
        }

        public int EndIndex 
        {
            get { return _endIndex; }
        }

        public int Items
        {
            get { return _itemsInRegion; }
            set { _itemsInRegion=value; }
        }
        public object CachedDataItemArray
        {
            get { return _cachedDataItemArray; }
        }

        static private ulong _lastAge = 0;
        /// <summary>
        /// Index must lie within this region (check IsHit first). Writing past the current count
        /// extends Items, so gaps keep whatever the array held.
        /// </summary>
        public void SetValueRow(int index,ValueRow<T> valueRow)
        {
            //update the age
            _age = ++_lastAge;

            int internalIndex = index - this.StartIndex;

            if (internalIndex >= _itemsInRegion)
            {
                _itemsInRegion = internalIndex + 1;
            }
            
            _cachedDataItemArray[internalIndex] = valueRow;
            _dirty = true;
        }

        /// <summary>
        /// Index must lie within this region; slots past Items hold default or stale values.
        /// </summary>
        public ValueRow<T> GetValueRow(int index)
        {
            //update the age
            _age = ++_lastAge;

            int internalIndex = index - this.StartIndex;

            return _cachedDataItemArray[internalIndex];
        }


        public bool IsHit(int index)
        {
            return index >= _startIndex && index <= _endIndex;
        }

        public ulong Age
        {
            get { return _age; }
        }

        public int RegionSize
        {
            get{return _regionSize;}
        }

        #region Protected
        protected void Write(FileStream fileStream)
        {
            //see if the file is too small and need to resize it
            int lastCachedEntry = this._startIndex + this._itemsInRegion + _integralSize;
            if (lastCachedEntry > fileStream.Length)
            {
                //need to resize the file
                fileStream.SetLength( lastCachedEntry);
            }
            // Records sit at fixed offsets of index times integralSize.
            fileStream.Seek(_startIndex*_integralSize,SeekOrigin.Begin);

            for (int i = 0; i < _itemsInRegion; ++i)
            {
                _spatialColumnCallbacks.Write(_cachedDataItemArray[i]);
            }

            _dirty = false;

        }

        protected void Read(FileStream fileStream)
        {
            // Only as many records as the file still holds are loaded, capped at regionSize; near
            // the end of the file Items can be below regionSize or zero.
            this._itemsInRegion = (int)Math.Min((fileStream.Length - _startIndex * _integralSize) / _integralSize,_regionSize);
            fileStream.Seek(_startIndex*_integralSize,SeekOrigin.Begin);
            for (int regionIndex = 0;regionIndex<_itemsInRegion;++regionIndex)
            {
                _cachedDataItemArray[regionIndex] = _spatialColumnCallbacks.Read();
            }
            _dirty = false;
        }

 
        #endregion
    }
    /// <summary>
    /// This is an internal class that simulates a L1 and L2 cache for the disk operations.
    /// An internal object of this class should be composed in SpatialColumnDiskBase{T}.
    /// The methods GetValueRow and SetValueRow are the "gatekeepers" for this class.
    /// They should be in called in the SpatialColumnDiskBase{T} to provide the cacheing
    /// and wraps them with <see cref="ValueRow{T}" /> to cache the null information.
    /// </summary>
    internal class SpatialColumnDiskCache<T>
    {

        private DiskCacheRegion<T> _region1;
        private DiskCacheRegion<T> _region2;

        /// <summary>
        /// Records per region; a miss reads at most this many records.
        /// </summary>
        private static int _regionSize = 10000;

        public SpatialColumnDiskCache(int integralSize,ISpatialColumnCallbacks<T> spatialColumnCallbacks)
        {
            _region1 = new DiskCacheRegion<T>(integralSize,SpatialColumnDiskCache<T>._regionSize,spatialColumnCallbacks);
            _region2 = new DiskCacheRegion<T>(integralSize,SpatialColumnDiskCache<T>._regionSize,spatialColumnCallbacks);
        }

        public ValueRow<T> GetValueRow(int index,FileStream fileStream)
        {
 
            DiskCacheRegion<T> region = this.GetRegion(fileStream, index);
            return region.GetValueRow(index);

        }

        public void SetValueRow(int index, ValueRow<T> valueRow,FileStream fileStream)
        {
            DiskCacheRegion<T> region = this.GetRegion(fileStream, index);
            region.SetValueRow(index,valueRow);
        }

        private DiskCacheRegion<T> GetRegion(FileStream fileStream,int index)
        {
            DiskCacheRegion<T> region = null;
            if (_region1.IsHit(index))
                region = _region1;
            else if (_region2.IsHit(index))
                region = _region2;

            //if the region is null then we were not able to get the info from the cache
            //we need to get the info from the disk, and also  dump out one of the regions
            if (region == null)
            {
                // Aligns to a region boundary. Example: index 23456 gives start 20000.
                int startIndex = (index / SpatialColumnDiskCache<T>._regionSize) * SpatialColumnDiskCache<T>._regionSize;
                //see if region 1 is younger
                if (_region1.Age > _region2.Age)
                {
                    _region2.Flush(fileStream);
                    _region2.Initialize(startIndex,fileStream);
                    region = _region2;
                }
                else
                {
                    _region1.Flush(fileStream);
                    _region1.Initialize(startIndex,fileStream);
                    region = _region1;
                }
            }
            return region;
        }
        /// <summary>
        /// Must be called before the stream is closed, or dirty regions are lost.
        /// </summary>
        public void Flush(FileStream fileStream)
        {
            _region1.Flush(fileStream);
            _region2.Flush(fileStream);
        }
    }
}
