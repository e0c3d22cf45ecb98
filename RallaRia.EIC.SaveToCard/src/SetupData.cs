/*
 * Collects setup records in memory, grouped by destination file, and writes them to a card in one
 * pass. A caller calls Open, adds records (moving between sections through SetupFileType and
 * between client folders through ClientId), then calls Close. Each Add method flattens one info
 * object into a tab-separated record line through AddRecord or a names line through AddName, and
 * both end in AddLine, which keys lines by full path. Close writes each file once, in the order
 * its first line arrived, then drops the context.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using RallaRia.EIC.Models.GSx.FileParser;

namespace RallaRia.EIC.SaveToCard
{
    /// <summary>
    /// Writes the setup files of a card from the records added to it.
    /// </summary>
    /// <remarks>
    /// <para>The card's own setup format is not known from the code; this is the plainest layout
    /// that holds every record. Each file is a 32-byte signature header (no delimiter byte)
    /// followed by text lines.</para>
    /// <para><c>pfsetup\names3_0.gss</c>: the names that the GSx readers look up. The card root's
    /// file holds a "Client &lt;tag&gt; &lt;name&gt;" line for each client description; a client's file
    /// holds, for each farm description, "Farm &lt;tag&gt; &lt;name&gt;" followed by the
    /// "Field &lt;tag&gt; &lt;name&gt;" lines of its fields.</para>
    /// <para><c>pfsetup\setup3_0.gss</c>: every section selected through SetupFileType, as a line
    /// "[Section]" followed by its records, one a line: the record's name and its values,
    /// separated by tabs (enumerations and flags as numbers, numbers in the invariant culture).
    /// Setting Description ends the current section.</para>
    /// <para>The files are written to the card root until ClientId names a client, then to the
    /// folder of that client's ClientInfo ("\" is the card root). Nothing is written before
    /// Close.</para>
    /// </remarks>
    public class SetupData
    {
        /// <summary>
        /// Every file goes into this subfolder of its destination folder, e.g. card root C:\Card
        /// gives C:\Card\pfsetup\setup3_0.gss.
        /// </summary>
        private const string SetupFolder = "pfsetup";
        private const string NamesFile = "names3_0.gss";
        private const string SetupFile = "setup3_0.gss";

        private SetupDataContext _context;
        /// <summary>
        /// Dictionary order is not guaranteed, so this list records each file path when its first
        /// line arrives, and Close writes files in this order.
        /// </summary>
        private readonly List<string> _fileOrder = new List<string>();
        /// <summary>
        /// Lines per full file path; the ignore-case comparer makes paths that differ only in
        /// letter case share one file.
        /// </summary>
        private readonly Dictionary<string, List<string>> _files = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Client tag to the folder given by AddClientInfo; a later ClientInfo with the same tag
        /// replaces the folder.
        /// </summary>
        private readonly Dictionary<int, string> _clientFolders = new Dictionary<int, string>();
        private readonly StringBuilder _log = new StringBuilder();
        /// <summary>
        /// Folder the next record lines go to; Open sets it to the card root and ClientId changes
        /// it.
        /// </summary>
        private string _folder;
        private SetupFileType _setupFileType = SetupFileType.Description;
        private int _clientId;
        private bool _multiClientMode;
        private bool _debugLogging;
        private bool _textLogging;
        private string _logFileName = string.Empty;
        private string _undefinedFlagString = string.Empty;

        #region Properties

        public SetupFileType SetupFileType
        {
            get { return _setupFileType; }
            set
            {
                // A section header is written only on a real change to a section other than
                // Description, so setting the same section twice writes one header; the header
                // goes to the current folder's setup file and needs an open context.
                if (value != _setupFileType && value != SetupFileType.Description)
                {
                    AddLine(SetupFile, "[" + value.ToString() + "]");
                }
                _setupFileType = value;
            }
        }

        /// <summary>
        /// The client whose files the following records go to.
        /// </summary>
        public int ClientId
        {
            get { return _clientId; }
            set
            {
                _clientId = value;
                string folder;
                // Looks up the folder registered by AddClientInfo; an unregistered tag sends
                // records to the card root, so AddClientInfo must come before selecting its
                // client. Lines already added stay in their earlier file.
                _folder = _clientFolders.TryGetValue(value, out folder) ? CardFolder(folder) : _context.CardPath;
            }
        }

        public bool MultiClientMode
        {
            get { return _multiClientMode; }
            set { _multiClientMode = value; }
        }

        public string UndefinedFlagString
        {
            get { return _undefinedFlagString; }
            set
            {
                _undefinedFlagString = value;
                // Each set writes an UndefinedFlag record at once, so setting it twice writes two
                // lines.
                AddRecord("UndefinedFlag", value);
            }
        }

        public bool DebugLogging
        {
            get { return _debugLogging; }
            set { _debugLogging = value; }
        }

        public bool TextLogging
        {
            get { return _textLogging; }
            set { _textLogging = value; }
        }

        /// <summary>
        /// Name of the log file in the context's log folder.
        /// </summary>
        public string LogFileName
        {
            get { return _logFileName; }
            set { _logFileName = value; }
        }

        #endregion

        #region Open / Close

        public void Open(SetupDataContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            // Open discards every buffered line, client folder and log entry from a previous
            // session, but keeps MultiClientMode and the logging settings.
            _context = context;
            _folder = context.CardPath;
            _fileOrder.Clear();
            _files.Clear();
            _clientFolders.Clear();
            _log.Length = 0;
            // Assigned to the field directly, so reopening writes no section header.
            _setupFileType = SetupFileType.Description;
        }

        /// <summary>
        /// Writes the files (and the log when text or debug logging is on).
        /// </summary>
        public void Close()
        {
            // Close without Open, or a second Close, does nothing.
            if (_context == null)
                return;

            // Each character of a line becomes one Latin-1 byte after the signature header.
            Encoding encoding = Encoding.GetEncoding("iso-8859-1");
            foreach (string fileName in _fileOrder)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                // FileMode.Create replaces an existing file, so each file holds only this
                // session's lines.
                using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    BinaryWriter writer = new BinaryWriter(stream);
                    new Signature(false).WriteSignature(writer);
                    foreach (string line in _files[fileName])
                    {
                        writer.Write(encoding.GetBytes(line + Environment.NewLine));
                    }
                    writer.Flush();
                }
                if (_debugLogging)
                    _log.AppendLine("Wrote " + fileName);
            }

            // The log is written only when a logging flag is on and both a file name and a log
            // folder are set; otherwise the collected log is discarded at the next Open.
            if ((_textLogging || _debugLogging) && !string.IsNullOrEmpty(_logFileName) && !string.IsNullOrEmpty(_context.LogPath))
            {
                Directory.CreateDirectory(_context.LogPath);
                File.WriteAllText(Path.Combine(_context.LogPath, _logFileName), _log.ToString());
            }
            // Clearing the context makes later Add calls throw until the next Open; the buffered
            // lines stay until Open clears them.
            _context = null;
        }

        #endregion

        #region Records

        public void AddDescription(DescriptionInfo info)
        {
            // Client names always go to the card root's names file, farm names to the current
            // client's names file, and any other section gets a Description record.
            if (_setupFileType == SetupFileType.ClientsDescription)
                AddName(_context.CardPath, "Client", info.TagId, info.Name);
            else if (_setupFileType == SetupFileType.FarmDescription)
                AddName(_folder, "Farm", info.TagId, info.Name);
            else
                AddRecord("Description", info.TagId, info.Name);
        }

        public void AddSecondaryDescription(DescriptionInfo info)
        {
            // Inside FarmDescription the secondary tag is written as a Field line under the last
            // Farm line, so each farm's fields must be added right after its AddDescription call.
            if (_setupFileType == SetupFileType.FarmDescription)
                AddName(_folder, "Field", info.SecondaryTagId, info.Name);
            else
                AddRecord("SecondaryDescription", info.TagId, info.SecondaryTagId, info.Name);
        }

        public void AddClientInfo(ClientInfo info)
        {
            _clientFolders[info.ClientTagId] = info.Folder;
            // The Client record goes to the current folder, which is the card root until ClientId
            // changes it.
            AddRecord("Client", info.ClientTagId, info.Folder);
        }

        public void AddFieldArea(FieldAreaInfo info)
        {
            AddRecord("FieldArea", info.FarmTagId, info.FieldTagId, info.Area);
        }

        public void AddFieldLocator(FieldLocatorInfo info)
        {
            AddRecord("FieldLocator", info.FarmTagId, info.FieldTagId, info.MinLongitude, info.MaxLongitude, info.MinLatitude, info.MaxLatitude);
        }

        public void AddFieldPlanInfo(FieldPlanInfo info)
        {
            AddRecord("FieldPlan", info.TaskTagId, info.FarmTagId, info.FieldTagId);
        }

        public void AddCropInfo(CropInfo info)
        {
            AddRecord("Crop", info.CropTagId, info.Category, info.StandardWeight, info.StandardMoisture);
        }

        public void AddVarietyInfo(VarietyInfo info)
        {
            AddRecord("Variety", info.CropTagId, info.VarietyTagId, info.MaterialForm, info.Brand, info.Weight, info.PerCount, info.SeedSize);
        }

        public void AddVarietyLots(VarietyLotsInfo info)
        {
            AddRecord("VarietyLot", info.CropTagId, info.VarietyTagId, info.Lot);
        }

        public void AddFertilizerInfo(FertilizerInfo info)
        {
            AddRecord("Fertilizer", info.FertilizerTypeTagId, info.FertilizerTagId, info.MaterialClass, info.RegistrationNumber);
        }

        public void AddPesticideInfo(PesticideInfo info)
        {
            AddRecord("Pesticide", info.PesticideTypeTagId, info.PesticideTagId, info.MaterialClass, info.RegistrationNumber, info.Restricted);
        }

        public void AddTankSolutionInfo(TankSolutionInfo info)
        {
            AddRecord("TankSolution", info.TankTagId, info.SolutionRate, info.SolutionUnit, info.SolutionTargetUnit, info.CarrierTagId);
        }

        public void AddTankProductInfo(TankProductInfo info)
        {
            AddRecord("TankProduct", info.TankTagId, info.ProductCategory, info.ProductTypeTagId, info.ProductTagId, info.Rate, info.RateUnit, info.TargetUnit);
        }

        public void AddFlagInfo(FlagInfo info)
        {
            AddRecord("Flag", info.FlagTagId, info.IsPest);
        }

        public void AddContractInfo(ContractInfo info)
        {
            AddRecord("Contract", info.SeasonYear, info.FarmTagId, info.FieldTagId, info.ContractorTagId, info.ContractTagId, info.ContractNumber);
        }

        public void AddIPVerifyInfo(IdentityPreservedInfo info)
        {
            AddRecord("IPVerify", info.FarmTagId, info.FieldTagId, info.CropTagId, info.VarietyTagId);
        }

        public void AddTaskResourceInfo(TaskResourceInfo info)
        {
            AddRecord("TaskResource", info.TaskTagId, info.OperatorTagId, info.MachineTypeId, info.MachineTagId);
        }

        public void AddCropTracerInfo(CropTracerInfo info)
        {
            AddRecord("CropTracer", info.TaskTagId, info.CropTracer);
        }

        public void AddTaskPlanInfo(TaskPlanInfo info)
        {
            // Each implement contributes two columns, type tag then tag, giving 21 values after
            // the name; a missing implement gives 0 and 0.
            AddRecord("TaskPlan", info.TaskTagId, info.OperationCategory, info.ProductCategory, info.ProductTypeTagId, info.ProductTagId,
                info.Rate, info.RateUnits, info.RateTargetUnits, info.Depth, info.DepthUnits, info.DepthTargetUnits,
                info.Area, info.AreaUnits, info.AreaTargetUnits, info.PrescriptionName,
                Implement(info.Implement1, true), Implement(info.Implement1, false),
                Implement(info.Implement2, true), Implement(info.Implement2, false),
                Implement(info.Implement3, true), Implement(info.Implement3, false));
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Picks one column of an implement: typeTag true gives ImplementTypeTagId, false gives
        /// ImplementTagId, and null gives 0 for both.
        /// </summary>
        private static int Implement(ImplementInfo implement, bool typeTag)
        {
            if (implement == null)
                return 0;
            return typeTag ? implement.ImplementTypeTagId : implement.ImplementTagId;
        }

        private string CardFolder(string clientFolder)
        {
            // Slashes are trimmed from both ends, so "\" or null gives the card root and
            // "\Client1\" gives CardPath combined with Client1.
            string relative = (clientFolder ?? string.Empty).Trim('\\', '/');
            return relative.Length == 0 ? _context.CardPath : Path.Combine(_context.CardPath, relative);
        }

        private void AddName(string folder, string keyword, int tag, string name)
        {
            // Invariant culture with single spaces, e.g. keyword Farm, tag 12 and name North give
            // "Farm 12 North"; a name with spaces is written as is.
            AddLine(folder, NamesFile, string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", keyword, tag, name));
        }

        private void AddRecord(string name, params object[] values)
        {
            // Starts with the name, then puts a tab before each value: enumerations as their
            // integer, bools as 1 or 0, and everything else through Convert.ToString in the
            // invariant culture, so null gives an empty column. For example, Flag with 4 and true
            // gives Flag, 4, 1 joined by tabs.
            StringBuilder line = new StringBuilder(name);
            foreach (object value in values)
            {
                line.Append('\t');
                if (value is Enum)
                    line.Append(Convert.ToInt32(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
                else if (value is bool)
                    line.Append((bool)value ? "1" : "0");
                else
                    line.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            AddLine(SetupFile, line.ToString());
        }

        private void AddLine(string file, string line)
        {
            AddLine(_folder, file, line);
        }

        private void AddLine(string folder, string file, string line)
        {
            // Every write path ends here, so adding anything before Open or after Close throws
            // InvalidOperationException.
            if (_context == null)
                throw new InvalidOperationException();

            // Full path folder\pfsetup\file; it is both the dictionary key and the path Close
            // writes to.
            string fileName = Path.Combine(Path.Combine(folder, SetupFolder), file);
            List<string> lines;
            if (!_files.TryGetValue(fileName, out lines))
            {
                lines = new List<string>();
                _files.Add(fileName, lines);
                _fileOrder.Add(fileName);
            }
            lines.Add(line);
            // With either logging flag on, each line is logged with its file path as it is
            // buffered, before anything is written.
            if (_textLogging || _debugLogging)
                _log.AppendLine(fileName + ": " + line);
        }

        #endregion
    }
}
