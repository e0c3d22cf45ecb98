/*
 * Holds a version as major and minor strings plus a display string, and compares two versions
 * numerically. Major and minor are parsed with Convert.ToInt32 only at compare time, so a part
 * that is not a whole number yields UnsupportedVerisonTypeError rather than an exception. The
 * static methods do the work, and the instance methods pass this as the supported version. A
 * separate static method looks in the Windows registry under LocalMachine for the install folder
 * of a product whose recorded version is 1.5.
 */
using System;
using System.IO;
using RallaRia.Exceptions;

namespace RallaRia.Utilities
{
	[Serializable]
	public class Version
	{
		string _major = string.Empty;
		string _minor = string.Empty;
		string _version = string.Empty;

		public Version( string majorVersion, string minorVersion )
		{
			if( majorVersion == null || majorVersion.Length == 0 )
			{
				ExceptionManager.Throw( new ArgumentNullException( "majorVersion" ) );
			}
			if( minorVersion == null || minorVersion.Length == 0 )
			{
				ExceptionManager.Throw( new ArgumentNullException( "minorVersion" ) );
			}
			_major = majorVersion;
			_minor = minorVersion;
			// FileVersion is built by applying the Strings.VersionFormat format string to major
			// and minor.
			_version = string.Format( Strings.VersionFormat, _major, _minor );
		}

		public Version( string version )
		{
			if( version == null || version.Length == 0 )
			{
				ExceptionManager.Throw( new ArgumentNullException( "version" ) );
			}
			// Major is the text before the first dot and Minor everything after it, so 1.2.3 gives
			// Minor 2.3, which later fails to parse. Without a dot, only FileVersion is set.
			if( version.IndexOf( '.' ) != -1 )
			{
				_major = version.Substring( 0, version.IndexOf( '.' ) );
				_minor = version.Substring( _major.Length + 1 );
				_version = version;
			}
			else
			{
				_version = version;
			}
		}

		public string FileVersion
		{
			get{return _version;}
			set{_version = value;}
		}
		public string Major
		{
			get{return _major;}
			set{_major = value;}
		}
		public string Minor
		{
			get{return _minor;}
			set{_minor = value;}
		}

		public VersionCompatibility DetermineVersionCompatibility( Version resourceVersion )
		{
			return DetermineVersionCompatibility( this, resourceVersion );
		}

		public static VersionCompatibility DetermineVersionCompatibility( Version supportedVersion, Version resourceVersion )
		{
			VersionCompatibility compatibility;
			try
			{
				int supportedMajor = Convert.ToInt32( supportedVersion.Major );
				int supportedMinor = Convert.ToInt32( supportedVersion.Minor );
				int resourceMajor = Convert.ToInt32( resourceVersion.Major );
				int resourceMinor = Convert.ToInt32( resourceVersion.Minor );
				// Major decides first, and minor only on a tie. Supported 2.1 is Compatible with
				// resource 1.9, Incompatible with 3.0 and PartiallyCompatible with 2.3.
				if( supportedMajor > resourceMajor )
				{
					compatibility = VersionCompatibility.Compatible;
				}
				else if( supportedMajor < resourceMajor )
				{
					compatibility = VersionCompatibility.Incompatible;
				}
				else if( supportedMinor > resourceMinor )
				{
					compatibility = VersionCompatibility.Compatible;
				}
				else if( supportedMinor < resourceMinor )
				{
					compatibility = VersionCompatibility.PartiallyCompatible;
				}
				else
				{
					compatibility = VersionCompatibility.SameVersion;
				}
			}
			catch( FormatException )
			{
				compatibility = VersionCompatibility.UnsupportedVerisonTypeError;
			}
			catch( OverflowException )
			{
				compatibility = VersionCompatibility.UnsupportedVerisonTypeError;
			}
			return compatibility;
		}

		public static bool IsCompatible( Version supportedVersion, Version resourceVersion )
		{
			// Any result other than the three listed, including Incompatible and the parse error
			// value, leaves false.
			bool result = false;
			VersionCompatibility compatibility = DetermineVersionCompatibility( supportedVersion, resourceVersion );
			switch( compatibility )
			{
				case VersionCompatibility.SameVersion:
				case VersionCompatibility.Compatible:
				case VersionCompatibility.PartiallyCompatible:
					result = true;
					break;
			}

			return result;
		}

		public bool IsCompatible( Version resourceVersion )
		{
			return IsCompatible( this, resourceVersion );
		}

		public override string ToString()
		{
			return FileVersion;
		}


		/// <summary>
		/// Gets the install path for Apex 1.5.
		/// </summary>
		/// <returns>
		///		The Apex 1.5 install path if installed on this machine or empty string if Apex 1.5 is not installed.
		///	</returns>
		public static string GetApex15InstallPath()
		{
			string installPath = string.Empty;
			// If the key is missing, an empty string is returned.
			Microsoft.Win32.RegistryKey productKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( @"SOFTWARE\RallaRia AMS" );
			if( productKey != null )
			{
				object path = productKey.GetValue( "InstallPath" );

				// Check for Apex 1.5
				object productVersion = productKey.GetValue( "ProductVersion" );
				bool apex15Installed = false;
				if( productVersion is string )
				{
					// Check for 1.2 or 1.5
					string[] versionNumbers = productVersion.ToString().Split( '.' );
					// Only the first two dot-separated parts count, so 1.5.3 matches while 1.50 or
					// a single-part value does not.
					if( versionNumbers.Length >= 2 )
					{
						string version = versionNumbers[ 0 ] + "." + versionNumbers[ 1 ];
						apex15Installed = version == "1.5";
					}
				}

				if( apex15Installed )
				{
					// The registry path is used only if it names an existing folder, with a fixed
					// subfolder appended. Otherwise each logical drive's Program Files folder is
					// checked, and the first match wins.
					if( path is string && Directory.Exists( path as string ) )
					{
						installPath = path as string;
						installPath = Path.Combine( installPath, "Apex" );
					}
					else
					{
						// Search all drives for Apex
						string[] drives = Directory.GetLogicalDrives();
						foreach( string drive in drives )
						{
							string programFilesPath = drive + "Program Files";
							if( Directory.Exists( Path.Combine( programFilesPath, @"Greenstar\Apex" ) ) )
							{
								installPath = Path.Combine( programFilesPath, @"Greenstar\Apex" );
								break;
							}
						}
					}
				}
			}
			return installPath;
		}
	}
}
