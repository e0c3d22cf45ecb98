/*
 * Turns card-image data into shapefiles from two button clicks, with the form reporting progress
 * to the readers through the callback methods at the end. The setup path reads RCD\setup.fds into
 * a summary, writes Summary.fsf and the boundary shapefiles through a late-bound factory object,
 * then converts the prescriptions. The catalog path reads one folder's ExportOnly.SpatialCatalog
 * and converts its prescriptions. Both save the last chosen folder under the same current-user
 * registry key and attach the form as callback only around the reader calls.
 */
using System;
using System.Windows.Forms;

namespace TorraNor.GS2.GS2SetupReader
{
    public partial class frmMain : Form, TorraNor.COM.FODM.IfoCallBack
    {
        public frmMain()
        {
            InitializeComponent();
        }
        private void button1_Click(object sender, EventArgs e)
        {
            // CreateSubKey opens the key or creates it when absent, so the GetValue below also
            // works on a first run; the key is closed once the try block ends.
            Microsoft.Win32.RegistryKey rkLastFolder = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\VB And VBA Program Settings\\FODM\\TorraNorGS2\\SetupReader");
            try
            {
                folderBrowserDialog1.Description = "Please select the root folder of a card image that contains an RCD\\Setup.fds file.";
                // Falls back to C:\ when no folder has been saved yet.
                folderBrowserDialog1.SelectedPath = rkLastFolder.GetValue("LastSetupFolder", "C:\\").ToString();
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    string strCardRoot = folderBrowserDialog1.SelectedPath;
                    string strSetupFile = strCardRoot + "\\RCD\\setup.fds";
                    if (System.IO.File.Exists(strSetupFile))
                    {
                        // The wait cursor and Refresh let the form repaint before the long work
                        // that follows, which runs on the UI thread.
                        this.UseWaitCursor = true;
                        this.Refresh();
                        // The folder is saved only after a setup file has been found in it.
                        rkLastFolder.SetValue("LastSetupFolder", strCardRoot);
                        TorraNor.FODDs.eicFOD.eicSetupReader setupReader = new TorraNor.FODDs.eicFOD.eicSetupReader();
                        TorraNor.COM.FODM.IfoSummary3 summary = setupReader.ReadSetupFile(strSetupFile);
                        summary.ExportFile(System.IO.Path.Combine(strCardRoot, "Summary.fsf"), TorraNor.COM.FODM.FODM_SummaryContents.SUM_AllData);
                        // Export the boundary shape file
                        try
                        {
                            // The array order, output path then summary, is the argument order
                            // passed to ExportShapefileBoundaries by late binding; a failure is
                            // only written to debug output, so the per-domain exports and the
                            // prescription conversion still run.
                            object[] parms = new object[2] { System.IO.Path.Combine(strCardRoot, "Boundaries.shp"), summary };
                            object facObject = CreateObject("FODM.foFactory");
                            Type facType = facObject.GetType();
                            facType.InvokeMember("ExportShapefileBoundaries", System.Reflection.BindingFlags.InvokeMethod, null, facObject, parms);
                        }
                        catch (Exception efault)
                        {
                            System.Diagnostics.Debug.WriteLine(efault.Message);
                        }
                        // Only field boundary domains with non-empty WKT get their own shapefile,
                        // written to RCD\<domain key>\Boundary\Boundary.shp; for card root E:\Card
                        // and key K that is E:\Card\RCD\K\Boundary\Boundary.shp.
                        foreach (TorraNor.COM.FODM.IfoDomain domain in summary.Domains)
                        {
                            if (domain.DomainType == TorraNor.COM.FODM.FODM_DomainTypes.FODM_FieldBoundaryDomain)
                            {
                                if (domain.BoundaryWKT.Length > 0)
                                {
                                    try
                                    {
                                        object[] parms = new object[3] { System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(strSetupFile), domain.Key), "Boundary"), "Boundary.shp"), summary, domain.Key };
                                        object facObject = CreateObject("FODM.foFactory");
                                        // The Boundary folder may not exist yet; CreateDirectory
                                        // builds the whole path and does nothing if it is already
                                        // there.
                                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(parms[0].ToString()));
                                        Type facType = facObject.GetType();
                                        facType.InvokeMember("ExportShapefileBoundary", System.Reflection.BindingFlags.InvokeMethod, null, facObject, parms);
                                    }
                                    catch (Exception efault)
                                    {
                                        System.Diagnostics.Debug.WriteLine(efault.Message);
                                    }
                                }
                            }
                        }

                        // The form is set as callback only for the conversion, so that its
                        // progress drives prgProgress, and it is detached afterward.
                        setupReader.RxReaders.Callback = this;
                        setupReader.RxReaders.ConvertToShapefiles();
                        setupReader.RxReaders.Callback = null;
                    }
                    else
                    {
                        MessageBox.Show("There is no RCD\\Setup.fds file within the selected folder.", "Invalid Card Image", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the dialog, the reading or the export is shown with its stack
                // trace; the key is closed and the cursor reset below in either case.
                MessageBox.Show("Error: " + ex.Message + "\r\r" + ex.StackTrace, "Reader Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            rkLastFolder.Close();
            this.UseWaitCursor = false;
        }
        private void cmdReadBrowser_Click(object sender, EventArgs e)
        {
            Microsoft.Win32.RegistryKey rkLastFolder = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\VB And VBA Program Settings\\FODM\\TorraNorGS2\\SetupReader");
            try
            {
                folderBrowserDialog1.Description = "Please select a field ERID folder within the RCD folder of a card image.";
                folderBrowserDialog1.SelectedPath = rkLastFolder.GetValue("LastCatalogFolder", "C:\\").ToString();
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    // If the chosen folder has no ExportOnly.SpatialCatalog, nothing happens and
                    // no message is shown, unlike the setup path.
                    if (System.IO.File.Exists(folderBrowserDialog1.SelectedPath + "\\ExportOnly.SpatialCatalog"))
                    {
                        this.UseWaitCursor = true;
                        this.Refresh();
                        rkLastFolder.SetValue("LastCatalogFolder", folderBrowserDialog1.SelectedPath);
                        string strFolder = folderBrowserDialog1.SelectedPath;
                        TorraNor.FODDs.eicFOD.eicRxReaders readers = new TorraNor.FODDs.eicFOD.eicRxReaders();
                        // The callback is attached before ReadOneCatalog, so both reading and
                        // conversion can report progress.
                        readers.Callback = this;
                        readers.ReadOneCatalog(strFolder);
                        readers.ConvertToShapefiles();
                        readers.Callback = null;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: " + ex.Message + "\r\r" + ex.StackTrace, "Reader Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            this.UseWaitCursor = false;
            rkLastFolder.Close();
        }
        /// <summary>
        /// An unregistered ProgID throws. Interaction.CreateObject does COM activation on Windows
        /// and, under Mono, creates the loaded class whose ProgId fits.
        /// </summary>
        public static object CreateObject(string ProgID)
        {
            object obj = Microsoft.VisualBasic.Interaction.CreateObject(ProgID);
            return obj;
        }


        #region TorraNor.COM.FODM.IfoCallBack Members

        /// <summary>
        /// Resets the bar to its minimum; any exception is swallowed.
        /// </summary>
        void TorraNor.COM.FODM.IfoCallBack.EndProgress()
        {
            try
            {
                prgProgress.Value = prgProgress.Minimum;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Values above Maximum are ignored, and a value below Minimum makes the Value setter
        /// throw, which is swallowed. Convert.ToInt32 rounds to the nearest integer, with halves
        /// going to the even neighbour: with a 0..100 range, 42.6 shows as 43 and 2.5 as 2. The
        /// method always returns true.
        /// </summary>
        bool TorraNor.COM.FODM.IfoCallBack.Progress(double dValue)
        {
            try
            {
                if (dValue <= prgProgress.Maximum)
                {
                    prgProgress.Value = Convert.ToInt32(dValue);
                    prgProgress.Refresh();
                    this.Refresh();
                }
            }
            catch
            {
            }
            return (true);
        }

        /// <summary>
        /// Only completion-type progress with dMax greater than dMin sets up the bar; otherwise the
        /// previous range stays. For example, 0 and 250 give a 0..250 bar with Value set to 0.
        /// </summary>
        void TorraNor.COM.FODM.IfoCallBack.StartProgress(TorraNor.COM.FODM.FODM_ProgressTypes eType, double dMin, double dMax)
        {
            try
            {
                if (eType == TorraNor.COM.FODM.FODM_ProgressTypes.FODM_CompletionProgress)
                {
                    if (dMax > dMin)
                    {
                        prgProgress.Maximum = Convert.ToInt32(dMax);
                        prgProgress.Minimum = Convert.ToInt32(dMin);
                        prgProgress.Value = prgProgress.Minimum;
                    }
                }
            }
            catch
            {
            }

        }
        #endregion
    }
}
