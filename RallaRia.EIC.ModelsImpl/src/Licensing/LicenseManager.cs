/*
 * Picks a license manager by platform: on Unix a GSixLicenseManager that always reports itself
 * initialized and grants no features, elsewhere a LicenseManager.
 */
using System;

namespace RallaRia.EIC.ModelsImpl.Licensing
{
    internal static class LicenseManagerFactory
    {
        public static ILicenseManager ConstructLicenseManager()
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                return new GSixLicenseManager();
            }
            return new LicenseManager();
        }

    }

    public class GSixLicenseManager : ILicenseManager
    {
        public bool IsInitialized
        {
            get
            {
                return true;
            }
        }

        public LicensedFeatures Features
        {
            get
            {
                // Each read builds a new instance with all eight flags false.
                return new LicensedFeatures(false, false, false, false, false, false, false, false);
            }
        }

        /// <summary>
        /// Does nothing, so appID and throwErrors have no effect and no error is raised.
        /// </summary>
        public void Initialize(Guid appID, bool throwErrors)
        {

        }
    }
}
