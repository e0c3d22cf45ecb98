using System.Reflection;
using RallaRia.EIC.Tools;

//
// General Information about an assembly is controlled through the following
// set of attributes. Change these attributes to modify the information
// associated with an assembly.
//
[assembly: AssemblyTitle("")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("RallaRia.UnitSystem")]
[assembly: AssemblyCopyright("Copyright (c) RallaRia. All rights reserved.")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

//
// Version information is controlled by the VersionInfo.cs file that is generated dynamically
// at buildtime.
//

//
// In order to sign your assembly you must specify a key to use. Refer to the
// Microsoft .NET Framework documentation for more information on assembly signing.
//
// Use the attributes below to control which key is used for signing.
//
// Notes:
//   (*) If no key is specified, the assembly is not signed.
//   (*) KeyName refers to a key that has been installed in the Crypto Service
//       Provider (CSP) on your machine. KeyFile refers to a file which contains
//       a key.
//   (*) If the KeyFile and the KeyName values are both specified, the
//       following processing occurs:
//       (1) If the KeyName can be found in the CSP, that key is used.
//       (2) If the KeyName does not exist and the KeyFile does exist, the key
//           in the KeyFile is installed into the CSP and used.
//   (*) In order to create a KeyFile, you can use the sn.exe (Strong Name)
//       utility.  When specifying the KeyFile, the location of the KeyFile
//       should be relative to the project output directory.
//   (*) Delay Signing is an advanced option - see the Microsoft .NET Framework
//       documentation for more information on this.
//
// The key file is not part of the repository, so the assembly is built unsigned.
//[assembly: AssemblyDelaySign(true)]
//[assembly: AssemblyKeyFile("../Source/key.snk")]
