using System.Runtime.InteropServices;

namespace TorraNor.FODDs.eicFOD
{
	// The class interfaces that the COM classes of this assembly name. The classes expose their
	// members through ClassInterfaceType.AutoDispatch, so each of these is an empty IDispatch
	// interface.

	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _eicYield
	{
	}

	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _eicSetupReader
	{
	}

	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _eicWriter
	{
	}

	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _RCDAppFile
	{
	}

	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _RCDCottonFile
	{
	}
}
