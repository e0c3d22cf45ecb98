namespace RallaRia.EIC.Tools
{
    /// <summary>
    /// Static class to manage the assembly versioning
    /// </summary>
    public static class VersionInfo
    {
        /// <summary>
        /// Full Version
        /// </summary>
        public const string Version = "5.0.0.145";

        /// <summary>
        /// Version used in configuration files
        /// </summary>
        public const string MajorMinorVersion = "5.0.0.145";

        /// <summary>
        /// Copyright
        /// </summary>
        public const string Copyright = "Copyright © 2003-2014 All rights reserved.";

        /// <summary>
        /// Company
        /// </summary>
        public const string Company = "RallaRia";

        /// <summary>
        /// Trademark
        /// </summary>
        public const string Trademark = "";
    }
}
