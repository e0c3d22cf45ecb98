/*
 * Looks up validation message strings by resource key, and returns the key itself when
 * ResourceManager has no entry for it.
 */
using System.Runtime.CompilerServices;
internal partial class Strings
{
	// Refer to the CertifiedName class in Domain Layer
	internal static string RequiredDataException
	{
		get	{	return GetResourceString("RequiredDataException");	}
	}
	
	internal static string InvalidSerialNumber
	{
		get	{	return GetResourceString("InvalidSerialNumber");	}
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)] 
	private static string GetResourceString(string stringKey)
	{
		string result = null;
		result = ResourceManager.GetString(stringKey);
		// A missing entry yields the key name, so callers never receive null.
		if ((result == null))
		{
			result = stringKey;
		}
		return result;
	}
}
