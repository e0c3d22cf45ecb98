using System;
using System.Security;
using System.Reflection;

namespace RallaRia.EquipmentInterface.Domain
{
	public class Restrictions
	{
		

		/// <summary>
		/// Method validates that the calling assembly obtains permissions for Guidance
		/// manual guidance documentation will explain how to purchase this component
		/// for use in your application.
		/// </summary>
		/// <returns>bool</returns>
		public static bool CheckGuidanceRestrictions( Assembly callingAssembly )
		{

			bool shouldThrowException = false;

			// Returns true when the calling assembly's full name lacks the expected public key
			// token, so true means the check failed.
			if( callingAssembly.FullName.IndexOf( "PublicKeyToken=6333d83819f0b032" ) == -1 )
			{
				shouldThrowException = true;
			}

			return shouldThrowException;
		}

	}
}
