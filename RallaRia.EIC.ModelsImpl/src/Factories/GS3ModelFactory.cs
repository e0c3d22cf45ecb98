using System;
using RallaRia.EIC.Models;
using RallaRia.EIC.ModelsImpl.ModelCreators;

namespace RallaRia.EIC.ModelsImpl.Factories
{
    /// <summary>
    /// Model factory of the 2630 display (accepts cards from the previous to the current 2630 release); the card path is the display's folder on the card, whose
    /// profile folders hold the RCD data.
    /// </summary>
    public class GS3ModelFactory : RcdProfileModelFactory
    {
        private GS3ModelFactory(string cardPath, IRcdModelCreator rcdModelCreator)
            : base(cardPath, rcdModelCreator)
        {
        }

        public override string ProductName
        {
            get { return "GreenStar 3 (2630)"; }
        }

        public static GS3ModelFactory Create(string cardPath, Guid hostId)
        {
            return Create(cardPath, hostId, hostId, false);
        }

        public static GS3ModelFactory Create(string cardPath, Guid hostId, bool throwLicensingErrors)
        {
            return Create(cardPath, hostId, hostId, throwLicensingErrors);
        }

        public static GS3ModelFactory Create(string cardPath, Guid hostId, Guid appId, bool throwLicensingErrors)
        {
            return new GS3ModelFactory(cardPath, new GS3_2630_RcdModelCreator(cardPath, DisplayInfo.Current_GS3_2630, hostId, appId, throwLicensingErrors, true));
        }
    }
}
