/*
 * Writes a small setup card with the writer and reads it back with the locator, checking names,
 * folders and file contents. The writer's SetupFileType property selects the section that each
 * following Add call goes to. The order of those assignments and calls therefore decides which
 * file and section holds each record. All reading happens after Close.
 */
using System;
using System.IO;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.SaveToCard;
using Xunit;

namespace RallaRia.Tests.SaveToCard
{
    public class SetupDataTests
    {
        [Fact]
        public void WritesNamesThatTheCardReadersFindAndSectionsPerClient()
        {
            string card = Path.Combine(Path.GetTempPath(), "rr006_" + Guid.NewGuid().ToString("N"));
            var writer = new SetupData();
            writer.Open(new SetupDataContext(card, card));
            writer.TextLogging = true;
            writer.LogFileName = "log.txt";
            writer.SetupFileType = SetupFileType.ClientsDescription;
            writer.AddDescription(new DescriptionInfo(10, "Smith Farms"));
            writer.AddClientInfo(new ClientInfo(10, "\\CL00000A"));
            writer.SetupFileType = SetupFileType.Description;
            // After ClientId is set, the sections that follow go to that client's folder, the path
            // given in its client record.
            writer.ClientId = 10;
            writer.SetupFileType = SetupFileType.FarmDescription;
            writer.AddDescription(new DescriptionInfo(3, "North"));
            writer.AddSecondaryDescription(new DescriptionInfo(3, 7, "Back 40"));
            writer.AddFieldArea(new FieldAreaInfo(3, 7, 12.5));
            writer.SetupFileType = SetupFileType.TankMix;
            // TankMix receives no records, yet its header is still written, as the expected
            // "[FieldArea …][TankMix]" text below shows.
            writer.SetupFileType = SetupFileType.Description;
            writer.Close();

            ClientEntity client = new SetupDataLocator(card).LocateClient(10);
            Assert.Equal("Smith Farms", client.Name);
            Assert.Equal(Path.Combine(card, "CL00000A"), client.FileDirectory);
            FarmEntity farm = client.GetFarm(3);
            Assert.Equal("North", farm.Name);
            Assert.Equal("Back 40", farm.GetField(7).Name);

            string setup = File.ReadAllText(Path.Combine(card, "CL00000A", "pfsetup", "setup3_0.gss"));
            // A FieldArea line is tab-separated: the two IDs and the area, as passed to
            // FieldAreaInfo.
            Assert.Contains("[FarmDescription]" + Environment.NewLine + "FieldArea\t3\t7\t12.5" + Environment.NewLine + "[TankMix]", setup);
            Assert.Contains("Client\t10\t\\CL00000A", File.ReadAllText(Path.Combine(card, "pfsetup", "setup3_0.gss")));
            Assert.Contains("Back 40", File.ReadAllText(Path.Combine(card, "log.txt")));
        }
    }
}
