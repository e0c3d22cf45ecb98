/*
 * Imports grain harvest logs from a card folder into the host's device and summary loaders, and
 * keeps the import settings in a per-user registry key. The constructor builds default settings
 * and then overlays any registry values. The same collection is passed to each RCDGrainFile and is
 * exposed through Parameters for editing and for a later SaveParameters. ValidateFolder opens the
 * RCD subfolder, imports each log stream and adds the valid ones to the loader's device file list.
 * ReadFiles then reads the selected files in order, sharing one progress range between them.
 */
namespace TorraNor.FODDs.eicFOD
{
  using System;
  using System.IO;
  using System.Reflection;
  using System.Runtime.InteropServices;  
  using System.Windows.Forms;
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using Microsoft.Win32;
  using TorraNor.COM.FODM;
	using RallaRia.EIC.Models;
	using RallaRia.EIC.Models.RCD;
	using RallaRia.EIC.Models.RCD.Enums;
	using RallaRia.EIC.Models.RCD.Log;
	using RallaRia.EIC.ModelsImpl.Factories;

  internal class RCDGrainImport: IRCDHarvestImport 
  {
    #region Private constants
    /// <summary>
    /// Host identifier passed to GS2ModelFactory.Create in ValidateFolder.
    /// </summary>
    static readonly Guid _hostID = new Guid("{571C785D-7703-4d9f-97DC-229F4C48B4F5}");
    #endregion

    #region Private fields
    /// <summary>
    /// Setting names mapped to string values; CreateParameters creates it, so it stays null until
    /// the constructor reaches that call.
    /// </summary>
    private NameValueCollection _parameters = null;
    /// <summary>
    /// Log streams from the latest ValidateFolder call; each call replaces the list.
    /// </summary>
    private IList<IRcdStream> _streams = null;
    private string _providerName = "GreenStar 2";
    #endregion

    #region Constructors and Destructors

		/// <summary>
		/// Points the working directory at this assembly's folder before loading settings. Any
		/// exception, including a registry failure, is shown in a message box and written to debug
		/// output, so construction does not throw; Parameters may then be null or hold only
		/// defaults.
		/// </summary>
		public RCDGrainImport()
		{
			try
			{
				Assembly executingAssy = Assembly.GetExecutingAssembly();

				if (System.IO.Directory.Exists(Path.GetDirectoryName(executingAssy.Location)))
				{
					Environment.CurrentDirectory = Path.GetDirectoryName(executingAssy.Location);
				}

				// CreateParameters must run first, because ReadParameters calls Set on _parameters
				// and would fail on null.
				CreateParameters();
        ReadParameters();
			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message + "\n" + exc.StackTrace);
        System.Diagnostics.Debug.WriteLine(exc.Message);
			}

		}
    #endregion

    private void GetAvailableProviders()
    {
      string sMsg = "";
      NameValueCollection providers = null;

      MessageBox.Show(sMsg, "Providers", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    #region Public properties
    /// <summary>
    /// Returns the live collection, not a copy, so edits made through it are the values
    /// SaveParameters writes and that later ValidateFolder calls pass to new files.
    /// </summary>
    public NameValueCollection Parameters
    {
      get { return _parameters; }
    }
    #endregion

    #region Private methods
    private void CreateParameters()
    {
      // Default values; ReadParameters overwrites them with any values found in the registry.

      _parameters = new NameValueCollection();

      _parameters.Add("UseStatusTransitionFilter", "true");
      _parameters.Add("StatusOnTransitionDelay", "4");
      _parameters.Add("StatusOffTransitionDelay", "4");
      _parameters.Add("OverrideYieldDelay", "14");
      _parameters.Add("OverrideMoistureDelay", "14");
      _parameters.Add("MergeRegions", "true");
      _parameters.Add("IgnoreLoads", "false");
    }

    public void ReadParameters()
    {
      // CreateSubKey opens the key and creates it on first use, so reading works before anything
      // has been saved. Each GetValue falls back to the same default as CreateParameters, and
      // ToString keeps every setting a string.
      RegistryKey subKey = Registry.CurrentUser.CreateSubKey(@"Software\VB And VBA Program Settings\FODM\TorraNorGS2\GrainImport");

      _parameters.Set("UseStatusTransitionFilter", subKey.GetValue("UseStatusTransitionFilter", "true").ToString());
      _parameters.Set("StatusOnTransitionDelay", subKey.GetValue("StatusOnTransitionDelay", "4").ToString());
      _parameters.Set("StatusOffTransitionDelay", subKey.GetValue("StatusOffTransitionDelay", "4").ToString());
      _parameters.Set("OverrideYieldDelay", subKey.GetValue("OverrideYieldDelay", "14").ToString());
      _parameters.Set("OverrideMoistureDelay", subKey.GetValue("OverrideMoistureDelay", "14").ToString());
      _parameters.Set("MergeRegions", subKey.GetValue("MergeRegions", "true").ToString());
      _parameters.Set("IgnoreLoads", subKey.GetValue("IgnoreLoads", "false").ToString());

      subKey.Close();
    }

    public void SaveParameters()
    {
      // Each setting is written back as a string value. A checkbox value from the form arrives as
      // "True" or "False", which the form later reads back with a case-insensitive compare.
      RegistryKey subKey = Registry.CurrentUser.CreateSubKey(@"Software\VB And VBA Program Settings\FODM\TorraNorGS2\GrainImport");

      subKey.SetValue("UseStatusTransitionFilter", _parameters.Get("UseStatusTransitionFilter"));
      subKey.SetValue("StatusOnTransitionDelay", _parameters.Get("StatusOnTransitionDelay"));
      subKey.SetValue("StatusOffTransitionDelay", _parameters.Get("StatusOffTransitionDelay"));
      subKey.SetValue("OverrideYieldDelay", _parameters.Get("OverrideYieldDelay"));
      subKey.SetValue("OverrideMoistureDelay", _parameters.Get("OverrideMoistureDelay"));
      subKey.SetValue("MergeRegions", _parameters.Get("MergeRegions"));
      subKey.SetValue("IgnoreLoads", _parameters.Get("IgnoreLoads"));

      subKey.Close();
    }

    #endregion

    #region Implementation of IfoDeviceLibrary
    /// <summary>
    /// Registers eleven device properties and six file-list columns with their widths and
    /// alignment; only Size is right-aligned. Always returns true.
    /// </summary>
    public bool LoadDeviceProperties(IfoDeviceLoader loader)
    {
      loader.AddDeviceProperty("SerialNumber", "SerialNumber", "");
      loader.AddDeviceProperty("Commodity", "Commodity", "");
      loader.AddDeviceProperty("Grower", "Grower", "");
      loader.AddDeviceProperty("Farm", "Farm", "");
      loader.AddDeviceProperty("Field", "Field", "");
      loader.AddDeviceProperty("Variety", "Variety", "");     
      loader.AddDeviceProperty("GrainCalibration", "GrainCalibration", "");
      loader.AddDeviceProperty("MoistureCalibration", "MoistureCalibration", "");
      loader.AddDeviceProperty("Load", "Load", "");
      loader.AddDeviceProperty("LoadVar", "LoadVar", "");
      loader.AddDeviceProperty("Filename", "Filename", "");

      loader.AddFilesProperty("Farm", "Farm", 100, FODM_ColumnAlignments.af_ColumnAlignmentLeft, true);
      loader.AddFilesProperty("Field", "Field", 120, FODM_ColumnAlignments.af_ColumnAlignmentLeft, true);
      loader.AddFilesProperty("Crop", "Crop", 70, FODM_ColumnAlignments.af_ColumnAlignmentLeft, true);
      loader.AddFilesProperty("Task", "Task", 70, FODM_ColumnAlignments.af_ColumnAlignmentLeft, true);
      loader.AddFilesProperty("Date", "Date", 80, FODM_ColumnAlignments.af_ColumnAlignmentLeft, true);
      loader.AddFilesProperty("Size", "Size", 70, FODM_ColumnAlignments.af_ColumnAlignmentRight, true);

      return true;
    }

    /// <summary>
    /// Any exception stops the loop and is reported in a message box, for example a stream that is
    /// not an ILogStream; files already added stay on the device. The method returns true in every
    /// case.
    /// </summary>
    public bool ValidateFolder(IfoDeviceLoader loader, string folder, IfoCallBack callback)
    {
			try
			{
        // foDevicePublisher calls this method for each device that matches
        // the device library. Add relevent file objects to the loader's device.

        GS2ModelFactory factory = GS2ModelFactory.Create(folder + @"\RCD", _hostID);
        // The factory was built on the RCD subfolder of the device folder, and only Log-type
        // streams are requested from the card.
        RcdCardModel cardModel = factory.CreateCardModel();
        _streams = cardModel.GetStreams(TargetStreamType.Log);

        if (_streams != null)
        {
          foreach (IRcdStream stream in _streams)
          {
            // Import runs on each log before it is wrapped in an RCDGrainFile. A stream lacking
            // ILogStream or IImport throws InvalidCastException here.
            ILogStream harvest = (ILogStream)stream;
            ((IImport)harvest).Import();

            try
            {
							RCDGrainFile grainFile = new RCDGrainFile(harvest, _parameters);
              // Files whose IsValid is false are dropped without notice.
              if(grainFile.IsValid) loader.Device.Files.Add(grainFile);
            }
            finally
            {
            }
          }
        }        
			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message + "\n" + exc.StackTrace);
        System.Diagnostics.Debug.WriteLine(exc.Message);
			}

			return true;
    }

    /// <summary>
    /// Every element of files is cast to RCDGrainFile, so the list must hold only files made by
    /// ValidateFolder.
    /// </summary>
    public bool ReadFiles(IfoSummaryLoader loader, IfoFiles files, IfoCallBack callback)
    {
			int iOperationNumber = 0;
			int iProgress = 0;

			foreach (RCDGrainFile oFile in files)
			{
				if(oFile.Selected)iProgress ++;
			}

			// Each selected file gets a 100-unit slice of the progress range. With 3 selected
			// files the range is 0 to 300, and the second file starts at offset 100.
			if (callback != null) callback.StartProgress(FODM_ProgressTypes.afod_ImportProgress, 0, iProgress * 100);

			bool retVal = true;

			foreach (RCDGrainFile oFile in files)
			{
				if(oFile.Selected)
				{
					// The loader must also implement IfoSummaryLoader3. Only selected files
					// advance iOperationNumber, so the offsets stay contiguous even when
					// unselected files sit between them.
					retVal = oFile.Read((IfoSummaryLoader3)loader, callback, iOperationNumber * 100);
          iOperationNumber++;
				}

				// The first file that returns false stops the loop and becomes the result; later
				// files are not read.
				if(!retVal)
					break;
			}

			// EndProgress is skipped if a read throws, since nothing in this method catches it.
			if (callback != null) callback.EndProgress();

			return retVal;
    }
    #endregion

  }
}
