 using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using RallaRia.Core;
using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Export;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.ModelsImpl.DataModels.GSD4;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;


namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.VarietyLocator
{
	/// <summary>
	/// The VarietyLocatorWriter class is responsible for writing RallaRia.EIC.Models.GSx.Export.VarietyLocator objects to a data store.
	/// </summary>
	/// <example>
	/// Example use of this class.
	/// <code tilde="//">
	/// // The data variety locator object that will be saved to a card.
	/// RallaRia.EIC.Models.GSx.Export.VarietyLocator varietyLocator;
	/// varietyLocator = SomeOtherClass.GetVarietyLocator();
	/// IWriter varietyLocatorWriter = new VarietyLocatorWriter( new Parameters() );
	/// // Indicate where to save the data
	/// varietyLocatorWriter.Parameters[ "CardPath" ].Value = @"c:\RallaRia\EIC\Shapes";
	/// // Set the format of the card to save the data to
	/// varietyLocatorWriter.Parameters[ "CardFormat" ].Value = CardFormat.GreenManager;
	/// varietyLocatorWriter.WriteEntityStart( varietyLocator );
	/// varietyLocatorWriter.WriteEntityEnd();
	/// </code>
	/// </example>
	public class VarietyLocatorWriter : MarshalByRefObject, IWriter
	{
		/// <summary>
		/// VarietyLocatorFile is responsible for writing RallaRia.EIC.Models.GSx.Export.VarietyLocator objects to data files.
		/// </summary>
		public class VarietyLocatorFile : IFileParserProcessor
		{
			#region member variables

			/// <summary>
			/// The name of the variety locator file
			/// </summary>
			private string _varietyLocatorFileName = string.Empty;

			/// <summary>
			/// The variety locator file key code.
			/// </summary>
			private const int _varietyLocatorKeyCode = 1035;

			/// <summary>
			/// Variety locator variety locator.
			/// </summary>
			private RallaRia.EIC.Models.GSx.Export.VarietyLocator _varietyLocator;

			/// <summary>
			/// The binary writer used to write the data.
			/// </summary>
			private BinaryWriter _binaryWriter;

			/// <summary>
			/// The ascii delimiter
			/// </summary>
			private const byte _asciiDelimiter = 128;

			#endregion

			#region Constructors
            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="varietyLocatorFileName">
            /// A <see cref="System.String"/> that contains the full varietyLocatorFileName path.
            /// </param>
            public VarietyLocatorFile(System.String varietyLocatorFileName)
            {
                _varietyLocatorFileName = varietyLocatorFileName;
            }

			#endregion

			#region properties
            /// <summary>
            /// Gets or sets the variety locator.
            /// </summary>
            /// <value>
            /// A <see cref="RallaRia.EIC.Models.GSx.Export.VarietyLocator"/> that represents the data to be written.
            /// </value>
			public RallaRia.EIC.Models.GSx.Export.VarietyLocator VarietyLocator
			{
				get
				{
					return _varietyLocator;
				}
				set
				{
					if (value == null)
					{
						throw new System.ArgumentNullException("VarietyLocator");
					}
					_varietyLocator = value;
				}
			}

			#endregion properties

            #region public methods

            /// <summary>
			/// Reads files saved in this format.
			/// </summary>
            /// <returns>
			/// True if the file was read correctly, false otherwise.
            /// </returns>
			public bool Read()
			{
				bool read = false;
				Parser parser = new Parser();
				// Parse exceptions propagate after the file is closed. False is returned only when
				// the parser cannot initialize or the file cannot be opened.
				if (parser.Initialize(Assembly.GetExecutingAssembly(), this))
				{
					if (parser.OpenFile(_varietyLocatorFileName))
					{
						try
						{
							parser.Parse();
						}
						finally
						{
							parser.Close();
						}
						read = true;
					}
				}

				return read;
			}

            /// <summary>
            /// Writes file to the specified file path.
            /// </summary>
			public void Write()
			{
				FileStream fileStream = null;
				try
				{
					// FileMode.Create truncates an existing file, so rewriting a locator that is
					// already listed in the index replaces its whole content.
					fileStream = new FileStream(_varietyLocatorFileName, FileMode.Create, FileAccess.Write, FileShare.Write);
					_binaryWriter = new BinaryWriter(fileStream);
					Signature signature = new Signature();
					signature.KeyCode = _varietyLocatorKeyCode;
					signature.ClientId = VarietyLocator.Field.Farm.Client.Tag;
					// The tags are cast through UInt16, so only their low 16 bits reach the
					// signature. For example, a farm tag of 70000 is written as 4464. The index
					// signature in IndexFile.Write gets the tags without this cast.
					signature.FarmId = (int) (UInt16) VarietyLocator.Field.Farm.Tag;
					signature.FieldId = (int) (UInt16) VarietyLocator.Field.Tag;
					signature.WriteSignature(_binaryWriter);
					WriteAscii();
					WriteBinary();
				}
				finally
				{
					if (_binaryWriter != null)
					{
						_binaryWriter.Close();
						_binaryWriter = null;
					}
					if (fileStream != null)
					{
						fileStream.Close();
					}
				}

				// The checksum is written only after both streams are closed, so it covers the
				// fully flushed file. If writing fails, the exception skips this step.
				CheckSumComputer.WriteCRC(_varietyLocatorFileName);
			}

            /// <summary>
            /// Writes the ascii.
            /// </summary>
			private void WriteAscii()
			{
				// The en-US format fixes '.' as the decimal separator whatever the machine culture
				// is. The DoubleKeyword reader parses with the same culture, so changing one side
				// alone breaks the round trip.
				NumberFormatInfo numberFormat = new CultureInfo("en-US").NumberFormat;

				// Setting the target unit to arc degrees makes TargetValue below yield degrees,
				// whatever unit the locator holds.
				VarietyLocator.MinLongitude.TargetUnitOfMeasure   = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
				VarietyLocator.MinLatitude.TargetUnitOfMeasure    = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
				VarietyLocator.MaxLongitude.TargetUnitOfMeasure   = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
				VarietyLocator.MaxLatitude.TargetUnitOfMeasure    = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];

				_binaryWriter.Write(String.Format(numberFormat, "Farm {0}" ,   VarietyLocator.Field.Farm.Tag).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				_binaryWriter.Write(String.Format(numberFormat, "Field {0}",   VarietyLocator.Field.Tag).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				_binaryWriter.Write(String.Format(numberFormat, "Crop {0}",    VarietyLocator.Crop.Tag).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				_binaryWriter.Write(String.Format(numberFormat, "Season {0}",  VarietyLocator.Season).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				_binaryWriter.Write(String.Format(numberFormat, "MinLon {0:f6}", VarietyLocator.MinLongitude.TargetValue).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				_binaryWriter.Write(String.Format(numberFormat, "MinLat {0:f6}", VarietyLocator.MinLatitude.TargetValue).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				_binaryWriter.Write(String.Format(numberFormat, "MaxLon {0:f6}", VarietyLocator.MaxLongitude.TargetValue).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				_binaryWriter.Write(String.Format(numberFormat, "MaxLat {0:f6}", VarietyLocator.MaxLatitude.TargetValue).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				_binaryWriter.Write(String.Format(numberFormat, "HBlocks {0}",  VarietyLocator.HorizontalBlockCount).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				_binaryWriter.Write(String.Format(numberFormat, "VBlocks {0}",  VarietyLocator.VerticalBlockCount).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				_binaryWriter.Write(String.Format(numberFormat, "VarCount {0}", VarietyLocator.Varieties.Length).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());

				for (int i = 0; i < VarietyLocator.Varieties.Length; ++i)
				{
					int var = Convert.ToInt32(VarietyLocator.Varieties[i], numberFormat);

                    _binaryWriter.Write(String.Format(numberFormat, "Variety {0}", var).ToCharArray());
					_binaryWriter.Write(Environment.NewLine.ToCharArray());
				}
				// The single byte 128 follows the last text line and marks the end of the keyword
				// header, so every byte after it belongs to the grid.
				_binaryWriter.Write(_asciiDelimiter);
			}

            /// <summary>
            /// Writes the binary.
            /// </summary>
			public void WriteBinary()
			{
				VarietyLocator.Grid.Reset();
				while (VarietyLocator.Grid.MoveNext())
				{
					// Each grid cell is written as exactly one byte. Convert.ToByte throws
					// OverflowException for a cell value below 0 or above 255, and the finally
					// block still closes the half-written file.
					_binaryWriter.Write(System.Convert.ToByte(VarietyLocator.Grid.GetCellValue()));
				}
				VarietyLocator.Grid.End();
			}
			/// <summary>
			/// Process the binary record.
			/// </summary>
			/// <param name="binaryRecord">
			/// A <see cref="RallaRia.EIC.Models.GSx.FileParser.BinaryRecord"/> that represents the binary record.
			/// </param>
			public void ProcessBinaryRecord(BinaryRecord binaryRecord)
			{
				foreach (BinaryColumn binaryColumn in binaryRecord.BinaryColumns.Columns)
				{
					// MoveNext comes before the value is set, so each column advances and then fills
					// that cell. This mirrors the order WriteBinary uses to emit the cells.
					VarietyLocator.Grid.MoveNext();
					VarietyLocator.Grid.SetCellValue((int) binaryRecord.Values[binaryColumn.ValueIndex]);
				}
			}
			/// <summary>
			/// Processes key words in the file.
			/// </summary>
			/// <param name="keyword">
			/// A <see cref="RallaRia.EIC.Models.GSx.FileParser.IKeyword"/> that represents the keyword.
			/// </param>
			public void ProcessKeyword(IKeyword keyword)
			{
				if (!(keyword is IVarietyLocatorKeyword))
				{
					// Only keywords defined for this file type can store data here. Any other
					// keyword type throws.
					throw new System.ArgumentNullException("keyword");
				}
				((IVarietyLocatorKeyword)keyword).Store(this);
				// The grid is rewound after every keyword. The binary records that follow the
				// header therefore begin filling at the first cell.
				VarietyLocator.Grid.Reset();
			}

			#endregion public methods
		}

		/// <summary>
		/// The IndexFile class is responsible for all interactions with the VRT .vpx index file.
		/// </summary>
		public class IndexFile
		{
			#region member variables

			/// <summary>
			/// directory found in PF Data Subfolder (folders arranged by card sub folder)
			/// </summary>
			const string _pfVpxDirectory = "pfvpx";

			/// <summary>
			/// index file name
			/// </summary>
			const string _vpxIndexFileName = "vpx1_0.gsx";

			/// <summary>
			/// key for vpx index file
			/// </summary>
			private const int _indexKeyCode = 1034;

			/// <summary>
			/// The card format.
			/// </summary>
			private CardFormat _cardFormat;

			/// <summary>
			/// whether file is open
			/// </summary>
			private bool _isOpen;

			/// <summary>
			/// Path to index file
			/// </summary>
			private string _vpxIndexFilePath = string.Empty;

			/// <summary>
			/// collection of entries
			/// </summary>
			private System.Collections.ArrayList _indexEntries = new System.Collections.ArrayList();
			#endregion

			#region Constructors

			/// <summary>
			/// Initializes a new instance of the <see cref="VarietyLocatorWriter.IndexFile"/> 
			/// class.
			/// </summary>
			/// <remarks>
			/// This constructor initializes the index file.
			/// </remarks>
			/// <param name="clientTag">
			/// A <see cref="System.Int32"/> that represents the client tag.
			/// </param>
			/// <param name="drive">
			/// A <see cref="System.String"/> that represents the drive.
			/// </param>
			/// <param name="cardFormat">
			/// A <see cref="RallaRia.EIC.Models.GSx.Common.CardFormat"/> that represents the card format.
			/// </param>
			public IndexFile(int clientTag, string drive, CardFormat cardFormat)
			{
				_cardFormat = cardFormat;

				_vpxIndexFilePath = drive;

                if (_cardFormat == CardFormat.GreenManager)
				{
					// The dictionary column btAppPath defines a location on the DDE where PF Data will pull
					// Product Formulator Data from. Cards are formatted based on this path.
					// Where clientid is a 6 char representation of client tag in hex.
					// E.g. 0x456 = 000456
					bool cardPathFound = false;
					DirectoryInfo driveDir = new DirectoryInfo( _vpxIndexFilePath );
					DirectoryInfo[] dirs = driveDir.GetDirectories( "CL*" );
					foreach (DirectoryInfo dir in dirs)
					{
						// This drops the two-character "CL" prefix so that only the hex part is
						// compared.
						string directory = dir.Name.Remove( 0, 2 );
						// The client tag is formatted as six lower-case hex digits. For example,
						// 0x456 gives "000456" and 0xABC gives "000abc". The string comparison is
						// case-sensitive, so a folder named "CL000ABC" does not match.
						string clientTagHexStr = string.Format( "{0:x6}", clientTag );
						if (directory == clientTagHexStr)
						{
							cardPathFound = true;
							_vpxIndexFilePath = dir.FullName;
							break;
						}
					}

					if (!cardPathFound)
					{
						// When no folder matches, the path gets a new "CL" plus hex name. The
						// folder is created later, together with the pfvpx subfolder.
						_vpxIndexFilePath = System.IO.Path.Combine( _vpxIndexFilePath, string.Format( "CL{0:x6}", clientTag ) );
					}
				}

				_vpxIndexFilePath = System.IO.Path.Combine( _vpxIndexFilePath, _pfVpxDirectory );

				DirectoryInfo pfDataDir = new DirectoryInfo( _vpxIndexFilePath );
				if (!pfDataDir.Exists)
				{
					// DirectoryInfo.Create also creates any missing parent folders, including a
					// client folder added just above.
					pfDataDir.Create();
				}
			}
			#endregion

			#region public methods
			/// <summary>
			/// Opens this instance.
			/// </summary>
			public void Open ()
			{
				// Close empties the entry list first, so a second Open does not append duplicate
				// entries.
				Close();

				FileInfo       indexFile     = new FileInfo( System.IO.Path.Combine( _vpxIndexFilePath, _vpxIndexFileName ) );
				bool           indexFileFound = indexFile.Exists;
				if ( !indexFileFound )
				{
					// A missing index is created as an empty file so that Write can later open it
					// with FileMode.Open. Because the new file is empty, no signature is read for
					// it.
					FileStream indexFileStream = indexFile.Create();
					indexFileStream.Close();
				}

				if (indexFileFound)
				{
					BinaryReader readIndex = null;
					FileStream   indexFileStream = new FileStream(indexFile.FullName, FileMode.Open, FileAccess.Read, FileShare.Read);
					try
					{
						readIndex = new BinaryReader( indexFileStream );

						Signature signature = new Signature(false);
						// The signature has to be consumed before the entry lines, because
						// ReadIndexEntry expects the stream to start at the first text line.
						signature.ReadSignature( readIndex );

						IndexFileEntry newEntry = ReadIndexEntry( readIndex );
						while (newEntry != null)
						{
							_indexEntries.Add( newEntry );
							newEntry = ReadIndexEntry( readIndex );
						}
					}
					finally
					{
						if (readIndex != null)
						{
							readIndex.Close();
						}
						indexFileStream.Close();
					}
				}

				_isOpen = true;
			}

			/// <summary>
            /// Updates the index file entry for the given variety locator.
            /// </summary>
            /// <param name="varietyLocator">
            /// The variety locator being saved.
            /// </param>
            /// <param name="varietyLocatorFileName">
            /// The variety locator file name (full path) for the given variety locator.
            /// </param>
			public void Write (RallaRia.EIC.Models.GSx.Export.VarietyLocator varietyLocator, string varietyLocatorFileName)
			{
				FileInfo     indexFile       = new FileInfo( System.IO.Path.Combine( _vpxIndexFilePath, _vpxIndexFileName ) );
				// FileMode.Open needs the index file to exist already. Open guarantees this, so
				// Open must run before Write.
				FileStream indexFileStream = new FileStream(indexFile.FullName, FileMode.Open, FileAccess.Write, FileShare.Write);
				BinaryWriter writeIndex = null;

				// (re)create the corresponding index entry adding  (or replacing) the index to the file.
				IndexFileEntry newEntry = new IndexFileEntry();
				newEntry.FarmId              = varietyLocator.Field.Farm.Tag;
				newEntry.FieldId             = varietyLocator.Field.Tag;
				newEntry.CropId              = varietyLocator.Crop.Tag;
				newEntry.Season              = varietyLocator.Season;
				// Only the file name is stored, without its folder. Lookup joins it back onto the
				// pfvpx folder.
				newEntry.VarietyLocatorFileName = Path.GetFileName(varietyLocatorFileName);
				// IndexOf uses IndexFileEntry.Equals, which compares only farm, field, crop and
				// season. An entry for the same combination is replaced even when its file name
				// differs, so each combination stays unique in the list.
				int newEntryPos = _indexEntries.IndexOf( newEntry );
				if (newEntryPos >= 0)
				{
					_indexEntries[newEntryPos] = newEntry;
				}
				else
				{
					_indexEntries.Add( newEntry );
				}

				try
				{
					writeIndex = new BinaryWriter( indexFileStream );

					Signature signature = new Signature(false);
					signature.ClientId = varietyLocator.Field.Farm.Client.Tag;
					signature.FarmId   = varietyLocator.Field.Farm.Tag;
					signature.FieldId  = varietyLocator.Field.Tag;
					signature.KeyCode  = _indexKeyCode;
					signature.WriteSignature( writeIndex );
					foreach (IndexFileEntry entry in _indexEntries)
					{
						// write to the file
						string entryString = string.Format( "{0} {1} {2} {3} {4} {5}", entry.FarmId, entry.FieldId, entry.CropId,  entry.Season, entry.VarietyLocatorFileName, Environment.NewLine );
						writeIndex.Write( entryString.ToCharArray() );
					}
				}
				finally
				{
					if (writeIndex != null)
					{
						writeIndex.Close();
					}
					indexFileStream.Close();
				}
			}

            /// <summary>
            /// Closes the index file.
            /// </summary>
			public void Close ()
			{
				_indexEntries.Clear();
				_isOpen = false;
			}

            /// <summary>
			/// File name given a field/crop/ season combo.
			/// </summary>
            /// <param name="varietyLocator">
            /// The variety locator.
            /// </param>
            /// <returns>
			/// The variety locator file name assocated with the given field/crop/season combo. If no entry exists in
			/// the index a new .vpx file name is provided for storing the variety locator.
            /// </returns>
			public string LookupVarietyLocatorFileName (RallaRia.EIC.Models.GSx.Export.VarietyLocator varietyLocator)
			{
				// Open must have been called first, because the lookup searches the entries that
				// Open loaded.
				if (!_isOpen)
				{
					throw new ApplicationException( Strings.IndexFileNotOpen );
				}
				if (varietyLocator == null)
				{
					throw new ArgumentNullException( "Prescription" );
				}

				string varietyLocatorFileName = string.Empty;
				foreach (IndexFileEntry entry in _indexEntries)
				{
					if (   (entry.FarmId            == varietyLocator.Field.Farm.Tag) &&
							(entry.FieldId           == varietyLocator.Field.Tag) &&
							(entry.CropId            == varietyLocator.Crop.Tag) &&
							(entry.Season            == varietyLocator.Season))
					{
						varietyLocatorFileName = entry.VarietyLocatorFileName;
						break;
					}
				}

                FileInfo newFileName = new FileInfo( System.IO.Path.Combine( _vpxIndexFilePath, varietyLocatorFileName ) );
				// A new name is issued when no entry matches, and also when the entry's file no
				// longer exists on the card. A stale index entry therefore never points the writer
				// at a missing file.
				if ((varietyLocatorFileName == string.Empty) || !(newFileName.Exists))
				{
					varietyLocatorFileName = GetNewFileName();
				}
				else
				{
					varietyLocatorFileName = newFileName.FullName;
				}

				return varietyLocatorFileName;
			}

			#endregion
			#region private methods

			/// <summary>
			/// Return new file name based on the files already in the directory.
			/// </summary>
			/// <returns>
			/// A <see cref="System.String"/> that represents the new file name.
			/// </returns>
			private string GetNewFileName()
			{
				// new entry, create a new name by incrementing the counter until no such file exists
				int fileCounter = 1;
				// Names are eight-digit zero-padded counters. For example, counter 1 gives
				// "00000001.vpx" and counter 42 gives "00000042.vpx". The first number with no
				// existing file is used, so gaps left by deleted files are reused.
				string varietyLocatorFileName = System.IO.Path.Combine( _vpxIndexFilePath, string.Format( "{0:00000000}", fileCounter ) + ".vpx" );

				while (RallaRia.Core.FileSystem.Current.FileExists( varietyLocatorFileName ))
				{
					fileCounter++;
					varietyLocatorFileName = System.IO.Path.Combine( _vpxIndexFilePath, string.Format( "{0:00000000}", fileCounter ) + ".vpx" );
				}

				return varietyLocatorFileName;
			}

			/// <summary>
			/// Reads the index entry.
			/// </summary>
			/// <param name="reader">
			/// A <see cref="BinaryReader"/> that represents the reader.
			/// </param>
			/// <returns>
			/// An <see cref="IndexFileEntry"/>.
			/// </returns>
			private static IndexFileEntry ReadIndexEntry( BinaryReader reader )
			{
				// abort on end of file
				if (reader.BaseStream.Position >= reader.BaseStream.Length)
				{
					return null;
				}

				IndexFileEntry entry = new IndexFileEntry();

				StringBuilder entryLine = new StringBuilder(256);
				while (reader.BaseStream.Position < reader.BaseStream.Length)
				{
					char character = reader.ReadChar();
					entryLine.Append( character );
					if (entryLine.Length > Environment.NewLine.Length)
					{
						// A line ends when its last characters equal Environment.NewLine. Lines
						// written on the same platform therefore split correctly.
						if (entryLine.ToString( entryLine.Length - Environment.NewLine.Length, Environment.NewLine.Length ) == Environment.NewLine)
						{
							break;
						}
					}
				}

				string entryString = entryLine.ToString();

				// The first string is the farm
				string[] stringArray     = entryString.Split(new Char[] {' '});
				// A line needs at least five space-separated parts. Otherwise a FormatException is
				// thrown, and it propagates out of Open.
				if (stringArray.Length < 5)
				{
					throw new FormatException( "NotEnoughParameters" );
				}

				NumberFormatInfo numberFormat = new CultureInfo("en-US").NumberFormat;
				entry.FarmId              = Convert.ToInt32(stringArray[0], numberFormat);
				// Removing the token just read and trimming leaves the rest of the line starting
				// at the next field.
				entryString = entryString.Substring( stringArray[0].Length ).Trim();

				// The second string is the field
				stringArray    = entryString.Split(new Char[] {' '});
				entry.FieldId  = Convert.ToInt32(stringArray[0], numberFormat);
				entryString = entryString.Substring( stringArray[0].Length ).Trim();

				// The third string is the crop
				stringArray  = entryString.Split(new Char[] {' '});
				entry.CropId = Convert.ToInt32(stringArray[0], numberFormat);
				entryString = entryString.Substring( stringArray[0].Length ).Trim();

				// The fourth string is the season
				stringArray  = entryString.Split(new Char[] {' '});
				entry.Season = Convert.ToInt32(stringArray[0], numberFormat);
				entryString = entryString.Substring( stringArray[0].Length ).Trim();

				// The fifth string is the variety locator file name
				stringArray   = entryString.Split(new Char[] {' '});
				// Stray newline characters are trimmed so that the stored name matches what
				// Path.GetFileName produced on write.
				entry.VarietyLocatorFileName = stringArray[0].Trim(Environment.NewLine.ToCharArray());

				return entry;
			}

			#endregion
		}

		#region IndexFileEntry

		/// <summary>
		/// IndexFileEntry
		/// </summary>
		public class IndexFileEntry
		{
			#region member variables

			/// <summary>
			/// farm tag
			/// </summary>
			private int _farmId = 0;

			/// <summary>
			/// field tag
			/// </summary>
			private int _fieldId = 0;

			/// <summary>
			/// crop tag
			/// </summary>
			private int _cropId = 0;

			/// <summary>
			/// season year
			/// </summary>
			private int _season = 0;

			/// <summary>
			/// varietyLocator file name
			/// </summary>
			private string _varietyLocatorFileName = string.Empty;
			#endregion

			#region properties

			/// <summary>
            /// Gets or sets the farm id tag.
            /// </summary>
            /// <value>
            /// An <see cref="System.Int32"/> that represents the farm id tag.
            /// </value>
            public int FarmId
			{
				get
				{
					return _farmId;
				}
				set
				{
					_farmId = value;
				}
			}

			/// <summary>
            /// Gets or sets the field id tag.
            /// </summary>
            /// <value>
            /// An <see cref="System.Int32"/> that represents the field id tag.
            /// </value>
			public int FieldId
			{
				get
				{
					return _fieldId;
				}
				set
				{
					_fieldId = value;
				}
			}

			/// <summary>
            /// Gets or sets the crop id tag.
            /// </summary>
            /// <value>
            /// An <see cref="System.Int32"/> that represents the crop id tag.
            /// </value>
			public int CropId
			{
				get
				{
					return _cropId;
				}
				set
				{
					_cropId = value;
				}
			}

			/// <summary>
            /// Gets or sets the season. 
            /// </summary>
            /// <value>
            /// An <see cref="System.Int32"/> that represents the season.
            /// </value>
			public int Season
			{
				get
				{
					return _season;
				}
				set
				{
					_season = value;
				}
			}

			/// <summary>
            /// Gets or sets the variety locator file name.
            /// </summary>
            /// <value>
            /// A <see cref="System.String"/> that represents the variety locator file name.
            /// </value>              
			public string VarietyLocatorFileName
			{
				get
				{
					return _varietyLocatorFileName;
				}

				set
				{
					if (value == null)
					{
						throw new System.ArgumentNullException("VarietyLocatorFileName");
					}
					_varietyLocatorFileName = value;
				}
			}
			#endregion

			#region public methods

			/// <summary>
			/// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="VarietyLocatorWriter.IndexFileEntry"/>, otherwise is false.
			/// </summary>
            ///<param name="obj">
			///The <see cref="System.Object"/> to compare with the current <see cref="VarietyLocatorWriter.IndexFileEntry"/>.
			///</param>
			/// <returns>
			/// true if the specified <see cref="System.Object"/> is equal to the current <see cref="VarietyLocatorWriter.IndexFileEntry"/>; otherwise false.
			/// </returns>
			public override bool Equals(Object obj)
			{
				if (object.ReferenceEquals(this, obj))
				{
					return true;
				}

				if ((object.ReferenceEquals(obj, null)) || !(obj is IndexFileEntry))
				{
					return false;
				}

				IndexFileEntry entry = obj as IndexFileEntry;
				// The file name is deliberately left out of equality, so that entries are keyed by
				// farm, field, crop and season. GetHashCode uses the same four values, which keeps
				// the two methods consistent.
				return ((FarmId == entry.FarmId) && 
					(FieldId == entry.FieldId) && 
					(CropId == entry.CropId) && 
					(Season == entry.Season));
			}

			/// <summary>
			/// Returns a hash code for the <see cref="VarietyLocatorWriter.IndexFileEntry"/>.
			/// </summary>
			/// <returns>
			/// A hash code for the index file entry.
			/// </returns>
			public override int GetHashCode()
			{
				// XOR of the four values. Equal entries always hash the same, although different
				// combinations may collide.
				return ((FarmId.GetHashCode() ^ FieldId.GetHashCode()) ^ 
					(CropId.GetHashCode() ^ Season.GetHashCode()));
			}
			#endregion
		}
		#endregion

        /// <summary>
        /// Consumes varietyLocators parsed from file directory.
        /// </summary>
        public interface IVarietyLocatorKeyword : IKeyword
        {
            void Store(VarietyLocatorFile file);
        }

        /// <summary>
        /// IntKeyword
        /// </summary>
        public abstract class IntKeyword : IVarietyLocatorKeyword
        {
            /// <summary>
            /// value
            /// </summary>
            private int _value;

            /// <summary>
            /// keyword name
            /// </summary>
            private string _keywordName = string.Empty;
            /// <summary>
            /// parameters
            /// </summary>
            private string _parameters = string.Empty;

            public string KeywordName
            {
                get
                {
                    return _keywordName;
                }
                set
                {
                    if (value == null)
                    {
                        throw( new ArgumentNullException( "KeywordName" ) );
                    }
                    _keywordName = value;
                }
            }
            public string Parameters
            {
                get
                {
                    return _parameters;
                }
                set
                {
                    _parameters = value;
                }
            }
            public int Value
            {
                get
                {
                    return _value;
                }
                set
                {
                    _value = value;
                }
            }
            public void Process( Parser parser, string parameters )
            {
                parameters = parameters.Trim();
                // Convert.ToInt32 throws FormatException for text that is not an integer and
                // OverflowException for values outside the Int32 range. Either exception ends the
                // parse.
                Value      = Convert.ToInt32( parameters );
                Parameters = parameters;
            }

            /// <summary>
            /// in derived classes override this method to store the data in the varietyLocator object.
            /// </summary>
            public abstract void Store( VarietyLocatorFile file );
        }

        /// <summary>
        /// DoubleKeyword
        /// </summary>
        public abstract class DoubleKeyword : IVarietyLocatorKeyword
        {
            /// <summary>
            /// value
            /// </summary>
            private double _value;

            /// <summary>
            /// keyword name
            /// </summary>
            private string _keywordName = string.Empty;
            /// <summary>
            /// parameters
            /// </summary>
            private string _parameters = string.Empty;

            /// <summary>
            /// key word name
            /// </summary>
            public string KeywordName
            {
                get
                {
                    return _keywordName;
                }
                set
                {
                    if (value == null)
                    {
                        throw( new ArgumentNullException( "KeywordName" ) );
                    }
                    _keywordName = value;
                }
            }
            public string Parameters
            {
                get
                {
                    return _parameters;
                }
                set
                {
                    _parameters = value;
                }
            }
            public double Value
            {
                get
                {
                    return _value;
                }
                set
                {
                    _value = value;
                }
            }
            public void Process( Parser parser, string parameters )
            {
                parameters = parameters.Trim();
                // This uses the en-US culture to match the "f6" values that WriteAscii writes.
                Value      = Convert.ToDouble( parameters, new CultureInfo("en-US").NumberFormat );
                Parameters = parameters;
            }

            /// <summary>
            /// in derived classes override this method to store the data in the varietyLocator object.
            /// </summary>
            public abstract void Store( VarietyLocatorFile file );
        }
		#region public keywords

		#region global keywords

		/// <summary>
		/// Parses 'FarmKeyword' keyword from varietylocator file.  
		/// </summary>
		[KeywordAttribute("Farm")]
		public class FarmKeyword : IntKeyword
		{
			/// <summary>
			/// entity farm tag
			/// </summary>
			public FarmKeyword()
			{
				KeywordName = "FarmKeyword";
			}

			/// <summary>
			/// Store the data in the variety locator object.
			/// </summary>
			public override void Store( VarietyLocatorFile file )
			{
				if (file.VarietyLocator.Field == null)
				{
					// This creates a placeholder field chain when the Farm keyword arrives before
					// any field exists, so the tag has somewhere to go. The Field keyword does the
					// same thing in either order.
					file.VarietyLocator.Field = new Field( new Farm( new Client() ) );
				}
				file.VarietyLocator.Field.Farm.Tag = Value;
			}
		}

		/// <summary>
		///  Parses 'FieldKeyword' keyword from varietylocator file.  
		/// </summary>
		[KeywordAttribute("Field")]
		public class FieldKeyword : IntKeyword
		{
			/// <summary>
			///  entity field tag
			/// </summary>
			public FieldKeyword()
			{
				KeywordName = "FieldKeyword";
			}

			/// <summary>
			/// Store the data in the variety locator object.
			/// </summary>
			public override void Store( VarietyLocatorFile file )
			{
				if (file.VarietyLocator.Field == null)
				{
					file.VarietyLocator.Field = new Field( new Farm( new Client() ) );
				}
				file.VarietyLocator.Field.Tag = Value;
			}
		}

		/// <summary>
		///  Parses 'HBlocksKeyword' keyword from varietylocator file.  
		/// </summary>
		[KeywordAttribute("HBlocks")]
		public class HBlocksKeyword : IntKeyword
		{
			/// <summary>
			/// entity field tag
			/// </summary>
			public HBlocksKeyword()
			{
				KeywordName = "HBlocksKeyword";
			}

			/// <summary>
			/// Store the data in the variety locator object.
			/// </summary>
			public override void Store( VarietyLocatorFile file )
			{
				file.VarietyLocator.HorizontalBlockCount = Value;
			}
		}

		/// <summary>
		///  Parses 'VBlocksKeyword' keyword from varietylocator file.  
		/// </summary>
		[KeywordAttribute("VBlocks")]
		public class VBlocksKeyword : IntKeyword
		{
			/// <summary>
			/// entity field tag
			/// </summary>
			public VBlocksKeyword()
			{
				KeywordName = "VBlocksKeyword";
			}

			/// <summary>
			/// Store the data in the variety locator object.
			/// </summary>
			public override void Store( VarietyLocatorFile file )
			{
				file.VarietyLocator.VerticalBlockCount = Value;
			}
		}

		/// <summary>
		///  Parses 'MaxLatKeyword' keyword from varietylocator file.  
		/// </summary>
		[KeywordAttribute("MaxLat")]
		public class MaxLatKeyword : DoubleKeyword
		{
			/// <summary>
			/// entity field tag
			/// </summary>
			public MaxLatKeyword()
			{
				KeywordName = "MaxLatKeyword";
			}

			/// <summary>
			/// Store the data in the variety locator object.
			/// </summary>
			public override void Store( VarietyLocatorFile file )
			{
				// Values read back are tagged as arc degrees, matching the unit WriteAscii
				// converts to.
				file.VarietyLocator.MaxLatitude = new VariableNumber( "vrLatitude", UnitSystemManager.Instance.UnitOfMeasures[ "arcdeg" ], Value ); ;
			}
		}

		/// <summary>
		///  Parses 'MaxLonKeyword' keyword from varietylocator file.  
		/// </summary>
		[KeywordAttribute("MaxLon")]
		public class MaxLonKeyword : DoubleKeyword
		{
			/// <summary>
			/// entity field tag
			/// </summary>
			public MaxLonKeyword()
			{
				KeywordName = "MaxLonKeyword";
			}

			/// <summary>
			/// Store the data in the variety locator object.
			/// </summary>
			public override void Store( VarietyLocatorFile file )
			{
				file.VarietyLocator.MaxLongitude = new VariableNumber( "vrLongitude", UnitSystemManager.Instance.UnitOfMeasures[ "arcdeg" ], Value );
			}
		}

		/// <summary>
		///  Parses 'MinLatKeyword' keyword from varietylocator file.  
		/// </summary>
		[KeywordAttribute("MinLat")]
		public class MinLatKeyword : DoubleKeyword
		{
			/// <summary>
			/// entity field tag
			/// </summary>
			public MinLatKeyword()
			{
				KeywordName = "MinLatKeyword";
			}

			/// <summary>
			/// Store the data in the variety locator object.
			/// </summary>
			public override void Store( VarietyLocatorFile file )
			{
				file.VarietyLocator.MinLatitude = new VariableNumber( "vrLatitude", UnitSystemManager.Instance.UnitOfMeasures[ "arcdeg" ], Value ); ;
			}
		}

		/// <summary>
		///  Parses 'MinLonKeyword' keyword from varietylocator file.  
		/// </summary>
		[KeywordAttribute("MinLon")]
		public class MinLonKeyword : DoubleKeyword
		{
			/// <summary>
			/// entity field tag
			/// </summary>
			public MinLonKeyword()
			{
				KeywordName = "MinLonKeyword";
			}

			/// <summary>
			/// Store the data in the variety locator object.
			/// </summary>
			public override void Store( VarietyLocatorFile file )
			{
				file.VarietyLocator.MinLongitude = new VariableNumber( "vrLongitude", UnitSystemManager.Instance.UnitOfMeasures[ "arcdeg" ], Value );
			}
		}

		/// <summary>
		///  Parses 'RateKeyword' keyword from varietylocator file.  
		/// </summary>
		[KeywordAttribute("Variety")]
		public class RateKeyword : DoubleKeyword
		{
			/// <summary>
			/// entity field tag
			/// </summary>
			public RateKeyword()
			{
				KeywordName = "RateKeyword";
			}

			/// <summary>
			/// Store the data in the variety locator object.
			/// </summary>
			public override void Store( VarietyLocatorFile file )
			{
				NumberFormatInfo numberFormat = new CultureInfo("en-US").NumberFormat;
				// Convert.ToInt32 on a double rounds to the nearest integer, with halves going to
				// the even neighbour. For example, 2.5 gives 2 and 3.5 gives 4.
				file.VarietyLocator.AddVariety( Convert.ToInt32( Value, numberFormat ) );
			}
		}

		/// <summary>
		///  Parses 'RateCountKeyword' keyword from varietylocator file.  
		/// </summary>
		[KeywordAttribute("VarietyCount")]
		public class RateCountKeyword : IntKeyword
		{
			/// <summary>
			/// entity field tag
			/// </summary>
			public RateCountKeyword()
			{
				KeywordName = "RateCountKeyword";
			}

			/// <summary>
			/// Store the data in the variety locator object.
			/// </summary>
			public override void Store( VarietyLocatorFile file )
			{
				// Not used since we are using the collection count to set the value when writing. This is kept around to conform to VRT.
			}
		}

		#endregion

		#endregion

        #region member variables
		/// <summary>
		/// parameters
		/// </summary>
		private Parameters _parameters;
		/// <summary>
		/// data moded root
		/// </summary>
		private RallaRia.EIC.Models.GSx.Export.GSxExportModelRoot _dataModel;
		#endregion

		#region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VarietyLocatorWriter"/> class. 
        /// </summary>
		public VarietyLocatorWriter(Parameters parameters)
		{
            _parameters = parameters;
		}
		#endregion Constructors

		#region properties

		///<summary>
		///Gets and sets the value of the data model.
		///</summary>
		///<value>
		///A <see cref="RallaRia.EIC.Models.GSx.Export.GSxExportModelRoot"/> that represents the data model object.
		///</value>
		public RallaRia.EIC.Models.GSx.Export.GSxExportModelRoot DataModel
		{
			get 
			{
				return _dataModel;
			}
			set 
			{
				_dataModel = value;
			}
		}

		/// <summary>
        /// Gets the parameters that specify how to save the data.
        /// </summary>
        /// <value>
        /// A <see cref="RallaRia.EIC.Models.GSx.Common.Parameters"/> object that represents
		/// the parameters that specify how to save the data.
        /// </value>		
		public RallaRia.EIC.Models.GSx.Common.Parameters Parameters
		{
			get
			{
                return _parameters;
			}
		}

		#endregion
		#region public methods

		/// <summary>
		/// Writes the entity start.
		/// </summary>
		/// <param name="entity">
		/// A <see cref="System.Object"/> that represents the entity.
		/// </param>
		public void WriteEntityStart( object entity )
		{
			// Entities that are not variety locators are rejected before any file on the card is
			// touched.
			if (!(entity is RallaRia.EIC.Models.GSx.Export.VarietyLocator))
			{
				throw new System.ArgumentNullException( "entity" );
			}

			// the card path is from the dictionary column btAppPath
			if (!Parameters.Contains( new Parameter( "CardPath" ) ))
			{
				throw new System.ApplicationException( Strings.NoCardPathSpecified );
			}

			// read in the index file
			// write the variety locator
			RallaRia.EIC.Models.GSx.Export.VarietyLocator varietyLocator = (RallaRia.EIC.Models.GSx.Export.VarietyLocator) entity;
            // Enum.Parse throws ArgumentException when the CardFormat parameter text is not a
            // CardFormat name. The index folder is resolved and created at this point, before
            // anything is written.
            IndexFile vpxIndex = new IndexFile( varietyLocator.Field.Farm.Client.Tag, Parameters["CardPath"].Value.ToString(), (CardFormat) Enum.Parse( typeof( CardFormat ), Parameters["CardFormat"].Value.ToString() ) );
			vpxIndex.Open();
			try
			{
                // The file name has to be looked up while the index is open, so that an existing
                // combination reuses its own file.
                string varietyLocatorFilePath = vpxIndex.LookupVarietyLocatorFileName( varietyLocator );

                VarietyLocatorFile varietylocatorFile       = new VarietyLocatorFile( varietyLocatorFilePath );
				varietylocatorFile.VarietyLocator = varietyLocator;
				varietylocatorFile.Write();

				// The index is updated only after the locator file has been written successfully.
				// If Write throws, the index is left unchanged.
				vpxIndex.Write( varietyLocator, varietyLocatorFilePath );
			}
			finally
			{
				// Close only clears the in-memory entries. The index file itself is not held open
				// between calls.
				vpxIndex.Close();
			}
		}		

		/// <summary>
		/// Writes the entity end.
		/// </summary>
		public void WriteEntityEnd()
		{
        }

		/// <summary>
		/// Writes the entity attribute.
		/// </summary>
        /// <param name="name">The name.</param>
		/// <returns>
        /// False as no attributes available.
        /// </returns>
		public bool WriteEntityAttribute(string name)
        {
            // This writer takes no per-attribute data, because the whole locator is written in
            // WriteEntityStart.
            return false;
        }

        /// <summary>
		/// not used
		/// </summary>
		public void Close()
		{
        }

		/// <summary>
		/// not used
		/// </summary>
		public void Open(GSxStream stream)
		{
        }

		/// <summary>
		/// not used
		/// </summary>
		public void Flush()
		{
        }
		#endregion
	}
}
