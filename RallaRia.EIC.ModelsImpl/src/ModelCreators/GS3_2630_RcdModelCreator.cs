/*
 * Builds RCD card models from the creator's stream-creation members and sets version bounds that
 * run from the previous display version of R_5_8F up to the current display's version. The
 * previous version info is looked up once per instance, when its field is initialized, and only
 * the two minimum properties read it.
 */
using System;

using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models;

namespace RallaRia.EIC.ModelsImpl.ModelCreators
{
    public class GS3_2630_RcdModelCreator : ModelCreator
    {
        /// <summary>
        /// Fixed to the R_5_8F display name whatever displayInfo the constructor receives.
        /// </summary>
        private readonly DisplayInfo _previousDisplayInfo = DisplayInfo.GetPreviousDisplayInfo(DisplayName.R_5_8F);

        public GS3_2630_RcdModelCreator(String cardPath, DisplayInfo displayInfo, Guid hostId, Guid appId, bool throwLicensingErrors, bool doCaching)
            : base(cardPath, displayInfo, hostId, appId, throwLicensingErrors, doCaching) { }

        /// <summary>
        /// Hands the card path, display info and the delete and stream-creation members to the card
        /// model.
        /// </summary>
        public override RcdCardModel CreateCardModel()
        {
            return new RcdCardModel(CardPath, DisplayInfo, DeleteStream, CreateSetupStream, 
                                    CreateLogStream, CreateAbCurveFieldStream, CreateAbCurveGlobalStream, CreateFieldExportStream,
                                    CreateFieldFlagStream, CreateFieldImportExportStream, CreateGlobalStream, CreateSurfaceWaterManagementStream,
                                    CreateTankFillCalculatorStream, CreateTransportLogStream, CreateFuelDiaryStream, CreateLoadStream);
        }

        /// <summary>
        /// Minimums come from the previous version and maximums from the current one: previous 5.7
        /// and current 5.8 give major 5..5 and minor 7..8.
        /// </summary>
        protected override Int32 MinMajor 
        { 
            get { return _previousDisplayInfo.GlobalVersion.Major; } 
        }

        protected override Int32 MaxMajor 
        { 
            get { return CurrentDisplayInfo.GlobalVersion.Major; } 
        }

        protected override Int32 MinMinor 
        { 
            get { return _previousDisplayInfo.GlobalVersion.Minor; } 
        }

        protected override Int32 MaxMinor 
        { 
            get { return CurrentDisplayInfo.GlobalVersion.Minor; } 
        }
        
    }
}
