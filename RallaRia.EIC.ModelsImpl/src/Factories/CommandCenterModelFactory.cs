using System;
using RallaRia.EIC.Models;
using RallaRia.EIC.ModelsImpl.ModelCreators;

namespace RallaRia.EIC.ModelsImpl.Factories
{
    /// <summary>
    /// Model factory of the CommandCenter display; the card path is the display's folder on the card, whose
    /// profile folders hold the RCD data.
    /// </summary>
    public class CommandCenterModelFactory : RcdProfileModelFactory
    {
        private CommandCenterModelFactory(string cardPath, IRcdModelCreator rcdModelCreator)
            : base(cardPath, rcdModelCreator)
        {
        }

        public override string ProductName
        {
            get { return "CommandCenter"; }
        }

        public static CommandCenterModelFactory Create(string cardPath, Guid hostId)
        {
            return Create(cardPath, hostId, hostId, false);
        }

        public static CommandCenterModelFactory Create(string cardPath, Guid hostId, bool throwLicensingErrors)
        {
            return Create(cardPath, hostId, hostId, throwLicensingErrors);
        }

        public static CommandCenterModelFactory Create(string cardPath, Guid hostId, Guid appId, bool throwLicensingErrors)
        {
            return new CommandCenterModelFactory(cardPath, new CommonRcdModelCreator(cardPath, DisplayInfo.Current_Command_Center, hostId, appId, throwLicensingErrors, true));
        }
    }
}
