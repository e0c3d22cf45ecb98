/*
 * Answers flag questions about an OperationType value by masking it. Each category test
 * (application, harvest, seeding, tillage, surface water management, other) and each specifier
 * test (by mass, by volume, by rate, combine, cotton, SPFH) is true when every bit of that named
 * flag is present in the value. Each compound test requires both its category test and its
 * specifier test to pass.
 */
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;

namespace RallaRia.EIC.Models.RCD.Enums
{
	public static class OperationTypeHelper
	{
		public static bool IsApplicationOp(OperationType ot)
		{
			// Comparing the masked value with the flag itself requires all of the flag's bits to
			// be set, not just one of them. The other single-flag tests in this class follow the
			// same rule.
			return (ot & OperationType.Application) == OperationType.Application;
		}

		public static bool IsApplicationByMassOp(OperationType ot)
		{
			// The two halves are checked separately, so a value that also carries ByVolume still
			// passes here. The by-mass and by-volume tests are therefore not mutually exclusive.
			return IsApplicationOp(ot) && IsByMassSpecifier(ot);
		}

		public static bool IsApplicationByVolumeOp(OperationType ot)
		{
			return IsApplicationOp(ot) && IsByVolumeSpecifier(ot);
		}

		public static bool IsHarvestOp(OperationType ot)
		{
			return (ot & OperationType.Harvest) == OperationType.Harvest;
		}

		public static bool IsHarvestCombineOp(OperationType ot)
		{
			return IsHarvestOp(ot) && IsCombineSpecifier(ot);
		}

		public static bool IsHarvestCottonOp(OperationType ot)
		{
			return IsHarvestOp(ot) && IsCottonSpecifier(ot);
		}

		public static bool IsHarvestSPFHOp(OperationType ot)
		{
			return IsHarvestOp(ot) && IsSPFHSpecifier(ot);
		}

		public static bool IsSeedingOp(OperationType ot)
		{
			return (ot & OperationType.Seeding) == OperationType.Seeding;
		}

		public static bool IsSeedingByMassOp(OperationType ot)
		{
			return IsSeedingOp(ot) && IsByMassSpecifier(ot);
		}

		public static bool IsSeedingByRateOp(OperationType ot)
		{
			return IsSeedingOp(ot) && IsByRateSpecifier(ot);
		}

		public static bool IsTillageOp(OperationType ot)
		{
			return (ot & OperationType.Tillage) == OperationType.Tillage;
		}

		public static bool IsSurfaceWaterManagementOp(OperationType ot)
		{
			return (ot & OperationType.SurfaceWaterManagement) == OperationType.SurfaceWaterManagement;
		}

		public static bool IsOtherOp(OperationType ot)
		{
			return (ot & OperationType.Other) == OperationType.Other;
		}

		/// <summary>
		/// Specifier tests ignore the category bits, so they return true for any operation value
		/// that carries the specifier.
		/// </summary>
		public static bool IsByMassSpecifier(OperationType ot)
		{
			return (ot & OperationType.ByMass) == OperationType.ByMass;
		}

		public static bool IsByVolumeSpecifier(OperationType ot)
		{
			return (ot & OperationType.ByVolume) == OperationType.ByVolume;
		}

		public static bool IsByRateSpecifier(OperationType ot)
		{
			return (ot & OperationType.ByRate) == OperationType.ByRate;
		}

		public static bool IsCombineSpecifier(OperationType ot)
		{
			return (ot & OperationType.Combine) == OperationType.Combine;
		}

		public static bool IsCottonSpecifier(OperationType ot)
		{
			return (ot & OperationType.Cotton) == OperationType.Cotton;
		}

		public static bool IsSPFHSpecifier(OperationType ot)
		{
			return (ot & OperationType.SPFH) == OperationType.SPFH;
		}
	}
}
