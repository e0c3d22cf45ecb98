using System;
using System.IO;
using System.ComponentModel;
using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.Models.GSx.Export;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.Tools.UI.Converters;
using RallaRia.EIC.Tools.Util.Delegates;
using RallaRia.RepresentationSystem;
using RallaRia.EIC.SpatialTools;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
    /// <summary>
    /// This class implements the Stream interface for GSD devices. GSD devices
    /// are files passed between consoles that contain GreenStar harvest data.
    /// This data can be related to both Cotton harvest and Grain harvest methods.
    /// </summary>
    public class GSDStream : GSxStream, IGSDStream {
        private GsxImportModelRoot _oModel = null;
        /// <summary>
		/// Method of categorizing the Model Object in a PropertyGrid.
		/// </summary>
		private const string Model_Category = "GSD Stream Model";
        private CFFTEntity _oEntity;

        /// <summary>
        /// The stream type, provider id, name and version are fixed for every GSD stream. Only the
        /// host, paths, creators and features vary.
        /// </summary>
        public GSDStream(Guid hostID, string cardPath, string filePath, 
            FileStreamCreator importCreator, ExportFileStreamCreator exportCreator, LicensedFeatures features) 
        : base(TargetStreamType.GSD, hostID, cardPath, filePath, true, false, new Guid("C4D4C892-298A-4EC0-B5F3-E4607664F904"),
                            "GreenStar FieldDoc Provider", new Version(1, 0, 0, 0), importCreator,
                            exportCreator, features)
        {}

        /// <summary>
        /// Representation of the Model that is represented by this Stream,
        /// it represents the current GSD File, along with associated representations.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [Category(Model_Category)]
        public GsxImportModelRoot Model {
            get { return _oModel; }
        }

        public CFFTEntity GetCFFTId {
            get { return _oEntity; }
        }

        /// <summary>
        /// Only the model is cleared here. The CFFT entity from the last import stays available
        /// through GetCFFTId.
        /// </summary>
        public override void Release() {
            base.Release();
            _oModel = null;
        }

        /// <summary>
        /// This method is used internally anytime a Stream is moved from one instance to another
        /// </summary>
        /// <param name="toSet">Destination</param>
        /// <param name="toCopy">Source</param>
        protected static void Set(GSDStream toSet, GSDStream toCopy) {
            // The model reference is shared with the source stream, not copied, and the CFFT
            // entity is not carried over.
            GSxStream.Set(toSet, toCopy);
            toSet._oModel = toCopy._oModel;
        }

        /// <summary>
        /// The merge, validate and isInternal arguments are not used here. Each import builds a new
        /// reader from Parameters and replaces the current model.
        /// </summary>
        protected override void DoImport(Stream stream, bool merge, bool validate, bool isInternal) {
            GSDReader reader = new GSDReader(Parameters, "RallaRia.EIC.ModelsImpl.GSx.GSD");
            // The CFFT entity is taken from the same reader after the model has been read, so it
            // reflects the file that was just imported.
            _oModel = ReadImportModel(reader);
            _oEntity = reader.GetCFFTId;
            SetCCFTName(_oEntity);
        }
    }
}
