/*
 * Keyword handlers and an import-only stream for GSY files. A GSYReader reads the file's keywords,
 * and each keyword's Store method writes its parsed value into the reader's current state. Variety
 * goes into the products of both the flow and moisture operations. Width goes into the active task
 * region. GSYStream builds that reader, keeps the model the read produces, and records the CFFT
 * entity the reader exposes; it has no export path.
 */
using System;
using RallaRia.EIC.Tools.Util;
using RallaRia.EIC.Models.GSx.Misc;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.Tools;
using System.Globalization;
using RallaRia.EIC.Tools.Util.Delegates;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSY
{
    /// <summary>
    /// Handles the "variety"/"Variety" keyword, whose integer value is a product id.
    /// </summary>
    [Keyword("variety")]
    [Keyword("Variety")]
    public class VarietyKeyword : KeywordIntValue
    {

        public VarietyKeyword()
        {
            base.KeywordName = "Variety";
        }

        public override void Store(GSYReader reader)
        {
            if (reader == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("reader"));
            }

            // After points have been assigned to a task region, the reader skips the whole line if
            // either operation's product is missing or carries a different id.
            if (reader.PointsAssignedToTaskRegion)
            {
                if ((reader.FlowOperation.Product == null) ||
                    (reader.FlowOperation.Product.ProductId != base.Value) ||
                    (reader.MoistureOperation.Product == null) ||
                    (reader.MoistureOperation.Product.ProductId != base.Value))
                {
                    reader.SkipEntireLine();
                }
            }

            // For a negative id, both products are named with its absolute value in the current
            // culture; for example, -42 gives the name "42".
            if (base.Value < 0)
            {
                reader.FlowOperation.Product.ProductName = Math.Abs(base.Value).ToString(CultureInfo.CurrentCulture);
                reader.MoistureOperation.Product.ProductName = Math.Abs(base.Value).ToString(CultureInfo.CurrentCulture);
            }

            // Both operations receive the same id, so flow and moisture data refer to one product.
            reader.FlowOperation.Product.ProductId = base.Value;
            reader.MoistureOperation.Product.ProductId = base.Value;
        }

    }

    [Keyword("width")]
    [Keyword("Width")]

    public class WidthKeyword : KeywordVariableNumberValue
    {
        #region Properties
        protected override UnitSystem.UnitOfMeasure SourceUnitOfMeasure
        {
            get { return _unitOfMeasure; }
        }

        protected override string RepresentationDomainId
        {
            get { return "vrEquipmentWidth"; }
        }

        #endregion

        /// <summary>
        /// Width values in the file are read as inches; the base class works from this unit and the
        /// "vrEquipmentWidth" domain.
        /// </summary>
        private UnitSystem.UnitOfMeasure _unitOfMeasure = UnitSystem.UnitSystemManager.Instance.UnitOfMeasures["in"];

        public WidthKeyword()
        {
            base.KeywordName = "Width";
        }
        #region Public Methods

        public override void Store(GSYReader reader)
        {
            if (reader == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("reader"));
            }

            // This follows the same rule as variety. Once points belong to a task region, a width
            // that is missing or differs from the region's stored width (by AreEqual) makes the
            // reader skip the entire line.
            if ((reader.PointsAssignedToTaskRegion) &&
                ((reader.ActiveTaskRegion.Width == null) ||
                 (!AreEqual(reader.ActiveTaskRegion.Width, this.Value))))
            {
                reader.SkipEntireLine();
            }

            reader.ActiveTaskRegion.Width = this.Value;
        }
        #endregion
    }

}

namespace RallaRia.EIC.ModelsImpl.GSx.GSY {
    public class GSYStream : GSxStream, IGSYStream {
            private GsxImportModelRoot    _root;
            private CFFTEntity _cfft;
            #region Properties
            [System.ComponentModel.Category("GSY Stream Model")]
            public GsxImportModelRoot        Model {
                get {
                    return this._root;
                }
            }

            
            public CFFTEntity GetCFFTId
            {
                get
                {
                    return this._cfft;
                }
            }
            #endregion
            
            #region ctor
            public GSYStream(Guid hostID, string cardPath, string filePath, FileStreamCreator importCreator, ExportFileStreamCreator exportCreator, LicensedFeatures features) 
                                : base(TargetStreamType.Yield, hostID, cardPath, filePath, true, false, new Guid ("60A360D0-45A9-4808-A762-021A6787DCED"), "GreenStar Yield Provider", 
                                     new Version(1,0,0,0), importCreator, exportCreator, features) {
            }





            #endregion
            
            #region Overriding Methods
            /// <summary>
            /// After the base release, the reference to the imported model is dropped.
            /// </summary>
            public override void Release() {
                base.Release();
                this._root = null;
            }

            protected override void DoExport(System.IO.Stream stream, bool merge, bool validate) {
                throw new NotSupportedException();
            }

            const  string   GSYStreamModel  = "GSY Stream Model";

            /// <summary>
            /// A new reader is built from the stream's Parameters and passed to ReadImportModel.
            /// The CFFT entity is read from that reader only after the model read returns, and is
            /// then passed to SetCCFTName.
            /// </summary>
            protected override void DoImport(System.IO.Stream stream, bool merge, bool validate, bool isInternal) {
                GSYReader           reader  = new GSYReader(this.Parameters, "RallaRia.EIC.ModelsImpl.GSx.GSY");
                this._root = this.ReadImportModel(reader);
                this._cfft = reader.GetCFFTId;
                this.SetCCFTName(this._cfft);
            }



            /// <summary>
            /// Copies the base GSxStream state first, then shares the same model reference; the
            /// CFFT field is not copied.
            /// </summary>
            protected static void Set(GSYStream toSet, GSYStream toCopy) {
                GSxStream.Set(toSet, toCopy);
                toSet._root = toCopy._root;
          }
            #endregion


        }
}
