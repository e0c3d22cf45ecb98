using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("TorraNor.FODDs.eicFOD")]
[assembly: AssemblyDescription("GS2 data card plug-ins for the FODM host")]
[assembly: AssemblyProduct("TorraNor.FODDs.eicFOD")]

// The plug-in classes are created by the host through their ProgIds.
[assembly: ComVisible(true)]

// eicYield.Version and eicSetupReader.Version report this version.
[assembly: AssemblyVersion("3.1.0.0")]
[assembly: AssemblyFileVersion("3.1.0.0")]
