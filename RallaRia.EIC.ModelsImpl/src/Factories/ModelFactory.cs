using System;
using System.IO;
using RallaRia.EIC.Models;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.Core.Util;

namespace RallaRia.EIC.ModelsImpl.Factories
{
    public abstract class ModelFactory
    {
        #region member data

        readonly Guid _hostId;
        readonly Guid _appId;
        readonly RallaRia.EIC.ModelsImpl.Licensing.ILicenseManager _lm;
        readonly DisplayInfo _currentDisplayInfo;

        #endregion member data

        #region constructors

        /// <summary>
        /// protected constructor.  Derived classes call this ctor to initialize things common to derived classes.
        /// </summary>
        /// <param name="displayInfo">DisplayInfo instance represents the creator of the models.</param>
        /// <param name="hostId">Id of the app that creates the factory.  This is typically the app that
        /// registered to receive the license events.</param>
        /// <param name="appId">Id of the app that uses the models produced by this factory instance.</param>
        /// <param name="throwLicensingErrors">Indicates whether licensing exceptions are thrown (or          
        ///  just logged) if they occur.</param>
        protected ModelFactory(DisplayInfo displayInfo, Guid hostId, Guid appId, bool throwLicensingErrors)
        {
            _currentDisplayInfo = displayInfo;
            _hostId = hostId;
            _appId = appId;
            // A license manager is built and initialized for every factory, using appId rather
            // than hostId.
            _lm = LicenseManagerFactory.ConstructLicenseManager();
            _lm.Initialize(_appId, throwLicensingErrors);
        }

        #endregion constructors

        #region properties

        /// <summary>
        /// Gets the host Id associated with this factory instance.  The host Id is typically the
        /// Id of the application that instantiated this factory instance.  The host Id may be
        /// the same as the application Id, but it not necessarily the same.
        /// </summary>
        public Guid HostID { get { return _hostId; } }

        /// <summary>
        /// Gets the application Id associated with this model factory.
        /// </summary>
        public Guid AppID { get { return _appId; } }

        /// <summary>
        /// Gets the licensed features of the licensed manager associated with this factory instance.
        /// </summary>
        public ILicensedFeatures LicensedFeatures { get { return _lm.Features; } }

        /// <summary>
        /// The product this models is for.
        /// </summary>
        public virtual string ProductName
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the DisplayInfo object used to construct this Model Factory
        /// </summary>
        public DisplayInfo CurrentDisplayInfo { get { return this._currentDisplayInfo; } }

        /// <summary>
        /// Gets the path to the application card associated with this factory instance.
        /// </summary>
        public abstract string CardPath { get; }

        #endregion properties

        #region methods

        /// <summary>
        /// Get the appropriate model factory based on the structure of the specified application card path.
        /// If <paramref name="cardPath"/> is null then an ArgumentNullException is thrown.
        /// </summary>
        /// <param name="cardPath">Path to the application card.</param>
        /// <returns>The appropriate model factory for applications on the card.</returns>
        public static ModelFactory GetAppropriateFactory(string cardPath)
        {
            // The same fresh id serves as both host and app id.
            Guid hostId = Guid.NewGuid();

            return GetAppropriateFactory(cardPath, hostId, hostId);
        }

        /// <summary>
        /// Get the appropriate model factory based on the structure of the specified application card path.
        /// If <paramref name="cardPath"/> is null then an ArgumentNullException is thrown.
        /// </summary>
        /// <param name="cardPath">Path to the application card.</param>
        /// <param name="hostId">Id of the app that creates the factory.  This is typically the app that
        /// registered to receive the license events.</param>
        /// <param name="appId">Id of the app that uses the models produced by this factory instance.</param>
        /// <returns>The appropriate model factory for applications on the card.</returns>
        public static ModelFactory GetAppropriateFactory(string cardPath, Guid hostId, Guid appId)
        {
            if (cardPath == null)
            {
                throw new ArgumentNullException("cardPath");
            }

            // A missing folder is reported with no message or path.
            if (!Directory.Exists(cardPath))
            {
                throw new DirectoryNotFoundException();
            }

            // Translate each known structure to a string representation.
            string name = DirUtil.GetFolderName(cardPath);

            switch (name)
            {
                case "Command_Center":
                    return CommandCenterModelFactory.Create(cardPath, hostId, appId, false);

                case "RCD":
                    return GS2ModelFactory.Create(cardPath, hostId, appId, false);

                case "GS2_1800":
                    // we use GS3 models for the GS2_1800
                    return GS3BModelFactory.Create(cardPath, hostId, appId, false);

                case "GS3_2630":
                    return GS3ModelFactory.Create(cardPath, hostId, appId, false);


                // Any unknown folder name falls back to GSD4, which passes true for the licensing
                // flag where every other branch passes false.
                default:
                    // Resort to using the GSD4 Models
                    return GSD4ModelFactory.Create(cardPath, hostId, true);
            }
        }

        /// <summary>
        /// Gets the licensed manager instance encapsulated by this factory.
        /// </summary>
        internal ILicenseManager LicensingManager { get { return _lm; } }

        /// <summary>
        /// Gets a full Standard path based on the cardPath and standardPath.
        /// </summary>
        /// <param name="cardPath">card path</param>
        /// <param name="standardPath">standard path either absolute or relative</param>
        /// <returns>full standard path</returns>
        protected static string AppendStandardPath(string cardPath, string standardPath)
        {
            // Example: a cardPath of " D:\\card " and "RCD" gives "D:\\card\\RCD\\". An absolute
            // standardPath replaces cardPath entirely.
            string dir = cardPath.Trim();
            dir = Path.Combine(dir, standardPath);

            if (!dir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                dir = dir + Path.DirectorySeparatorChar;
            }
            return dir;
        }
        #endregion methods

    }
}
