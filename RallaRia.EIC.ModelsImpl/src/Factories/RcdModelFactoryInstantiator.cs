/*
 * Picks a model factory for a card path from its display info, throwing NotSupportedException when
 * no branch matches. CreateModelFactory handles GreenStar2 itself and hands Profile, Static and
 * Link_Card card types to CreateProfileModelFactory, which chooses by display name. Both methods
 * pass the stored host id to the factory they create.
 */
using System;

namespace RallaRia.EIC.ModelsImpl.Factories
{
    public class RcdModelFactoryInstantiator : IRcdModelFactoryInstantiator
    {
        /// <summary>
        /// Profile factories receive this id in both id arguments.
        /// </summary>
        readonly Guid _hostId;

        public RcdModelFactoryInstantiator(Guid hostId)
        {
            _hostId = hostId;
        }

        public IRcdModelFactory CreateModelFactory(string cardPath, Models.DisplayInfo displayInfo)
        {
            // Checked before card model type, so GreenStar2 gets the GS2 factory whatever its card
            // model type.
            if (displayInfo.DisplayName == Models.DisplayName.GreenStar2)
            {
                return GS2ModelFactory.Create(cardPath, _hostId, true);
            }
            if (displayInfo.CardModelType == Models.CardModelType.Profile || displayInfo.CardModelType == Models.CardModelType.Static || displayInfo.CardModelType == Models.CardModelType.Link_Card)
            {
                return CreateProfileModelFactory(cardPath, displayInfo);
            }
            throw new NotSupportedException("No matching display found.");
        }

        public IRcdProfileModelFactory CreateProfileModelFactory(string cardPath, Models.DisplayInfo displayInfo)
        {
            // Example: CommandCenter with a Static card type gets the CommandCenter factory; V2
            // and V3 share GS3, while base 2630 uses GS3B.
            switch (displayInfo.DisplayName)
            {
                case Models.DisplayName.GreenStar3_2630:
                    {
                        return GS3BModelFactory.Create(cardPath, _hostId, _hostId, true); ;
                    }
                case Models.DisplayName.GreenStar3_2630_V2:
                case Models.DisplayName.GreenStar3_2630_V3:
                    {
                        return GS3ModelFactory.Create(cardPath, _hostId, _hostId, true); ;
                    }
                case Models.DisplayName.CommandCenter:
                    {
                        return CommandCenterModelFactory.Create(cardPath, _hostId, _hostId, true);
                    }
                // A direct call with GreenStar2 also throws here.
                default: throw new NotSupportedException("No matching display found");
            }
        }
    }
}
