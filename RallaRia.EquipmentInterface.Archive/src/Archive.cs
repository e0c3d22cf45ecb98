using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Globalization;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;
using System.Diagnostics;
using RallaRia.Diagnostics;
using RallaRia.Exceptions;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.Archive
{
  /// <summary>
  /// Represents an Archive of IArchiveEntries
  /// </summary>
  /// <remarks>
  /// Contains IArchiveEntries (RCD, Prescription Map, Delayed Treatment Map, End User Settings, etc...)
  /// </remarks>
  public class Archive : IDisposable
  {
    private ArchiveStorage _storage;
    private System.IO.FileSystemWatcher _fileWatcher;
    private long _archiveCount = -1;
    private long _archiveSize = -1;
    private string _archivePath = String.Empty;
    private string _manifestPath = String.Empty;
    private readonly object _syncRoot = new object();

    #region PUBLIC PROPERTIES

    /// <summary>
    /// Creates an instance of an Archive using the default location.
    /// </summary>
    /// <remarks>
    /// The default location for the archive is the current working directory + 'Archive'
    /// </remarks>
    public Archive()
    {
      Initialize( String.Empty );
    }

    /// <summary>
    /// Returns the number of entries in the archive.
    /// </summary>
    public Int64 ArchiveCount
    {
      get
      {
        ComputeArchiveCount();
        return _archiveCount;
      }
    }

    /// <summary>
    /// Returns the number of bytes that the archive takes up on disk.
    /// </summary>
    public Int64 ArchiveSize
    {
      get
      {
        // Flushes first so the manifest's own length on disk is current.
        ComputeArchiveSize();
        return _archiveSize;
      }
    }

    /// <summary>
    /// Gets or sets the path to the archive
    /// </summary>
    /// <remarks>
    /// Should not be set after construction of the instance, results in the instance being reinitialized.
    /// </remarks>
    public String ArchivePath
    {
      get
      {
        // if there is no path specified, use the current directory and create an Archive directory
        if ( _archivePath == null || _archivePath.Length == 0 )
        {
          // The fallback is stored, so a later change of working directory does not move the
          // archive.
          _archivePath = Path.Combine( Environment.CurrentDirectory, "Archive" );
        }
        return _archivePath;
      }
      set
      {
        // Initialize flushes to the old path before switching, then loads the manifest found at
        // the new path.
        Initialize( value );
      }
    }

    /// <summary>
    /// Finds an entry in the archive
    /// </summary>
    /// <remarks>
    /// First retrieves entries by the Name.  If no entries are found by Name, but Content is
    /// specified, this method also retrieves entries which match the Content.  If Version
    /// is specified, results are filtered by the Version dates.
    /// </remarks>
    public DefArchiveEntry this[ IArchiveEntry entry ]
    {
      get
      {
        ParamUtils.AuditObjectNull( "ArchiveEntry", entry );
        DefArchiveEntry retVal = null;
        // FindEntry returns a row only for exactly one match.
        DataRow retrievedEntry = FindEntry( entry );
        if ( retrievedEntry is ArchiveStorage.ArchiveEntryRow )
        {
          retVal = Convert( (ArchiveStorage.ArchiveEntryRow)retrievedEntry );
        }
        return retVal;
      }
    }

    /// <summary>
    /// Gets the fully qualified path and file name of the archived zip file for a given ArchiveEntry.
    /// </summary>
    /// <param name="archiveEntry"></param>
    /// <returns></returns>
    public string GetArchiveFileName(IArchiveEntry archiveEntry)
    {
      ParamUtils.AuditObjectNull( "ArchiveEntry", archiveEntry );
      // A file name already on the entry is returned without consulting the manifest.
      string fileName = archiveEntry.EntryFileName;
      if (fileName.Length == 0)
      {
        IArchiveEntry retrivedEntry = this[archiveEntry];
        if (retrivedEntry != null)
        {
          fileName = retrivedEntry.EntryFileName;
        }
        else
        {
          archiveEntry.ConstructFileName(ArchivePath);
          fileName = archiveEntry.EntryFileName;
        }
      }
      return fileName;
    }

    #endregion

    #region PUBLIC METHODS

    /// <summary>
    /// Adds an IArchiveEntry to an archive.
    /// </summary>
    /// <remarks>
    /// Makes a persistent copy of the entry's data and stores it in the archive.  If the item already exists, the 
    /// the copy in the archive is not updated and an exception is thrown.
    /// Use Update to update any changes to an existing Archive copy, Remove to remove copy from the archive.
    /// </remarks>
    public void Add( IArchiveEntry archiveEntry )
    {
      ParamUtils.AuditObjectNull( "ArchiveEntry", archiveEntry );

      // Add only a valid IArchiveEntry
      if ( archiveEntry.IsValid() )
      {
        // if it does not already exist, then add it
        lock ( _syncRoot )
        {
        if ( !Contains( archiveEntry ) )
        {
          // The file name is set before Pack so the row below records it.
          archiveEntry.ConstructFileName( ArchivePath );
          archiveEntry.Pack( ArchivePath );

          // EntryId is stored in "B" format (with braces). FindEntry queries with the same format,
          // so the two must change together.
          _storage.ArchiveEntry.AddArchiveEntryRow( archiveEntry.EntryName,
            archiveEntry.EntryDate, archiveEntry.ContentDate, archiveEntry.EntryType.ToString(),
            archiveEntry.EntryId.ToString( "B", CultureInfo.InvariantCulture ), archiveEntry.CRC, archiveEntry.EntryFileName );

          // Rewrites the whole manifest after every add.
          Flush();
        }
        }
      }
      else
      {
        // Construct exception
        ExceptionManager.Throw( new ApplicationException( String.Format( Strings.InvalidEntryOperation,
          "Add" ) ) );
        Instrumentation.Log( TraceLevel.Error, EntryDetails( archiveEntry ) );
      }
    }

    /// <summary>
    /// Removes an ArchiveEntry from the archive
    /// </summary>
    public void Remove( IArchiveEntry archiveEntry )
    {
      ParamUtils.AuditObjectNull( "ArchiveEntry", archiveEntry );

      // Only the zip file is deleted here. The manifest row is dropped when the watcher reports
      // the deletion, on another thread, so Contains can still see it just afterwards.
      if ( archiveEntry.IsValid() )
      {
        // Find the named entry in the archive
        DataRow entry;
        lock ( _syncRoot )
        {
          entry = FindEntry( archiveEntry );
        }

        // Item in archive was found, remove from archive
        if ( entry != null )
        {
          // Remove file from archive
          File.Delete( Path.Combine( ArchivePath, entry["EntryFileName"] as string ) );
        }
      }
      else
      {
        // Construct exception
        ExceptionManager.Throw( new ApplicationException( String.Format( Strings.InvalidEntryOperation,
          "Remove" ) ) );
        Instrumentation.Log( TraceLevel.Error, EntryDetails( archiveEntry ) );
      }
    }

    /// <summary>
    /// Returns true if the named entry is found in the archive
    /// </summary>
    public bool Contains( IArchiveEntry archiveEntry )
    {
      ParamUtils.AuditObjectNull( "ArchiveEntry", archiveEntry );

      bool retVal = false;
      lock ( _syncRoot )
      {
        if ( FindEntry( archiveEntry ) != null )
        {
          retVal = true;
        }
      }
      return retVal;
    }

    /// <summary>
    /// Removes all contents from the archive
    /// </summary>
    public void RemoveAll()
    {
      // removes the archived ArchiveEntry folders.
      if ( Directory.Exists( ArchivePath ) )
      {
        // Only top-level files, the manifest included, are deleted; subfolders stay.
        foreach ( string f in Directory.GetFiles( ArchivePath ) )
        {
          try
          {
            File.Delete( f );
          }
          catch
          {
            //Its the best we can do.  We're just going to clean up, if
            //the file is locked or whatever we can't remove it.
          }
        }
      }
      if ( _storage != null )
      {
        // The rows are cleared without a Flush; the next Flush writes an empty manifest.
        _storage.RejectChanges();
        _storage.Clear();
      }
    }

    /// <summary>
    /// Unpacks the contents of the archived entry.
    /// </summary>
    public void UnpackArchiveContents( IArchiveEntry entry, string unzipPath )
    {
      ParamUtils.AuditObjectNull( "ArchiveEntry", entry );
      ParamUtils.AuditObjectNull( "unzipPath", unzipPath );
      // Null when the entry is missing or ambiguous; unzipPath is still created.
      DefArchiveEntry archiveEntry = this[entry];

      var password = "<ARCHIVE_PASSWORD>";

      if ( !Directory.Exists( unzipPath ) )
      {
        Directory.CreateDirectory( unzipPath );
      }

      // verify the existence of the item in the archive
      if ( archiveEntry != null && File.Exists( Path.Combine( ArchivePath, archiveEntry.EntryFileName ) ) )
      {
        string packedArchivePath = Path.Combine( ArchivePath, archiveEntry.EntryFileName );

        var unzippedFileInfos = new List<FileInfo>();

        using (var input = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(File.OpenRead(packedArchivePath)))
        {
          // This must equal the password ArchiveContents.Pack encrypts with.
          input.Password = password;

          ZipEntry entryZip;
          while ((entryZip = input.GetNextEntry()) != null)
          {

            string directoryName = Path.GetDirectoryName(entryZip.Name);
            string fileName = Path.GetFileName(entryZip.Name);
            // Folder entries have an empty file name and write nothing.
            if (fileName != null &&
                fileName.Length > 0)
            {
              // Zip folder paths are flattened here: only the last folder is kept, and only when
              // it parses as a GUID. "Work\RCD\a.dat" lands in unzipPath\a.dat, while
              // "Work\<guid>\a.dat" lands in unzipPath\<guid>\a.dat.
              string combinedPath = GetCombinedPath(directoryName, unzipPath);

              // File.Create overwrites an existing file, so entries with the same file name in
              // different folders end up as one file, with the last one winning.
              using (Stream output = File.Create(Path.Combine(combinedPath, fileName)))
              {
                try
                {

                  var buffer = new byte[2048];
                  int count;
                  // Read returns 0 at the end of the current zip entry, not of the whole stream.
                  while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
                  {
                    output.Write(buffer, 0, count);
                  }

                  var fi = new FileInfo(((FileStream)output).Name);
                  unzippedFileInfos.Add(fi);
                }
                catch (ArgumentOutOfRangeException)
                {
                }
              }
            }
          }
        }

        if (unzippedFileInfos.Count > 0)
        {
          // The files are attached to the caller's entry, and only if it has no contents yet.
          if (entry.EntryContents == null)
          {
            entry.EntryContents = new ArchiveContents(entry, unzippedFileInfos.ToArray());
          }
        }
      }
    }

    /// <summary>
    /// Unpacks the contents of the archive
    /// </summary>
    public void UnpackArchivedEntries( string unpackLocation )
    {
      ParamUtils.AuditStringEmpty( "unpackLocation", unpackLocation );

      if (!Directory.Exists(unpackLocation))
      {
        Directory.CreateDirectory(unpackLocation);
      }

      // One failing row is logged and the others are still unpacked.
      foreach ( DataRow row in _storage.Tables["ArchiveEntry"].Rows )
      {
        try
        {
          var archiveEntry = Convert((ArchiveStorage.ArchiveEntryRow) row);
          UnpackArchiveContents(archiveEntry, unpackLocation);
        }
        catch (Exception ex)
        {
          // only log the exception and continue.
          Instrumentation.LogException( ex, TraceLevel.Error );
        }
      }

    }

    /// <summary>
    /// Returns a collection representing the current contents of the archive.
    /// </summary>
    public List<IArchiveEntry> GetArchiveContents()
    {
      var retVal = new List<IArchiveEntry>();
      foreach ( DataRow row in _storage.Tables["ArchiveEntry"].Rows )
      {
        // Each call builds new objects; editing them does not change the manifest.
        retVal.Add( (IArchiveEntry)Convert( (ArchiveStorage.ArchiveEntryRow)row ) );
      }
      return retVal;
    }

    #endregion

    #region PRIVATE HELPER METHODS

    private void Initialize( string archivePath )
    {
      // Pending rows are written to the current manifest before the storage is replaced.
      if ( _storage != null )
      {
        Flush();
      }

      _storage = new ArchiveStorage();

      _archivePath = archivePath;
      // Reading ArchivePath here turns an empty path into the default one and stores it.
      _manifestPath = Path.Combine(ArchivePath, "ArchiveManifest.xml");

      // A missing manifest means an empty archive. The folder itself is first created by Flush.
      if ( File.Exists( _manifestPath ) )
      {
        _storage.ReadXml( _manifestPath );
      }
      // setup a file watcher to detect changes to the archive
      SetupWatcher();
    }

    /// <summary>
    /// Flushes the archive storage to disk
    /// </summary>
    private void Flush()
    {
      if ( !Directory.Exists( _archivePath ) )
      {
        Directory.CreateDirectory( _archivePath );
      }

      // Because changes are accepted on every flush, RejectChanges in RemoveAll only undoes edits
      // made since the last flush.
      _storage.AcceptChanges();
      _storage.WriteXml( _manifestPath );
    }

    private void ComputeArchiveSize()
    {
      Flush();
      // Counts every top-level file in the folder, including the manifest; subfolders are not
      // counted.
      _archiveSize = 0;
      // work through the files to tally the total size
      var di = new DirectoryInfo( ArchivePath );
      foreach ( FileInfo fi in di.GetFiles() )
      {
        _archiveSize += fi.Length;
      }
    }

    private void ComputeArchiveCount()
    {
      Flush();
      _archiveCount = 0;
      if ( _storage != null )
      {
        // Counts manifest rows, not zip files on disk.
        _archiveCount = _storage.Tables["ArchiveEntry"].Rows.Count;
      }
    }

    /// <summary>
    /// Helper method that provides entry details
    /// </summary>
    private static string EntryDetails( IArchiveEntry archiveEntry )
    {
      StringBuilder builder = new StringBuilder( 100 );

      if ( archiveEntry.EntryName.Length > 0 )
      {
        builder.AppendFormat( CultureInfo.InvariantCulture, "EntryName: {0}\r\n", archiveEntry.EntryName );
      }
      else
      {
        builder.Append( "EntryName: InvalidEntryName (string.Empty)\r\n" );
      }

      if ( archiveEntry.EntryType != EntryType.None )
      {
        builder.AppendFormat( CultureInfo.InvariantCulture, "EntryType: {0}\r\n", archiveEntry.EntryType );
      }
      else
      {
        builder.Append( "EntryType: InvalidEntryType (EntryType.None)\r\n" );
      }

      // DateTime(1,1,1) is the default value and is reported as unset.
      if ( !DateTime.Equals( archiveEntry.ContentDate, new DateTime( 1, 1, 1 ) ) )
      {
        builder.AppendFormat( CultureInfo.InvariantCulture, "ContentDate: {0}\r\n", archiveEntry.ContentDate.ToString( "yyyy-MM-ddTHH:mm:ss.fzzz", DateTimeFormatInfo.InvariantInfo ) );
      }
      else
      {
        builder.Append( "ContentDate: InvalidContentDate (DateTime(1,1,1))\r\n" );
      }

      if ( !DateTime.Equals( archiveEntry.EntryDate, new DateTime( 1, 1, 1 ) ) )
      {
        builder.AppendFormat( CultureInfo.InvariantCulture, "EntryDate: {0}\r\n", archiveEntry.EntryDate.ToString( "yyyy-MM-ddTHH:mm:ss.fzzz", DateTimeFormatInfo.InvariantInfo ) );
      }
      else
      {
        builder.Append( "EntryDate: InvalidEntryDate (DateTime(1,1,1))\r\n" );
      }

      if ( archiveEntry.EntryContents == null )
      {
        builder.Append( "EntryContents: InvalidEntryContents (EntryContents is Null)\r\n" );
      }
      else
      {
        if ( archiveEntry.EntryContents.DataElement == null )
        {
          builder.Append( "EntryContents: InvalidEntryContents (EntryContents.DataElement is Null)\r\n" );
        }
        else
        {
          if ( archiveEntry.EntryContents.DataElement is DirectoryInfo )
          {
            DirectoryInfo contents = (DirectoryInfo)archiveEntry.EntryContents.DataElement;
            if ( !contents.Exists )
            {
              builder.AppendFormat( CultureInfo.InvariantCulture, "EntryContents: InvalidEntryContents (Directory does not exist: {0})\r\n", contents.FullName );
            }
            else
            {
              builder.AppendFormat( CultureInfo.InvariantCulture, "EntryContents: Directory specified: {0})\r\n", contents.FullName );
            }
          }
          else
          {
            if ( archiveEntry.EntryContents.DataElement is FileInfo[] )
            {
              foreach ( FileInfo file in (FileInfo[])archiveEntry.EntryContents.DataElement )
              {
                if ( !file.Exists )
                {
                  builder.AppendFormat( CultureInfo.InvariantCulture, "EntryContents: InvalidEntryContents (File does not exist: {0})\r\n", file.FullName );
                }
                else
                {
                  builder.AppendFormat( CultureInfo.InvariantCulture, "EntryContents: File specified: {0})\r\n", file.FullName );
                }
              }
            }
          }
        }
      }

      return builder.ToString();
    }

    /// <summary>
    /// Finds a named archive entry.
    /// </summary>
    private DataRow FindEntry( IArchiveEntry archiveEntry )
    {
      DataRow[] retVal;
      // A non-empty EntryId decides the lookup alone; name, date and type are then ignored.
      if ( archiveEntry.EntryId != Guid.Empty )
      {
        string queryByID = string.Format( CultureInfo.InvariantCulture, "EntryId = '{0}'", archiveEntry.EntryId.ToString( "B", CultureInfo.InvariantCulture ) );
        retVal = _storage.Tables["ArchiveEntry"].Select( queryByID );
      }
      else
      {
        string name = archiveEntry.EntryName;
        // Doubles single quotes for the filter literal, so O'Hara becomes O''Hara.
        Regex replacer = new Regex("\\'", RegexOptions.IgnoreCase);
        string escapedName = replacer.Replace(name, "''");
        // ContentDate is written with all seven fraction digits and the offset, so only an exact
        // timestamp matches.
        string queryByContent = string.Format( CultureInfo.InvariantCulture, "[EntryName] = '{0}' AND [ContentDate] = #{1}# AND [EntryType] = '{2}'", escapedName, archiveEntry.ContentDate.ToString( "yyyy-MM-ddTHH:mm:ss.fffffffzzz", DateTimeFormatInfo.InvariantInfo ), archiveEntry.EntryType );
        retVal = _storage.Tables["ArchiveEntry"].Select( queryByContent );

        // If name, date and type find nothing, this falls back to CRC and type plus the part of
        // the name before its last comma.
        if ( retVal.Length == 0 )
        {
          //strip off the date from the name in case it doesn't have the proper last modified date.
          int index = escapedName.LastIndexOf(',');
          // "North,123" gives "North". With no comma, or a comma at position 0, both this and the
          // stored prefix are empty, so every CRC and type match survives.
          string strippedName = index > 0 ? escapedName.Substring(0, index) : String.Empty;

          string queryByCRC = String.Format(CultureInfo.InvariantCulture, "[EntryCRC] = {0} AND [EntryType] = '{1}'",
                                             archiveEntry.CRC, archiveEntry.EntryType);
          retVal = _storage.Tables["ArchiveEntry"].Select(queryByCRC);
          var items = new List<DataRow>(retVal);
          // Walks backwards so that removing an item does not skip the next one.
          for (int i = items.Count - 1; i >= 0; i--)
          {
            DataRow dr = items[i];
            // The stored name is cut at the probe's comma position. A stored name shorter than
            // index does not match.
            string storedName = (String) dr["EntryName"];
            string archiveName = index > 0 ? (storedName.Length >= index ? storedName.Substring(0, index) : null) : String.Empty;
            if (String.Compare(strippedName, archiveName, StringComparison.InvariantCulture) != 0)
            {
              items.Remove(dr);
            }
          }

          retVal = items.ToArray();
          items.Clear();
        }
      }

      // Several matches return null, exactly like no match, so Contains and Add treat an ambiguous
      // entry as absent.
      if ( retVal.Length == 1 )
      {
        return retVal[0];
      }
      return null;
    }

    /// <summary>
    /// Finds a named archive entry.
    /// </summary>
    private DataRow FindEntry( string query )
    {
      //retrieves the Entry with the specified name
      DataRow[] retVal = _storage.Tables["ArchiveEntry"].Select( query );
      if ( retVal.Length == 1 )
      {
        return retVal[0];
      }
      return null;
    }

    /// <summary>
    /// Returns an IArchiveEntry from an ArchiveEntryRow
    /// </summary>
    private static DefArchiveEntry Convert( ArchiveStorage.ArchiveEntryRow row )
    {
      ParamUtils.AuditObjectNull( "ArchiveEntryRow", row );
      DefArchiveEntry retVal = new DefArchiveEntry();

      retVal.ContentDate = row.ContentDate;
      retVal.EntryDate = row.EntryDate;
      retVal.EntryName = row.EntryName;
      // Enum.Parse throws for a type string that is not a member name. Add stores ToString() of
      // the enum, which parses back.
      retVal.EntryType = (EntryType)Enum.Parse( typeof( EntryType ), row.EntryType );
      retVal.EntryFileName = row.EntryFileName;

      if ( row.EntryId.Length > 0 )
      {
        retVal.EntryId = new Guid( row.EntryId );
      }

      return retVal;
    }



    /// <summary>
    /// Enables the listening for changes to the archive location.
    /// </summary>
    private void SetupWatcher()
    {
      if ( _fileWatcher != null )
      {
        _fileWatcher.Deleted -= FileWatcherDeleted;
        _fileWatcher = null;
      }
      DirectoryInfo archiveDirectory = new DirectoryInfo( ArchivePath );
      var parentDirectory = archiveDirectory.Parent;
      // The parent is watched so that deleting the archive folder itself is reported. A root-level
      // ArchivePath has a null Parent.
      _fileWatcher = new System.IO.FileSystemWatcher( parentDirectory.FullName );
      _fileWatcher.NotifyFilter = System.IO.NotifyFilters.FileName | System.IO.NotifyFilters.DirectoryName;
      // Subdirectories must be included for deletions inside the archive folder to arrive.
      _fileWatcher.IncludeSubdirectories = true;
      _fileWatcher.Deleted += FileWatcherDeleted;
      _fileWatcher.EnableRaisingEvents = true;
    }

    private static string GetCombinedPath(string directoryName, string unzipPath)
    {
      string combinedPath = unzipPath;

      if (directoryName != null &&
        directoryName.Length > 0)
      {
        string root = Path.GetPathRoot(directoryName);
        if (!String.IsNullOrEmpty(root))
        {
          directoryName = directoryName.Replace(root, String.Empty);
        }

        if (directoryName.Contains(Path.DirectorySeparatorChar.ToString()))
        {
          string[] folders = directoryName.Split(Path.DirectorySeparatorChar);
          // Only the last folder survives, so "A\B\C" becomes "C".
          directoryName = folders[folders.Length - 1];
        }

        // overload for rcds
        if (String.Equals(directoryName, "RCD", StringComparison.InvariantCultureIgnoreCase))
        {
          // Files under an RCD folder go straight into unzipPath.
          directoryName = String.Empty;
        }

        // Test to see if the directoryName is a guid (this really only tests for a Guid formatted correctly)
        if (directoryName != null && directoryName != String.Empty)
        {
          try
          {
            // This test is really only to see if the directoryName is a 
            // formatted guid
            Guid guidTest = new Guid(directoryName);

            // It is a guid, we must get the original Guid name (as it was packed) and recreate it
            // so that the other software systems can pick it up.
            combinedPath = Path.Combine(unzipPath, directoryName);
            Directory.CreateDirectory(combinedPath);
          }
          catch (FormatException)
          {

          }
          catch (OverflowException)
          {

          }
        }
      }
      return combinedPath;
    }

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
      Flush();
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// The watcher raises this on its own thread, not the caller's.
    /// </summary>
    private void FileWatcherDeleted(object sender, FileSystemEventArgs e)
    {
      lock ( _syncRoot )
      {
      string dirName = Path.GetDirectoryName(e.FullPath);
      // Matches either the archive folder itself or a direct child of it.
      if (String.Compare(ArchivePath, e.FullPath, true, CultureInfo.CurrentCulture) == 0 ||
          String.Compare(dirName, ArchivePath, true, CultureInfo.CurrentCulture) == 0)
      {
        string fileName = Path.GetFileName(e.FullPath);

        // Losing the folder or the manifest empties the whole archive.
        if ( ( String.Compare( ArchivePath, e.FullPath, true, CultureInfo.CurrentCulture ) == 0 ) || String.Compare( fileName, "ArchiveManifest.xml", true, CultureInfo.InvariantCulture ) == 0 )
        {
          RemoveAll();
        }
        else
        {
          // Only zip deletions edit the manifest; other files are ignored.
          if ( String.Compare( Path.GetExtension( fileName ), ".zip", true, CultureInfo.InvariantCulture ) == 0 )
          {
            // Single quotes are doubled for the DataTable filter, so O'Hara becomes O''Hara.
            string query = string.Format( CultureInfo.InvariantCulture, "EntryFileName = '{0}'", fileName.Replace( "'", "''" ) );
            DataRow entry = FindEntry( query );

            // Packing rewrites a zip by deleting and writing it again, and Add holds the lock
            // until its row is added, so a zip that exists again keeps its row.
            if ( entry != null && !File.Exists( e.FullPath ) )
            {
              _storage.Tables["ArchiveEntry"].Rows.Remove( entry );
              Flush();
            }
          }
        }
      }
      }
    }

    #endregion

  }
}
