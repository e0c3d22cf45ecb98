/*
 * Checks that ModelFactory.GetAppropriateFactory picks a factory type from the name of the card
 * folder it is given. It also checks that a GS2 factory built on an RCD folder reads that folder's
 * files into a card model and makes implement models. Each test makes its own card folder under
 * the system temp path with NewCard and builds the subfolders and files it needs inside. The whole
 * card folder is deleted in finally, so no test sees another's files.
 */
using System;
using System.IO;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.ModelsImpl.Factories;
using Xunit;

namespace RallaRia.Tests.ModelsImplCore
{
    public class CoreFactoryTests
    {
        /// <summary>
        /// Returns a new empty folder whose name ends in a fresh GUID without dashes, so repeated
        /// or parallel runs never share a card.
        /// </summary>
        private static string NewCard()
        {
            string dir = Path.Combine(Path.GetTempPath(), "h12card_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void GetAppropriateFactory_PicksTheFactoryOfEachCardFolder()
        {
            string card = NewCard();
            try
            {
                // The named subfolder is created inside the one card before its factory is
                // requested, because a missing folder throws, as the last assertion shows.
                Func<string, ModelFactory> get = name =>
                {
                    string dir = Path.Combine(card, name);
                    Directory.CreateDirectory(dir);
                    return ModelFactory.GetAppropriateFactory(dir);
                };
                Assert.IsType<CommandCenterModelFactory>(get("Command_Center"));
                Assert.IsType<GS2ModelFactory>(get("RCD"));
                Assert.IsType<GS3BModelFactory>(get("GS2_1800"));
                Assert.IsType<GS3ModelFactory>(get("GS3_2630"));
                Assert.IsType<GSD4ModelFactory>(get("pfdata_card"));
                Assert.Throws<DirectoryNotFoundException>(() => ModelFactory.GetAppropriateFactory(Path.Combine(card, "missing")));
            }
            finally
            {
                Directory.Delete(card, true);
            }
        }

        [Fact]
        public void GS2CardModel_ListsTheStreamsOfTheCardFolder()
        {
            // Only the RCD path is built here: the card folder comes from NewCard, and the RCD
            // folder is created by the CreateDirectory call for the field folder below it.
            string rcd = Path.Combine(NewCard(), "RCD");
            try
            {
                Guid fieldId = Guid.NewGuid();
                Directory.CreateDirectory(Path.Combine(rcd, fieldId.ToString()));
                File.WriteAllText(Path.Combine(rcd, "setup.fds"), "<Setup/>");
                File.WriteAllText(Path.Combine(rcd, "Global.SpatialCatalog"), "<SpatialCatalog/>");
                File.WriteAllText(Path.Combine(Path.Combine(rcd, fieldId.ToString()), "ExportOnly.SpatialCatalog"), "<SpatialCatalog />"); // the ID is the hash of the content

                GS2ModelFactory factory = GS2ModelFactory.Create(rcd, Guid.NewGuid());
                RcdCardModel model = factory.CreateCardModel();
                model.Refresh();

                Assert.Equal(DisplayInfo.Current_GS2_2600, factory.CurrentDisplayInfo);
                Assert.Single(model.GetStreams(TargetStreamType.Setup));
                Assert.Equal(3, model.GetAllStreams().Count);
            }
            finally
            {
                // Deletes the parent of RCD, the card folder from NewCard, so the temp card goes
                // as well.
                Directory.Delete(Path.GetDirectoryName(rcd), true);
            }
        }

        [Fact]
        public void GS2Factory_CreatesAnImplementModelWithItsModelId()
        {
            string rcd = Path.Combine(NewCard(), "RCD");
            try
            {
                Directory.CreateDirectory(rcd);
                GS2ModelFactory factory = GS2ModelFactory.Create(rcd, Guid.NewGuid());
                Assert.Equal(5, factory.CreateImplementModel("Planter 16", 5, factory.CreateImplementType("Planter")).ModelID);
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(rcd), true);
            }
        }
    }
}
