/*
 * Opens the RCD data under a chosen folder through GS2ModelFactory and imports each log stream the
 * card model reports. Every stream that makes a valid RCDAppFile is added to the loader's device
 * file list. The constructor first moves the process working directory to the folder that holds
 * this assembly. ReadParameters and SaveParameters each only create (or open) a key under the
 * current user and close it.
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
    class RCDAppImport
    {
        //Constructors
		
        public RCDAppImport()
        {
            // The working directory changes for the whole process, and any later relative path
            // resolves against the assembly folder.
            try
            {
                Assembly Assembly = System.Reflection.Assembly.GetExecutingAssembly();
                string AssemblyDirectory = System.IO.Path.GetDirectoryName(Assembly.Location);
                if (Directory.Exists(AssemblyDirectory))
                {
                    System.Environment.CurrentDirectory = AssemblyDirectory;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace.ToString());
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }

        }
		/// <summary>
		/// The host ID is passed with the RCD path to GS2ModelFactory.Create.
		/// </summary>
		private static readonly Guid _hostID = new Guid("{571C785D-7703-4d9f-97DC-229F4C48B4F5}");

		private NameValueCollection _parameters = null;
		private IList<IRcdStream> _streams = null;
        private string _providerName = "GreenStar 2";

        //Properties

        public NameValueCollection Parameters
        {
            get { return _parameters; }
        }

        //Methods

        public void ReadParameters()
        {
            // CreateSubKey opens the key if it already exists, so calling this again does no harm.
            RegistryKey Key = Registry.CurrentUser.CreateSubKey("Software\\VB And VBA Program Settings\\FODM\\TorraNorGS2\\GrainImport");
            Key.Close();
        }
        public void SaveParameters()
        {
            RegistryKey Key = Registry.CurrentUser.CreateSubKey("Software\\VB And VBA Program Settings\\FODM\\TorraNorGS2\\GrainImport");
            Key.Close();
        }

        public bool ValidateFolder(IfoDeviceLoader loader, String folder, IfoCallBack callback)
        {

            try
            {
                // The card data is expected in an "RCD" subfolder; for folder "E:\data" the
                // factory opens "E:\data\RCD".
                GS2ModelFactory factory = GS2ModelFactory.Create(folder + "\\RCD", _hostID);
                RcdCardModel cardModel = factory.CreateCardModel();
                _streams = cardModel.GetStreams(RallaRia.EIC.Models.RCD.Enums.TargetStreamType.Log);

                if (_streams != null)
                {                     
                    ILogStream logStream;

                    foreach (var stream in _streams)
                    {
                        // The cast throws InvalidCastException if a stream is not an ILogStream.
                        // The outer catch then shows it, and the remaining streams are skipped.
                        logStream = (ILogStream) stream;
                        logStream.Import();

						// Import runs before construction, so RCDAppFile receives a stream whose
						// log data is already loaded; _parameters is passed as it stands.
						RCDAppFile item = new RCDAppFile(logStream, _parameters);

                        if (item.IsValid)
                            loader.Device.Files.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace.ToString());
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }



            // Returns true whether streams were found, none were valid, or an exception was shown.
            return true;
        }

    }
}
