/*
 * Licensed features as bit flags that can be combined into one value.
 */
using System;
namespace RallaRia.EIC.ModelsImpl.Licensing
{
	/// <summary>
	/// Each member is a distinct power of two, so ITEC | Jobs equals 129.
	/// </summary>
	[Flags]
	internal enum LicensedFeature
	{
		None = 0,
		ITEC = 1,
		Documentation = 2,
		SurfaceWaterManagement = 4,
		ReadGuidanceData = 8,
		WriteGuidanceData = 16,
		UniversalSwathControlPro = 32,
		ContractorDoc = 64,
		Jobs = 128
	}
}
