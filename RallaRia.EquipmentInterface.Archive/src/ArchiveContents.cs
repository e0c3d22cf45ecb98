using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security;
using Xceed.Zip;
using RallaRia.Utilities;
using Xceed.FileSystem;

namespace RallaRia.EquipmentInterface.Archive
{

  /// <summary>
  /// Describes the type of Contents or payload of an entry.
  /// </summary>
  /// <remarks>
  /// A DirectoryInfo of assets, or a collection of FileInfo
  /// </remarks>
  [UnionTypeAllowed( typeof( DirectoryInfo ) )]
  [UnionTypeAllowed( typeof( FileInfo[] ) )]
  public class ArchiveContents : UnionType
  {
    private bool _crcCalculated = false;
    private long _crc = -1;

    private ZipArchive _zipArchive;
    private IArchiveEntry _archiveEntry;


    /// <summary>
    /// Returns the CRC of the Archive Contents
    /// </summary>
    public long CRC
    {
      get
      {
        // The first read packs everything into a temp file, so it costs a full compression.
        if ( !_crcCalculated )
        {
          CalculateCRC();
        }
        return _crc;
      }
    }

    /// <summary>
    /// Provides the full name for the contents provided.
    /// </summary>
    public string FullFileName
    {
      get
      {
        string fullFileName = string.Empty;

        if (DataElement is FileInfo[])
        {
          FileInfo[] fileList = (FileInfo[]) DataElement;

          if (fileList.Length > 0)
          {
            fullFileName = fileList[0].FullName;
          }
        }
        else if (DataElement is DirectoryInfo)
        {
          DirectoryInfo di = (DirectoryInfo)DataElement;
          fullFileName = di.FullName;
        }
        return fullFileName;
      }
    }

    #region Construction

    /// <summary>
    /// Constructs an ArchiveContents instance for a collection of FileInfos
    /// </summary>
    public ArchiveContents( IArchiveEntry archiveEntry, FileInfo[] files )
    {
      ParamUtils.AuditObjectNull( "ArchiveEntry Parent", archiveEntry );
      ParamUtils.AuditObjectNull( "ArchiveContent Files", files );
      // Both constructors set the license key before any Xceed object is created.
      Initialize();
      _archiveEntry = archiveEntry;
      DataElement = files;

    }

    /// <summary>
    /// Constructs an ArchiveContents instance for a FileInfo collection.
    /// </summary>
    public ArchiveContents( IArchiveEntry archiveEntry, DirectoryInfo directory )
    {
      ParamUtils.AuditObjectNull( "ArchiveEntry Parent", archiveEntry );
      ParamUtils.AuditObjectNull( "Archive Directory", directory );
      Initialize();
      _archiveEntry = archiveEntry;
      DataElement = directory;

    }

    #endregion

    #region Methods

    /// <summary>
    /// Constructs a (probably) unique file name to use when packing this file.
    /// </summary>
    public string ConstructFileName( string path )
    {
      string filename;

      // we are just using the name of the parent entry.  The path is not used here.
      if ( _archiveEntry.EntryId != Guid.Empty )
      {
        // Uses "D" format (no braces), unlike the manifest's "B". The same id always gives the
        // same name; an empty id gives a new random name on each call.
        filename = _archiveEntry.EntryId.ToString( "D", CultureInfo.InvariantCulture ) + ".zip";
      }
      else
      {
        filename = Guid.NewGuid().ToString( "D", CultureInfo.InvariantCulture ) + ".zip";
      }
      return filename;
    }

    /// <summary>
    /// Packages the archive item.
    /// </summary>
    public void Pack( string zipFilePath )
    {
      DiskFile mainZipFile = new DiskFile( zipFilePath );
      _zipArchive = new ZipArchive( mainZipFile );

      var password = "<ARCHIVE_PASSWORD>";

      _zipArchive.DefaultDecryptionPassword = password;
      _zipArchive.DefaultEncryptionPassword = password;

      if ( DataElement is FileInfo[] )
      {
        // The CRC is the sum of each file's CRC-32, so file order does not matter: CRCs 5 and 7
        // give 12.
        _crc = 0;
        FileInfo[] fileList = (FileInfo[])DataElement;
        foreach ( FileInfo fi in fileList )
        {
          DiskFile sourceFile = new DiskFile( fi.FullName );

          // update
          _zipArchive.BeginUpdate();
          sourceFile.CopyTo( _zipArchive, true );
          _zipArchive.EndUpdate();

          // Looked up by bare name, which is where CopyTo to the archive placed it.
          var zippedFile = new ZippedFile(mainZipFile, sourceFile.Name);
          _crc += zippedFile.Crc32;
        }
      }
      else if ( DataElement is DirectoryInfo )
      {
        _crc = 0;
        _zipArchive.BeginUpdate();
        DirectoryInfo root = DataElement as DirectoryInfo;
        var zippedCopies = new List<AbstractFile>();
        ProcessDirectory( _zipArchive, zippedCopies, root );
        _zipArchive.EndUpdate();

        // The CRCs are read once the update is written, by the copies' names in the zip.
        foreach ( AbstractFile zippedCopy in zippedCopies )
        {
          var zippedFile = new ZippedFile(mainZipFile, zippedCopy.FullName);
          _crc += zippedFile.Crc32;
        }
      }
      // This is set for any DataElement; for other types _crc keeps its previous value, -1 at
      // first.
      _crcCalculated = true;

    }

    /// <summary>
    /// Extracts the contents of the archive item.
    /// </summary>
    public void UnPack( string path )
    {
    }

    /// <summary>
    /// Removes the file or folder from disk.
    /// </summary>
    public void RemoveFromDisk()
    {
      try
      {
        // IO, security and access errors are swallowed, so some files may remain.
        if ( DataElement is FileInfo[] )
        {
          FileInfo[] fileList = (FileInfo[])DataElement;
          foreach ( FileInfo fi in fileList )
          {
            if ( fi.Exists )
            {
              fi.Delete();
            }
          }
        }
        else if ( DataElement is DirectoryInfo )
        {
          DirectoryInfo di = (DirectoryInfo)DataElement;
          if ( di.Exists )
          {
            //recursively goes through and deletes the entire contents as well as directory
            di.Delete( true );
          }
        }
      }
      catch ( SecurityException )
      {
      }
      catch ( IOException )
      {
      }
      catch ( UnauthorizedAccessException )
      {
      }
    }
    #endregion

    #region Helper Methods

    private static void Initialize()
    {
      // Pre-Initialization.
      Licenser.LicenseKey = "<XCEED_LICENSE_KEY>";
    }

    private void CalculateCRC()
    {
      string workPath = Path.GetTempPath();
      if ( !Directory.Exists( workPath ) )
      {
        workPath = Environment.GetFolderPath( Environment.SpecialFolder.Personal );
      }

      // A random name keeps concurrent calls from sharing a temp file. Pack leaves _zipArchive
      // pointing at this file.
      string tempName = Path.Combine( workPath, Guid.NewGuid().ToString( "D" ) + ".tmp" );

      // call package for a random name to calculat the crc and file size
      Pack( tempName );
      //crcCalculated is set to true in the Pack function

      // make sure the temp is deleted after we are done
      if ( File.Exists( tempName ) )
      {
        File.Delete( tempName );
      }
    }


    /// <summary>
    /// Recursively puts items in a folder into the archive
    /// </summary>
    /// <param name="myZip">The zip archive we will be packing too</param>
    /// <param name="zippedCopies">Receives the copies made in the zip</param>
    /// <param name="directory">The current directory being packed</param>
    private void ProcessDirectory( ZipArchive myZip, List<AbstractFile> zippedCopies, DirectoryInfo directory )
    {
      // The zip folder is named after the full directory path; unpacking keeps only its last
      // folder.
      AbstractFolder folder = myZip.CreateFolder( directory.FullName );

      // For each file in the directory we copy the file into the zip.
      foreach ( FileInfo fi in directory.GetFiles() )
      {
        DiskFile sourceFile = new DiskFile( fi.FullName );
        zippedCopies.Add( sourceFile.CopyTo( folder, true ) );
      }

      // For each sub directory we repeat our self to add all the files into the zip.
      foreach ( DirectoryInfo subDirectory in directory.GetDirectories() )
      {
        ProcessDirectory( myZip, zippedCopies, subDirectory );
      }
    }

    #endregion
  }

}
