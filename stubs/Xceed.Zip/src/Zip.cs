// Stand-in for Xceed.Zip (commercial Xceed Zip for .NET): only the members that
// RallaRia.EquipmentInterface.Archive.ArchiveContents calls. The zip files are written and read
// by SharpZipLib, encrypted with the archive's password (ZipCrypto), so that SharpZipLib's
// ZipInputStream reads them back.
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using Xceed.FileSystem;

namespace Xceed.Zip
{
  /// <summary>
  /// Holds the licence key that the caller sets. No Xceed code runs in this replacement, so
  /// nothing reads it.
  /// </summary>
  public sealed class Licenser
  {
    private Licenser()
    {
    }

    public static string LicenseKey { get; set; }
  }

  /// <summary>
  /// A folder inside a zip archive.
  /// </summary>
  public class ZippedFolder : AbstractFolder
  {
    internal ZipArchive Archive;
    private readonly string _path;

    internal ZippedFolder( ZipArchive archive, string path )
    {
      Archive = archive;
      _path = path;
    }

    /// <summary>
    /// Creates the folder (a path, rooted or not) below this one.
    /// </summary>
    public override AbstractFolder CreateFolder( string folderName )
    {
      string path = ZipArchive.Combine( _path, folderName );
      Archive.Add( path + "/", null, true );
      return new ZippedFolder( Archive, path );
    }

    internal override AbstractFile ReceiveFile( AbstractFile file, bool replaceExistingFiles )
    {
      string name = ZipArchive.Combine( _path, file.Name );
      Archive.Add( name, file.FullName, replaceExistingFiles );
      return new ZippedFile( Archive.ZipFile, name );
    }
  }

  /// <summary>
  /// A zip file seen as a folder. Changes are written at once, or at EndUpdate inside
  /// BeginUpdate/EndUpdate; entries already in the file are kept.
  /// </summary>
  public class ZipArchive : ZippedFolder
  {
    private sealed class Entry
    {
      public string SourcePath;
      public byte[] Data;
      public long Crc;
      public DateTime Time;
    }

    private readonly AbstractFile _zipFile;

    internal AbstractFile ZipFile
    {
      get { return _zipFile; }
    }

    private readonly Dictionary<string, Entry> _pending = new Dictionary<string, Entry>( StringComparer.OrdinalIgnoreCase );
    private readonly List<string> _pendingOrder = new List<string>();
    private int _updateLevel;

    public ZipArchive( AbstractFile zipFile ) : base( null, string.Empty )
    {
      Archive = this;
      _zipFile = zipFile;
      zipFile.OpenArchive = this;
      DefaultEncryptionPassword = string.Empty;
      DefaultDecryptionPassword = string.Empty;
    }

    public string DefaultEncryptionPassword { get; set; }

    public string DefaultDecryptionPassword { get; set; }

    public void BeginUpdate()
    {
      _updateLevel++;
    }

    public void EndUpdate()
    {
      if ( _updateLevel > 0 && --_updateLevel == 0 )
      {
        Commit();
      }
    }

    /// <summary>
    /// A zip entry name: forward slashes, no drive or root, no leading slash.
    /// </summary>
    internal static string Combine( string folder, string name )
    {
      string root = Path.GetPathRoot( name );
      if ( !string.IsNullOrEmpty( root ) )
      {
        name = name.Substring( root.Length );
      }
      name = name.Replace( '\\', '/' ).Trim( '/' );
      return folder.Length == 0 ? name : folder + "/" + name;
    }

    internal void Add( string name, string sourcePath, bool replaceExistingFiles )
    {
      if ( !replaceExistingFiles && ( _pending.ContainsKey( name ) || FindInFile( name ) != null ) )
      {
        throw new IOException( "The zipped item " + name + " already exists." );
      }
      var entry = new Entry { SourcePath = sourcePath, Time = DateTime.Now };
      if ( sourcePath != null )
      {
        byte[] data = File.ReadAllBytes( sourcePath );
        var crc = new Crc32();
        crc.Update( new ArraySegment<byte>( data ) );
        entry.Crc = crc.Value;
        entry.Time = File.GetLastWriteTime( sourcePath );
      }
      if ( !_pending.ContainsKey( name ) )
      {
        _pendingOrder.Add( name );
      }
      _pending[name] = entry;
      if ( _updateLevel == 0 )
      {
        Commit();
      }
    }

    /// <summary>
    /// The CRC-32 of a zipped file, pending or written.
    /// </summary>
    internal long GetCrc( string name )
    {
      Entry pending;
      if ( _pending.TryGetValue( name, out pending ) )
      {
        return pending.Crc;
      }
      ZipEntry entry = FindInFile( name );
      if ( entry == null )
      {
        throw new FileNotFoundException( "The zipped file " + name + " does not exist.", name );
      }
      return entry.Crc;
    }

    internal static ZipEntry FindEntry( string zipPath, string name )
    {
      if ( !File.Exists( zipPath ) || new FileInfo( zipPath ).Length == 0 )
      {
        return null;
      }
      using ( var zip = new ZipFile( zipPath ) )
      {
        return zip.GetEntry( name );
      }
    }

    private ZipEntry FindInFile( string name )
    {
      return FindEntry( _zipFile.FullName, name );
    }

    /// <summary>
    /// Rewrites the zip file: its entries that are not replaced, then the pending ones.
    /// </summary>
    private void Commit()
    {
      string zipPath = _zipFile.FullName;
      var names = new List<string>();
      var entries = new Dictionary<string, Entry>( StringComparer.OrdinalIgnoreCase );

      if ( File.Exists( zipPath ) && new FileInfo( zipPath ).Length > 0 )
      {
        using ( var zip = new ZipFile( zipPath ) )
        {
          if ( DefaultDecryptionPassword.Length > 0 )
          {
            zip.Password = DefaultDecryptionPassword;
          }
          foreach ( ZipEntry zipEntry in zip )
          {
            if ( _pending.ContainsKey( zipEntry.Name ) )
            {
              continue;
            }
            var kept = new Entry { Time = zipEntry.DateTime, Crc = zipEntry.Crc };
            if ( zipEntry.IsFile )
            {
              using ( Stream input = zip.GetInputStream( zipEntry ) )
              using ( var buffer = new MemoryStream() )
              {
                input.CopyTo( buffer );
                kept.Data = buffer.ToArray();
              }
            }
            names.Add( zipEntry.Name );
            entries[zipEntry.Name] = kept;
          }
        }
      }
      foreach ( string name in _pendingOrder )
      {
        Entry entry = _pending[name];
        if ( entry.SourcePath != null )
        {
          entry.Data = File.ReadAllBytes( entry.SourcePath );
        }
        names.Add( name );
        entries[name] = entry;
      }

      // The zip file's folder is created when missing, as for any new file.
      Directory.CreateDirectory( Path.GetDirectoryName( zipPath ) );
      string tempPath = zipPath + ".tmp";
      using ( var output = new ZipOutputStream( File.Create( tempPath ) ) )
      {
        if ( DefaultEncryptionPassword.Length > 0 )
        {
          output.Password = DefaultEncryptionPassword;
        }
        foreach ( string name in names )
        {
          Entry entry = entries[name];
          var zipEntry = new ZipEntry( name ) { DateTime = entry.Time };
          if ( entry.Data != null )
          {
            zipEntry.Size = entry.Data.Length;
          }
          output.PutNextEntry( zipEntry );
          if ( entry.Data != null )
          {
            output.Write( entry.Data, 0, entry.Data.Length );
          }
          output.CloseEntry();
        }
      }
      if ( File.Exists( zipPath ) )
      {
        File.Delete( zipPath );
      }
      File.Move( tempPath, zipPath );
      _pending.Clear();
      _pendingOrder.Clear();
    }
  }

  /// <summary>
  /// A file inside a zip archive, found by its name in the archive.
  /// </summary>
  public class ZippedFile : AbstractFile
  {
    private readonly AbstractFile _zipFile;
    private readonly string _name;

    public ZippedFile( AbstractFile zipFile, string zippedFileName )
    {
      _zipFile = zipFile;
      _name = ZipArchive.Combine( string.Empty, zippedFileName );
    }

    public override string Name
    {
      get { return Path.GetFileName( _name ); }
    }

    public override string FullName
    {
      get { return "/" + _name; }
    }

    /// <summary>
    /// The CRC-32 of the file's data.
    /// </summary>
    public int Crc32
    {
      get
      {
        if ( _zipFile.OpenArchive != null )
        {
          return unchecked( (int)_zipFile.OpenArchive.GetCrc( _name ) );
        }
        ZipEntry entry = ZipArchive.FindEntry( _zipFile.FullName, _name );
        if ( entry == null )
        {
          throw new FileNotFoundException( "The zipped file " + _name + " does not exist.", _name );
        }
        return unchecked( (int)entry.Crc );
      }
    }
  }
}
