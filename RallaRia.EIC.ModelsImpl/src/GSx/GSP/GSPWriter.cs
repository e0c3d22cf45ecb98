using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Export;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.SaveToCard;
using RallaRia.EIC.Models.GSx.SaveToCard.Generic;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSP
{
	/// <summary>
	/// The GSPWriter provides the IWriter interface for writing GSX writer output to GSP
	/// files. This writer can write prescription data from a GSX model to the GSP format.
	/// </summary>
	public class GSPWriter : MarshalByRefObject, IWriter
	{
		/// <summary>
		/// Parameters are shared with the caller, and CardPath and CardFormat are read from them on
		/// every WriteEntityStart.
		/// </summary>
		private Parameters	parameters;
		private GSxExportModelRoot dataModel;

		/// <summary>
		/// This is the constructor for Writer.
		/// </summary>
		/// <param name="parameters">This is a collection of writer parameters.</param>
		public GSPWriter(Parameters parameters)
		{
			this.parameters = parameters;
		}

		/// <summary>
		/// This attribute provides public access to the values in the data model.
		/// </summary>
		public GSxExportModelRoot DataModel
		{
			get { return this.dataModel;  }
			set { this.dataModel = value;  }
		}
		/// <summary>
		/// This is the list of parameters for the writer.
		/// </summary>
		public Parameters Parameters
		{
			get { return this.parameters; }
		}

        #region IWriter Members

		/// <summary>
		/// Write the entity start tag.
		/// </summary>
		/// <param name="entity">The entity to write.</param>
		public void WriteEntityStart(object entity)
		{
			Prescription prescription;
			IndexFile indexFile;
			// Anything that is not a Prescription is rejected here, null included, before any file
			// is touched.
			if (!(entity is Prescription)) ExceptionManager.Throw(new ArgumentNullException("entity"));
			prescription = entity as Prescription;
			// Only CardPath is checked. A missing or unknown CardFormat parameter fails in
			// Enum.Parse on the next line.
			if (!this.parameters.Contains(new Parameter("CardPath")))
				ExceptionManager.Throw(new ApplicationException(ModelsImpl.NoCardPathSpecified));
			// CardFormat is parsed from the parameter text by enum name or number.
			indexFile = new IndexFile(prescription.Field.Farm.Client.Tag, this.parameters["CardPath"].Value.ToString(), (CardFormat)Enum.Parse(typeof(CardFormat), this.parameters["CardFormat"].Value.ToString()));
			indexFile.Open();
			try
			{
				string   prescriptionFileName;

				// The lookup has to come before the write. A prescription already in the index
				// keeps its existing file name; otherwise a new unused name is chosen.
				prescriptionFileName = indexFile.LookupPrescriptionFileName(prescription);
                PrescriptionFile pFile = new PrescriptionFile(prescriptionFileName);
				pFile.Prescription = prescription;
				pFile.Write();
				// The index entry is written only after the prescription file has been written. If
				// the file write throws, the index is left unchanged.
				indexFile.Write(prescription, prescriptionFileName);
			}
			finally
			{
				// Close clears the in-memory entries, so each call to WriteEntityStart reloads the
				// index from the card.
				indexFile.Close();
			}
		}

		/// <summary>
		/// Write the entity end tag.
		/// </summary>
		public void WriteEntityEnd()
		{
		}

		/// <summary>
		/// Write an attribute.
		/// </summary>
		/// <param name="name">The name of the attribute.</param>
		/// <returns>Always returns false.</returns>
		public bool WriteEntityAttribute(string name)
		{
			// Attributes are not written separately. Everything is written from the Prescription
			// in WriteEntityStart.
			return false;
		}

		/// <summary>
		/// Write to the output file.
		/// </summary>
		public void Close()
		{
		}

		/// <summary>
		/// Open a GSxStream for writing.
		/// </summary>
		/// <param name="stream">The stream to write to.</param>
		public void Open(GSxStream stream)
		{
		}

        #endregion

		/// <summary>
		/// Write the contents of the buffer.
		/// </summary>
		public void Flush()
		{
		}

		/// <summary>
		/// This class figures out whether the prescription file name should
		/// be based on the default or a random file name scheme.
		/// </summary>
		public class PrescriptionFile : IFileParserProcessor
		{
			private const	int		SIGNATURE = 776;
			private	const	byte	GREYSCALE_TABLE_MARKER = 0x80;

			private	string				fileName = string.Empty;
			private	Prescription		prescription = null;
			private	BinaryWriter		writer = null;

		    /// <summary>
			/// This is the constructor for a PrescriptionFile object.
			/// </summary>
			/// <param name="prescriptionFileName">This is the name of the Prescription file.</param>
			public PrescriptionFile(string prescriptionFileName)
			{
				this.fileName = prescriptionFileName;
			}

			/// <summary>
			/// This is the prescription object that will be written with the file is written.
			/// </summary>
			public Prescription Prescription
			{
				get { return this.prescription; }
				set 
				{
					if (value == null) 
						throw new ArgumentNullException("Prescription");

					this.prescription = value;
				}
			}

			/// <summary>
			/// This function is used to read a GSP file into the data model.
			/// </summary>
			/// <returns>true if the file was parsed (or at least attempted to parse - no error checking being done)</returns>
			public bool Read()
			{
				bool		parsed = false;
				Parser		parser;

				parser = new Parser();
				// The keywords store into the prescription, so a read with none assigned starts a new one.
				if (this.prescription == null)
					this.prescription = new Prescription(new Field(new RallaRia.EIC.Models.GSx.Export.Farm(new RallaRia.EIC.Models.GSx.Export.Client())), (VariableRepresentation)RepresentationManager.Instance.Representations["vrAppRateMassTarget"]);
				// The current assembly is passed so the parser can find the keyword classes marked
				// with KeywordAttribute in this file.
				if (parser.Initialize(Assembly.GetExecutingAssembly(), this))
				{
					if (parser.OpenFile(this.fileName))
					{
						// Parse errors still propagate to the caller, but the parser is always
						// closed first.
						try
						{
							parser.Parse();
						}
						finally
						{
							parser.Close();
						}
						// True means only that the file opened and parsing ran without throwing.
						// It says nothing about which keywords were found.
						parsed = true;
					}
				}
				return parsed;
			}

			/// <summary>
			/// This function is used to write a GSP file.
			/// </summary>
			/// <exception cref="System.ArgumentNullException">Will be raised if the reference to the prescription is null.</exception>
			public void Write()
			{
				FileStream	output = null;

				try
				{
					// FileMode.Create truncates an existing file. Reusing a name found in the
					// index therefore replaces the old prescription completely.
					output = new FileStream(this.fileName, FileMode.Create, FileAccess.Write, FileShare.Write);
					this.writer = new BinaryWriter(output);
					Signature signature = new Signature();
					signature.KeyCode	= PrescriptionFile.SIGNATURE;
					signature.ClientId	= this.Prescription.Field.Farm.Client.Tag;
					// The casts to ushort are unchecked by default, so a tag above 65535 wraps
					// around. For example, 65536 is stored as 0.
					signature.FarmId	= (ushort)this.Prescription.Field.Farm.Tag;
					signature.FieldId	= (ushort)this.Prescription.Field.Tag;
					signature.WriteSignature(this.writer);
					this.WriteText();
					WriteBinary();
				}
				finally
				{
					if (this.writer != null)
					{
						this.writer.Close();
						this.writer = null;
					}
					if (output != null)
						output.Close();
				}
				// The checksum is computed over the finished file, so it must run after the writer
				// and the stream are closed and every byte is flushed.
				CheckSumComputer.WriteCRC(this.fileName);
			}

			/// <summary>
			/// This function writes the text portion of a GSP file.
			/// </summary>
			private void WriteText()
			{
				// en-US formatting forces '.' as the decimal separator whatever the machine
				// culture is. For example, 12.5 with f3 is written as "12.500", never "12,500".
				NumberFormatInfo numberFormat = (new CultureInfo("en-US")).NumberFormat;

				// Target units must be set before TargetValue is read below. Rates and the default
				// rate are written in the prescription's source unit, and the bounds are written
				// in degrees.
				this.Prescription.DefaultRate.TargetUnitOfMeasure = this.Prescription.SourceUnitOfMeasure;
				this.Prescription.MinLongitude.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
				this.Prescription.MinLatitude.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
				this.Prescription.MaxLongitude.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
				this.Prescription.MaxLatitude.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
                
				this.writer.Write(string.Format(numberFormat, "Farm {0}", this.Prescription.Field.Farm.Tag).ToCharArray());
				// BinaryWriter.Write(char[]) writes only the encoded characters with no length
				// prefix, which is why every line goes through ToCharArray. Write(string) would
				// put a length prefix in front of each line and break the text layout.
				this.writer.Write(Environment.NewLine.ToCharArray());
				this.writer.Write(string.Format(numberFormat, "Field {0}", this.Prescription.Field.Tag).ToCharArray());
				this.writer.Write(Environment.NewLine.ToCharArray());
				this.writer.Write(string.Format(numberFormat, "Application {0} {1} {2} {3}", this.Prescription.ApplicationId, (int) this.Prescription.ProductCategory, this.Prescription.ProductType, this.Prescription.ProductId).ToCharArray()); 
				this.writer.Write(Environment.NewLine.ToCharArray());
				this.writer.Write(string.Format(numberFormat, "RxName {0}", this.Prescription.Name).ToCharArray());
				this.writer.Write(Environment.NewLine.ToCharArray());
				this.writer.Write(string.Format(numberFormat, "TgtUnits {0}", (int)GSxUtilities.TargetUnitFromTargetUnitOfMeasure(this.Prescription.TargetUnitOfMeasure)).ToCharArray() );
				this.writer.Write(Environment.NewLine.ToCharArray());
				// f6 rounds to six decimals. For example, -93.1234567 is written as "-93.123457".
				this.writer.Write(string.Format(numberFormat, "MinLon {0:f6}", this.Prescription.MinLongitude.TargetValue).ToCharArray());
				this.writer.Write(Environment.NewLine.ToCharArray());
				this.writer.Write(string.Format(numberFormat, "MinLat {0:f6}", this.Prescription.MinLatitude.TargetValue).ToCharArray());
				this.writer.Write(Environment.NewLine.ToCharArray());
				this.writer.Write(string.Format(numberFormat, "MaxLon {0:f6}", this.Prescription.MaxLongitude.TargetValue).ToCharArray());
				this.writer.Write(Environment.NewLine.ToCharArray());
				this.writer.Write(string.Format(numberFormat, "MaxLat {0:f6}", this.Prescription.MaxLatitude.TargetValue).ToCharArray());
				this.writer.Write(Environment.NewLine.ToCharArray());
				this.writer.Write(string.Format(numberFormat, "HBlocks {0}", this.Prescription.HorizontalBlockCount).ToCharArray());
				this.writer.Write(Environment.NewLine.ToCharArray());
				this.writer.Write(string.Format(numberFormat, "VBlocks {0}", this.Prescription.VerticalBlockCount).ToCharArray());
				this.writer.Write(Environment.NewLine.ToCharArray());
				this.writer.Write(string.Format(numberFormat, "RateDefault {0:f3}", this.Prescription.DefaultRate.TargetValue).ToCharArray());
				this.writer.Write(Environment.NewLine.ToCharArray());
				// RateCount is taken from the array length, so it always equals the number of Rate
				// lines written next.
				this.writer.Write(string.Format(numberFormat, "RateCount {0}", this.Prescription.Rates.Length).ToCharArray());
				this.writer.Write(Environment.NewLine.ToCharArray());
				// Each rate's target unit is switched to the source unit before its value is read,
				// so every Rate line is in the same unit as RateDefault.
				for (int index = 0; index < this.Prescription.Rates.Length; index++)
				{
					VariableNumber rate = this.Prescription.Rates[index];
                    rate.TargetUnitOfMeasure = this.Prescription.SourceUnitOfMeasure;
					this.writer.Write(string.Format(numberFormat, "Rate {0:f3}", rate.TargetValue).ToCharArray());
					this.writer.Write(Environment.NewLine.ToCharArray());
				}
				// This single byte closes the text section. Everything after it is read as the
				// binary grid, one byte per cell.
				this.writer.Write(GSPWriter.PrescriptionFile.GREYSCALE_TABLE_MARKER);
			}

			/// <summary>
			/// This function writes the binary section of the GSP file.
			/// </summary>
			public void WriteBinary()
			{
				// Reset puts the cursor before the first cell. The bytes are written in the grid's
				// own traversal order, which the reader fills back in the same order.
				this.Prescription.Grid.Reset();
				try
				{
					while (this.Prescription.Grid.MoveNext())
					{
						int cell = this.Prescription.Grid.GetCellValue();
						// Convert.ToByte throws OverflowException for any cell value outside 0 to
						// 255. A grid with a value of 256 fails partway through and leaves a
						// truncated file behind.
						this.writer.Write(Convert.ToByte(cell));
					}
				}
				finally
				{
					// End runs even when a cell conversion throws, so the grid's iteration is
					// always closed.
					this.Prescription.Grid.End();
				}
			}

			/// <summary>
			/// This function is called whenever there is a record to process.
			/// </summary>
			/// <param name="binaryRecord">This is the binary record to process.</param>
			public void ProcessBinaryRecord(BinaryRecord binaryRecord)
			{
				// The cursor advances and then each column value goes into that cell, in the order
				// WriteBinary writes the cells.
				foreach (BinaryColumn column in binaryRecord.BinaryColumns.Columns)
				{
					this.Prescription.Grid.MoveNext();
					this.Prescription.Grid.SetCellValue((int)binaryRecord.Values[column.ValueIndex]);
				}
			}
		
			/// <summary>
			/// This function is called with a header keyword is processed.
			/// </summary>
			/// <param name="keyword">The header keyword that was processed.</param>
			public void ProcessKeyword(IKeyword keyword)
			{
				if (!(keyword is IPrescriptionKeyword)) ExceptionManager.Throw(new ArgumentNullException("keyword"));
				((IPrescriptionKeyword)keyword).Store(this);
				// The grid is reset after every header keyword. Once the last keyword is
				// processed, binary records therefore start filling from the first cell.
				this.Prescription.Grid.Reset();
			}
		}

		/// <summary>
		/// This class represents the index file.
		/// </summary>
		public class IndexFile
		{
			private const	string		INDEX_FILENAME06 = @"pfrx";
			private	const	string		INDEX_FILENAME08 = @"rx5_0.gsx";
			private	const	string		INDEX_FILENAME07 = @"rx3_0.gsx";
			private	const	int			INDEX_KEYCODE = 1033;

			private	string				filePath = string.Empty;
			private CardFormat			cardFormat;
			private	bool				isOpen;
			private	ArrayList			entries = new ArrayList();

			/// <summary>
			/// This is the constructor for an Index file object.
			/// </summary>
			/// <param name="clientId">The ID of the client associated with this index file object.</param>
			/// <param name="drive">This is the path where the index file should be - the home of the prescription files.</param>
			/// <param name="cardFormat">This is the format that is being used by the SD card.</param>
			public IndexFile(int clientId, string drive, CardFormat cardFormat)
			{
				this.cardFormat = cardFormat;
				this.filePath = drive;
				// Only Format06 cards keep prescriptions under a per-client folder named CL plus
				// the client id as six lowercase hex digits. For example, client 255 gives
				// CL0000ff.
				if (this.cardFormat == CardFormat.Format06)
				{
					bool	found = false;
					DirectoryInfo	directory = new DirectoryInfo(this.filePath);
					DirectoryInfo[] subDirs = directory.GetDirectories("CL*");

					foreach (DirectoryInfo dir in subDirs)
					{
						// Removing the first two characters strips the "CL" prefix so only the hex
						// part is compared.
						string	subDir = dir.Name.Remove(0, 2);
						string	clientID = string.Format("{0:x6}", clientId);

						// The comparison ignores case, so an existing CL0000FF folder is reused
						// instead of creating CL0000ff next to it.
						if (string.Compare(subDir, clientID, true, CultureInfo.InvariantCulture) == 0)
						{
							found = true;
							this.filePath = dir.FullName;
							break;
						}
					}
					// When no folder matches, the path is built here but the folder is not created
					// until the pfrx folder below is created.
					if (!found)
						this.filePath = System.IO.Path.Combine(this.filePath, string.Format(@"CL{0:x6}", clientId));
				}
				// Every card format keeps its index and prescription files in a pfrx folder. It is
				// created along with any missing parent folders.
				this.filePath = System.IO.Path.Combine(this.filePath, @"pfrx");
				DirectoryInfo dirInfo = new DirectoryInfo(this.filePath);
				if (!dirInfo.Exists)
					dirInfo.Create();
			}

			/// <summary>
			/// This function is in charge of opening the index file and indexing its contents. If
			/// the index file does not exist, it is created. If an older index file exists, the
			/// entries are rebuilt from it and the older index file is deleted.
			/// </summary>
			public void Open()
			{
				// Calling Close first drops any entries left from an earlier Open, so entries are
				// never loaded twice.
				this.Close();
				FileInfo	fileInfo07, fileInfo08;
				bool		fileInfo08Exists;

				fileInfo07 = new FileInfo(System.IO.Path.Combine(this.filePath, INDEX_FILENAME07));
				fileInfo08 = new FileInfo(System.IO.Path.Combine(this.filePath, INDEX_FILENAME08));
				fileInfo08Exists = fileInfo08.Exists;
				if (!fileInfo08Exists)
				{
					// An empty index file is created now because Write later opens it with
					// FileMode.Open, which throws if the file is absent.
					FileStream temp = fileInfo08.Create();
					temp.Close();
				}
				// An older index file takes priority. Its entries are rebuilt and the old file is
				// deleted, so this branch runs at most once per card.
				if (fileInfo07.Exists)
				{
					this.ScanAllPrescriptions();
					fileInfo07.Delete();
				}
				else if (fileInfo08Exists)
				{
					BinaryReader	reader = null;
					FileStream		input = new FileStream(fileInfo08.FullName, FileMode.Open, FileAccess.Read, FileShare.Read);
					try
					{
						try
						{
							reader = new BinaryReader(input);
							Signature signature = new Signature(false);
							signature.ReadSignature(reader);
							// Entries are read one per line right after the signature until the
							// end of the stream.
							IndexFileEntry entry = this.ReadNextValidEntryFormat6a(reader);
							while (entry != null)
							{
								this.entries.Add(entry);
								entry = this.ReadNextValidEntryFormat6a(reader);
							}
						}
						catch (EndOfStreamException) {}
						catch (FormatException) {}
						catch (InvalidCastException) {}
					}
					finally
					{
						if (reader != null)
							reader.Close();
						if (input != null)
							input.Close();
					}
				}
				// LookupPrescriptionFileName refuses to run until this flag is set.
				this.isOpen = true;

			}

			/// <summary>
			/// This function is in charge of writing an entry into the index file.
			/// </summary>
			/// <param name="prescription">The prescription object being stored in the index file.</param>
			/// <param name="prescriptionFileName">The name of the prescription filename associated with the prescription.</param>
			public void Write(Prescription prescription, string prescriptionFileName)
			{
				FileInfo	fileInfo;
				FileStream	output = null;
				BinaryWriter writer = null;
				IndexFileEntry newEntry;
				int			index;

				fileInfo = new FileInfo(System.IO.Path.Combine(this.filePath, INDEX_FILENAME08));
				output = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Write, FileShare.Write);
				output.SetLength(0);
				newEntry = new IndexFileEntry();
				newEntry.FarmId					= prescription.Field.Farm.Tag;
				newEntry.FieldId				= prescription.Field.Tag;
				newEntry.ApplicationId			= prescription.ApplicationId;
				newEntry.ProductCategory		= prescription.ProductCategory;
				newEntry.ProductType			= prescription.ProductType;
				newEntry.ProductId				= prescription.ProductId;
				// Only the bare file name is stored, so the index stays valid if the card is
				// mounted under a different drive or path.
				newEntry.PrescriptionFileName	= System.IO.Path.GetFileName(prescriptionFileName);
				newEntry.PrescriptionName		= prescription.Name;
				// IndexOf uses IndexFileEntry.Equals, which ignores the file name. A prescription
				// rewritten under a new file name replaces its old entry instead of adding a
				// second one.
				index = this.entries.IndexOf(newEntry);
				if (index < 0)
					this.entries.Add(newEntry);
				else
					this.entries[index] = newEntry;
				try
				{
					writer = new BinaryWriter(output);

					Signature signature = new Signature(false);
					signature.ClientId	= prescription.Field.Farm.Client.Tag;
					signature.FarmId	= prescription.Field.Farm.Tag;
					signature.FieldId	= prescription.Field.Tag;
					signature.KeyCode	= IndexFile.INDEX_KEYCODE;
					// The whole entry list is rewritten from the start of the file after the
					// signature on every Write.
					signature.WriteSignature(writer);
					foreach (IndexFileEntry entry in this.entries)
					{
						string	contents;

						// The line layout is farm, field, application, category as a number,
						// product type, product id, file name and prescription name, separated by
						// single spaces. This is the layout ReadEntryFormat6a reads back.
						contents = string.Format("{0} {1} {2} {3} {4} {5} {6} {7}{8}", entry.FarmId, entry.FieldId, entry.ApplicationId, (int)entry.ProductCategory, entry.ProductType, entry.ProductId, entry.PrescriptionFileName, entry.PrescriptionName, Environment.NewLine);
						writer.Write(contents.ToCharArray());
					}
				}
				finally
				{
					if (writer != null)
					{
						writer.Close();
						writer = null;
					}
					if (output != null)
						output.Close();
				}
			}

			/// <summary>
			/// This function is in charge of closing the input stream for the index file.
			/// </summary>
			public void Close()
			{
				this.entries.Clear();
				this.isOpen = false;
			}

			/// <summary>
			/// This function finds the name of the Prescription file that is associated with the prescription
			/// </summary>
			/// <param name="prescription">The prescription object being used to find the prescription file name.</param>
			/// <returns>The name of the prescription file name.</returns>
			public string LookupPrescriptionFileName(Prescription prescription)
			{
				string	prescriptionFileName = string.Empty;

				// Open must have been called first, since an unopened index has no entries to
				// match against.
				if (!this.isOpen)
					ExceptionManager.Throw(new ApplicationException(ModelsImpl.IndexFileNotOpen));
				if (prescription == null)
					ExceptionManager.Throw(new ArgumentNullException("prescription"));
				foreach (IndexFileEntry entry in this.entries)
				{
					// The match uses the same fields as IndexFileEntry.Equals. The name comparison
					// ignores case under the current culture.
					if ((entry.FarmId != prescription.Field.Farm.Tag) ||
						(entry.FieldId != prescription.Field.Tag) ||
						(entry.ApplicationId != prescription.ApplicationId) ||
						(entry.ProductCategory != prescription.ProductCategory) ||
						(entry.ProductType != prescription.ProductType) ||
						(entry.ProductId != prescription.ProductId) ||
						(string.Compare(entry.PrescriptionName, prescription.Name, true, CultureInfo.CurrentCulture) != 0))
						continue;
					prescriptionFileName = entry.PrescriptionFileName;
					break;
				}
				// A matching entry whose file is gone from the card falls through to a fresh name
				// instead of returning a path to a missing file.
				if (prescriptionFileName != string.Empty)
				{
					FileInfo	fileInfo;

					fileInfo = new FileInfo(System.IO.Path.Combine(this.filePath, prescriptionFileName));
					if (fileInfo.Exists)
						return fileInfo.FullName;
				}
				return this.FindUniquePrescriptionFileName();
			}

			/// <summary>
			/// This function is in charge of scanning an existing SD card directory to build
			/// an index file object.
			/// </summary>
			private void ScanAllPrescriptions()
			{
				FileStream	indexStream = null;
				BinaryReader reader = null;

				try
				{
					indexStream = new FileStream(System.IO.Path.Combine(this.filePath, IndexFile.INDEX_FILENAME07), FileMode.Open, FileAccess.Read, FileShare.Read);
					reader = new BinaryReader(indexStream);
					Signature signature = new Signature(false);
					signature.ReadSignature(reader);
					IndexFileEntry entry = this.ReadEntryFormat08(reader);
					while (entry != null)
					{
						FileInfo	prescriptionFileInfo;

						prescriptionFileInfo = new FileInfo(System.IO.Path.Combine(this.filePath, entry.PrescriptionFileName));
						if (prescriptionFileInfo.Exists)
						{
							PrescriptionFile prescriptionFile = new PrescriptionFile(prescriptionFileInfo.FullName);
							if (prescriptionFile.Read())
							{
								entry.ApplicationId		= prescriptionFile.Prescription.ApplicationId;
								// The category is always set to Crop here, whatever the
								// prescription file contains.
								entry.ProductCategory	= ProductCategory.Crop;
								entry.ProductId			= prescriptionFile.Prescription.ProductId;
								entry.ProductType		= prescriptionFile.Prescription.ProductType;
								this.entries.Add(entry);
							}
						}
						entry = this.ReadEntryFormat08(reader);
					}
				}
				finally
				{
					if (indexStream != null)
						indexStream.Close();
					if (reader != null)
						reader.Close();
				}
			}

			/// <summary>
			/// This function is used to read an old format entry from an input stream and has the potential to add 
			/// a file entry into the manager object.
			/// </summary>
			/// <param name="reader">This is the binary reader that is attached to the index file.</param>
			private IndexFileEntry ReadEntryFormat6a(BinaryReader reader)
			{
				IndexFileEntry			entry = null;
				StringBuilder			builder;
				string					entryContents = null;
				string[]				terms = null;

				// A null return means the stream is exhausted and ends the caller's loop.
				if (reader.BaseStream.Position >= reader.BaseStream.Length)
					return null;
				entry = new IndexFileEntry();
				builder = new StringBuilder(256);
				while (reader.BaseStream.Position < reader.BaseStream.Length)
				{
					char	character;

					character = reader.ReadChar();
					builder.Append(character);
					// The line ends when the last characters read equal Environment.NewLine. The
					// first NewLine.Length characters can never match, so an entry always holds at
					// least one character before its terminator.
					if (builder.Length <= Environment.NewLine.Length)
						continue;
					if (builder.ToString(builder.Length - Environment.NewLine.Length, Environment.NewLine.Length) != Environment.NewLine)
						continue;

					// finished scanning
					break;
				}
				entryContents = builder.ToString();
				terms = entryContents.Split(new char[]{' '});
				// At least eight space-separated terms are required: the seven fixed fields plus
				// the name.
				if (terms.Length < 8)
					ExceptionManager.Throw(new FormatException(ModelsImpl.NotEnoughParameters));
				// Numbers are parsed with en-US formatting to mirror how they were written.
				NumberFormatInfo numberFormat = (new CultureInfo("en-US")).NumberFormat;
				entry.FarmId				= Convert.ToInt32(terms[0], numberFormat);
				// Each field is parsed from the front, then cut off and the rest trimmed. Extra
				// spaces between fields are therefore absorbed.
				entryContents				= entryContents.Substring(terms[0].Length).Trim();
				terms = entryContents.Split(new char[]{' '});
				entry.FieldId				= Convert.ToInt32(terms[0], numberFormat);
				entryContents				= entryContents.Substring(terms[0].Length).Trim();
				terms	= entryContents.Split(new char[]{' '});
				entry.ApplicationId			= Convert.ToInt32(terms[0], numberFormat);
				entryContents				= entryContents.Substring(terms[0].Length).Trim();
				terms						= entryContents.Split(new char[]{' '});
				entry.ProductCategory		= (ProductCategory)Convert.ToInt32(terms[0], numberFormat);
				entryContents				= entryContents.Substring(terms[0].Length).Trim();
				terms						= entryContents.Split(new char[]{' '});
				entry.ProductType			= Convert.ToInt32(terms[0], numberFormat);
				entryContents				= entryContents.Substring(terms[0].Length).Trim();
				terms						= entryContents.Split(new char[]{' '});
				entry.ProductId				= Convert.ToInt32(terms[0], numberFormat);
				entryContents				= entryContents.Substring(terms[0].Length).Trim();
				terms						= entryContents.Split(new char[]{' '});
				entry.PrescriptionFileName	= terms[0];
				entryContents				= entryContents.Substring(terms[0].Length).Trim();
				terms						= entryContents.Split(new char[]{' '});
				// The trailing line terminator is stripped from the name.
				entry.PrescriptionName		= terms[0].Trim(Environment.NewLine.ToCharArray());
				return entry;
			}
            
			/// <summary>
			/// This function is used to read a new format entry from an input stream and has the potential to add 
			/// a file entry into the manager object.
			/// </summary>
			/// <param name="reader">This is the binary reader that is attached to the index file.</param>
			private IndexFileEntry ReadEntryFormat08(BinaryReader reader)
			{
				IndexFileEntry			entry = null;
				StringBuilder			builder;
				string					entryContents = null;
				string[]				terms = null;

				if (reader.BaseStream.Position >= reader.BaseStream.Length)
					return null;
				entry = new IndexFileEntry();
				builder = new StringBuilder(256);
				while (reader.BaseStream.Position < reader.BaseStream.Length)
				{
					char	character;
					character = reader.ReadChar();
					builder.Append(character);
					if (builder.Length <= Environment.NewLine.Length)
						continue;
					if (builder.ToString(builder.Length - Environment.NewLine.Length, Environment.NewLine.Length) != Environment.NewLine)
						continue;

					// finished scanning
					break;
				}
				entryContents = builder.ToString();
				terms = entryContents.Split(new char[]{' '});
				if (terms.Length != 4)
					ExceptionManager.Throw(new FormatException(ModelsImpl.NotEnoughParameters));
				entry.FarmId				= Convert.ToInt32(terms[0]);
				entry.FieldId				= Convert.ToInt32(terms[1]);
				entry.PrescriptionFileName	= terms[2];
				entry.PrescriptionName		= terms[3];
				entry.PrescriptionName = entry.PrescriptionName.Trim(Environment.NewLine.ToCharArray());
				return entry;
			}
		
			/// <summary>
			/// Reads the next entry that parses, passing over lines that do not.
			/// </summary>
			/// <param name="reader">This is the binary reader that is attached to the index file.</param>
			private IndexFileEntry ReadNextValidEntryFormat6a(BinaryReader reader)
			{
				while (reader.BaseStream.Position < reader.BaseStream.Length)
				{
					try
					{
						return this.ReadEntryFormat6a(reader);
					}
					catch (FormatException) {}
					catch (InvalidCastException) {}
				}
				return null;
			}

			/// <summary>
			/// The function is used to find a unique prescription file name in a given path.
			/// </summary>
			/// <returns>The unique prescription filename that was found.</returns>
			private string FindUniquePrescriptionFileName()
			{
				string fileName = string.Empty;
				int	suffix      = 1;
				do
				{
					// Names are eight zero-padded decimal digits. The first free one is taken, so
					// with 00000001.gsp and 00000002.gsp present the result is 00000003.gsp. A gap
					// left by a deleted file is reused.
					fileName = System.IO.Path.Combine(this.filePath, string.Format("{0:00000000}", suffix)) + ".gsp";

					if (File.Exists(fileName))
						suffix++;
					else
						break;
				} while (true);
				return fileName;
			}
		}

		/// <summary>
		/// This class represents an entry in the master index file.
		/// </summary>
		public class IndexFileEntry
		{
			/// <summary>
			/// This member variable is used to store the ID of the farm.
			/// </summary>
			private	int		farmId;
			/// <summary>
			/// This member variable is used to store the ID of the field.
			/// </summary>
			private	int		fieldId;
			/// <summary>
			/// This member variable is used to store the identifier of the
			/// application.
			/// </summary>
			private	int		applicationId;
			/// <summary>
			/// This member variable provides the category of the product item for this prescription.
			/// </summary>
			private	ProductCategory	productCategory;  
			/// <summary>
			/// This member variable is used to store the file system type of the product.
			/// </summary>
			private	int		productType;
			/// <summary>
			/// This member variable is used to store the file system product identifier.
			/// </summary>
			private	int		productId;
			/// <summary>
			/// This member variable is used to store the file name of the prescription.
			/// </summary>
			private	string		prescriptionFileName = string.Empty;
			/// <summary>
			/// This member variable is used to store the human readable name of the prescription.
			/// </summary>
			private	string		prescriptionName = string.Empty;

			/// <summary>
			/// This function is in charge of comparing two index file entry objects together.
			/// </summary>
			/// <param name="obj">This is the object to compare.</param>
			/// <returns>true if the object is equal to the compared to object.</returns>
			public override bool Equals(object obj)
			{
				IndexFileEntry target;
			
				// Equality leaves out PrescriptionFileName, so two entries for the same
				// prescription under different files compare equal.
				if (object.ReferenceEquals(this, obj)) return true;
				if (object.ReferenceEquals(obj, null)) return false;
				if (!(obj is IndexFileEntry)) return false;
				target = obj as IndexFileEntry;
				if (this.FarmId != target.FarmId) return false;
				if (this.FieldId != target.FieldId) return false;
				if (this.ProductCategory != target.ProductCategory) return false;
				if (this.ProductType != target.ProductType) return false;
				if (this.ProductId != target.ProductId) return false;
				if (this.ApplicationId != target.ApplicationId) return false;
				// The name comparison ignores case under the current culture, which matches the
				// lookup rule in IndexFile.
				if (string.Compare(this.PrescriptionName, target.PrescriptionName, true, CultureInfo.CurrentCulture) != 0) return false;
				return true;
			}

			/// <summary>
			/// This function provides the hash code for the object.
			/// </summary>
			/// <returns>The hash code for the object.</returns>
			public override int GetHashCode()
			{
				return this.FarmId.GetHashCode() ^ this.FieldId.GetHashCode() ^ this.ProductCategory.GetHashCode() ^ this.ProductType.GetHashCode() ^ this.ProductId.GetHashCode() ^ this.ApplicationId.GetHashCode() ^ this.PrescriptionName.GetHashCode();
			}

			/// <summary>
			/// This attribute provides public access to the farm identifier.
			/// </summary>
			public int FarmId
			{
				get { return this.farmId; }
				set { this.farmId = value; }
			}

			/// <summary>
			/// This attribute provides public access to the field identifier.
			/// </summary>
			public int FieldId
			{
				get { return this.fieldId; }
				set { this.fieldId = value; }
			}

			/// <summary>
			/// This attribute provides public access to the application identifier.
			/// </summary>
			public int ApplicationId
			{
				get { return this.applicationId; }
				set { this.applicationId = value; }
			}

			/// <summary>
			/// This attribute provides public access to the Product category
			/// </summary>
			public ProductCategory ProductCategory
			{
				get { return this.productCategory;  }
				set { this.productCategory = value;  }
			}

			/// <summary>
			/// This attribute provides public access to the product type.
			/// </summary>
			public int ProductType
			{
				get { return this.productType; }
				set { this.productType = value; }
			}

			/// <summary>
			/// This attribute provides public access to the product identifier.
			/// </summary>
			public int ProductId
			{
				get { return this.productId; }
				set { this.productId = value; }
			}

			/// <summary>
			/// This attribute provides public access to the prescription filename.
			/// </summary>
			public string PrescriptionFileName
			{
				get { return this.prescriptionFileName; }
				set 
				{
					if (value == null)
						ExceptionManager.Throw(new ArgumentNullException("PrescriptionFileName"));
					this.prescriptionFileName = value; 
				}
			}

			/// <summary>
			/// This attribute provides public access to the prescription name.
			/// </summary>
			public string PrescriptionName
			{
				get { return this.prescriptionName; }
				set 
				{
					if (value == null)
						ExceptionManager.Throw(new ArgumentNullException("PrescriptionName"));
					this.prescriptionName = value; 
				}
			}
		}

		/// <summary>
		/// This interface defines the extensions that must be supported by all prescription
		/// keywords being processed by the prescription file class..
		/// </summary>
		public interface IPrescriptionKeyword : IKeyword
		{
			/// <summary>
			/// This function is in charge of importing a keyword from the input stream.
			/// </summary>
			/// <param name="file">The file parser object that will be used to parse the input stream.</param>
			/// <remarks>This function returns nothing but will throw exceptions if an error occurs.</remarks>
			void Store(PrescriptionFile file);
		}

		/// <summary>
		/// This class encapsulates the logic for a keyword that has a double argument.
		/// </summary>
		public abstract class DoubleKeyword : IPrescriptionKeyword
		{
			/// <summary>
			/// This member variable stores the value for the keyword.
			/// </summary>
			private double value;
			/// <summary>
			/// This member variable stores the name of the keyword.
			/// </summary>
			private string name = string.Empty;
			/// <summary>
			/// This member variable stores the text parameters for the keyword.
			/// </summary>
			private string parameters = string.Empty;

			/// <summary>
			/// This attribute provides public access to the keyword for the keyword.
			/// </summary>
			public string KeywordName
			{
				get {return this.name;  }
				set 
				{    
					if (value == null)
						ExceptionManager.Throw(new ArgumentNullException("KeywordName"));
					this.name = value;  
				}
			}
			/// <summary>
			/// This attribute provides public access to the text parameters for the keyword.
			/// </summary>
			public string Parameters
			{
				get {return this.parameters; }
				set {this.parameters = value; }
			}
			/// <summary>
			/// This attribute provides public access to the value for the keyword.
			/// </summary>
			public double Value
			{
				get { return this.value; }
				set { this.value = value; }
			}

			/// <summary>
			/// This is the main entry point for the row parser. This class will scan a row in the GSX input file
			/// to determine if the requisite keyword is present in a GSX file.
			/// </summary>
			/// <param name="parser">This parser object is the parser for the file being processed.</param>
			/// <param name="parameters">This is the text string for the parameters for the keyword.</param>
			public void Process(Parser parser, string parameters)
			{
				// Parameters are trimmed before conversion so spaces after the keyword do not
				// break the parse.
				parameters = parameters.Trim();
				this.Value = Convert.ToDouble(parameters, (new CultureInfo("en-US")).NumberFormat);
				this.Parameters = parameters;
			}

			/// <summary>
			/// This function is in charge of importing a keyword from the input stream.
			/// </summary>
			/// <param name="file">The file parser object that will be used to parse the input stream.</param>
			public abstract void Store(PrescriptionFile file);
		}

		/// <summary>
		/// This class encapsulates the logic for a keyword that has a integer argument.
		/// </summary>
		public abstract class IntKeyword : IPrescriptionKeyword
		{
			/// <summary>
			/// This member variable stores the value for the keyword.
			/// </summary>
			private int value;
			/// <summary>
			/// This member variable stores the name of the keyword.
			/// </summary>
			private string name = string.Empty;
			/// <summary>
			/// This member variable stores the text parameters for the keyword.
			/// </summary>
			private string parameters = string.Empty;

			/// <summary>
			/// This attribute provides public access to the keyword for the keyword.
			/// </summary>
			public string KeywordName
			{
				get {return this.name;  }
				set 
				{    
					if (value == null)
						ExceptionManager.Throw(new ArgumentNullException("KeywordName"));
					this.name = value;  
				}
			}
			/// <summary>
			/// This attribute provides public access to the text parameters for the keyword.
			/// </summary>
			public string Parameters
			{
				get {return this.parameters; }
				set {this.parameters = value; }
			}
			/// <summary>
			/// This attribute provides public access to the value for the keyword.
			/// </summary>
			public int Value
			{
				get { return this.value; }
				set { this.value = value; }
			}

			/// <summary>
			/// This is the main entry point for the row parser. This class will scan a row in the GSX input file
			/// to determine if the requisite keyword is present in a GSX file.
			/// </summary>
			/// <param name="parser">This parser object is the parser for the file being processed.</param>
			/// <param name="parameters">This is the text string for the parameters for the keyword.</param>
			public void Process(Parser parser, string parameters)
			{
				// Any text that is not a whole integer throws FormatException out of Parse, which
				// ends the read.
				parameters = parameters.Trim();
				this.Value = Convert.ToInt32(parameters);
				this.Parameters = parameters;
			}

			/// <summary>
			/// This function is in charge of importing a keyword from the input stream.
			/// </summary>
			/// <param name="file">The file parser object that will be used to parse the input stream.</param>
			public abstract void Store(PrescriptionFile file);
		}

        /// <summary>
		/// This class encapsulate the logic for the Application keyword.
		/// </summary>
		[KeywordAttribute("Application")]
		public class ApplicationKeyword : IPrescriptionKeyword
		{
			/// <summary>
			/// This member variable provides the unique identifier for the application.
			/// </summary>
			private string applicationId = string.Empty;
			/// <summary>
			/// This member variable provides the category of product item for the prescription.
			/// </summary>
			private	ProductCategory productCategory;
			/// <summary>
			/// This member variable provides the file system type of the given product.
			/// </summary>
			private	int productType;
			/// <summary>
			/// This member variable provides the file system product identifier.
			/// </summary>
			private	int productId;

			/// <summary>
			/// This member variable stores the visible name for the keyword.
			/// </summary>
			private	string keywordName = "Application";
			/// <summary>
			/// This member variable is the valid of the filed following the keyword when in the input file specified
			/// by the client.
			/// </summary>
			private	string parameters = string.Empty;

			/// <summary>
			/// This is the constructor for the ApplicationKeyword.
			/// </summary>
			public ApplicationKeyword()
			{
				this.KeywordName = "ApplicationKeyword";
			}

			/// <summary>
			/// This attribute provides public access to name of the keyword.
			/// </summary>
			public string KeywordName
			{
				get { return this.keywordName; }
				set 
				{
					if (value == null) 
						ExceptionManager.Throw(new ArgumentNullException("KeywordName"));
					this.keywordName = value;
				}
			}
			/// <summary>
			/// This attribute provides public access to the valid of the filed following the keyword.
			/// </summary>
			public string Parameters
			{
				get { return this.parameters; }
				set { this.parameters = value; }
			}
			/// <summary>
			/// This keyword provides public access the unique identifier for the application.
			/// </summary>
			public string ApplicationId
			{
				get { return this.applicationId;}
				set { this.applicationId = value; }
			}
			/// <summary>
			/// This attribute provides public access to the category of product item for this prescription.
			/// </summary>
			public	ProductCategory ProductCategory
			{
				get { return this.productCategory; }
				set { this.productCategory = value; }
			}
			/// <summary>
			/// This attribute provides public access to file system type of the given product.
			/// </summary>
			public int		ProductType
			{
				get { return this.productType; }
				set { this.productType = value; }
			}
			/// <summary>
			/// This attribute provides public access to file system product identifier.
			/// </summary>
			public int		ProductId
			{
				get { return this.productId; }
				set { this.productId = value; }
			}

			/// <summary>
			/// This is the main entry point for the row parser. This class will scan a row in the GSX input file
			/// to determine if the requisite keyword is present in a GSX file.
			/// </summary>
			/// <param name="parser">This parser object is the parser for the file being processed.</param>
			/// <param name="parameters">This is the text string for the parameters for the keyword.</param>
			public void Process(Parser parser, string parameters)
			{
				string[]	terms;
				ArrayList	list;

				// The parameters are expected in the order application id, category, product type
				// and product id, matching the Application line that WriteText writes.
				terms = parameters.Split(new char[]{' '});
				list = Utility.ArrayTakeOutSpaces(terms);
				this.ApplicationId = list[0].ToString();
				this.ProductCategory = (ProductCategory)Convert.ToInt32(list[1]);
				this.ProductType = Convert.ToInt32(list[2]);
				this.ProductId = Convert.ToInt32(list[3]);
				this.Parameters = parameters;
			}

            /// <summary>
			/// This function is in charge of importing a keyword from the input stream.
			/// </summary>
			/// <param name="file">The file parser object that will be used to parse the input stream.</param>
			public void Store(PrescriptionFile file)
			{
				string	temp;
				ProductCategory type;
				int		targetUnit;
				
				temp = this.ApplicationId;
				// An application id longer than three characters has a two-character operation
				// type. A three-character id has a one-character operation type. In both cases the
				// next single digit is the rate unit and the remainder is the rate type. For
				// example, "1032" gives operation "10", unit 3 and rate type 2, and "532" gives
				// operation "5", unit 3 and rate type 2.
				if (this.ApplicationId.Length != 3)
				{
					string	product;

					product = temp.Remove(2, this.ApplicationId.Length - 2);
					temp = temp.Remove(0, 2);
					// Enum.Parse accepts either a member name or its numeric text, ignoring case.
					// Text matching neither throws.
					file.Prescription.OperationType = (OperType) Enum.Parse(typeof(OperType), product, true);
					// Only one digit is read for the rate unit, so units above 9 cannot be
					// encoded in this id.
					targetUnit = Convert.ToInt32(temp[0].ToString());
					temp = temp.Remove(0, 1);
					file.Prescription.TargetUnitOfMeasure = (RallaRia.EIC.Models.GSx.Common.GSxUtilities.SourceUnitOfMeasureFromRateUnit((RateUnit)targetUnit));
					// The remaining text must be a whole integer. An empty remainder throws
					// FormatException.
					file.Prescription.RateType = (RateType)Convert.ToInt32(temp);
					type = this.ProductCategory;
					// A category other than the four listed leaves Product unchanged.
					switch (type)
					{
						case	ProductCategory.Crop:
						{
							file.Prescription.Product = new CropVariety(new Crop());
							((CropVariety)file.Prescription.Product).Crop.Tag = this.ProductType;
							file.Prescription.Product.Tag = this.ProductId;
						}	
							break;
						case	ProductCategory.Fertilizer:
						{
							file.Prescription.Product = new Fertilizer(new FertilizerType());
							((Fertilizer)file.Prescription.Product).FertilizerType.Tag = this.ProductType;
							file.Prescription.Product.Tag = this.ProductId;
						}
							break;
						case	ProductCategory.Pesticide:
						{
							file.Prescription.Product = new Pesticide(new PesticideType());
							((Pesticide)file.Prescription.Product).PesticideType.Tag = this.ProductType;
							file.Prescription.Product.Tag = this.ProductId;
						}
							break;
						// A tank mix has no type level, so ProductType is not used for it.
						case	ProductCategory.TankMix:
						{
							file.Prescription.Product = new TankMix();
							file.Prescription.Product.Tag = this.ProductId;
						}
							break;
					}
				}
				else
				{
					string	product;

					product = temp.Remove(1, this.ApplicationId.Length - 1);
					temp = temp.Remove(0, 1);
					file.Prescription.OperationType = (OperType) Enum.Parse(typeof(OperType), product, true);
					targetUnit = Convert.ToInt32(temp[0].ToString());
					temp = temp.Remove(0, 1);
					file.Prescription.TargetUnitOfMeasure = RallaRia.EIC.Models.GSx.Common.GSxUtilities.SourceUnitOfMeasureFromRateUnit((RateUnit)targetUnit);
					file.Prescription.RateType = (RateType)Convert.ToInt32(temp);
					type = this.ProductCategory;
					switch (type)
					{
						case	ProductCategory.Crop:
						{
							file.Prescription.Product = new CropVariety(new Crop());
							((CropVariety)file.Prescription.Product).Crop.Tag = this.ProductType;
							file.Prescription.Product.Tag = this.ProductId;
						}	
							break;
						case	ProductCategory.Fertilizer:
						{
							file.Prescription.Product = new Fertilizer(new FertilizerType());
							((Fertilizer)file.Prescription.Product).FertilizerType.Tag = this.ProductType;
							file.Prescription.Product.Tag = this.ProductId;
						}
							break;
						case	ProductCategory.Pesticide:
						{
							file.Prescription.Product = new Pesticide(new PesticideType());
							((Pesticide)file.Prescription.Product).PesticideType.Tag = this.ProductType;
							file.Prescription.Product.Tag = this.ProductId;
						}
							break;
						case	ProductCategory.TankMix:
						{
							file.Prescription.Product = new TankMix();
							file.Prescription.Product.Tag = this.ProductId;
						}
							break;
					}
				}
			}
		}

		/// <summary>
		/// This class encapsulate the logic for the Farm keyword.
		/// </summary>
		[KeywordAttribute("Farm")]
		public class FarmKeyword : IntKeyword
		{
			/// <summary>
			/// This is the constructor for the FarmKeyword.
			/// </summary>
			public FarmKeyword()
			{
				this.KeywordName = "FarmKeyword";
			}
			/// <summary>
			/// This function is in charge of importing a keyword from the input stream.
			/// </summary>
			/// <param name="file">The file parser object that will be used to parse the input stream.</param>
			/// <remarks>This function returns nothing but will throw exceptions if an error occurs.</remarks>
			public override void Store(PrescriptionFile file)
			{
				// Farm or Field may come first in the file. Whichever arrives first creates the
				// Field, Farm and Client chain if it is missing, so the other can fill in its tag.
				if (file.Prescription.Field == null)
					file.Prescription.Field = new Field(new RallaRia.EIC.Models.GSx.Export.Farm(new RallaRia.EIC.Models.GSx.Export.Client()));
				file.Prescription.Field.Farm.Tag = this.Value;
			}
		}

		/// <summary>
		/// This class encapsulate the logic for the field keyword.
		/// </summary>
		[KeywordAttribute("Field")]
		public class FieldKeyword : IntKeyword
		{
			/// <summary>
			/// This is the constructor for the FieldKeyword.
			/// </summary>
			public FieldKeyword()
			{
				this.KeywordName = "FieldKeyword";
			}

			/// <summary>
			/// This function is in charge of importing a keyword from the input stream.
			/// </summary>
			/// <param name="file">The file parser object that will be used to parse the input stream.</param>
			/// <remarks>This function returns nothing but will throw exceptions if an error occurs.</remarks>
			public override void Store(PrescriptionFile file)
			{
				if (file.Prescription.Field == null)
					file.Prescription.Field = new Field(new RallaRia.EIC.Models.GSx.Export.Farm(new RallaRia.EIC.Models.GSx.Export.Client()));
				file.Prescription.Field.Tag = this.Value;
			}
		}

		/// <summary>
		/// This class encapsulate the logic for the HBlocks keyword.
		/// </summary>
		[KeywordAttribute("HBlocks")]
		public class HBlocksKeyword : IntKeyword
		{
			/// <summary>
			/// This is the constructor for the HBlocks keyword.
			/// </summary>
			public HBlocksKeyword()
			{
				this.KeywordName = "HBlocksKeyword";
			}

			/// <summary>
			/// This function is in charge of importing a keyword from the input stream.
			/// </summary>
			/// <param name="file">The file parser object that will be used to parse the input stream.</param>
			/// <remarks>This function returns nothing but will throw exceptions if an error occurs.</remarks>
			public override void Store(PrescriptionFile file)
			{
				file.Prescription.HorizontalBlockCount = Value;
			}
		}

		/// <summary>
		/// This class encapsulate the logic for the VBlocks keyword.
		/// </summary>
		[KeywordAttribute("VBlocks")]
		public class VBlocksKeyword : IntKeyword
		{
			/// <summary>
			/// This is the constructor for the VBlocks keyword.
			/// </summary>
			public VBlocksKeyword()
			{
				this.KeywordName = "VBlocksKeyword";
			}

			/// <summary>
			/// This function is in charge of importing a keyword from the input stream.
			/// </summary>
			/// <param name="file">The file parser object that will be used to parse the input stream.</param>
			/// <remarks>This function returns nothing but will throw exceptions if an error occurs.</remarks>
			public override void Store(PrescriptionFile file)
			{
				file.Prescription.VerticalBlockCount = Value;
			}
		}

		/// <summary>
		/// This class encapsulate the logic for the MaxLat keyword.
		/// </summary>
		[KeywordAttribute("MaxLat")]
		public class MaxLatKeyword : DoubleKeyword
		{
			/// <summary>
			/// This is the constructor for the MaxLat keyword.
			/// </summary>
			public MaxLatKeyword()
			{
				this.KeywordName = "MaxLatKeyword";
			}

			/// <summary>
			/// This function is in charge of importing a keyword from the input stream.
			/// </summary>
			/// <param name="file">The file parser object that will be used to parse the input stream.</param>
			/// <remarks>This function returns nothing but will throw exceptions if an error occurs.</remarks>
			public override void Store(PrescriptionFile file)
			{
				file.Prescription.MaxLatitude = new VariableNumber("vrLatitude", UnitSystemManager.Instance.UnitOfMeasures["arcdeg"], this.Value);
			}
		}

		/// <summary>
		/// This class encapsulate the logic for the MaxLon keyword.
		/// </summary>
		[KeywordAttribute("MaxLon")]
		public class MaxLonKeyword : DoubleKeyword
		{
			/// <summary>
			/// This is the constructor for the MaxLon keyword.
			/// </summary>
			public MaxLonKeyword()
			{
				this.KeywordName = "MaxLonKeyword";
			}

			/// <summary>
			/// This function is in charge of importing a keyword from the input stream.
			/// </summary>
			/// <param name="file">The file parser object that will be used to parse the input stream.</param>
			/// <remarks>This function returns nothing but will throw exceptions if an error occurs.</remarks>
			public override void Store(PrescriptionFile file)
			{
				file.Prescription.MaxLongitude = new VariableNumber("vrLongitude", UnitSystemManager.Instance.UnitOfMeasures["arcdeg"], this.Value);
			}
		}

		/// <summary>
		/// This class encapsulate the logic for the MinLat keyword.
		/// </summary>
		[KeywordAttribute("MinLat")]
		public class MinLatKeyword : DoubleKeyword
		{
			/// <summary>
			/// This is the constructor for the MinLat keyword.
			/// </summary>
			public MinLatKeyword()
			{
				this.KeywordName = "MinLatKeyword";
			}

			/// <summary>
			/// This function is in charge of importing a keyword from the input stream.
			/// </summary>
			/// <param name="file">The file parser object that will be used to parse the input stream.</param>
			/// <remarks>This function returns nothing but will throw exceptions if an error occurs.</remarks>
			public override void Store(PrescriptionFile file)
			{
				file.Prescription.MinLatitude = new VariableNumber("vrLatitude", UnitSystemManager.Instance.UnitOfMeasures["arcdeg"], this.Value);
			}
		}

		/// <summary>
		/// This class encapsulate the logic for the MinLon keyword.
		/// </summary>
		[KeywordAttribute("MinLon")]
		public class MinLonKeyword : DoubleKeyword
		{
			/// <summary>
			/// This is the constructor for the MinLon keyword.
			/// </summary>
			public MinLonKeyword()
			{
				this.KeywordName = "MinLonKeyword";
			}

			/// <summary>
			/// This function is in charge of importing a keyword from the input stream.
			/// </summary>
			/// <param name="file">The file parser object that will be used to parse the input stream.</param>
			/// <remarks>This function returns nothing but will throw exceptions if an error occurs.</remarks>
			public override void Store(PrescriptionFile file)
			{
				file.Prescription.MinLongitude = new VariableNumber("vrLongitude", UnitSystemManager.Instance.UnitOfMeasures["arcdeg"], this.Value);
			}
		}

		/// <summary>
		/// This class encapsulate the logic for the Rate keyword.
		/// </summary>
		[KeywordAttribute("Rate")]
		public class RateKeyword : DoubleKeyword
		{
			/// <summary>
			/// This is the constructor for the Rate keyword.
			/// </summary>
			public RateKeyword()
			{
				this.KeywordName = "RateKeyword";
			}

			/// <summary>
			/// This function is in charge of importing a keyword from the input stream.
			/// </summary>
			/// <param name="file">The file parser object that will be used to parse the input stream.</param>
			/// <remarks>This function returns nothing but will throw exceptions if an error occurs.</remarks>
			public override void Store(PrescriptionFile file)
			{
				// Rates are appended in the order their lines appear. The position in the list is
				// what the grid's byte values refer to.
				file.Prescription.AddRate(new VariableNumber(file.Prescription.Representation.DomainID, file.Prescription.SourceUnitOfMeasure, this.Value));
			}
		}

		/// <summary>
		/// This class encapsulate the logic for the RateCount keyword.
		/// </summary>
		[KeywordAttribute("RateCount")]
		public class RateCountKeyword : IntKeyword
		{
			/// <summary>
			/// This is the constructor for the RateCount keyword.
			/// </summary>
			public RateCountKeyword()
			{
				this.KeywordName = "RateCountKeyword";
			}

			/// <summary>
			/// This function is in charge of importing a keyword from the input stream.
			/// </summary>
			/// <param name="file">The file parser object that will be used to parse the input stream.</param>
			/// <remarks>This function returns nothing but will throw exceptions if an error occurs.</remarks>
			public override void Store(PrescriptionFile file)
			{
			}
		}

		/// <summary>
		/// This class encapsulate the logic for the RateDefault keyword.
		/// </summary>
		[KeywordAttribute("RateDefault")]
		public class RateDefaultKeyword : DoubleKeyword
		{
			/// <summary>
			/// This is the constructor for the RateDefault keyword.
			/// </summary>
			public RateDefaultKeyword()
			{
				this.KeywordName = "RateDefaultKeyword";
			}

			/// <summary>
			/// This function is in charge of importing a keyword from the input stream.
			/// </summary>
			/// <param name="file">The file parser object that will be used to parse the input stream.</param>
			/// <remarks>This function returns nothing but will throw exceptions if an error occurs.</remarks>
			public override void Store(PrescriptionFile file)
			{
				file.Prescription.DefaultRate = new VariableNumber(file.Prescription.Representation.DomainID, file.Prescription.SourceUnitOfMeasure, this.Value);
			}
		}

		/// <summary>
		/// This class represents an implementation of the RxName keyword processor.
		/// </summary>
		[KeywordAttribute("RxName")]
		public class RxNameKeyword : IKeyword
		{
			/// <summary>
			/// This member variable stores the value of the keyword.
			/// </summary>
			private	string	value = string.Empty;
			/// <summary>
			/// This member variable stores the text name of the keyword.
			/// </summary>
			private	string	keywordName = "RxName";
			/// <summary>
			/// This member variable stores the parameters for the keyword in the text input file.
			/// </summary>
			private string	parameters = string.Empty;

			/// <summary>
			/// This attribute provides public access to the value for the keyword.
			/// </summary>
			public string KeywordName
			{
				get {return this.keywordName;  }
				set 
				{    
					if (value == null)
						ExceptionManager.Throw(new ArgumentNullException("KeywordName"));
					this.keywordName = value;  
				}
			}
			/// <summary>
			/// This attribute provides public access to the text parameters for the keyword.
			/// </summary>
			public string Parameters
			{
				get {return this.parameters; }
				set {this.parameters = value; }
			}
			/// <summary>
			/// This attribute provides public access to the value for the keyword.
			/// </summary>
			public string Value
			{
				get { return this.value; }
				set { this.value = value; }
			}

			/// <summary>
			/// This is the main entry point for the row parser. This class will scan a row in the GSX input file
			/// to determine if the requisite keyword is present in a GSX file.
			/// </summary>
			/// <param name="parser">This parser object is the parser for the file being processed.</param>
			/// <param name="parameters">This is the text string for the parameters for the keyword.</param>
			public void Process(Parser parser, string parameters)
			{
				// The whole trimmed remainder becomes the name, so names may contain spaces here.
				parameters = parameters.Trim();
				this.Value = parameters;
				this.Parameters = parameters;
			}

			/// <summary>
			/// This function is in charge of importing a keyword from the input stream.
			/// </summary>
			/// <param name="file">The file parser object that will be used to parse the input stream.</param>
			/// <remarks>This function returns nothing but will throw exceptions if an error occurs.</remarks>
			public void Store(PrescriptionFile file)
			{
				file.Prescription.Name = this.Value;
			}
		}

		/// <summary>
		/// This class encapsulate the logic for the Tgt keyword.
		/// </summary>
		[KeywordAttribute("TgtUnits")]
		public class TgtUnitsKeyword : IntKeyword
		{
			/// <summary>
			/// This is the constructor for the TgtUnits keyword.
			/// </summary>
			public TgtUnitsKeyword()
			{
				this.KeywordName = "TgtUnitsKeyword";
			}

			/// <summary>
			/// This function is in charge of importing a keyword from the input stream.
			/// </summary>
			/// <param name="file">The file parser object that will be used to parse the input stream.</param>
			/// <remarks>This function returns nothing but will throw exceptions if an error occurs.</remarks>
			public override void Store(PrescriptionFile file)
			{
				file.Prescription.TargetUnitOfMeasure = GSxUtilities.TargetUnitOfMeasureFromTargetUnit((TargetUnit)this.Value);
			}
		}
	}
}
