using System;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.RxConverter;
using RallaRia.EIC.ModelsImpl.ModelCreators;

namespace RallaRia.EIC.ModelsImpl.Factories
{
    /// <summary>
    /// Model factory of a GreenStar 2 (2600) card: the card path is the card's RCD folder. The
    /// models accept only cards of the current GS2 global version.
    /// </summary>
    public class GS2ModelFactory : RcdModelFactory
    {
        private GS2ModelFactory(IRcdModelCreator rcdModelCreator)
            : base(rcdModelCreator)
        {
        }

        public override string ProductName
        {
            get { return "GreenStar 2 (2600)"; }
        }

        /// <summary>
        /// Creates the factory for the RCD folder <paramref name="cardPath"/>; the host id serves as
        /// the application id and licensing errors are not thrown.
        /// </summary>
        public static GS2ModelFactory Create(string cardPath, Guid hostId)
        {
            return Create(cardPath, hostId, hostId, false);
        }

        public static GS2ModelFactory Create(string cardPath, Guid hostId, bool throwLicensingErrors)
        {
            return Create(cardPath, hostId, hostId, throwLicensingErrors);
        }

        public static GS2ModelFactory Create(string cardPath, Guid hostId, Guid appId, bool throwLicensingErrors)
        {
            return new GS2ModelFactory(new CommonRcdModelCreator(cardPath, DisplayInfo.Current_GS2_2600, hostId, appId, throwLicensingErrors, true));
        }

        protected override IRxConverter CreateRxConverter(string cardPath)
        {
            return new RxConverter(this);
        }
    }
}
