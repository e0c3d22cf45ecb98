/*
 * Checks the out-of-box types a GS2 factory gives for a fresh RCD folder. The planter implement
 * type and the no-till tillage instance must have fixed IDs, and the lists must agree with the
 * single lookups.
 */
using System;
using System.IO;
using System.Linq;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.ModelsImpl.Factories;
using Xunit;

namespace RallaRia.Tests.RcdOutOfBox
{
    public class RcdOutOfBoxTests
    {
        [Fact]
        public void Factory_GivesTheOutOfBoxTypesOfTheShippedSetup()
        {
            string rcd = Path.Combine(Path.GetTempPath(), "oob_" + Guid.NewGuid().ToString("N"), "RCD");
            Directory.CreateDirectory(rcd);
            try
            {
                GS2ModelFactory factory = GS2ModelFactory.Create(rcd, Guid.NewGuid());

                // The exact IDs are asserted, so these out-of-box entries must keep the same IDs
                // on every factory.
                Assert.Equal(new Guid("f786c5c1-969d-45b6-8719-f2fba4ce1c53"), factory.CreateOutOfBoxImplementType(ImplementType.Planter).ID);
                Assert.Equal(new Guid("6c55529d-5b4d-4e3e-b986-18cebf54f4d6"), factory.CreateOutOfBoxTillageTypeInstance(TillageType.NoTill).ID);

                // A list holds the entries the tables map and skips the enum members they don't.
                var implementTypes = factory.CreateOutOfBoxImplementTypes().Select(t => t.ID).ToList();
                Assert.Contains(factory.CreateOutOfBoxImplementType(ImplementType.Planter).ID, implementTypes);
                Assert.Throws<NotSupportedException>(() => factory.CreateOutOfBoxImplementType(ImplementType.AirCart));
                // The count is pinned at 33, so adding or dropping a mapped implement type changes
                // this test.
                Assert.Equal(33, implementTypes.Count);
                Assert.Contains(factory.CreateOutOfBoxTillageType(true).Instances, i => i.ID == factory.CreateOutOfBoxTillageTypeInstance(TillageType.NoTill).ID);
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(rcd), true);
            }
        }
    }
}
