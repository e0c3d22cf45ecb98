using Microsoft.Win32;
using RallaRia.GISGeneral;
using System.Security.Permissions;
using System.Linq;


namespace RallaRia.EIC.SpatialTools.Geometry
{
    /// <summary>
    /// Defines options for point smoothing algorithms
    /// </summary>
    public class Options
    {
        /// <summary>
        /// Initializes a new Options object using defaults. This constructor does not use the registry.
        /// </summary>
        public Options()
        {
            ResetDefaults();

        }

        #region Members
        /// <summary>
        /// Determines whether section widths will be used (ie drawing unloads in a series of sections) or a single bounding box is drawn, default true
        /// </summary>
        public bool UseSections { get; set; }

        /// <summary>
        /// Determines whether historical unload data is smoothed, default false
        /// </summary>
        public bool SmoothPoints { get; set; }
        /// <summary>
        /// Sets the maximum angle, in degrees, that the output unload graphics is allowed to deviate from the raw unload, default 10 degrees
        /// </summary>
        public double MaxAngle { get; set; }

        /// <summary>
        /// Only reports true when smoothing is on and sections are off, whatever value was stored.
        /// </summary>
        public bool LegacySmooth { get { return legacySmooth && SmoothPoints && !UseSections; } set { legacySmooth = value; } }

        /// <summary>
        /// Merging and the section simulator only take effect while sections are used.
        /// </summary>
        public bool MergeSections { get { return mergeSections && UseSections; } set { mergeSections = value; } }
        public bool UseSectionSimulator { get { return useSectionSimulator && UseSections; } set { useSectionSimulator = value; } }
        public bool UseFakePoint { get { return useFakePoint; } set { useFakePoint = value; } }
        private bool legacySmooth, mergeSections, useSectionSimulator, useFakePoint;

        /// <summary>
        /// Reverts all options to their defaults
        /// </summary>
        public void ResetDefaults()
        {
            UseSections = true;
            SmoothPoints = false;
            MaxAngle = 10;

            LegacySmooth = false;
            MergeSections = true;
            UseSectionSimulator = false;
            // Assigned through the field, which has the same effect as the property because
            // UseFakePoint applies no condition.
            useFakePoint = true;
        }

        
        /// <summary>
        /// Sets the options parameters from the unload options key in HKLM, if that key exists
        /// </summary>
        public void SetFromRegistry()
        {
            RegistryKey unloadOptions = Registry.LocalMachine.OpenSubKey(@"Software\RallaRia Ag Management Solutions\Unload Options");
            // If the unload options key exists, read the options from it

            if (unloadOptions != null)
            {
                // Missing values fall back to defaults that differ from ResetDefaults, such as
                // sections off and smoothing on, so a key present but mostly empty changes
                // behaviour.
                UseSections = ((int)unloadOptions.GetValue("UseSections", 0) != 0);
                SmoothPoints = ((int)unloadOptions.GetValue("SmoothPoints", 1) != 0);
                // The casts expect DWORD values; a value stored as a string makes the cast throw.
                MaxAngle = (int)unloadOptions.GetValue("MaxAngle", 10);
                LegacySmooth = ((int)unloadOptions.GetValue("LegacySmooth", 1) != 0);
                MergeSections = ((int)unloadOptions.GetValue("MergeSections", 0) != 0);
                UseSectionSimulator = ((int)unloadOptions.GetValue("UseSectionSimulator", 0) != 0);
                UseFakePoint = ((int)unloadOptions.GetValue("UseFakePoint", 0) != 0);
                unloadOptions.Close();
            }
        }

       
        #endregion


    }
}
