/*
 * Exports a variety locator model to a card directory as a binary data file plus a shared text
 * index, and reads such data files back through a keyword parser. WriteEntityStart drives the
 * export: it builds an IndexFile for the client, opens it to load the existing entries, and asks
 * it for a file name. A VarietyLocatorFile then writes the signature, text header, terminator byte
 * and grid bytes, and the name is recorded in the index before it is closed. The index maps farm,
 * field, crop and season to a file name, and an entry with the same four keys replaces the old
 * one. On reading, keyword classes marked with KeywordAttribute each store one header value into
 * the VarietyLocator held by the VarietyLocatorFile, and binary records fill its grid cell by
 * cell.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Collections;
using System.Globalization;
using System.Text;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Export;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.GSx.VarietyLocator
{
	/// <summary>
	/// This class writes a GSX Variety Locator file and an index of variety locator files.
	/// </summary>
	public class VarietyLocatorWriter : MarshalByRefObject, IWriter
	{
		/// <summary>
		/// Supplies CardPath and CardFormat for each export; it is set once in the constructor and
		/// has no setter.
		/// </summary>
		private Parameters  _Parameters;
		/// <summary>
		/// Held for callers only; WriteEntityStart exports the entity passed to it, not this
		/// property.
		/// </summary>
		private GSxExportModelRoot _DataModel;

		public VarietyLocatorWriter(Parameters parameters)
		{
			// Set the objects that allow us to recieve certian parameters from Remoter.
			_Parameters = parameters;
		}

		public GSxExportModelRoot DataModel
		{
			get
			{
				return _DataModel;
			}
			set
			{
				_DataModel = value;
			}
		}

		public Parameters Parameters
		{
			get
			{
				return _Parameters;
			}
		}

		/// <summary>
		/// Writes a whole variety locator per call. It throws unless the entity is a VarietyLocator
		/// and CardPath is present, and CardFormat must be a name Enum.Parse accepts. The index is
		/// closed in the finally block even when writing the data file fails, so every call reloads
		/// the entries from disk.
		/// </summary>
		public void WriteEntityStart(object entity)
		{
			if (!(entity is RallaRia.EIC.Models.GSx.Export.VarietyLocator))
			{
				ExceptionManager.Throw(new ArgumentNullException( "entity" ));
			}

			if (!Parameters.Contains( new Parameter( "CardPath" ) )) 
			{
				ExceptionManager.Throw( new ApplicationException( ModelsImpl.NoCardPathSpecified ) );
			}

			RallaRia.EIC.Models.GSx.Export.VarietyLocator varietyLocator = 
				(RallaRia.EIC.Models.GSx.Export.VarietyLocator) entity;

			// For GSX cards the client tag selects the client directory under the card path.
			IndexFile indexFile = new IndexFile( 
				varietyLocator.Field.Farm.Client.Tag,
				Parameters [ "CardPath" ].Value.ToString(),
				(CardFormat)Enum.Parse( typeof( CardFormat ), Parameters [ "CardFormat" ].Value.ToString() ) );

			// Open must come before the lookup, which throws if the index is not open; Open also
			// loads the entries the lookup searches.
			indexFile.Open();

			try
			{
				string varietyLocatorFileName = indexFile.LookupVarietyLocatorFileName( 
					varietyLocator );

				VarietyLocatorFile varietyLocatorFile = new VarietyLocatorFile(
					varietyLocatorFileName );

				// The locator must be assigned before Write, which reads its field chain, bounds,
				// varieties and grid.
				varietyLocatorFile.VarietyLocator = varietyLocator;
				varietyLocatorFile.Write();

				// The index is updated only after the data file is written, so a failed data write
				// leaves the index on disk unchanged.
				indexFile.Write( varietyLocator, varietyLocatorFileName );
			}
			finally
			{
				indexFile.Close();
			}
		}

		/// <summary>
		/// These IWriter members have no work to do because the whole file set is produced inside
		/// WriteEntityStart.
		/// </summary>
		public void WriteEntityEnd()
		{
		}

		/// <summary>
		/// Returning false reports that no attribute is written on its own.
		/// </summary>
		public bool WriteEntityAttribute(string name)
		{
			return false;
		}

		public void Close()
		{
		}

		public void Open(GSxStream stream)
		{
		}

		public void Flush()
		{
		}

		#region Inner Classes

		/// <summary>
		/// This class reads and writes a single variety locator file.
		/// </summary>
		public class VarietyLocatorFile : IFileParserProcessor
		{
			/// <summary>
			/// Key code placed in this data file's signature; the index file uses a different code.
			/// </summary>
			private const int KeyCode = 1035;
			private string _VarietyLocatorFileName = string.Empty;
			private RallaRia.EIC.Models.GSx.Export.VarietyLocator _VarietyLocator;
			/// <summary>
			/// Set only during Write; WriteProperties and WriteBinary both rely on it, and it is
			/// reset to null afterwards.
			/// </summary>
			private BinaryWriter _Writer;
			/// <summary>
			/// Single byte written after the text header to mark where the grid bytes begin.
			/// </summary>
			private const byte RecordTerminator = 128;

			public VarietyLocatorFile(string varietyLocatorFileName)
			{
				_VarietyLocatorFileName = varietyLocatorFileName;
			}

			/// <summary>
			/// Must be set before Read or Write: keyword Store methods and both write steps
			/// dereference it, and null is rejected.
			/// </summary>
			public RallaRia.EIC.Models.GSx.Export.VarietyLocator VarietyLocator
			{
				get
				{
					return _VarietyLocator;
				}
				set
				{
					if (value == null)
					{
						ExceptionManager.Throw( new ArgumentNullException( "VarietyLocator" ) );
					}

					_VarietyLocator = value;
				}
			}

			/// <summary>
			/// Returns true only when the parser initializes with this object as the processor and
			/// opens the file; Parse then feeds keywords to ProcessKeyword and grid records to
			/// ProcessBinaryRecord. The parser is closed even if Parse throws, and the exception
			/// still propagates, so false means nothing was parsed.
			/// </summary>
			public bool Read()
			{
				bool read = false;
				Parser parser = new Parser();

				if (parser.Initialize( Assembly.GetExecutingAssembly(), this ))
				{
					if (parser.OpenFile( _VarietyLocatorFileName ))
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
			/// The layout on disk is the signature, the text header, one terminator byte, then one
			/// byte per grid cell. FileMode.Create truncates any existing file of that name. The
			/// CRC step runs only after the writer and stream are closed, and is skipped if any
			/// earlier step throws.
			/// </summary>
			public void Write()
			{
				FileStream fileStream = null;

				try
				{
					fileStream = new FileStream( 
						_VarietyLocatorFileName,
						FileMode.Create,
						FileAccess.Write,
						FileShare.Write );

					_Writer = new BinaryWriter( fileStream );

					Signature signature = new Signature();
				
					signature.KeyCode = KeyCode;
					signature.ClientId = _VarietyLocator.Field.Farm.Client.Tag;
					// The double cast keeps only the low 16 bits: a farm tag of 70000 is stored as
					// 4464 and a tag of -1 as 65535.
					signature.FarmId = (int)(ushort)_VarietyLocator.Field.Farm.Tag;
					signature.FieldId = (int)(ushort)_VarietyLocator.Field.Tag;

					signature.WriteSignature( _Writer );

					WriteProperties();
					WriteBinary();
				}
				finally
				{
					if (_Writer != null)
					{
						_Writer.Close();
						_Writer = null;
					}

					if (fileStream != null)
					{
						fileStream.Close();
					}
				}

				CheckSumComputer.WriteCRC( _VarietyLocatorFileName );
			}

			/// <summary>
			/// Each header line is written as raw characters, since BinaryWriter.Write(char[]) adds
			/// no length prefix, and is followed by Environment.NewLine. The en-US format makes the
			/// decimal separator a period whatever the machine's culture.
			/// </summary>
			private void WriteProperties()
			{
				NumberFormatInfo numberFormatInfo = new CultureInfo( "en-US" ).NumberFormat;
	
				// Min/Max Lon/Lat are written in decimal degrees.
				_VarietyLocator.MinLongitude.TargetUnitOfMeasure
					= UnitSystemManager.Instance.UnitOfMeasures[ "arcdeg" ];

				_VarietyLocator.MinLatitude.TargetUnitOfMeasure    
					=  UnitSystemManager.Instance.UnitOfMeasures[ "arcdeg" ];

				_VarietyLocator.MaxLongitude.TargetUnitOfMeasure 
					=  UnitSystemManager.Instance.UnitOfMeasures[ "arcdeg" ];

				_VarietyLocator.MaxLatitude.TargetUnitOfMeasure  
					=  UnitSystemManager.Instance.UnitOfMeasures[ "arcdeg" ];

				_Writer.Write( string.Format( numberFormatInfo, "Farm {0}", _VarietyLocator.Field.Farm.Tag ).ToCharArray() );
				_Writer.Write( Environment.NewLine.ToCharArray() );

				_Writer.Write( string.Format( numberFormatInfo, "Field {0}", _VarietyLocator.Field.Tag ).ToCharArray() );
				_Writer.Write( Environment.NewLine.ToCharArray() );

				_Writer.Write( string.Format( numberFormatInfo, "Crop {0}", _VarietyLocator.Crop.Tag ).ToCharArray() );
				_Writer.Write( Environment.NewLine.ToCharArray() );

				_Writer.Write( string.Format( numberFormatInfo, "Season {0}", _VarietyLocator.Season ).ToCharArray() );
				_Writer.Write( Environment.NewLine.ToCharArray() );
				
				// The f6 format gives six decimals, so 12.5 degrees is written as "MinLon
				// 12.500000".
				_Writer.Write( string.Format( numberFormatInfo, "MinLon {0:f6}", _VarietyLocator.MinLongitude.TargetValue ).ToCharArray() );
				_Writer.Write( Environment.NewLine.ToCharArray() );

				_Writer.Write( string.Format( numberFormatInfo, "MinLat {0:f6}", _VarietyLocator.MinLatitude.TargetValue ).ToCharArray() );
				_Writer.Write( Environment.NewLine.ToCharArray() );

				_Writer.Write( string.Format( numberFormatInfo, "MaxLon {0:f6}", _VarietyLocator.MaxLongitude.TargetValue ).ToCharArray() );
				_Writer.Write( Environment.NewLine.ToCharArray() );

				_Writer.Write( string.Format( numberFormatInfo, "MaxLat {0:f6}", _VarietyLocator.MaxLatitude.TargetValue ).ToCharArray() );
				_Writer.Write( Environment.NewLine.ToCharArray() );
	
				_Writer.Write( string.Format( numberFormatInfo, "HBlocks {0}", _VarietyLocator.HorizontalBlockCount ).ToCharArray() );
				_Writer.Write( Environment.NewLine.ToCharArray() );

				_Writer.Write( string.Format( numberFormatInfo, "VBlocks {0}", _VarietyLocator.VerticalBlockCount ).ToCharArray() );
				_Writer.Write( Environment.NewLine.ToCharArray() );

				// The count line comes before the list, and the loop writes one Variety line per
				// element in array order.
				_Writer.Write( string.Format( numberFormatInfo, "VarCount {0}", _VarietyLocator.Varieties.Length ).ToCharArray() );
				_Writer.Write( Environment.NewLine.ToCharArray() );

				for (int index = 0; index < _VarietyLocator.Varieties.Length; index++)
				{
					// Convert.ToInt32 on a fractional double rounds to the nearest even integer,
					// so a variety of 2.5 is written as 2.
					int count = Convert.ToInt32( _VarietyLocator.Varieties[index], numberFormatInfo );

					_Writer.Write( string.Format( numberFormatInfo, "Variety {0}", count ).ToCharArray() );
					_Writer.Write( Environment.NewLine.ToCharArray() );
				}

				// Written after the last header line so that a reader can tell the text from the
				// grid data.
				_Writer.Write( RecordTerminator );
			}

			/// <summary>
			/// Walks the grid from Reset through MoveNext and writes each cell as one byte.
			/// Convert.ToByte throws OverflowException for a value outside 0 to 255, which aborts
			/// Write before the CRC step. End is called only when the walk completes.
			/// </summary>
			public void WriteBinary()
			{
				_VarietyLocator.Grid.Reset();

				while (_VarietyLocator.Grid.MoveNext())
				{
					_Writer.Write( Convert.ToByte( _VarietyLocator.Grid.GetCellValue() ) );
				}

				_VarietyLocator.Grid.End();
			}

			/// <summary>
			/// Each column of a record maps to the next grid cell, so the grid fills in the order
			/// the parser delivers the columns.
			/// </summary>
			public void ProcessBinaryRecord(BinaryRecord binaryRecord)
			{
				foreach (BinaryColumn binaryColumn in binaryRecord.BinaryColumns.Columns)
				{
					// The cursor is advanced first and the value is then stored in that cell,
					// so consecutive columns fill consecutive cells.
					_VarietyLocator.Grid.MoveNext();

					_VarietyLocator.Grid.SetCellValue( 
						(int)binaryRecord.Values[ binaryColumn.ValueIndex ] );
				}
			}

			/// <summary>
			/// A keyword that does not implement IVarietyLocatorKeyword is rejected with an
			/// exception. After each store the grid cursor is reset, so binary records after the
			/// last keyword start filling from the first cell.
			/// </summary>
			public void ProcessKeyword(IKeyword keyword)
			{
				if (!(keyword is IVarietyLocatorKeyword))
				{
					ExceptionManager.Throw( new ArgumentNullException( "keyword" ) );
				}

				((IVarietyLocatorKeyword)keyword).Store( this );

				_VarietyLocator.Grid.Reset();
			}
		}

		/// <summary>
		/// This class maintains the index of all variety locator files in a certain directory.
		/// The index file maps a farm, field, crop and season to a variety locator file name.
		/// </summary>
		public class IndexFile
		{
			/// <summary>
			/// Subdirectory under the card root, or under the client directory for GSX cards, that
			/// holds the index and the data files.
			/// </summary>
			private const string GsxCardDirectoryLocationWindows = "pfvpx";
			private const string IndexFileNameWindows = "vpx1_0.gsx";
			private const int VarietyLocatorKeyCode = 1034;
			private string _IndexDirectory  = string.Empty;
			private CardFormat _CardFormat;
			private bool _Opened;
			/// <summary>
			/// Loaded by Open and extended by Write; Close clears it, so it matches the disk only
			/// between Open and Close.
			/// </summary>
			private ArrayList _IndexFileEntries = new ArrayList();

			/// <summary>
			/// For GSX cards the directory name is CL followed by the client tag as six lowercase
			/// hex digits, so tag 255 gives CL0000ff. An existing CL* directory whose remaining
			/// name equals that text exactly is reused; otherwise the name is only composed here.
			/// For other formats the drive itself is the base. In both cases pfvpx is appended and
			/// created if absent, and DirectoryInfo.Create also creates a missing client directory.
			/// </summary>
			public IndexFile(int clientTag, string drive, CardFormat cardFormat)
			{
				_CardFormat = cardFormat;
				_IndexDirectory = drive;

				if (_CardFormat == CardFormat.GSX)
				{
					bool found = false;

					DirectoryInfo di = new DirectoryInfo( _IndexDirectory );
					DirectoryInfo[] diArr = di.GetDirectories("CL*");

					foreach (DirectoryInfo d in diArr)
					{
						// Remove(0, 2) drops the two-character prefix, so CL0000ff yields 0000ff
						// for the comparison.
						string clientId = d.Name.Remove(0, 2);
						string clientIdString = string.Format( "{0:x6}", clientTag );

						if (clientId == clientIdString)
						{
							found = true;
							_IndexDirectory = d.FullName;
							break;
						}
					}

					if (!found)
					{
						// Directory does not exist, create it.
						_IndexDirectory = Path.Combine( _IndexDirectory, string.Format( "CL{0:x6}", clientTag ) );
					}
				}

				_IndexDirectory = Path.Combine( _IndexDirectory, GsxCardDirectoryLocationWindows );

				DirectoryInfo parentDi = new DirectoryInfo( _IndexDirectory );

				if (!parentDi.Exists)
				{
					parentDi.Create();
				}
			}

			/// <summary>
			/// Calling Close first discards entries from an earlier Open, so repeated opens do not
			/// duplicate them. A missing index is created empty so that Write, which uses
			/// FileMode.Open, finds it. Otherwise the signature is read and entries are loaded
			/// until ReadEntry returns null at the end of the stream.
			/// </summary>
			public void Open()
			{
				Close();

				FileInfo index = new FileInfo( Path.Combine( _IndexDirectory, 
					IndexFileNameWindows ) );

				if (!index.Exists)
				{
					FileStream fileStream2 = index.Create();
					fileStream2.Close();
				}
				else
				{
					BinaryReader reader = null;
					FileStream fileStream1 = null;
					fileStream1 = new FileStream( index.FullName,
						FileMode.Open,
						FileAccess.Read, FileShare.Read );

					// Reading stops at the first truncated or malformed line: the three caught
					// exceptions are swallowed, entries read before that line stay in the list,
					// and the index is still marked open.
					try
					{
						reader = new BinaryReader( fileStream1 );
						Signature signature = new Signature( false );

						signature.ReadSignature( reader );

						IndexFileEntry entry = ReadEntry( reader );

						while (entry != null)
						{
							_IndexFileEntries.Add( entry );
							entry = ReadEntry( reader );
						}
					}
					catch (EndOfStreamException)
					{
						// do nothing
					}
					catch (FormatException)
					{
						// do nothing
					}
					catch (InvalidCastException)
					{
						// do nothing
					}
					finally
					{
						if (reader != null)
						{
							reader.Close();
						}

						fileStream1.Close();
					}
				}

				_Opened = true;
			}

			/// <summary>
			/// Rebuilds the whole index from the in-memory list, so it depends on Open having
			/// loaded the existing entries. An entry equal on farm, field, crop and season replaces
			/// the old one and so changes that key's file name; otherwise it is appended. Only the
			/// file name part is stored, since lookups combine it with the index directory.
			/// </summary>
			public void Write(RallaRia.EIC.Models.GSx.Export.VarietyLocator varietyLocator,
				string varietyLocatorFileName)
			{
				FileInfo index = new FileInfo( 
					Path.Combine( _IndexDirectory, IndexFileNameWindows ) );

				// FileMode.Open requires the file to exist, which Open ensures by creating it when
				// missing.
				FileStream fileStream = new FileStream( index.FullName,
						FileMode.Open,
						FileAccess.Write, FileShare.Write );

				BinaryWriter writer = null;

				IndexFileEntry entry = new IndexFileEntry();

				entry.FarmId = varietyLocator.Field.Farm.Tag ;
				entry.FieldId = varietyLocator.Field.Tag ;
				entry.CropId = varietyLocator.Crop.Tag ;
				entry.Season = varietyLocator.Season;
				entry.VarietyLocatorFileName = Path.GetFileName( varietyLocatorFileName );

				int index1 = _IndexFileEntries.IndexOf( entry );

				if (index1 < 0)
				{
					_IndexFileEntries.Add( entry );
				}
				else
				{
					_IndexFileEntries [ index1 ] = entry;
				}
	
				try
				{
					writer =
						new BinaryWriter( fileStream );

					Signature signature = new Signature( false );

					signature.ClientId = varietyLocator.Field.Farm.Client.Tag;
					signature.FarmId = varietyLocator.Field.Farm.Tag;
					signature.FieldId = varietyLocator.Field.Tag;
					signature.KeyCode = VarietyLocatorKeyCode;
					signature.WriteSignature( writer );

					foreach (IndexFileEntry indexFileEntry in _IndexFileEntries)
					{
						// Each line holds farm, field, crop, season and file name separated by
						// single spaces, then the newline, for example "12 3 7 5 00000001.vpx",
						// which is the form ReadEntry parses back.
						string entryString = "{0} {1} {2} {3} {4} {5}";
	
						entryString = string.Format( entryString,
									 indexFileEntry.FarmId,
									 indexFileEntry.FieldId,
									 indexFileEntry.CropId,
							         indexFileEntry.Season,
									 indexFileEntry.VarietyLocatorFileName,
						             Environment.NewLine );	

						writer.Write(entryString.ToCharArray() );
					}
				}
				finally
				{
					if (writer != null)
					{
						writer.Close();
    				}

					fileStream.Close();
				}
			}

			/// <summary>
			/// Only the in-memory state is reset; nothing on disk is touched.
			/// </summary>
			public void Close()
			{
				_IndexFileEntries.Clear();
				_Opened = false;
			}

			/// <summary>
			/// Gets the variety locator file name corresponding to the 
			/// farm tag, field tag, crop tag, and season, or a new file name if there is none.
			/// </summary>
			/// <param name="varietyLocator">The variety locator</param>
			public string LookupVarietyLocatorFileName(RallaRia.EIC.Models.GSx.Export.VarietyLocator varietyLocator)
			{
				string variatyLocatorFileName = null;

				if (!_Opened)
				{
					ExceptionManager.Throw( new ApplicationException( ModelsImpl.IndexFileNotOpen ) );
				}

				if (varietyLocator == null)
				{
					ExceptionManager.Throw( new ArgumentNullException( "Prescription" ) );
				}

				variatyLocatorFileName = string.Empty;

				// All four keys must match, and the first matching entry wins because of the
				// break.
				foreach (IndexFileEntry indexFileEntry in _IndexFileEntries)
				{							
					if (indexFileEntry.CropId != varietyLocator.Crop.Tag)
					{
						continue;
					}

					if (indexFileEntry.FarmId != varietyLocator.Field.Farm.Tag)
					{
						continue;
					}

					if (indexFileEntry.FieldId != varietyLocator.Field.Tag)
					{
						continue;
					}

					if (indexFileEntry.Season != varietyLocator.Season)
					{
						continue;
					}
		
					variatyLocatorFileName = indexFileEntry.VarietyLocatorFileName;
					break;	
				}

				// This FileInfo is consulted only when a name was found. A recorded name whose
				// file no longer exists also gets a new name, and in every branch the result is a
				// full path.
				FileInfo fileInfo = new FileInfo( 
					Path.Combine( _IndexDirectory, variatyLocatorFileName ) );

				if (variatyLocatorFileName == string.Empty)
				{
					variatyLocatorFileName = CreateNewVarietyLocatorFileName();
				}
				else if (fileInfo.Exists)
				{
					variatyLocatorFileName = fileInfo.FullName;
				}
				else 
				{
					variatyLocatorFileName = CreateNewVarietyLocatorFileName();
				}

				return variatyLocatorFileName;
			}

			/// <summary>
			/// Returns the first unused eight-digit number in the index directory: with
			/// 00000001.vpx and 00000002.vpx present it returns 00000003.vpx, and a gap left by a
			/// deleted 00000001.vpx is reused first.
			/// </summary>
			private string CreateNewVarietyLocatorFileName()
			{
				int index = 1;
				string fileName = Path.Combine(_IndexDirectory, 
					String.Format("{0:00000000}", index) + ".vpx");
				
				while (File.Exists( fileName ))
				{
					index++;
					fileName = Path.Combine(_IndexDirectory, 
						String.Format("{0:00000000}", index) + ".vpx");
				}

				return fileName;
			}

			/// <summary>
			/// Returns null only when the stream is already at its end. Otherwise characters are
			/// read until the buffer ends with Environment.NewLine or the stream ends, so a last
			/// line without a newline is still parsed.
			/// </summary>
			private static IndexFileEntry ReadEntry(BinaryReader reader)
			{
				IndexFileEntry entry = new IndexFileEntry();
				StringBuilder stringBuilder = new StringBuilder( 256 );

				if (reader.BaseStream.Position >= reader.BaseStream.Length)
				{
					return null;
				}

				do
				{
					char character = reader.ReadChar();

					stringBuilder.Append( character );

					// The check starts only once the buffer is longer than the newline text, so
					// the separator must follow at least one character to end a line.
					if (stringBuilder.Length > Environment.NewLine.Length)
					{
						string substring = stringBuilder.ToString(
							stringBuilder.Length - Environment.NewLine.Length,
							Environment.NewLine.Length );

						if (substring == Environment.NewLine)
						{
							break;
						}
					}
				} while (reader.BaseStream.Position < reader.BaseStream.Length);

				string entryString = stringBuilder.ToString();
				string [] splitString = entryString.Split(' ');

				// Fewer than five space-separated parts raises FormatException, which Open catches
				// to stop loading.
				if (splitString.Length < 5)
				{
					ExceptionManager.Throw( new FormatException( 
						"NotEnoughParameters" ) );
				}

				NumberFormatInfo numberFormatInfo = new CultureInfo( "en-US" ).NumberFormat;
				// A non-numeric token makes Convert.ToInt32 throw FormatException, which likewise
				// ends loading in Open.
				entry.FarmId = System.Convert.ToInt32( splitString [ 0 ], numberFormatInfo );

				// Each step strips the token just read and trims, so runs of spaces between fields
				// are skipped. For "12 3 7 5 00000001.vpx" plus a newline this yields farm 12,
				// field 3, crop 7 and season 5, and the name 00000001.vpx once the newline
				// characters are trimmed from the last token.
				entryString = entryString.Substring( splitString [ 0 ].Length ).Trim();
				splitString = entryString.Split(' ');

				entry.FieldId = System.Convert.ToInt32( splitString [ 0 ], numberFormatInfo );

				entryString = entryString.Substring( splitString [ 0 ].Length ).Trim();
				splitString = entryString.Split(' ');

				entry.CropId = Convert.ToInt32( splitString [ 0 ], numberFormatInfo );

				entryString = entryString.Substring( splitString [ 0 ].Length ).Trim();
				splitString = entryString.Split(' ');

				entry.Season = Convert.ToInt32( splitString [ 0 ], numberFormatInfo );
				
				entryString = entryString.Substring( splitString [ 0 ].Length ).Trim();
				splitString = entryString.Split(' ');

				entry.VarietyLocatorFileName = 
					splitString [ 0 ].Trim( Environment.NewLine.ToCharArray() );
				
				return entry;
			}

		}

		/// <summary>
		/// This class represents an entry in the variety locator index file.
		/// </summary>
		public class IndexFileEntry
		{
			private int    _FarmId;
			private int    _FieldId;
			private int    _CropId;
			private int    _Season;
			private string _VarietyLocatorFileName = string.Empty;

			/// <summary>
			/// Equality ignores the file name, so two entries with the same farm, field, crop and
			/// season are equal even when they point at different files; ArrayList.IndexOf in Write
			/// relies on this to replace an entry.
			/// </summary>
			public override bool Equals(object obj)
			{
				if (Object.ReferenceEquals( this, obj ))
				{
					return true;
				}
				else if ((Object.ReferenceEquals( obj, null )))
				{
					return false;
				}

				IndexFileEntry indexFileEntry = null;

				if (obj is IndexFileEntry)
				{
					indexFileEntry = obj as IndexFileEntry;

					if (FarmId != indexFileEntry.FarmId)
					{
						return false;
					}
					if (FieldId != indexFileEntry.FieldId)
					{
						return false;
					}
					if (CropId != indexFileEntry.CropId)
					{
						return false;
					}
					if (Season != indexFileEntry.Season)
					{
						return false;
					}

					return true;
				}

				return false;
			}
		
			/// <summary>
			/// Combines exactly the fields that Equals compares, so equal entries always hash
			/// alike.
			/// </summary>
			public override int GetHashCode()
			{
				return FarmId.GetHashCode() ^ FieldId.GetHashCode() ^ CropId.GetHashCode() ^ Season.GetHashCode();
			}

			public int FarmId
			{
				get
				{
					return _FarmId;
				}
				set
				{
					_FarmId = value;
				}
			}

			public int FieldId
			{
				get
				{
					return _FieldId;
				}
				set
				{
					_FieldId = value;
				}
			}

			public int CropId
			{
				get
				{
					return _CropId;
				}
				set
				{
					_CropId = value;
				}
			}

			public int Season
			{
				get
				{
					return _Season;
				}
				set
				{
					_Season = value;
				}
			}

			public string VarietyLocatorFileName
			{
				get
				{
					return _VarietyLocatorFileName;
				}
				set
				{
					if (value == null)
					{
						ExceptionManager.Throw( new ArgumentNullException( "VarietyLocatorFileName" ) );
					}

					_VarietyLocatorFileName = value;
				}
			}
		}

		#region IVarietyLocatorKeyword

		public interface IVarietyLocatorKeyword : IKeyword
		{
			/// <summary>
			/// Called by ProcessKeyword after the parser has filled in the keyword's value; each
			/// implementation writes that value into file.VarietyLocator.
			/// </summary>
			void Store(VarietyLocatorFile file);
		}

		#endregion IVarietyLocatorKeyword

		#region DoubleKeyword

		public abstract class DoubleKeyword : IVarietyLocatorKeyword
		{
			private string _KeywordName    = string.Empty;
			private string _Parameters     = string.Empty;
			private double _Value;

			public abstract void Store(VarietyLocatorFile file);

			public string KeywordName
			{
				get
				{
					return _KeywordName;
				}
				set
				{
					if (value == null)
					{
						ExceptionManager.Throw( new ArgumentNullException( "KeywordName" ) );
					}

					_KeywordName = value;
				}
			}

			public string Parameters
			{
				get
				{
					return _Parameters;
				}
				set
				{
					_Parameters = value;
				}
			}

			public double Value
			{
				get
				{
					return _Value;
				}
				set
				{
					_Value = value;
				}
			}

			/// <summary>
			/// Trims the text and parses it with en-US rules, so "12.5" is read with a period as
			/// the decimal separator; the trimmed text is kept in Parameters.
			/// </summary>
			public void Process(Parser parser, string parameters)
			{
				parameters = parameters.Trim();

				Value = System.Convert.ToDouble( parameters, new CultureInfo( "en-US" ).NumberFormat );
				Parameters = parameters;
			}
		}

		#endregion DoubleKeyword

		#region IntKeyword

		public abstract class IntKeyword : IVarietyLocatorKeyword
		{
			private string _KeywordName = string.Empty;
			private string _Parameters  = string.Empty;
			private int    _Value;

			public abstract void Store(VarietyLocatorFile file);

			public string KeywordName
			{
				get
				{
					return _KeywordName;
				}
				set
				{
					if (value == null)
					{
						ExceptionManager.Throw( new ArgumentNullException( "KeywordName" ) );
					}

					_KeywordName = value;
				}
			}

			public string Parameters
			{
				get
				{
					return _Parameters; 
				}
				set
				{
					_Parameters = value;
				}
			}

			public int Value
			{
				get
				{
					return _Value;
				}
				set 
				{
					_Value = value;
				}
			}

			/// <summary>
			/// Unlike DoubleKeyword, this parses with Convert.ToInt32 in the current culture; text
			/// that is not a whole number throws FormatException.
			/// </summary>
			public void Process(Parser parser, string parameters)
			{
				parameters = parameters.Trim();

				Value = System.Convert.ToInt32( parameters );
				Parameters = parameters;
			}
		}

		#endregion IntKeyword

		#region FarmKeyword

		[KeywordAttribute("Farm")]
		public class FarmKeyword : IntKeyword
		{
			public FarmKeyword()
			{
				KeywordName = "FarmKeyword";
			}

			/// <summary>
			/// Field, Farm and Client are created together when the locator has no field yet, so
			/// the Farm and Field keywords can arrive in either order.
			/// </summary>
			public override void Store(VarietyLocatorFile file)
			{
				if (file.VarietyLocator.Field == null)
				{
					file.VarietyLocator.Field = 
						new RallaRia.EIC.Models.GSx.Export.Field(
						new RallaRia.EIC.Models.GSx.Export.Farm(
						new RallaRia.EIC.Models.GSx.Export.Client()));
				}

				file.VarietyLocator.Field.Farm.Tag = Value;
			}
		}

		#endregion FarmKeyword

		#region FieldKeyword

		[KeywordAttribute("Field")]
		public class FieldKeyword : IntKeyword
		{
			public FieldKeyword()
			{
				KeywordName = "FieldKeyword";
			}

			public override void Store(VarietyLocatorFile file)
			{
				if (file.VarietyLocator.Field == null)
				{
					file.VarietyLocator.Field = 
						new RallaRia.EIC.Models.GSx.Export.Field(
						new RallaRia.EIC.Models.GSx.Export.Farm(
						new RallaRia.EIC.Models.GSx.Export.Client()));
				}

				file.VarietyLocator.Field.Tag = Value;
			}
		}

		#endregion FieldKeyword

		#region HBlocksKeyword

		[KeywordAttribute("HBlocks")]
		public class HBlocksKeyword : IntKeyword
		{
			public HBlocksKeyword()
			{
				KeywordName = "HBlocksKeyword";
			}

			public override void Store(VarietyLocatorFile file)
			{
				file.VarietyLocator.HorizontalBlockCount = Value;
			}
		}

		#endregion HBlocksKeyword

		#region VBlocksKeyword

		[KeywordAttribute("VBlocks")]
		public class VBlocksKeyword : IntKeyword
		{
			public VBlocksKeyword()
			{
				KeywordName = "VBlocksKeyword";
			}

			public override void Store(VarietyLocatorFile file)
			{
				file.VarietyLocator.VerticalBlockCount = Value;
			}
		}

		#endregion VBlocksKeyword

		#region MaxLatKeyword

		[KeywordAttribute("MaxLat")]
		public class MaxLatKeyword : DoubleKeyword
		{
			public MaxLatKeyword()
			{
				KeywordName = "MaxLatKeyword";
			}

			/// <summary>
			/// Bounds are wrapped as arcdeg quantities, the unit WriteProperties converts to, so
			/// bounds read and written use the same unit.
			/// </summary>
			public override void Store(VarietyLocatorFile file)
			{
				file.VarietyLocator.MaxLatitude = new VariableNumber( "vrLatitude", 
					UnitSystemManager.Instance.UnitOfMeasures[ "arcdeg" ],
					Value );
			}
		}

		#endregion MaxLatKeyword

		#region MaxLonKeyword

		[KeywordAttribute("MaxLon")]
		public class MaxLonKeyword : DoubleKeyword
		{
			public MaxLonKeyword()
			{
				KeywordName = "MaxLonKeyword";
			}

			public override void Store(VarietyLocatorFile file)
			{
				file.VarietyLocator.MaxLongitude = new VariableNumber( "vrLongitude", 
					UnitSystemManager.Instance.UnitOfMeasures[ "arcdeg" ],
					Value );
			}
		}

		#endregion MaxLonKeyword

		#region MinLatKeyword

		[KeywordAttribute("MinLat")]
		public class MinLatKeyword : DoubleKeyword
		{
			public MinLatKeyword()
			{
				KeywordName = "MinLatKeyword";
			}

			public override void Store(VarietyLocatorFile file)
			{
				file.VarietyLocator.MinLatitude = new VariableNumber( "vrLatitude", 
					UnitSystemManager.Instance.UnitOfMeasures[ "arcdeg" ],
					Value );
			}
		}

		#endregion MinLatKeyword

		#region MinLonKeyword

		[KeywordAttribute("MinLon")]
		public class MinLonKeyword : DoubleKeyword
		{
			public MinLonKeyword()
			{
				KeywordName = "MinLonKeyword";
			}

			public override void Store(VarietyLocatorFile file)
			{
				file.VarietyLocator.MinLongitude = new VariableNumber( "vrLongitude", 
					UnitSystemManager.Instance.UnitOfMeasures[ "arcdeg" ],
					Value );
			}
		}

		#endregion MinLonKeyword

		#region RateKeyword

		[KeywordAttribute("Variety")]
		public class RateKeyword : DoubleKeyword
		{
			public RateKeyword()
			{
				KeywordName = "RateKeyword";
			}

			/// <summary>
			/// The value arrives as a double and is converted to int, rounding half to even, then
			/// appended with AddVariety, so the Variety lines build the list in file order.
			/// </summary>
			public override void Store(VarietyLocatorFile file)
			{
				NumberFormatInfo numberFormatInfo = new CultureInfo( "en-US" ).NumberFormat;
				
				file.VarietyLocator.AddVariety( System.Convert.ToInt32( Value, numberFormatInfo ) );
			 }
		}

		#endregion RateKeyword

		#region RateCountKeyword

		[KeywordAttribute("VarietyCount")]
		public class RateCountKeyword : IntKeyword
		{
			public RateCountKeyword()
			{
				KeywordName = "RateCountKeyword";
			}

			/// <summary>
			/// The count is parsed but not stored; the variety list grows only through Variety
			/// keywords.
			/// </summary>
			public override void Store(VarietyLocatorFile file)
			{
			}
		}

		#endregion RateCountKeyword

		#endregion Inner Classes
	}
}
