/*
 * Checks that licensed features gate model setters and that a LicenseManager without a licence
 * grants nothing. The default feature set makes the Jobs and JobNotes setters throw
 * LicenseFeatureRestrictedException, while a set built with every flag false lets them through.
 * The manager test then calls Initialize with each value of its flag.
 */
using System;
using System.Collections.Generic;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;
using RallaRia.EIC.ModelsImpl.Licensing;
using Xunit;

namespace RallaRia.Tests.ModelsImplCore
{
    public class CoreLicensingTests
    {
        [Fact]
        public void RestrictedFeatures_RefuseJobsAndContractorDoc_OpenFeaturesAllowThem()
        {
            LicensedFeatures restricted = LicensedFeatures.CreateDefaultFeatureSet();
            // With all eight flags false nothing is restricted, the opposite of the default set.
            LicensedFeatures open = new LicensedFeatures(false, false, false, false, false, false, false, false);

            SetupType locked = new SetupType(restricted, DisplayInfo.Current_GS2_2600);
            Assert.Throws<LicenseFeatureRestrictedException>(() => locked.Jobs = new List<IJob>());
            Assert.Throws<LicenseFeatureRestrictedException>(() => new JobType(Guid.NewGuid(), Guid.NewGuid(), restricted).JobNotes = new List<IJobNote>());

            SetupType unlocked = new SetupType(open, DisplayInfo.Current_GS2_2600);
            unlocked.Jobs = new List<IJob>();
            new JobType(Guid.NewGuid(), Guid.NewGuid(), open).JobNotes = new List<IJobNote>();
            Assert.Empty(unlocked.Jobs);
        }

        [Fact]
        public void LicenseManager_WithoutLicence_RefusesAndGrantsNothing()
        {
            LicenseManager manager = new LicenseManager();
            Assert.Throws<System.ComponentModel.LicenseException>(() => manager.Initialize(Guid.NewGuid(), true));

            // After the refused call, the same manager still initializes with the flag false, and
            // every feature checked below is then restricted.
            manager.Initialize(Guid.NewGuid(), false);
            Assert.True(manager.IsInitialized);
            Assert.True(manager.Features.JobsRestricted && manager.Features.WriteGuidanceDataRestricted
                && manager.Features.SurfaceWaterManagementRestricted && manager.Features.ContractorDocRestricted);
        }
    }
}
