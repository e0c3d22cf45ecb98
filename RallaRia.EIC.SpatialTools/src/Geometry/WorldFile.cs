using System;
using System.IO;
using System.Globalization;

namespace RallaRia.EIC.SpatialTools.Geometry
{
    /// <summary>
    /// Class representing a World File which is used by various GIS systems
    /// </summary>
    public class WorldFile
    {
        private double xScale;
        private double xRotation;
        private double yRotation;
        private double yScale;
        private double easting;
        private double northing;
        private string fileLocation;

        public WorldFile(string fileName)
        {
            Initialize(fileName);
        }

        /// <summary>
        /// Magnitude in the X direction
        /// </summary>
        public double XScale
        {
            get { return xScale; }
            set { xScale = value; }
        }

        /// <summary>
        /// Magnitude in the Y direction
        /// </summary>
        public double YScale
        {
            get { return yScale; }
            set { yScale = value; }
        }

        /// <summary>
        /// X rotation, if not 0, then world file is in a rotated projection
        /// </summary>
        public double XRotation
        {
            get { return xRotation; }
            set { xRotation = value; }
        }

        /// <summary>
        /// Y rotation, if not 0, then world file is in a rotated projection
        /// </summary>
        public double YRotation
        {
            get { return yRotation; }
            set { yRotation = value; }
        }

        /// <summary>
        /// The X component of the upper left corner of the image associated with the world file
        /// </summary>
        public double Easting
        {
            get { return easting; }
            set { easting = value; }
        }

        /// <summary>
        /// The Y component of the upper left corner of the image associated with the world file
        /// </summary>
        public double Northing
        {
            get { return northing; }
            set { northing = value; }

        }

        /// <summary>
        /// Reinstates the world file from the backup file. Note that this backup file is only created if ReWriteFile is called with the makeBackup parameter set to true
        /// </summary>
        public void RestoreWorldFile()
        {
            // The backup sits beside the world file with "_bak" before the extension, so
            // "field.tfw" pairs with "field_bak.tfw".
            string backupWorldFile = Path.GetDirectoryName(fileLocation) + "\\" + Path.GetFileNameWithoutExtension(fileLocation) + "_bak" + Path.GetExtension(fileLocation);

            // If the backup file doesn't exist, throw an exception
            if (!System.IO.File.Exists(backupWorldFile)) throw new FileNotFoundException(backupWorldFile);

            // Overwrites the current world file; nothing re-reads the fields, so this object keeps
            // its in-memory values until a new WorldFile is built.
            System.IO.File.Copy(backupWorldFile, fileLocation, true);
        }

        /// <summary>
        /// Write this world file to disk, specify whether to make a backup world file
        /// </summary>
        /// <param name="makeBackup"></param>
        /// <remarks>The first time this is called with makeBackup = true, the existing world file will be backed up with the extension _bak, subsequent calls will not change the backup file, nor will a call with makeBackup = false</remarks>
        public void ReWriteFile(bool makeBackup)
        {
            // Must match the backup name built in RestoreWorldFile, or a restore will not find the
            // file this method wrote.
            string backupWorldFile = Path.GetDirectoryName(fileLocation) + "\\" + Path.GetFileNameWithoutExtension(fileLocation) + "_bak" + Path.GetExtension(fileLocation);
            // If we are supposed to make a backup world file, backup and delete the original worldfile
            if (makeBackup)
            {
                // If the backup world file already exists, we won't back it up again and just delete the world file, otherwise copy the original world file to the backup location and delete the original
                if (System.IO.File.Exists(backupWorldFile))
                {
                    // An existing backup is kept as the first-saved copy, so repeated rewrites
                    // never overwrite the state that RestoreWorldFile returns to.
                    System.IO.File.Delete(fileLocation);
                }
                else
                {
                    System.IO.File.Copy(fileLocation, backupWorldFile, true);
                    System.IO.File.Delete(fileLocation);
                }
            }

            // Write out the world file
            StreamWriter outStream;
            // Lines are written in the order Initialize reads them; changing one without the other
            // swaps fields on the next load.
            outStream = System.IO.File.CreateText(fileLocation);
            // Written in the invariant culture that Initialize parses with.
            outStream.WriteLine(xScale.ToString(CultureInfo.InvariantCulture));
            outStream.WriteLine(xRotation.ToString(CultureInfo.InvariantCulture));
            outStream.WriteLine(yRotation.ToString(CultureInfo.InvariantCulture));
            outStream.WriteLine(yScale.ToString(CultureInfo.InvariantCulture));
            outStream.WriteLine(easting.ToString(CultureInfo.InvariantCulture));
            outStream.WriteLine(northing.ToString(CultureInfo.InvariantCulture));
            outStream.Close();
        }

        /// <summary>
        /// Initializes the Worldfile object by attempting to load a world file from disk
        /// </summary>
        /// <param name="fileName">The filename to open</param>
        private void Initialize(string fileName)
        {
            System.IO.StreamReader inStream;
            inStream = System.IO.File.OpenText(fileName);
            try
            {
                xScale = Convert.ToDouble(inStream.ReadLine(), CultureInfo.InvariantCulture);
                xRotation = Convert.ToDouble(inStream.ReadLine(), CultureInfo.InvariantCulture);
                yRotation = Convert.ToDouble(inStream.ReadLine(), CultureInfo.InvariantCulture);
                yScale = Convert.ToDouble(inStream.ReadLine(), CultureInfo.InvariantCulture);
                easting = Convert.ToDouble(inStream.ReadLine(), CultureInfo.InvariantCulture);
                northing = Convert.ToDouble(inStream.ReadLine(), CultureInfo.InvariantCulture);
                // A north-up image steps southward row by row, so a positive Y scale is treated as
                // a bad file and rejected.
                if (yScale > 0) throw new Exception(SpatialTools.BadWorldFile);
                // The path is recorded only after all six values parse, so a failed load leaves no
                // usable location.
                fileLocation = fileName;
                inStream.Close();
            }
            catch (Exception ex)
            {
                // Every read or parse failure, including a missing line, surfaces as the same
                // BadWorldFile message with the cause kept as the inner exception.
                throw new Exception(SpatialTools.BadWorldFile, ex);
            }
            finally
            {
                if (inStream != null) inStream.Close();
            }
        }
    }
}
