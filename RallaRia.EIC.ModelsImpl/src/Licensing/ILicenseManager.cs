/*
 * Exposes initialization state and licensed features; Initialize takes an application Guid.
 */
using System;
namespace RallaRia.EIC.ModelsImpl.Licensing
{
	public interface ILicenseManager
	{
		bool IsInitialized
		{
			get;
		}

		LicensedFeatures Features
		{
			get;
		}

		void Initialize(Guid appID, bool throwErrors);
	}
}
