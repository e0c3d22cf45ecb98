/*
 * Exports one prescription entity to a card directory as a prescription file and updates an index
 * file that maps prescriptions to file names; it can also read prescription files back.
 * WriteEntityStart builds an IndexFile for the client and card format, opens it to load entries
 * (migrating a legacy index if one is present), and looks up or allocates a file name. A
 * PrescriptionFile then writes the signature, the ASCII keyword lines, a delimiter byte, the grid
 * bytes and a CRC. After that the whole index is rewritten with the new or replaced entry. For
 * reading, PrescriptionFile acts as the parser's processor: each keyword class parses its text in
 * Process, and ProcessKeyword calls its Store to set fields on the shared Prescription, while
 * binary records fill the grid.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Collections;
using System.Globalization;
 
using RallaRia.RepresentationSystem;
using Representation = RallaRia.RepresentationSystem.Representation;
using RallaRia.UnitSystem;
using RallaRia.Core;

using Common = RallaRia.EIC.Models.GSx.Common;
using Enums = RallaRia.EIC.Models.GSx.Enums;
using Export = RallaRia.EIC.Models.GSx.Export;
using FileParser = RallaRia.EIC.Models.GSx.FileParser;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSP
{	
	/// <summary>
	/// IWriter implementation in which only WriteEntityStart does any work. Deriving from
	/// MarshalByRefObject lets callers in another application domain use an instance by reference.
	/// </summary>
	public class GSPWriter: MarshalByRefObject, IWriter
	{
		#region Export Prescription Data

		/// <summary>
		/// Assigned only by the constructor. WriteEntityStart needs a "CardPath" entry and reads a
		/// "CardFormat" entry from it.
		/// </summary>
		private Common.Parameters _parameters;
		private Export.GSxExportModelRoot _dataModel;
		
		#region Constructors / Destructor

		/// <summary>
		/// Keeps the given reference without checking it, so a null value first fails at the
		/// Parameters.Contains call in WriteEntityStart.
		/// </summary>
		public GSPWriter(Common.Parameters parameters)
		{
			_parameters = parameters;
		}

		#endregion

		#region Properties

		public Export.GSxExportModelRoot DataModel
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

		public Common.Parameters Parameters
		{
			get
			{
				return _parameters;
			}
		}

		#endregion

        #region IWriter Interface

		/// <summary>
		/// Carries out the whole export of one prescription in a fixed order: open the index, look
		/// up the file name, write the prescription file, rewrite the index, and close the index in
		/// the finally block.
		/// </summary>
		public void WriteEntityStart(object entity)
		{
			// Any object that is not an Export.Prescription, null included, is rejected here
			// before any file or directory is touched.
			if (!(entity is Export.Prescription))
			{
				throw new ArgumentNullException("entity");
			}

			// Only CardPath is checked. CardFormat is read through the indexer below, and
			// Enum.Parse throws if its text does not name a CardFormat member.
			if (!Parameters.Contains(new Common.Parameter("CardPath")))
			{
				throw new ApplicationException(Strings.NoCardPathSpecified);
			}

			Export.Prescription prescription = entity as Export.Prescription;
			
			// Lookup and/or create the prescription file name in the index file
			IndexFile indexFile = new IndexFile(((Export.TagType)prescription.Field.Farm.Client).Tag, 
				Parameters["CardPath"].Value.ToString(),
				(CardFormat)Enum.Parse(typeof(CardFormat), Parameters["CardFormat"].Value.ToString()));

			// Loads the existing entries into memory; LookupPrescriptionFileName throws unless
			// Open has run first.
			indexFile.Open();
			try
			{
				// Returns a full path: either the existing file recorded for a matching entry, or
				// the first unused numbered name in the directory.
				string prescriptionFileName = indexFile.LookupPrescriptionFileName(prescription);
				PrescriptionFile prescriptionFile = new PrescriptionFile(prescriptionFileName);
				prescriptionFile.Prescription = prescription;
				// Creates or truncates the file, writes it completely and then writes its CRC,
				// before the index is touched.
				prescriptionFile.Write();

				// Write back the information into the index file
				// the name and location which may have been changed
				indexFile.Write(prescription, prescriptionFileName);
			}
			finally
			{
				// Close only clears the in-memory entries. The index on disk was already rewritten
				// by indexFile.Write, unless an exception skipped that step.
				indexFile.Close();
			}
		}

		public void WriteEntityEnd()
		{
		}

		/// <summary>
		/// Returns false for every attribute name.
		/// </summary>
		public bool WriteEntityAttribute(String name)
		{
			return false;
		}

		public void Close()
		{
		}

        public void Open(GSxStream stream)
        {
            // Nothing to do for files
        }

        public void Flush()
        {
            // Nothing to do for files
        }
		#endregion

		#endregion

		#region PrescriptionFile Class
		/// <summary>
		/// Reads or writes one prescription file. During Write it serialises Prescription; during
		/// Read it serves as the parser's processor, whose callbacks fill Prescription.
		/// </summary>
		public class PrescriptionFile: FileParser.IFileParserProcessor
		{
			#region Data
			
			/// <summary>
			/// Full path of the file, as produced by LookupPrescriptionFileName or by
			/// MigrateIndexFile.
			/// </summary>
			private string _prescriptionFileName = string.Empty;
			/// <summary>
			/// Shared by Write, which reads it, and by the keyword Store methods, which fill it
			/// during Read.
			/// </summary>
			private Export.Prescription _prescription;
			/// <summary>
			/// Key code written into the signature of prescription files; index files use
			/// _indexKeyCode instead.
			/// </summary>
			private const int _prescriptionKeyCode = 0x308;
			/// <summary>
			/// Single byte written after the last ASCII line, so the grid bytes that follow are set
			/// apart from the text section.
			/// </summary>
			private const byte _asciiDelimiter = 0x80;
			/// <summary>
			/// Non-null only while Write is running; WriteAscii and WriteBinary both write through
			/// it.
			/// </summary>
			private BinaryWriter _binaryWriter;

			#endregion

			#region Constructors

			public PrescriptionFile(string prescriptionFileName)
			{
				_prescriptionFileName = prescriptionFileName;
			}
			#endregion

			#region Properties
			
			/// <summary>
			/// The setter rejects null. The getter still returns null until a value is set or Read
			/// creates a default prescription.
			/// </summary>
			public Export.Prescription Prescription
			{
				get
				{
					return _prescription;
				}

				set
				{
					if (value == null)
					{
						throw new ArgumentNullException("Prescription");
					}

					_prescription = value;
				}
			}
			#endregion

			#region Read / Write Methods
		
			/// <summary>
			/// Returns false when the parser cannot be initialised or the file cannot be opened. An
			/// exception from Parse propagates after the parser is closed, and success stays false
			/// in that case.
			/// </summary>
			public bool Read()
			{
				bool success = false;
				FileParser.Parser parser = new FileParser.Parser();
				// The keywords store into the prescription, so a read with none assigned starts a new one.
				if (_prescription == null)
				{
					// The default prescription gets a fresh Field, Farm and Client chain, so the
					// Farm and Field keywords have tags to set. Its representation is looked up by
					// the key "vrAppRateMassTarget".
					_prescription = new Export.Prescription(new Export.Field(new Export.Farm(new Export.Client())), (VariableRepresentation)RepresentationManager.Instance.Representations["vrAppRateMassTarget"]);
				}

				// The parser is given the executing assembly and this object. Parsing calls back
				// into ProcessKeyword and ProcessBinaryRecord.
				if (parser.Initialize(System.Reflection.Assembly.GetExecutingAssembly(), this) &&
					parser.OpenFile(_prescriptionFileName))
				{
				
					try
					{
						parser.Parse();
					}
					finally
					{
						parser.Close();
					}
			
					success = true;
				}

				return(success);
			}
			
			/// <summary>
			/// FileMode.Create replaces any existing file of that name. The CRC step runs only
			/// after the writer and stream are closed and no exception has occurred.
			/// </summary>
			public void Write()
			{
				FileStream fileStream = null;

				try
				{
					fileStream = new FileStream(_prescriptionFileName,
					FileMode.Create,
					FileAccess.Write,
					FileShare.Write);

					_binaryWriter = new BinaryWriter(fileStream);
					
					// Write the signature at the start of the file
					FileParser.Signature signature = new FileParser.Signature();
					signature.KeyCode = _prescriptionKeyCode;
					signature.ClientId = ((Export.TagType)Prescription.Field.Farm.Client).Tag;
					// Farm and field tags are narrowed through ushort, keeping only the low 16
					// bits. For example, a tag of 70000 becomes 4464, and a tag of -1 becomes
					// 65535.
					signature.FarmId = (int)(ushort)((Export.TagType)Prescription.Field.Farm).Tag;
					signature.FieldId = (int)(ushort)((Export.TagType)Prescription.Field).Tag;
					signature.WriteSignature(_binaryWriter);
					
					// Write the ASCII Section of the File
					WriteAscii();

					// Write the Binary Section of the File
					WriteBinary();
				}
				finally
				{
					// Closing the BinaryWriter also closes fileStream, and a second Close on that
					// FileStream causes no error.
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

				// Works on the finished file by path, so it must come after both handles are
				// released in the finally block.
				FileParser.CheckSumComputer.WriteCRC(_prescriptionFileName);
			}
			
			/// <summary>
			/// Sets the target units first, because each TargetValue read below is then expressed
			/// in those units. These assignments change the caller's Prescription objects as a side
			/// effect.
			/// </summary>
			private void WriteAscii()
			{
				// en-US formatting always uses '.' as the decimal separator. For example, 12.5
				// with f3 is written as "12.500" whatever the thread culture is.
				NumberFormatInfo numberFormat = new CultureInfo("en-US").NumberFormat;
	
				// Set Target Units
				Prescription.DefaultRate.TargetUnitOfMeasure = Prescription.SourceUnitOfMeasure;
				Prescription.MinLongitude.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
				Prescription.MinLatitude.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
				Prescription.MaxLongitude.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
				Prescription.MaxLatitude.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];

				// Write out the ASCII Section of the file
				_binaryWriter.Write(String.Format(numberFormat, "Farm {0}", ((Export.TagType)Prescription.Field.Farm).Tag).ToCharArray());
				// Writing char arrays rather than strings stops BinaryWriter from adding a length
				// prefix, so each line is plain text in the writer's default UTF-8 encoding, ended
				// by Environment.NewLine.
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				_binaryWriter.Write(String.Format(numberFormat, "Field {0}", ((Export.TagType)Prescription.Field).Tag).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				// ProductCategory is written as its integer value. ApplicationKeyword.Process
				// reads these four values back in the same order.
				_binaryWriter.Write(String.Format(numberFormat, "Application {0} {1} {2} {3}", Prescription.ApplicationId, 
					(int)Prescription.ProductCategory, 
					Prescription.ProductType, 
					Prescription.ProductId).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				_binaryWriter.Write(String.Format(numberFormat, "RxName {0}", Prescription.Name).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				// The target unit is written as an integer code; TgtUnitsKeyword.Store maps that
				// code back to a unit of measure.
				_binaryWriter.Write(String.Format(numberFormat, "TgtUnits {0}", (int)Common.GSxUtilities.TargetUnitFromTargetUnitOfMeasure(Prescription.TargetUnitOfMeasure)).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				// The bounds are written in degrees with six decimals. For example, -93.1234567
				// becomes "-93.123457".
				_binaryWriter.Write(String.Format(numberFormat, "MinLon {0:f6}", Prescription.MinLongitude.TargetValue).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				_binaryWriter.Write(String.Format(numberFormat, "MinLat {0:f6}", Prescription.MinLatitude.TargetValue).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				_binaryWriter.Write(String.Format(numberFormat, "MaxLon {0:f6}", Prescription.MaxLongitude.TargetValue).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				_binaryWriter.Write(String.Format(numberFormat, "MaxLat {0:f6}", Prescription.MaxLatitude.TargetValue).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				_binaryWriter.Write(String.Format(numberFormat, "HBlocks {0}", Prescription.HorizontalBlockCount).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				_binaryWriter.Write(String.Format(numberFormat, "VBlocks {0}", Prescription.VerticalBlockCount).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				_binaryWriter.Write(String.Format(numberFormat, "RateDefault {0:f3}", Prescription.DefaultRate.TargetValue).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());
				// Written for the reader's benefit only. On read, RateCountKeyword.Store ignores
				// the count, and the rates are rebuilt from the Rate lines.
				_binaryWriter.Write(String.Format(numberFormat, "RateCount {0}", Prescription.Rates.Length).ToCharArray());
				_binaryWriter.Write(Environment.NewLine.ToCharArray());

				for (int i = 0; i < Prescription.Rates.Length; i++)
				{
					VariableNumber rate = Prescription.Rates[i];
					// Each rate object in the array is switched to the source unit, so every Rate
					// line uses the same unit as RateDefault.
					rate.TargetUnitOfMeasure = Prescription.SourceUnitOfMeasure;

					_binaryWriter.Write(
						String.Format(numberFormat, "Rate {0:f3}", rate.TargetValue).ToCharArray());
					_binaryWriter.Write(Environment.NewLine.ToCharArray());
				}

				// Write the ASCII Termination byte
				_binaryWriter.Write(_asciiDelimiter);
			}

			/// <summary>
			/// Writes one byte per grid cell in the grid's iteration order. Convert.ToByte throws
			/// OverflowException for any value outside 0 to 255, such as 256 or -1, and Write then
			/// exits without writing a CRC.
			/// </summary>
			public void WriteBinary()
			{
				// Resets the grid before walking it, because reading or earlier writes can leave
				// its position anywhere.
				Prescription.Grid.Reset();
				try
				{
					while (Prescription.Grid.MoveNext())
					{
						int gridValue = Prescription.Grid.GetCellValue();
						byte byteValue = Convert.ToByte(gridValue);
						_binaryWriter.Write(byteValue);
					}
				}
				finally
				{
					// Runs even if a cell value fails conversion, so the grid's iteration is
					// always ended.
					Prescription.Grid.End();
				}
			}

			#endregion

			#region IFileParserProcessor Methods

			/// <summary>
			/// Takes each column's value from the record, in column order, and stores it as an int
			/// in the next grid cell. The result of MoveNext is not checked.
			/// </summary>
			public void ProcessBinaryRecord(FileParser.BinaryRecord binaryRecord)
			{
				foreach (FileParser.BinaryColumn column in binaryRecord.BinaryColumns.Columns)
				{
					// Advances and then sets that cell, so the binary values fill the grid in the
					// same order that WriteBinary emits them.
					Prescription.Grid.MoveNext();
					Prescription.Grid.SetCellValue((int)binaryRecord.Values[column.ValueIndex]);
				}
			}

			/// <summary>
			/// Every keyword must implement IPrescriptionKeyword so that Store can move its parsed
			/// value into Prescription.
			/// </summary>
			public void ProcessKeyword(FileParser.IKeyword keyword)
			{
				if (!(keyword is IPrescriptionKeyword))
				{
					throw new ArgumentNullException("keyword");
				}

				(keyword as IPrescriptionKeyword).Store(this);
				// Resets the grid after every keyword, so binary records that follow the text
				// section fill it from its first cell.
				Prescription.Grid.Reset();
			}
			
			#endregion
		}
		#endregion
	
		#region IndexFile Class
		
		/// <summary>
		/// Manages the pfrx directory and its index file for one client. The index holds a
		/// signature followed by one text line per prescription. Entries live in _indexEntries
		/// between Open and Close.
		/// </summary>
		public class IndexFile
		{
			#region Data
			
			/// <summary>
			/// Subdirectory created under the client path; it holds the index and the numbered
			/// prescription files.
			/// </summary>
			private const string _pfRxDirectory = "pfrx";
			private const string _rxIndexFileName = "rx5_0.gsx";
			/// <summary>
			/// Name of the legacy index. When Open finds this file, it migrates the file's entries
			/// and then deletes it.
			/// </summary>
			private const string _rx30IndexFileName = "rx3_0.gsx";
			/// <summary>
			/// Key code written into the index file's signature, distinct from the prescription
			/// file's key code.
			/// </summary>
			private const int _indexKeyCode = 0x409;

			private CardFormat _cardFormat;
			private string _rxIndexFilePath = string.Empty;
			/// <summary>
			/// Set by Open and cleared by Close; LookupPrescriptionFileName requires it to be true.
			/// </summary>
			private bool _isOpen = false;
			/// <summary>
			/// Index entries held in file order. Write replaces an equal entry in place or appends
			/// a new one at the end.
			/// </summary>
			private ArrayList _indexEntries = new ArrayList();

			#endregion

			#region Constructors

			/// <summary>
			/// For the JDCompliant format, the client directory is searched for under the drive;
			/// for any other format, the drive itself is used. The pfrx subdirectory is then
			/// appended, and created if it is missing.
			/// </summary>
			public IndexFile(int clientId, string drive, CardFormat cardFormat)
			{
				_cardFormat = cardFormat;
				_rxIndexFilePath = drive;

				if (_cardFormat == CardFormat.JDCompliant)
				{
					// Find the client directory, there are sometimes lower case issues.
					bool isClientDirectoryFound = false;
					DirectoryInfo directoryInfo = new DirectoryInfo(_rxIndexFilePath);
					DirectoryInfo[] directories = directoryInfo.GetDirectories("CL*");
					foreach (DirectoryInfo directory in directories)
					{
						// Remove(0, 2) drops the "CL" prefix, leaving the hex id to compare
						// against.
						string testClientId = directory.Name.Remove(0, 2);
						// Formats the client id as lowercase hex of at least six digits. For
						// example, 255 becomes "0000ff" and matches a directory named "CL0000FF",
						// because the comparison ignores case.
						string currentClientId = String.Format("{0:x6}", clientId);
						if (String.Compare(testClientId, currentClientId, true, CultureInfo.InvariantCulture) == 0)
						{
							isClientDirectoryFound = true;
							_rxIndexFilePath = directory.FullName;
							break;
						}
					}

					// Default to as in the spec.
					if (!isClientDirectoryFound)
					{
						// With no match, the name is built from the id, for example "CL00002a" for
						// 42. DirectoryInfo.Create below also creates this intermediate directory.
						_rxIndexFilePath = Path.Combine(_rxIndexFilePath, String.Format("CL{0:x6}", clientId));
					}
					// ... If not found then use this path, the directory will be created

				}

				_rxIndexFilePath = Path.Combine(_rxIndexFilePath, _pfRxDirectory);
				DirectoryInfo rxDirectory = new DirectoryInfo(_rxIndexFilePath);
				if (!rxDirectory.Exists)
				{
					rxDirectory.Create();
				}
			}

			#endregion

			#region Open / Close / Write Methods

			/// <summary>
			/// Calls Close first, so a repeated Open does not append duplicate entries. Open leaves
			/// an index file on disk in every case that completes, so Write can later open it with
			/// FileMode.Open.
			/// </summary>
			public void Open()
			{
				Close();

				FileInfo oldIndexFileInfo = new FileInfo(Path.Combine(_rxIndexFilePath, _rx30IndexFileName));
				FileInfo indexFileInfo = new FileInfo(Path.Combine(_rxIndexFilePath, _rxIndexFileName));
				bool isIndexFilePresent = indexFileInfo.Exists;

				if (!isIndexFilePresent)
				{
					// Creates an empty index and closes the handle at once; an empty file has
					// nothing to load.
					FileStream stream = indexFileInfo.Create();
					stream.Close();
				}

                // Check to see if the rx index file exists
				if (oldIndexFileInfo.Exists)
				{
					// When the legacy file exists, its migrated entries are loaded instead of the
					// entries in rx5_0.gsx. They replace that file's content on the next Write.
					MigrateIndexFile();
					oldIndexFileInfo.Delete();
				}
				else if (isIndexFilePresent)
				{
					BinaryReader reader = null;
					FileStream stream = new FileStream(indexFileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read);

					try
					{
						reader = new BinaryReader(stream);

						// Read out the signature, so we skip it
						FileParser.Signature signature = new FileParser.Signature(false);
						// Consumes the signature bytes so that the reader is positioned at the
						// first entry line.
						signature.ReadSignature(reader);

						// Read in the index entries in the file
						IndexFileEntry entry = ReadIndexEntry(reader);
						// Reads lines until ReadIndexEntry returns null at the end of the stream.
						// A malformed line throws FormatException, and Open then ends without
						// setting _isOpen.
						while (entry != null)
						{
							_indexEntries.Add(entry);
							entry = ReadIndexEntry(reader);
						}
					}
					finally
					{
						if (reader != null)
						{
							reader.Close();
						}

						if (stream != null)
						{
							stream.Close();
						}
					}
				}

				_isOpen = true;
			}
			
			/// <summary>
			/// Rewrites the entire index file each time, with the signature built from the given
			/// prescription followed by every entry, after merging in the entry for this
			/// prescription.
			/// </summary>
			public void Write(Export.Prescription prescription, string prescriptionFileName)
			{
				FileInfo indexFileInfo = new FileInfo(Path.Combine(_rxIndexFilePath, _rxIndexFileName));			
				FileStream fileStream = new FileStream(indexFileInfo.FullName, FileMode.Open, FileAccess.Write, FileShare.Write);
				// Truncates first, so that a shorter new content leaves no bytes from the old file
				// behind.
				fileStream.SetLength(0);
				BinaryWriter binaryWriter = null;

				// Create the new index entry and add it into the file if it is not present
				IndexFileEntry newEntry = new IndexFileEntry();
				newEntry.FarmId = ((Export.TagType)prescription.Field.Farm).Tag;
				newEntry.FieldId = ((Export.TagType)prescription.Field).Tag;
				newEntry.ApplicationId = prescription.ApplicationId;
				newEntry.ProductCategory = prescription.ProductCategory;
				newEntry.ProductType = prescription.ProductType;
				newEntry.ProductId = prescription.ProductId;
				// Stores only the file name. LookupPrescriptionFileName joins it to the directory
				// again when it finds the entry.
				newEntry.PrescriptionFileName = Path.GetFileName(prescriptionFileName);
				newEntry.PrescriptionName = prescription.Name;
				// IndexOf uses IndexFileEntry.Equals, which ignores the file name. A matching
				// prescription therefore has its entry replaced, new file name included, instead
				// of gaining a second entry.
				int entryPresent = _indexEntries.IndexOf(newEntry);
				if (entryPresent < 0)
				{
					// The entry does not exist so add it
					_indexEntries.Add(newEntry);
				}
				else
				{
					// The entry exists and needs to be updated
					_indexEntries[entryPresent] = newEntry;
				}
				
				try
				{
					binaryWriter = new BinaryWriter(fileStream);

					// Write the signature in the file
					FileParser.Signature signature = new FileParser.Signature(false);
					signature.ClientId = ((Export.TagType)prescription.Field.Farm.Client).Tag;
					// Unlike the prescription file signature, the farm and field tags here are not
					// narrowed through ushort.
					signature.FarmId = ((Export.TagType)prescription.Field.Farm).Tag;
					signature.FieldId = ((Export.TagType)prescription.Field).Tag;
					signature.KeyCode = _indexKeyCode;
					signature.WriteSignature(binaryWriter);

					// Write all index file entries
					foreach (IndexFileEntry entry in _indexEntries)
					{
						// Writes eight space-separated fields per line, for example "12 3 1021 0 5
						// 7 00000001.gsp North 40" followed by NewLine. The name comes last, so
						// ReadIndexEntry can take the rest of the line, spaces included, as the
						// name.
						string entryToWrite = String.Format("{0} {1} {2} {3} {4} {5} {6} {7}{8}",
							entry.FarmId,
							entry.FieldId,
							entry.ApplicationId,
							(int)entry.ProductCategory,
							entry.ProductType,
							entry.ProductId,
							entry.PrescriptionFileName,
							entry.PrescriptionName,
							Environment.NewLine);

						binaryWriter.Write(entryToWrite.ToCharArray());
					}
				}
				finally
				{
					if (binaryWriter != null)
					{
						binaryWriter.Close();
					}

					if (fileStream != null)
					{
						fileStream.Close();
					}
				}
			}
			
			/// <summary>
			/// Clears only memory; the index on disk is not touched.
			/// </summary>
			public void Close()
			{
				_indexEntries.Clear();
				_isOpen = false;
			}
		
			/// <summary>
			/// Matches on the same fields as IndexFileEntry.Equals, comparing names
			/// case-insensitively. If no entry matches, or the recorded file no longer exists, it
			/// returns a new numbered path instead.
			/// </summary>
			public string LookupPrescriptionFileName(Export.Prescription prescription)
			{
				if (!_isOpen)
				{
					throw new ApplicationException(Strings.IndexFileNotOpen);
				}

				if (prescription == null)
				{
					throw new ArgumentNullException("prescription");
				}

				string prescriptionFileName = string.Empty;

                // Loop through the index file to see if an entry exists
				foreach (IndexFileEntry entry in _indexEntries)
				{
					if (entry.FarmId == ((Export.TagType)prescription.Field.Farm).Tag &&
						entry.FieldId == ((Export.TagType)prescription.Field).Tag &&
						entry.ProductCategory == prescription.ProductCategory &&
						entry.ProductType == prescription.ProductType &&
						entry.ProductId == prescription.ProductId &&
						entry.ApplicationId == prescription.ApplicationId &&
						String.Compare(entry.PrescriptionName, prescription.Name, true, CultureInfo.CurrentCulture) == 0)
					{
						prescriptionFileName = entry.PrescriptionFileName;
						break;
					}
				}

				// When no entry matched, the name is empty and this path is the directory itself.
				// The empty-name test below decides that case before Exists is used.
				FileInfo prescriptionFileInfo = new FileInfo(Path.Combine(_rxIndexFilePath, prescriptionFileName));
				if (prescriptionFileName == string.Empty || !prescriptionFileInfo.Exists)
				{
					prescriptionFileName = GetNewFileName();
				}
				else  // Use the entire path because different lengths can change things
				{
					prescriptionFileName = prescriptionFileInfo.FullName;
				}

				return prescriptionFileName;
			}
			#endregion

			#region Helper Methods

			/// <summary>
			/// Each legacy line gives only farm, field, file name and name. The remaining fields
			/// are filled by reading the prescription file, and entries whose file is missing or
			/// fails to open are left out of the index.
			/// </summary>
			private void MigrateIndexFile()
			{
				FileStream stream = null;
				BinaryReader reader = null;

				try
				{
					// Open the old index file for reading
					stream = new FileStream(Path.Combine(_rxIndexFilePath, _rx30IndexFileName), FileMode.Open, FileAccess.Read, FileShare.Read);
					reader = new BinaryReader(stream);

					// Skip the signature in the file
					FileParser.Signature signature = new FileParser.Signature(false);
					signature.ReadSignature(reader);

                    // Read in each index entry in the file
					IndexFileEntry entry = ReadLegacyIndexEntry(reader);
					while (entry != null)
					{
						// For each entry read in get the prescription file name. Open it, read it, and
						// then parse out correct data to create the entry again
						FileInfo prescriptionFileInfo = new FileInfo(Path.Combine(_rxIndexFilePath, entry.PrescriptionFileName));
						if (prescriptionFileInfo.Exists)
						{
							PrescriptionFile prescriptionFile = new PrescriptionFile(prescriptionFileInfo.FullName);
							if (prescriptionFile.Read())
							{
								entry.ApplicationId = prescriptionFile.Prescription.ApplicationId;
								// The category is set to Crop whatever the file's Application line
								// contained.
								entry.ProductCategory = Enums.ProductCategory.Crop;
								entry.ProductId = prescriptionFile.Prescription.ProductId;
								entry.ProductType = prescriptionFile.Prescription.ProductType;
                                _indexEntries.Add(entry);
							}
						}
						entry = ReadLegacyIndexEntry(reader);
					}
				}
				finally
				{
					if (stream != null)
					{
						stream.Close();
					}

					if (reader != null)
					{
						reader.Close();
					}
				}
			}
		
			/// <summary>
			/// Returns the lowest unused eight-digit number as a path. For example, if 00000001.gsp
			/// and 00000002.gsp exist, it returns 00000003.gsp; if only 00000002.gsp exists, it
			/// returns 00000001.gsp.
			/// </summary>
			private string GetNewFileName()
			{
				// Find a new file name and return it
				int fileName = 1;
				string prescriptionFileName = Path.Combine(_rxIndexFilePath, String.Format("{0:00000000}", fileName) + ".gsp");
				while (Core.FileSystem.Current.FileExists(prescriptionFileName))
				{
					fileName++;
					prescriptionFileName = Path.Combine(_rxIndexFilePath, String.Format("{0:00000000}", fileName) + ".gsp");
				}

				return prescriptionFileName;
			}

            /// <summary>
            /// Returns null at the end of the stream; otherwise it reads one line and peels off six
            /// integers, then the file name, and takes the rest of the line as the name.
            /// </summary>
            private IndexFileEntry ReadIndexEntry(BinaryReader reader)
			{
				if (reader.BaseStream.Position >= reader.BaseStream.Length)
				{
					return null;
				}

				IndexFileEntry indexFileEntry = new IndexFileEntry();
				StringBuilder stringBuilder = new StringBuilder(256);

				// Memory stream does not have a ReadLine method so must do this
				// Read one character at a time until new line is found or end of stream
				char charValue;
				while (reader.BaseStream.Position < reader.BaseStream.Length)
				{
					// ReadChar decodes using the reader's default UTF-8 encoding, matching how
					// Write produced the line with char arrays.
					charValue = reader.ReadChar();
					stringBuilder.Append(charValue);
					if (stringBuilder.Length > Environment.NewLine.Length)
					{
						// After each character, compares the tail of the builder with
						// Environment.NewLine. With "\r\n", the loop stops once the last two
						// characters read are '\r' and '\n'.
						if (stringBuilder.ToString(stringBuilder.Length - Environment.NewLine.Length, Environment.NewLine.Length) == Environment.NewLine)
						{
							break;
						}
					}
				}
		
				string stringLine = stringBuilder.ToString();
				string[] stringParameters = stringLine.Split(new char[] {' '});
				// A line that splits into fewer than eight space-separated pieces cannot hold all
				// the fields, so it is rejected with FormatException.
				if (stringParameters.Length < 8)
				{
					throw new FormatException(Strings.NotEnoughParameters);
				}
				
				// Read out each piece of information into the prescription index entry
				// To do this must strip the first value out of the rest of the index line
               	NumberFormatInfo numberFormat = new CultureInfo("en-US").NumberFormat;

				// Each step parses the first token, then removes that token's length from the line
				// and trims. Extra spaces between fields are skipped this way.
				indexFileEntry.FarmId = Convert.ToInt32(stringParameters[0], numberFormat);	
				stringLine = stringLine.Substring(stringParameters[0].Length).Trim();
				stringParameters = stringLine.Split(new char[] {' '});

				indexFileEntry.FieldId = Convert.ToInt32(stringParameters[0], numberFormat);
				stringLine = stringLine.Substring((stringParameters[0]).Length).Trim();
				stringParameters = stringLine.Split(new char[] {' '});

				indexFileEntry.ApplicationId = Convert.ToInt32(stringParameters[0], numberFormat);
				stringLine = stringLine.Substring((stringParameters[0]).Length).Trim();
				stringParameters = stringLine.Split(new char[] {' '});

				indexFileEntry.ProductCategory = (Enums.ProductCategory)Convert.ToInt32(stringParameters[0], numberFormat);
				stringLine = stringLine.Substring((stringParameters[0]).Length).Trim();
				stringParameters = stringLine.Split(new char[] {' '});

				indexFileEntry.ProductType = Convert.ToInt32(stringParameters[0], numberFormat);
				stringLine = stringLine.Substring((stringParameters[0]).Length).Trim();
				stringParameters = stringLine.Split(new char[] {' '});

				indexFileEntry.ProductId = Convert.ToInt32(stringParameters[0], numberFormat);
				stringLine = stringLine.Substring((stringParameters[0]).Length).Trim();
				stringParameters = stringLine.Split(new char[] {' '});

				indexFileEntry.PrescriptionFileName = stringParameters[0];
                stringLine = stringLine.Substring(stringParameters[0].Length).Trim();
				stringParameters = stringLine.Split(new char[] {' '});

				// Trim removes any newline characters at either end, while spaces inside the name
				// are kept.
				indexFileEntry.PrescriptionName = stringLine.Trim(Environment.NewLine.ToCharArray());

				return indexFileEntry;
			}

			/// <summary>
			/// Old Rx Version 3.0 legacy method of reading index file
			/// </summary>
            private IndexFileEntry ReadLegacyIndexEntry(BinaryReader reader)
			{
				if (reader.BaseStream.Position >= reader.BaseStream.Length)
				{
					return null;
				}

				IndexFileEntry indexFileEntry = new IndexFileEntry();
				StringBuilder stringBuilder = new StringBuilder(256);

				// Memory stream does not have a ReadLine method so must do this
				// Read one character at a time until new line is found or end of stream
				char charValue;
				while (reader.BaseStream.Position < reader.BaseStream.Length)
				{
					charValue = reader.ReadChar();
					stringBuilder.Append(charValue);
					if (stringBuilder.Length > Environment.NewLine.Length)
					{
						if (stringBuilder.ToString(stringBuilder.Length - Environment.NewLine.Length, Environment.NewLine.Length) == Environment.NewLine)
						{
							break;
						}
					}
				}
		
				string stringLine = stringBuilder.ToString();
				string[] stringParameters = stringLine.Split(new char[] {' '});
				// A legacy line must split into exactly four pieces. A name containing a space, or
				// a doubled space anywhere in the line, raises FormatException.
				if (stringParameters.Length != 4)
				{
					throw new FormatException(Strings.NotEnoughParameters);
				}
				
				// Read out each piece of information into the prescription index entry
				indexFileEntry.FarmId = Convert.ToInt32(stringParameters[0]);	
				indexFileEntry.FieldId = Convert.ToInt32(stringParameters[1]);
                indexFileEntry.PrescriptionFileName = stringParameters[2];
				indexFileEntry.PrescriptionName = stringParameters[3]; 
                indexFileEntry.PrescriptionName = indexFileEntry.PrescriptionName.Trim(Environment.NewLine.ToCharArray());

				return indexFileEntry;
			}
			
			#endregion
		}

		#endregion

		#region IndexFileEntry Class
		/// <summary>
		/// Holds one line of the index. Its identity is every field except PrescriptionFileName, as
		/// defined by Equals.
		/// </summary>
		public class IndexFileEntry
		{
			#region Data

			private string _prescriptionFileName = string.Empty;
			private string _prescriptionName = string.Empty;
			private int _farmId;
			private int _fieldId;
			private int _applicationId;
			private Enums.ProductCategory _productCategory;
			private int _productType;
			private int _productId;
			#endregion

			#region Properties
			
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

			public int ApplicationId
			{
				get
				{
					return _applicationId;
				}

				set
				{
					_applicationId = value;
				}
			}
			
			public Enums.ProductCategory ProductCategory
			{
				get
				{
					return _productCategory;
				}

				set
				{
					_productCategory = value;
				}
			}
			
			public int ProductType
			{
				get
				{
					return _productType;
				}

				set
				{
					_productType = value;
				}
			}
			
			public int ProductId
			{
				get
				{
					return _productId;
				}

				set
				{
					_productId = value;
				}
			}

			public string PrescriptionFileName
			{
				get
				{
					return _prescriptionFileName;
				}

				set
				{
					if (value == null)
					{
						throw new ArgumentNullException("PrescriptionFileName");
					}

					_prescriptionFileName = value;
				}
			}

			public string PrescriptionName
			{
				get
				{
					return _prescriptionName;
				}

				set
				{
					if (value == null)
					{
						throw new ArgumentNullException("PrescriptionName");
					}

					_prescriptionName = value;
				}
			}

			#endregion

			#region Overriden Methods for Equality

			/// <summary>
			/// Compares all fields except PrescriptionFileName, with names compared
			/// case-insensitively in the current culture; for example, "North" equals "NORTH".
			/// Write relies on this through ArrayList.IndexOf.
			/// </summary>
			public override bool Equals(object obj)
			{
				if (object.ReferenceEquals(this, obj))
				{
					return true;
				}

				if (object.ReferenceEquals(obj, null) || !(obj is IndexFileEntry))
				{
					return false;
				}

				IndexFileEntry objToCompareTo = obj as IndexFileEntry;
				return (this.FarmId == objToCompareTo.FarmId &&
					this.FieldId == objToCompareTo.FieldId &&
					this.ProductCategory == objToCompareTo.ProductCategory &&
					this.ProductType == objToCompareTo.ProductType &&
					this.ProductId == objToCompareTo.ProductId &&
					this.ApplicationId == objToCompareTo.ApplicationId &&
					String.Compare(this.PrescriptionName, objToCompareTo.PrescriptionName, true, CultureInfo.CurrentCulture) == 0);
			}

			/// <summary>
			/// XORs the hash codes of the fields that Equals compares, leaving out the file name.
			/// </summary>
			public override int GetHashCode()
			{
				return (this.FarmId.GetHashCode() ^
					this.FieldId.GetHashCode() ^
					this.ProductCategory.GetHashCode() ^
					this.ProductType.GetHashCode() ^
					this.ProductId.GetHashCode() ^
					this.ApplicationId.GetHashCode() ^
					this.PrescriptionName.GetHashCode());
			}
			
			#endregion
			

		}
		#endregion

		#region Keywords
		
		#region DoubleKeyword Class
		/// <summary>
		/// Base class for keywords that take one decimal parameter. Process parses the value, and
		/// each subclass's Store decides where in the prescription it goes.
		/// </summary>
		public abstract class DoubleKeyword: IPrescriptionKeyword
		{
			#region Data
			
			private string _keywordName = string.Empty;
			private string _parameters = string.Empty;
			private double _value = 0.0;
			#endregion

			#region Constructors

			protected DoubleKeyword()
			{
			}
			#endregion

			#region Properties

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
						throw new ArgumentNullException("KeywordName");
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

			#endregion

			#region Process Method

			public void Process(FileParser.Parser parser, string parameters)
			{
				parameters = parameters.Trim();
				// Parses with en-US rules, so "12.500" reads as 12.5 whatever the thread culture
				// is. Non-numeric text throws FormatException.
				Value = Convert.ToDouble(parameters, new CultureInfo("en-US").NumberFormat);
				Parameters = parameters;
			}
			#endregion

			#region Abstract Store Method

			public abstract void Store(GSPWriter.PrescriptionFile file);
			
			#endregion
		}
		#endregion

		#region ApplicationKeyword Class
		/// <summary>
		/// Reads the four values that WriteAscii writes on the Application line.
		/// </summary>
		[FileParser.Keyword("Application")]
		public class ApplicationKeyword: IPrescriptionKeyword
		{

			#region Data
			
			private string _keywordName = "Application";
			private string _parameters = string.Empty;
			private string _applicationId = string.Empty;
			private Enums.ProductCategory _productCategory = Enums.ProductCategory.Crop;
			private int _productType = 0;
			private int _productId = 0;
			
			#endregion

			#region Constructors

			public ApplicationKeyword()
			{
				// Replaces the "Application" initial value of _keywordName with
				// "ApplicationKeyword".
				KeywordName = "ApplicationKeyword";
			}
			#endregion
		
			#region Properties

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
						throw new ArgumentNullException("KeywordName");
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

			public string ApplicationId
			{
				get
				{
					return _applicationId;
				}

				set
				{
					_applicationId = value;
				}
			}
			
			public Enums.ProductCategory ProductCategory
			{
				get
				{
					return _productCategory;
				}

				set
				{
					_productCategory = value;
				}
			}
			
			public int ProductType
			{
				get
				{
					return _productType;
				}

				set
				{
					_productType = value;
				}
			}
			
			public int ProductId
			{
				get
				{
					return _productId;
				}

				set
				{
					_productId = value;
				}
			}

			#endregion

			#region Process Method

			/// <summary>
			/// Requires at least four items after adjustment, in the order id, category, type,
			/// product. Convert.ToInt32 uses the current culture for the three numeric items.
			/// </summary>
			public void Process(FileParser.Parser parser, string parameters)
			{
				string[] splitParams = parameters.Split(new char[] {' '});
			
				ArrayList adjustedParams = FileParser.Utility.ArrayTakeOutSpaces(splitParams);
	
				this.ApplicationId = adjustedParams[0].ToString();
				this.ProductCategory = (Enums.ProductCategory)Convert.ToInt32(adjustedParams[1]);
				this.ProductType = Convert.ToInt32(adjustedParams[2]);
				this.ProductId = Convert.ToInt32(adjustedParams[3]);

				Parameters = parameters;
			}
			#endregion
			
			#region Store Method

			/// <summary>
			/// Splits ApplicationId into its parts. For "1021" (four characters): operation "10",
			/// rate unit 2, rate type 1. For "321": operation "3", unit 2, type 1. Any digits after
			/// the unit digit all form the rate type, so "10213" gives type 13.
			/// </summary>
			public void Store(PrescriptionFile file)
			{					
				string tmp;
				// The id is the operation type, then one digit of rate unit and one digit of rate
				// type, so a three-character id has a one-character operation type and a longer
				// id a two-character one.
				string workingString = ApplicationId;
				if (ApplicationId.Length == 3)
				{
					tmp = workingString.Remove(1, ApplicationId.Length - 1);   
					workingString = workingString.Remove(0, 1);
				}
				else
				{
					tmp = workingString.Remove(2, ApplicationId.Length - 2);
					workingString = workingString.Remove(0, 2);
				}

				// With ignoreCase true, Enum.Parse accepts either a member name or numeric text,
				// and throws for text that matches neither.
				file.Prescription.OperationType = (Enums.OperType)Enum.Parse(typeof(Enums.OperType), tmp, true);
			
				int tempInt = Convert.ToInt32(workingString[0].ToString());
				workingString = workingString.Remove(0, 1);

				file.Prescription.TargetUnitOfMeasure = Common.GSxUtilities.SourceUnitOfMeasureFromRateUnit((Enums.RateUnit)tempInt);
				file.Prescription.RateType = (Enums.RateType)Convert.ToInt32(workingString);

				// Crop, Fertilizer and Pesticide each get a new product whose sub-object tag is
				// ProductType. TankMix uses only ProductId. Any other category leaves Product
				// unchanged.
				switch (ProductCategory)
				{	
					case Enums.ProductCategory.Crop:
						file.Prescription.Product = new Export.CropVariety(new Export.Crop());
						((Export.TagType)((Export.CropVariety)file.Prescription.Product).Crop).Tag = ProductType;
						((Export.TagType)file.Prescription.Product).Tag = ProductId;
						break;
					
					case Enums.ProductCategory.Fertilizer:
						file.Prescription.Product = new Export.Fertilizer(new Export.FertilizerType());
						((Export.TagType)((Export.Fertilizer)file.Prescription.Product).FertilizerType).Tag = ProductType;
						((Export.TagType)file.Prescription.Product).Tag = ProductId;
						break;
				
					case Enums.ProductCategory.Pesticide:
						file.Prescription.Product = new Export.Pesticide(new Export.PesticideType());
						((Export.TagType)((Export.Pesticide)file.Prescription.Product).PesticideType).Tag = ProductType;
						((Export.TagType)file.Prescription.Product).Tag = ProductId;
						break;
					
					case Enums.ProductCategory.TankMix:
						file.Prescription.Product = new Export.TankMix();
						((Export.TagType)file.Prescription.Product).Tag = ProductId;
						break;
				}
			}

			#endregion
		}
		#endregion

		#region FarmKeyword Class
		
		[FileParser.Keyword("Farm")]
		public class FarmKeyword: IntKeyword
		{
			#region Construction

			public FarmKeyword()
			{
				KeywordName = "FarmKeyword";
			}
			#endregion

			#region Overridden Methods

			public override void Store(PrescriptionFile file)
			{
				// The Farm and Field keywords may arrive in either order; whichever comes first
				// creates the chain, and the second reuses it.
				if (file.Prescription.Field == null)
				{
					file.Prescription.Field = new Export.Field(new Export.Farm(new Export.Client()));
				}

				((Export.TagType)file.Prescription.Field.Farm).Tag = Value;
			}
			#endregion
		}
		#endregion

		#region FieldKeyword Class

		[FileParser.Keyword("Field")]
		public class FieldKeyword: IntKeyword
		{
			#region Construction

			public FieldKeyword()
			{
				KeywordName = "FieldKeyword";
			}
			#endregion

			#region Overridden Methods

			public override void Store(PrescriptionFile file)
			{
				if (file.Prescription.Field == null)
				{
					file.Prescription.Field = new Export.Field(new Export.Farm(new Export.Client()));
				}

				((Export.TagType)file.Prescription.Field).Tag = Value;
			}
			#endregion
		}
		#endregion

		#region HBlocksKeyword Class

		[FileParser.Keyword("HBlocks")]
		public class HBlocksKeyword: IntKeyword
		{
			#region Construction

			public HBlocksKeyword()
			{
				KeywordName = "HBlocksKeyword";
			}
			#endregion

			#region Overridden Methods

			public override void Store(PrescriptionFile file)
			{
				file.Prescription.HorizontalBlockCount = Value;
			}
			#endregion
		}
		#endregion

		#region VBlocksKeyword Class

		[FileParser.Keyword("VBlocks")]
		public class VBlocksKeyword: IntKeyword
		{
			#region Construction

			public VBlocksKeyword()
			{
				KeywordName = "VBlocksKeyword";
			}
			#endregion

			#region Overridden Methods
			public override void Store(PrescriptionFile file)
			{
				file.Prescription.VerticalBlockCount = Value;
			}
			#endregion
		}
		#endregion

		#region MaxLatKeyword Class

		[FileParser.Keyword("MaxLat")]
		public  class MaxLatKeyword: DoubleKeyword
		{
			#region Constructors

			public MaxLatKeyword()
			{
				KeywordName = "MaxLatKeyword";
			}
			#endregion

			#region Overridden Methods

			public override void Store(PrescriptionFile file)
			{
				// Stores the value in arcdeg, the same unit WriteAscii converts the bounds to
				// before writing them.
				file.Prescription.MaxLatitude = new VariableNumber("vrLatitude", UnitSystemManager.Instance.UnitOfMeasures["arcdeg"], Value);
			}
			#endregion
		}
		#endregion

		#region MaxLonKeyword Class

		[FileParser.Keyword("MaxLon")]
		public  class MaxLonKeyword: DoubleKeyword
		{
			#region Constructors

			public MaxLonKeyword()
			{
				KeywordName = "MaxLonKeyword";
			}
			#endregion

			#region Overridden Methods
			public override void Store(PrescriptionFile file)
			{
				file.Prescription.MaxLongitude = new VariableNumber("vrLongitude", UnitSystemManager.Instance.UnitOfMeasures["arcdeg"], Value);
			}
			#endregion
		}
		#endregion

		#region MinLatKeyword Class

		[FileParser.Keyword("MinLat")]
		public class MinLatKeyword: DoubleKeyword
		{
			#region Constructors

			public MinLatKeyword()
			{
				KeywordName = "MinLatKeyword";
			}
			#endregion

			#region Overridden Methods
			
			public override void Store(PrescriptionFile file)
			{
				file.Prescription.MinLatitude = new VariableNumber("vrLatitude", UnitSystemManager.Instance.UnitOfMeasures["arcdeg"], Value);
			}

			#endregion
		}
		#endregion

		#region MinLonKeyword Class

		[FileParser.Keyword("MinLon")]
		public class MinLonKeyword: DoubleKeyword
		{
			#region Constructors

			public MinLonKeyword()
			{
				KeywordName = "MinLonKeyword";
			}
			#endregion

			#region Overridden Methods
			
			public override void Store(PrescriptionFile file)
			{
				file.Prescription.MinLongitude = new VariableNumber("vrLongitude", UnitSystemManager.Instance.UnitOfMeasures["arcdeg"], Value);
			}
			#endregion
		}
		#endregion
		
		#region RateKeyword Class

		[FileParser.Keyword("Rate")]
		public class RateKeyword: DoubleKeyword
		{
			#region Constructors

			public RateKeyword()
			{
				KeywordName = "RateKeyword";
			}
			#endregion

			#region Overridden Methods

			public override void Store(PrescriptionFile file)
			{
				// Appends rates in the order the Rate lines appear, using the representation's
				// DomainID and the source unit, as WriteAscii wrote them.
				file.Prescription.AddRate(new VariableNumber(((Representation)file.Prescription.Representation).DomainID, file.Prescription.SourceUnitOfMeasure, Value));
			}
			#endregion
		}
		#endregion

		#region RateCountKeyword Class

		[FileParser.Keyword("RateCount")]
		public class RateCountKeyword: IntKeyword
		{
			#region Constructors

			public RateCountKeyword()
			{
				KeywordName = "RateCountKeyword";
			}
			#endregion

			#region Overridden Methods

			/// <summary>
			/// The count is parsed but not stored; the number of rates comes from the Rate lines.
			/// </summary>
			public override void Store(PrescriptionFile file)
			{
			}
			#endregion
		}
		#endregion

		#region RateDefaultKeyword Class

		[FileParser.Keyword("RateDefault")]
		public class RateDefaultKeyword: DoubleKeyword
		{
			#region Constructors

			public RateDefaultKeyword()
			{
				KeywordName = "RateDefaultKeyword";
			}
			#endregion

			#region Overridden Methods

			public override void Store(PrescriptionFile file)
			{
				file.Prescription.DefaultRate = new VariableNumber(((Representation)file.Prescription.Representation).DomainID, file.Prescription.SourceUnitOfMeasure, Value);
			}
			#endregion
		}
		#endregion

		#region RxNameKeyword Class

		[FileParser.Keyword("RxName")]
		public class RxNameKeyword: IPrescriptionKeyword
		{
			#region Data
			
			private string _value = string.Empty;
			private string _keywordName = "RxName";
			private string _parameters = string.Empty;
			#endregion

			#region Properties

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
						throw new ArgumentNullException("KeywordName");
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

			public string Value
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
			#endregion

			#region Process Method

			/// <summary>
			/// Keeps the whole trimmed remainder of the line, so a name containing spaces survives
			/// the round trip.
			/// </summary>
			public void Process(FileParser.Parser parser, string parameters)
			{
				parameters = parameters.Trim();
				Value = parameters;
				Parameters = parameters;
			}
			#endregion

			#region Store Method

			public void Store(PrescriptionFile file)
			{
				file.Prescription.Name = Value;
			}
			#endregion
		}
		#endregion

		#region TgtUnitsKeyword Class

		[FileParser.Keyword("TgtUnits")]
		public class TgtUnitsKeyword: IntKeyword
		{
			#region Construction

			public TgtUnitsKeyword()
			{
				KeywordName = "TgtUnitsKeyword";
			}
			#endregion

			#region Overriden Methods

			public override void Store(PrescriptionFile file)
			{
				// Inverse of the integer code that WriteAscii writes on the TgtUnits line.
				file.Prescription.TargetUnitOfMeasure = Common.GSxUtilities.TargetUnitOfMeasureFromTargetUnit((Enums.TargetUnit)Value);
			}
			#endregion

		}
		#endregion

		#region IntKeyword Class
		/// <summary>
		/// Base class for keywords that take one integer parameter. Text such as "12.0" makes
		/// Convert.ToInt32 throw FormatException.
		/// </summary>
		public abstract class IntKeyword: IPrescriptionKeyword
		{
			#region Data
		
			private string _keywordName = string.Empty;
			private string _parameters = string.Empty;
			private int _value = 0;

			#endregion

			#region Constructors

			protected IntKeyword()
			{
			}
			#endregion

			#region Properties
			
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
						throw new ArgumentNullException("KeywordName");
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

			#endregion

			#region Process Method

			public void Process(FileParser.Parser parser, string parameters)
			{
				parameters = parameters.Trim();
				Value = Convert.ToInt32(parameters);
				Parameters = parameters;
			}
			#endregion

			#region Abstract Store Method

			public abstract void Store(GSPWriter.PrescriptionFile file);
			
			#endregion
		}
		
		#endregion

		#region IPrescriptionKeyword Interface

		/// <summary>
		/// Adds Store to the parser's keyword contract; ProcessKeyword rejects any keyword that
		/// does not implement it.
		/// </summary>
		public interface IPrescriptionKeyword: FileParser.IKeyword
		{
			void Store(PrescriptionFile file);
		}
		#endregion
		
		#endregion
	}
}
