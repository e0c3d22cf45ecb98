/*
 * Exposes guidance data as a stream type whose import builds a GuidanceReader from the stream's
 * Parameters and keeps the resulting import model in Model. Alias gives display names for the
 * ABLINES, CURVES and CIRCLES names, Release drops the model, and Set copies base state before the
 * model.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.IO;
using System.Resources;
using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.Models.GSx.Export;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.EIC.ModelsImpl.DataModels.GSD4;
namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.Guidance
{
    public class GuidanceStream : GSxStream , IGuidanceStream , IGSxStream
    {
        const string ModelCategory = "GSB Stream Model";

        /// <summary>
        /// Initializes a new instance of the <see cref="GuidanceStream"/> class.
        /// </summary>
        public GuidanceStream(Guid hostID, string cardPath, string filePath, FileStreamCreator importCreator, ExportFileStreamCreator exportCreator, LicensedFeatures features)
            : base(
             TargetStreamType.GSxGuidanceModel,
             hostID,
             cardPath,
             filePath,
             true,
             false,
             new Guid("00604D42-F173-4ee8-A3F4-7693C64ADE4A"),
             "GreenStar Guidance Provider",
             new Version(1, 0, 0, 0),
             importCreator,
             exportCreator,
             features) {
        }

        /// <summary>
        /// Maps the three known names to localized aliases; any other name is returned unchanged as
        /// its own alias.
        /// </summary>
        public override string Alias {
            get {
                switch (Name) {
                    case "ABLINES":
                        return Strings.ABLinesAlias;
                    case "CURVES":
                        return Strings.CurveTracksAlias;
                    case "CIRCLES":
                        return Strings.CircleTracksAlias;
                    default:
                        return Name;
                }
            }
        }

        /// <summary>
        /// Gets the IGSxModel for the Guidance File Provider, or subprovider.
        /// </summary>
        [Category(ModelCategory)]
        public GsxImportModelRoot Model { get; private set; }

        #region IGSxDataProvider Members

        /// <summary>
        /// Gets the GSx of the current entity that the reader is currently 
        /// pointing to.
        /// </summary>
        public RallaRia.EIC.Models.GSx.Import.CFFTEntity GetCFFTId {
            // Always throws NotSupportedException, so callers cannot use it to identify an entity.
            get { throw new NotSupportedException(); }
        }

        #endregion

        /// <summary>
        /// Runs the base release first, then drops the model reference, so Model reads null until
        /// another import.
        /// </summary>
        public override void Release() {
            base.Release();
            this.Model = null;
        }

        #region Private members

        /// <summary>
        /// Ignores its stream and flags; the reader is built from Parameters, and the result of
        /// ReadImportModel replaces any earlier Model.
        /// </summary>
        protected override void DoImport(Stream stream, bool merge, bool validate, bool isInternal) {
            this.Model = ReadImportModel(new GuidanceReader(Parameters));
        }

        #endregion Private members

        /// <summary>
        /// Copies base state first, then makes toSet refer to the same Model object as toCopy.
        /// </summary>
        protected static void Set(GuidanceStream toSet, GuidanceStream toCopy) {
            GSxStream.Set(toSet, toCopy);
            toSet.Model = toCopy.Model;
        }

    }
}
