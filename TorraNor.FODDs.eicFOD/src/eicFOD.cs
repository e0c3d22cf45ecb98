/*
 * Groups XML lookup helpers, harvest log-file checks and a file fix-up with a COM-visible yield
 * driver and a progress wrapper. The XML value readers find a direct child element or attribute by
 * local name and convert its text to the runtime type of the caller's default value; the fix-up
 * uses the attribute reader while it edits .fdl documents. The driver's Context setter picks the
 * import object at construction and on each later set, and device loading, folder checks, file
 * reading and the parameter dialog all go to that object. The callback wrapper keeps a running
 * total and forwards to an optional inner callback.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using TorraNor.COM.FODM;

namespace TorraNor.FODDs.eicFOD
{
    public static class Common
    {
        /// <summary>
        /// Throws if ProgID is not registered. Interaction.CreateObject does COM activation on
        /// Windows and, under Mono, creates the loaded class whose ProgId fits.
        /// </summary>
        public static object CreateObject(string ProgID)
        {
            object instance = Microsoft.VisualBasic.Interaction.CreateObject(ProgID);
            return instance;
        }

        /// <summary>
        /// Scans only direct children, not deeper descendants, and compares LocalName
        /// case-sensitively, so a namespace prefix does not matter. It returns the first match, or
        /// null when none matches; an exception such as a null xmlNode is written to debug output
        /// and also gives null.
        /// </summary>
        public static System.Xml.XmlNode XML_SearchForChild(string tag, System.Xml.XmlNode xmlNode)
        {

            try
            {
                System.Xml.XmlNode childNode = xmlNode.FirstChild;
                // The loop ends either at a match through break or when NextSibling runs out, so
                // childNode is null exactly when nothing matched.
                while (childNode != null)
                {
                    if (childNode.LocalName.Equals(tag))
                    {
                        break;
                    }
                    childNode = childNode.NextSibling;
                }
                return childNode;
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.Message);
                return null;
            }

        }

        /// <summary>
        /// Takes the found element's first child, using InnerXml when that child has children of
        /// its own and InnerText otherwise. Example: for &lt;Width&gt;12.5&lt;/Width&gt; with
        /// default 0.0, the text node has no children, so InnerText "12.5" becomes the double 12.5.
        /// A missing element, or one with no children, returns defaultValue unchanged; a null
        /// default returns the raw string. Conversion errors are not caught and reach the caller.
        /// </summary>
        public static object XML_ValueFromElement(string tag, System.Xml.XmlNode xmlNode, object defaultValue)
        {
            // Invariant format makes "12.5" parse with a dot on any machine locale; only the
            // Double, Int16 and Int32 cases pass it.
            IFormatProvider ifp = System.Globalization.NumberFormatInfo.InvariantInfo;
            object val = null;
            System.Xml.XmlNode childNode = XML_SearchForChild(tag, xmlNode);
            if (childNode != null && childNode.FirstChild != null)
            {
                if (childNode.FirstChild.HasChildNodes)
                {
                    val = childNode.FirstChild.InnerXml;
                }
                else
                {
                    val = childNode.FirstChild.InnerText;
                }
                if (defaultValue != null)
                {
                    // The branch is chosen by the default's full type name; any unlisted type,
                    // such as Guid or Int64, falls to default and comes back as a string.
                    switch (defaultValue.GetType().FullName)
                    {
                        case "System.String":
                            val = Convert.ToString(val);
                            break;
                        case "System.Double":
                            val = Convert.ToDouble(val, ifp);
                            break;
                        case "System.Int16":
                            val = Convert.ToInt16(val, ifp);
                            break;
                        case "System.Int32":
                            val = Convert.ToInt32(val, ifp);
                            break;
                        case "System.DateTime":
                            val = Convert.ToDateTime(val);
                            break;
                        case "System.Boolean":
                            val = Convert.ToBoolean(val);
                            break;
                        default:
                            val = Convert.ToString(val);
                            break;
                    }
                }
                return val;
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Same conversion rules as the element reader, plus Guid, but the value is read from the
        /// attribute's first child. When the attribute exists, defaultValue must not be null,
        /// because its type picks the conversion.
        /// </summary>
        public static object XML_ValueFromAttribute(string attrName, System.Xml.XmlNode xmlNode, object defaultValue)
        {
            IFormatProvider ifp = System.Globalization.NumberFormatInfo.InvariantInfo;
            object val = null;
            System.Xml.XmlNode childNode = null;

            //Check for attribute
            try
            {
                // A node without an attribute collection makes this loop throw; the catch returns
                // null rather than defaultValue.
                foreach (System.Xml.XmlAttribute attr in xmlNode.Attributes)
                {
                    if (attr.LocalName.Equals(attrName))
                    {
                        childNode = attr;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.Message);
                return null;
            }

            //If attribute found, retrieve its value
            if (childNode != null)
            {
                val = childNode.FirstChild.Value;

                switch (defaultValue.GetType().FullName)
                {
                    case "System.String":
                        val = Convert.ToString(val);
                        break;
                    case "System.Double":
                        val = Convert.ToDouble(val, ifp);
                        break;
                    case "System.Int16":
                        val = Convert.ToInt16(val, ifp);
                        break;
                    case "System.Int32":
                        val = Convert.ToInt32(val, ifp);
                        break;
                    case "System.DateTime":
                        val = Convert.ToDateTime(val);
                        break;
                    case "System.Boolean":
                        val = Convert.ToBoolean(val);
                        break;
                    // Guid text is parsed by the Guid constructor; a malformed value throws and is
                    // not caught here.
                    case "System.Guid":
                        val = new Guid(val.ToString());
                        break;                    
                    default:
                        val = Convert.ToString(val);
                        break;
                }
            }
            else //If attribute not found, return the defaultValue
            {
                // A missing attribute hands back defaultValue itself, unconverted.
                val = defaultValue;
            }

            return val;
        }

        /// <summary>
        /// The || short-circuits, so the file is read only when the path lacks the grain marker.
        /// </summary>
        public static bool IsLogFileHarvest(string logFile)
        {
            // Grain    CombineHarvest<something>.fdl
            // Cotton   <something>.fdl and contains <dtiHarvest and <dtiCotton>
            if (IsLogFileGrainHarvest(logFile) ||
                IsLogFileCottonHarvest(logFile))
                return true;

            return false;
        }

        public static bool IsLogFileGrainHarvest(string logFile)
        {
            // The test runs on the whole path string and is case-sensitive, so a matching folder
            // name also counts.
            if (logFile.Contains("CombineHarvest")) return true;

            return false;
        }

        public static bool IsLogFileCottonHarvest(string logFile)
        {
            // A missing file gives false instead of throwing. Otherwise the whole file is read
            // into memory, and both substrings must appear, matched case-sensitively.
            if (System.IO.File.Exists(logFile))
            {
                string data = System.IO.File.ReadAllText(logFile);

                if (data.Contains("dtiHarvest")) return data.Contains("dtiCotton");
            }

            return false;
        }

        /// <summary>
        /// For each .fdl file directly in cardPath\RCD, every RCDLogBlock whose ConfigBlock/Setup
        /// has a Brand with no non-empty sourceNode gets a copy of Field's sourceNode attribute.
        /// Errors in one file are logged and the next file is tried. The result is true when RCD is
        /// absent or the loop finishes, and false only when the outer steps throw, such as the
        /// directory listing.
        /// </summary>
        public static bool BrandSourceNodeFixUp(string cardPath)
        {
            try
            {
                string directory = Path.Combine(cardPath, "RCD");
                
                if (Directory.Exists(directory))
                {
                    string[] files = Directory.GetFiles(directory, "*.fdl");

                    foreach (string fileName in files)
                    {
                        try
                        {

                            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                            doc.Load(fileName);

                            // The XPath queries below use the prefixes ns and rcdsetup; a prefix
                            // not defined in this manager makes SelectSingleNode throw, and the
                            // per-file catch then skips the file.
                            System.Xml.XmlNamespaceManager namespaceManager =
                         NodeKeeper.BuildNameSpaceManager(doc);

                            // GetElementsByTagName matches the qualified name, so it finds
                            // unprefixed RCDLogBlock elements.
                            System.Xml.XmlNodeList dataBlocks = doc.GetElementsByTagName("RCDLogBlock");

                            System.Diagnostics.Trace.WriteLine("Number of RCDLogBlock nodes: " + dataBlocks.Count);
                            
                            bool bAltered = false;

                            foreach (System.Xml.XmlNode node in dataBlocks)
                            {
                                System.Xml.XmlNode setup = node.SelectSingleNode("ns:ConfigBlock/ns:Setup", namespaceManager);
                                if (setup != null)
                                {
                                      System.Xml.XmlNode brand = setup.SelectSingleNode("rcdsetup:Brand", namespaceManager);
                                      if (brand != null)
                                      {
                                          // Passing string.Empty as the default forces a string
                                          // result, and a missing attribute also yields "", so the
                                          // length test covers both missing and empty.
                                          string val = (string)XML_ValueFromAttribute("sourceNode", brand, string.Empty);

                                          if (val.Length == 0)
                                          {
                                              //Get source field node
                                              System.Xml.XmlNode field = setup.SelectSingleNode("rcdsetup:Field", namespaceManager);

                                              foreach (System.Xml.XmlAttribute attrib in field.Attributes)
                                              {
                                                  if (attrib.LocalName.Equals("sourceNode"))
                                                  {
                                                      // The clone is a separate attribute, so Field keeps
                                                      // its own sourceNode while Brand gets an equal one.
                                                      System.Xml.XmlAttribute attribute = (System.Xml.XmlAttribute)attrib.Clone();
                                                      brand.Attributes.Append(attribute);
                                                      bAltered = true;
                                                      break;
                                                  }
                                              }
                                          }
                                      }
                                }
                            }

                            // Files are saved only when at least one Brand changed, so untouched
                            // files are not rewritten.
                            if (bAltered) doc.Save(fileName);
                        }
                        catch (Exception Ex)
                        {
                            System.Diagnostics.Debug.WriteLine(Ex.Message);

                        }
                    }
                }
                
                return true;
            }
            catch (Exception Ex)
            {
                System.Diagnostics.Debug.WriteLine(Ex.Message);
            }
            
            return false;
        }
        
    }
    
    /// <summary>
    /// When the inner callback is null, every call is a no-op and Progress returns true; _progress
    /// starts at 0 and StartProgress does not reset it.
    /// </summary>
    class Callback : IfoCallBack
    {
        private IfoCallBack _callback = null;
        private double _progress = 0;

        public Callback(IfoCallBack callback)
        {
            _callback = callback;
        }

        public bool Increment()
        {
            // Each call adds one and reports the new total, so three calls report 1, 2 and 3; the
            // inner callback's bool is returned.
            _progress++;
            return Progress(_progress);
        }

        public bool Increment(double increment)
        {
            // Adds a fractional step, e.g. a total of 2 plus 0.5 reports 2.5. A direct Progress
            // call does not change _progress, so later increments continue from the wrapper's own
            // total.
            _progress += increment;
            return Progress(_progress);
        }

        public void EndProgress()
        {
            if (_callback != null)
            {
                _callback.EndProgress();
            }
        }

        public bool Progress(double dValue)
        {
            if (_callback != null)
            {
                return _callback.Progress(dValue);
            }

            return true;
        }

        public void StartProgress(FODM_ProgressTypes eType, double dMin, double dMax)
        {
            if (_callback != null)
            {
                _callback.StartProgress(eType, dMin, dMax);
            }
        }

    }

    /// <summary>
    /// The ProgId is the name that CreateObject looks up, AutoDispatch exposes a late-bound
    /// dispatch interface, and the Guid fixes the class id.
    /// </summary>
    [
   ProgId("eicFOD.eicYield"),
   ClassInterface(ClassInterfaceType.AutoDispatch),
   Guid("8E74B373-835A-45A0-B0F7-DD08B36B7931"),
   Serializable()
   ]

    public class eicYield : IfoFODD, _eicYield
    {
 
        /// <summary>
        /// Set only by the Context setter; every delegated member calls through it, so it must be
        /// set before those calls.
        /// </summary>
        IRCDHarvestImport _import;

        string _name = "GS2 Yield";
        string _version = "3.1";
        string _language = "EN";
        string _context = "Grain";
        string _syncName = "GS2";
        bool _multiSelect = true;

        bool _canAdvanced = true;
        bool _canSummarize = false;
        bool _canSelectProducts = false;
        bool _canSetSensors = false;

        /// <summary>
        /// Setting Context through the property, not the field, creates _import before any
        /// delegated call.
        /// </summary>
        public eicYield()
        {
            Context = "Grain";
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Reports the executing assembly's version, formatted with all the components it defines,
        /// rather than _version.
        /// </summary>
        public string Version
        {
            get {
                System.Reflection.Assembly thisExe;
                thisExe = System.Reflection.Assembly.GetExecutingAssembly();
                System.Reflection.AssemblyName file = thisExe.GetName();   
                Version ver = file.Version;
                return ver.ToString(); }
        }

        public string Language
        {
            get { return _language; }
            set { _language = value; }
        }

        public bool MultiSelect
        {
            get { return _multiSelect; }
        }

        public bool CanSelectProducts
        {
            get { return _canSelectProducts; }
        }

        public bool CanSetSensors
        {
            get { return _canSetSensors; }
        }

        public bool CanAdvanced
        {
            get { return _canAdvanced; }
        }

        public bool CanSummarize
        {
            get { return _canSummarize; }
        }

        public string Context
        {
            get { return _context; }
            set
            {
                _context = value;
                // "Grain" in any letter case, or an empty string, selects the grain import; every
                // other value selects the cotton import, and a null value throws at Equals. Each
                // set builds a new import, so parameters held by the previous one are dropped.
                if (_context.Equals("Grain", StringComparison.OrdinalIgnoreCase) || _context.Length == 0) 
                    _import = new RCDGrainImport();
                else
                {
                    Console.Write("Cotton Harvest File");
                    _import = new RCDCottonImport();
                }
            }
        }

        public string SyncName
        {
            get { return _syncName; }
        }

        public bool LoadDeviceProperties(IfoDeviceLoader loader)
        {
            return _import.LoadDeviceProperties(loader);
        }

        public bool ValidateFolder(IfoDeviceLoader loader, string folder, IfoCallBack callback)
        {
            return _import.ValidateFolder ( loader, folder, callback);
        }

        public bool ReadFiles(IfoSummaryLoader loader, IfoFiles files, IfoCallBack callback)
        {
            return _import.ReadFiles(loader, files, callback);
        }

        public bool ShowAdvanced()
        {
            // The dialog edits the Parameters of whichever import Context chose, grain or cotton.
            frmGrainHarvestParameters paramForm = new frmGrainHarvestParameters(_import.Parameters);
            paramForm.TopMost = true;

            System.Windows.Forms.DialogResult result = paramForm. ShowDialog();

            // The result is captured before the form is hidden and disposed, so it stays valid
            // after Dispose.
            paramForm.Visible = false;
            paramForm.Refresh();
            paramForm.Dispose();


            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // Parameters are saved only on OK; any other dialog result returns false without
                // saving.
                _import.SaveParameters();
                return true;
            }
            else return false;
 
        }

        /// <summary>
        /// Matches CanSummarize being false, since no summary view is offered.
        /// </summary>
        public bool ShowSummary()
        {
            return false;
        }

    }
}
