namespace RallaRia.GISGeneral
{
    using System;
    using System.Runtime.InteropServices;
#if !WindowsCE
    using System.IO.Compression;
#endif


#region Win32 page file handling

        class MemoryMappedFileWin32API
        {

            // CreateFile constants
            public const int GENERIC_READ = unchecked((int)0x80000000);
            public const int GENERIC_WRITE = 0x40000000;
            public const int OPEN_ALWAYS = 4;
            public const int PAGE_READWRITE = 0x04;

            // Function prototypes
            [DllImport("kernel32", SetLastError = true, CharSet=CharSet.Auto)]
            public static extern IntPtr CreateFile(string lpFileName,
                                            int dwDesiredAccess,
                                            int dwShareMode,
                                            IntPtr lpSecurityAttributes,
                                            int dwCreationDisposition,
                                            int dwFlagsAndAttributes,
                                            IntPtr hTemplateFile);

            [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Auto)]
            public static extern IntPtr CreateFileMapping(IntPtr hFile,
                                                            IntPtr lpAttributes,
                                                            int flProtect,
                                                            int dwMaximumSizeHigh,
                                                            int dwMaximumSizeLow,
                                                            string lpName);

            [DllImport("kernel32", SetLastError = true)]
            extern public static bool FlushViewOfFile(IntPtr lpBaseAddress, int dwNumBytesToFlush);

            [DllImport("kernel32", SetLastError = true)]
            extern public static IntPtr MapViewOfFile(IntPtr hFileMappingObject,
                                                            int dwDesiredAccess,
                                                            int dwFileOffsetHigh,
                                                            int dwFileOffsetLow,
                                                            int dwNumBytesToMap);

            [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Auto)]
            public static extern IntPtr OpenFileMapping(int dwDesiredAccess,
            bool bInheritHandle,
            string lpName);


            [DllImport("kernel32", SetLastError = true)]
            public static extern bool UnmapViewOfFile(IntPtr lpBaseAddress);

            [DllImport("kernel32", SetLastError = true)]
            extern public static bool CloseHandle(IntPtr handle);

            // Enumerations
            public enum FileMapAccess : int
            {
                FileMapCopy = 1,
                FileMapWrite = 2,
                FileMapRead = 4,
                FileMapAllAccess = 31
            }

            [Flags]
            public enum FileProtection
            {
                PageReadOnly = 0x02,
                PageReadWrite = 0x04,
                PageWriteCopy = 0x08,
                SecImage = 0x1000000,
                SecReserve = 0x4000000,
                SecCommit = 0x8000000,
                SecNoCache = 0x10000000
            }

            public struct SystemInfo
            {
                public uint dwOemId;
                public uint dwPageSize;
                public uint lpMinimumApplicationAddress;
                public uint lpMaximumApplicationAddress;
                public uint dwActiveProcessorMask;
                public uint dwNumberOfProcessors;
                public uint dwProcessorType;
                public uint dwAllocationGranularity;
                public uint dwProcessorLevel;
                public uint dwProcessorRevision;
            }

            [DllImport("kernel32")]
            public static extern void GetSystemInfo(ref SystemInfo pSI);
        }
#endregion

    public class SpatialColumnFactory
    {
        public static bool UseDiskBasedColumns = false;

        public static SpatialColumnBase CreateSpatialColumn<T>()
        {
            if (UseDiskBasedColumns)
            {
                SpatialColumnBase spatialColumn = CreateDiskBasedColumn(typeof(T));
                if (spatialColumn == null)
                {
                    spatialColumn = new SpatialColumn<T>();
                }
                return spatialColumn;
            }
            return new SpatialColumn<T>();
            
        }

        public static SpatialColumnBase CreateSpatialColumn<T>(bool infrequentlyChanging)
        {
            if (UseDiskBasedColumns)
            {
                if (infrequentlyChanging)
                {
                    return new SpatialColumnAutoIC<T>();                
                }
                else
                {
                    SpatialColumnBase spatialColumn = CreateDiskBasedColumn(typeof(T));
                    if (spatialColumn == null)
                    {
                        spatialColumn = new SpatialColumn<T>();
                    }
                    return spatialColumn;
                }
            }
            return new SpatialColumn<T>();
        }

        public static SpatialColumnBase CreateDiskBasedColumn(Type dataType)
        {
            SpatialColumnBase spatialColumn = null;
            if (dataType == typeof(double))
            {
                spatialColumn = new SpatialColumnDiskBasedDouble();
            }
            else if (dataType == typeof(short))
            {
                spatialColumn = new SpatialColumnDiskBasedInt16();
            }
            else if (dataType == typeof(int))
            {
                spatialColumn = new SpatialColumnDiskBasedInt32();
            }
            else if (dataType == typeof(Guid))
            {
                spatialColumn = new SpatialColumnDiskBasedGuid();
            }
            else if (dataType == typeof(bool))
            {
                spatialColumn = new SpatialColumnDiskBasedBoolean();                   
            }
            return spatialColumn;
        }

        public static SpatialColumnBase CreateICColumn(Type dataType)
        {
            SpatialColumnBase spatialColumn = null;
            if (dataType == typeof(double))
            {                
                spatialColumn = new SpatialColumnIC<double>();                
            }
            else if (dataType == typeof(short))
            {
                spatialColumn = new SpatialColumnIC<short>();
            }
            else if (dataType == typeof(int))
            {
                spatialColumn = new SpatialColumnIC<int>();
            }
            else if (dataType == typeof(Guid))
            {
                spatialColumn = new SpatialColumnIC<Guid>();
            }
            else if (dataType == typeof(bool))
            {
                spatialColumn = new SpatialColumnIC<bool>();
            }
            return spatialColumn;
        }
    }



#region class SpatialColumnDiskBasedInt16
    
    public class SpatialColumnDiskBasedInt16 : SpatialColumnDiskBased<short>, IDisposable
    {
        public override ValueRow<short> Read()
        {
            return new ValueRow<short>()
            {
                Value = Reader.ReadInt16(),
                IsNull = Reader.ReadBoolean()
            };
        }

        public override void Write(ValueRow<short> valueRow)
        {
            Writer.Write(valueRow.Value);
            Writer.Write(valueRow.IsNull);
        }

        protected override int IntegralSize
        {
            get { return 3; }
        }
    }
    #endregion    
}
