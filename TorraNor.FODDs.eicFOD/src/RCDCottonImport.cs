/*
 * Imports cotton harvest logs from an RCD card folder. ValidateFolder wraps each imported log
 * stream in an RCDCottonFile, LoadDeviceProperties declares the device fields and file-list
 * columns, and ReadFiles reads the selected files into a summary loader with one shared progress
 * bar. The two options, MergeRegions and IgnoreLoads, live in a NameValueCollection that the
 * constructor builds and then fills from the current user's registry. That collection is handed to
 * every RCDCottonFile, and SaveParameters writes it back. CreateParameters must run before
 * ReadParameters, because ReadParameters calls Set on the collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows.Forms;

using Microsoft.Win32;

using TorraNor.COM.FODM;
using TorraNor.COM.UOM;


using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.ModelsImpl.Factories;
using RallaRia.EIC.Models.RCD.Log;

namespace TorraNor.FODDs.eicFOD
{
    class RCDCottonImport : IRCDHarvestImport
    {
        private NameValueCollection _parameters = null;
        private IList<IRcdStream> _streams = null;
        private string _providerName = "GreenStar 2";

        //Constructors

        public RCDCottonImport()
        {
            try
            {
                Assembly Assembly = Assembly.GetExecutingAssembly();
                string AssemblyDirectory = Path.GetDirectoryName(Assembly.Location);
                if (Directory.Exists(AssemblyDirectory))
                {
                    // Changes the working directory of the whole process, so relative paths
                    // resolve against the assembly folder.
                    System.Environment.CurrentDirectory = AssemblyDirectory;
                }

                // If either call throws, the message is shown and construction still completes,
                // possibly with no options read.
                CreateParameters();
                ReadParameters();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace.ToString());
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

        //Methods

        private void GetAvailableProviders()
        {
            string providerName = "";
            NameValueCollection Parameters = null;

            MessageBox.Show(providerName, "Providers", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        //Properties

        public NameValueCollection Parameters
        {
            get { return _parameters; }
        }

        //Methods

        private void CreateParameters()
        {
            // These entries hold the options read by RCDCottonFile's constructor.
            _parameters = new NameValueCollection();
			//Used for constructing RCDCottonFile
            _parameters.Add("MergeRegions", "true");
            _parameters.Add("IgnoreLoads",  "false");
        }
        public void ReadParameters()
        {
            RegistryKey Key = Registry.CurrentUser.CreateSubKey("Software\\VB And VBA Program Settings\\FODM\\TorraNorGS2\\CottonImport");
            // A missing value takes the default given here. Because this runs right after
            // CreateParameters, on a fresh registry IgnoreLoads becomes "true", replacing the
            // "false" set there.
            _parameters.Set("MergeRegions", Key.GetValue("MergeRegions", "true").ToString());
            _parameters.Set("IgnoreLoads",  Key.GetValue("IgnoreLoads",  "true").ToString());
            Key.Close();
        }
        public void SaveParameters()
        {
            RegistryKey Key = Registry.CurrentUser.CreateSubKey("Software\\VB And VBA Program Settings\\FODM\\TorraNorGS2\\CottonImport");
            // Values are stored as strings, so ReadParameters reads them back through ToString
            // unchanged.
            Key.SetValue("MergeRegions", _parameters.Get("MergeRegions"));
            Key.SetValue("IgnoreLoads",  _parameters.Get("IgnoreLoads"));
            Key.Close();
        }

        public bool ValidateFolder(IfoDeviceLoader loader, String folder, IfoCallBack callback)
        {
            try
            {
                // The card data is read from the "RCD" subfolder of the chosen folder, identified
                // to the factory by _hostID.
                GS2ModelFactory factory = GS2ModelFactory.Create(folder + "\\RCD", _hostID);
                RcdCardModel cardModel = factory.CreateCardModel();
                _streams = cardModel.GetStreams(RallaRia.EIC.Models.RCD.Enums.TargetStreamType.Log);

                if (_streams != null)
                {
                    ILogStream logStream;

                    foreach (var stream in _streams)
                    {
                        // The cast throws if a stream is not an ILogStream. The outer catch shows
                        // it, and no further streams are added.
                        logStream = (ILogStream)stream;
                        logStream.Import();

                        RCDCottonFile item;
                        try
                        {
                            item = new RCDCottonFile(logStream, _parameters);

                            // Only files that report themselves valid appear in the loader's file
                            // list.
                            if (item.IsValid)
                                loader.Device.Files.Add(item);

                        }
                        finally
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace.ToString());
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }

            // Returns true even when an exception was caught and shown.
            return true;
        }

        public bool LoadDeviceProperties(IfoDeviceLoader loader)
        {
            // Registers the device-level properties with empty default values.
            loader.AddDeviceProperty("SerialNumber", "SerialNumber", "");
            loader.AddDeviceProperty("Commodity", "Commodity", "");
            loader.AddDeviceProperty("Farm", "Farm", "");
            loader.AddDeviceProperty("Field", "Field", "");
            loader.AddDeviceProperty("Variety", "Variety", "");
            loader.AddDeviceProperty("Calibration", "Calibration", "");
            loader.AddDeviceProperty("TurnOut", "TurnOut", "");
            loader.AddDeviceProperty("Load", "Load", "");
            loader.AddDeviceProperty("Module", "Module", "");
            loader.AddDeviceProperty("LoadVar", "LoadVar", "");


            // These are the file-list columns, each with a name, caption, width, left alignment
            // and a final flag of true.
            loader.AddFilesProperty("Farm", "Farm", 100, FODM_ColumnAlignments.FODM_COL_ALIGNMENT_LEFT, true);
            loader.AddFilesProperty("Field", "Field", 120, FODM_ColumnAlignments.FODM_COL_ALIGNMENT_LEFT, true);
            loader.AddFilesProperty("Crop", "Crop", 70, FODM_ColumnAlignments.FODM_COL_ALIGNMENT_LEFT, true);
            loader.AddFilesProperty("Task", "Task", 70, FODM_ColumnAlignments.FODM_COL_ALIGNMENT_LEFT, true);
            loader.AddFilesProperty("Date", "Date", 80, FODM_ColumnAlignments.FODM_COL_ALIGNMENT_LEFT, true);
            loader.AddFilesProperty("Size", "Size", 70, FODM_ColumnAlignments.FODM_COL_ALIGNMENT_LEFT, true);

            return true;
        }

        public bool ReadFiles(IfoSummaryLoader loader, IfoFiles files, IfoCallBack callback)
        {
            // result changes only when a selected file is read, so unselected files never stop the
            // loop.
            int numProcessed = 0;
            int numSelected = 0;
            bool result = true;
            foreach (RCDCottonFile file in files)
            {
                if (file.Selected) numSelected++;
            }
            if (callback != null)
                callback.StartProgress(FODM_ProgressTypes.FODM_PROGRESS_NORMAL, 0, numSelected * 100);

            foreach (RCDCottonFile file in files)
            {
                if (file.Selected)
                {
                    // The loader must also implement IfoSummaryLoader3, or the cast throws.
                    // numProcessed*100 tells the file where its slice of the progress range
                    // begins.
                    result = file.Read((IfoSummaryLoader3)loader, callback, numProcessed*100);
                    numProcessed++;
                }
                // The first failed read stops the loop, and later selected files are not read.
                if (!result)
                {
                    break;
                }
            }

            // EndProgress runs after a break as well, since the loop exits normally.
            if (callback != null)
                callback.EndProgress();

            return result;
        }

		/// <summary>
		/// The same host ID is passed to GS2ModelFactory.Create in ValidateFolder.
		/// </summary>
		private static readonly Guid _hostID = new Guid("{571C785D-7703-4d9f-97DC-229F4C48B4F5}");
    }
}
