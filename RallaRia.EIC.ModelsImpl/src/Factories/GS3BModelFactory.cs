using System;
using RallaRia.EIC.Models;
using RallaRia.EIC.ModelsImpl.ModelCreators;

namespace RallaRia.EIC.ModelsImpl.Factories
{
    /// <summary>
    /// Model factory of the first 2630 release (also used for a GS2_1800 card folder, read with the GreenStar 3 models); the card path is the display's folder on the card, whose
    /// profile folders hold the RCD data.
    /// </summary>
    public class GS3BModelFactory : RcdProfileModelFactory
    {
        private GS3BModelFactory(string cardPath, IRcdModelCreator rcdModelCreator)
            : base(cardPath, rcdModelCreator)
        {
        }

        public override string ProductName
        {
            get { return "GreenStar 3 (2630, first release)"; }
        }

        public static GS3BModelFactory Create(string cardPath, Guid hostId)
        {
            return Create(cardPath, hostId, hostId, false);
        }

        public static GS3BModelFactory Create(string cardPath, Guid hostId, bool throwLicensingErrors)
        {
            return Create(cardPath, hostId, hostId, throwLicensingErrors);
        }

        public static GS3BModelFactory Create(string cardPath, Guid hostId, Guid appId, bool throwLicensingErrors)
        {
            return new GS3BModelFactory(cardPath, new CommonRcdModelCreator(cardPath, DisplayInfo.Previous_GS3_2630, hostId, appId, throwLicensingErrors, true));
        }
    }
}
