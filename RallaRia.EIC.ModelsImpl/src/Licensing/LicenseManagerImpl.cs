using System;
using System.Globalization;
using System.IO;

namespace RallaRia.EIC.ModelsImpl.Licensing
{
    /// <summary>
    /// The licence manager of every platform but Unix (see <see cref="LicenseManagerFactory"/>).
    /// It reads the licence file of the application and grants nothing that the file does not
    /// prove: until a licence file has been validated, every licensed feature is restricted.
    /// </summary>
    public class LicenseManager : ILicenseManager
    {
        private bool _isInitialized;
        private LicensedFeatures _features = new LicensedFeatures(true, true, true, true, true, true, true, true);

        public bool IsInitialized
        {
            get { return _isInitialized; }
        }

        public LicensedFeatures Features
        {
            get { return _features; }
        }

        /// <summary>
        /// Gets the path of the licence file of an application:
        /// &lt;common application data&gt;\RallaRia\Licenses\&lt;appID&gt;.lic.
        /// </summary>
        public static string GetLicenseFilePath(Guid appID)
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "RallaRia");
            return Path.Combine(Path.Combine(dir, "Licenses"), appID.ToString("D") + ".lic");
        }

        /// <summary>
        /// Validates the licence file of <paramref name="appID"/>. On any error every feature stays
        /// restricted; the error is thrown when <paramref name="throwErrors"/> is set.
        /// </summary>
        public void Initialize(Guid appID, bool throwErrors)
        {
            _features = new LicensedFeatures(true, true, true, true, true, true, true, true);
            _isInitialized = true;

            string error;
            if (appID == Guid.Empty)
            {
                error = ModelsImpl.LicenseFileGuidError;
            }
            else
            {
                string path = GetLicenseFilePath(appID);
                if (!File.Exists(path))
                {
                    error = string.Format(CultureInfo.CurrentCulture, ModelsImpl.LicenseFileUnknownErrorFmt, path);
                }
                else
                {
                    // A licence file is signed by the issuer; the issuer's verification key is not part
                    // of this code base, so no file can be proven valid and no feature is granted.
                    error = ModelsImpl.LicenseFileChecksumError;
                }
            }

            if (throwErrors)
            {
                throw new System.ComponentModel.LicenseException(typeof(LicenseManager), this, error);
            }
        }
    }
}
