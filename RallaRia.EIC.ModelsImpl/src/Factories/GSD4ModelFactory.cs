/*
 * Opens a GSD4 card for the GSx models. CreateCardModel hands GSxCardModel the card path, the
 * delete method and one creation method per stream kind, so each stream is built only when the
 * card model asks for it. Every stream gets the host id, the card and file paths, fresh import and
 * export stream creators, and the licensed features; the DisplayInfo the card model passes in is
 * not used. Instances come only from the Create overloads, because the constructor is private.
 */
using System;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.ModelsImpl.DataModels;
using RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSB;
using RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD;
using RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSP;
using RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSS;
using RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY;
using RallaRia.EIC.ModelsImpl.DataModels.GSD4.Guidance;
using RallaRia.EIC.ModelsImpl.DataModels.GSD4.VarietyLocator;
using RallaRia.EIC.ModelsImpl.Licensing;

namespace RallaRia.EIC.ModelsImpl.Factories
{
    /// <summary>
    /// Model factory of a GSD4 (GSx) card: the legacy binary and text files under pfdata, pfdoc,
    /// pfsetup and pflines of the card.
    /// </summary>
    public class GSD4ModelFactory : ModelFactory
    {
        private readonly string _cardPath;

        /// <summary>
        /// The display info is always the current one for DisplayName.GSD4, whatever card path is
        /// given.
        /// </summary>
        private GSD4ModelFactory(string cardPath, Guid hostId, Guid appId, bool throwLicensingErrors)
            : base(DisplayInfo.GetCurrentDisplayInfo(DisplayName.GSD4), hostId, appId, throwLicensingErrors)
        {
            _cardPath = cardPath;
        }

        public override string ProductName
        {
            get { return "GreenStar (GSD4)"; }
        }

        public override string CardPath
        {
            get { return _cardPath; }
        }

        public static GSD4ModelFactory Create(string cardPath, Guid hostId)
        {
            // Without an app id, the host id is used as the app id too, and licensing errors are
            // not thrown unless asked for.
            return Create(cardPath, hostId, hostId, false);
        }

        public static GSD4ModelFactory Create(string cardPath, Guid hostId, bool throwLicensingErrors)
        {
            return Create(cardPath, hostId, hostId, throwLicensingErrors);
        }

        public static GSD4ModelFactory Create(string cardPath, Guid hostId, Guid appId, bool throwLicensingErrors)
        {
            return new GSD4ModelFactory(cardPath, hostId, appId, throwLicensingErrors);
        }

        /// <summary>
        /// The model of every GSx file on the card; the files are looked for under the card's
        /// standard folders.
        /// </summary>
        public GSxCardModel CreateCardModel()
        {
            // Method groups are passed, not streams, so no file on the card is touched until the
            // card model calls one of them.
            return new GSxCardModel(_cardPath, DeleteStream, CreateGSBStream, CreateGSDStream, CreateGSPStream,
                CreateGSSStream, CreateGSYStream, CreateGuidanceStream, CreateVarietyLocatorStream, true);
        }

        private LicensedFeatures Features
        {
            // Read on every access, so each stream gets whatever features the licensing manager
            // reports at the moment it is created.
            get { return LicensingManager.Features; }
        }

        private static FileStreamCreator ImportCreator
        {
            // Each access builds a new delegate over the ModelUtil method, and each stream keeps
            // the instance it was given; ExportCreator does the same for export streams.
            get { return new FileStreamCreator(ModelUtil.CreateImportStream); }
        }

        private static ExportFileStreamCreator ExportCreator
        {
            get { return new ExportFileStreamCreator(ModelUtil.CreateExportStream); }
        }

        private IGSxStream CreateGSBStream(string cardPath, string filePath, DisplayInfo displayInfo)
        {
            // All seven stream methods share one signature so they fit the card model's creator
            // parameters; only the stream class differs between them.
            return new GSBStream(HostID, cardPath, filePath, ImportCreator, ExportCreator, Features);
        }

        private IGSxStream CreateGSDStream(string cardPath, string filePath, DisplayInfo displayInfo)
        {
            return new GSDStream(HostID, cardPath, filePath, ImportCreator, ExportCreator, Features);
        }

        private IGSxStream CreateGSPStream(string cardPath, string filePath, DisplayInfo displayInfo)
        {
            return new GSPStream(HostID, cardPath, filePath, ImportCreator, ExportCreator, Features);
        }

        private IGSxStream CreateGSSStream(string cardPath, string filePath, DisplayInfo displayInfo)
        {
            return new GSSStream(HostID, cardPath, filePath, ImportCreator, ExportCreator, Features);
        }

        private IGSxStream CreateGSYStream(string cardPath, string filePath, DisplayInfo displayInfo)
        {
            return new GSYStream(HostID, cardPath, filePath, ImportCreator, ExportCreator, Features);
        }

        private IGSxStream CreateGuidanceStream(string cardPath, string filePath, DisplayInfo displayInfo)
        {
            return new GuidanceStream(HostID, cardPath, filePath, ImportCreator, ExportCreator, Features);
        }

        private IGSxStream CreateVarietyLocatorStream(string cardPath, string filePath, DisplayInfo displayInfo)
        {
            return new VarietyLocatorStream(HostID, cardPath, filePath, ImportCreator, ExportCreator, Features);
        }

        /// <summary>
        /// Expects a TargetStream. Any other IGSxStream fails the cast with InvalidCastException
        /// before Delete runs, and a null stream fails on the Delete call.
        /// </summary>
        private static void DeleteStream(IGSxStream stream)
        {
            ((TargetStream)stream).Delete();
        }
    }
}
