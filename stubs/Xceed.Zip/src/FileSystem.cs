// Stand-in for Xceed.FileSystem (commercial Xceed Zip for .NET): only the members that
// RallaRia.EquipmentInterface.Archive.ArchiveContents calls.
using System.IO;
using Xceed.Zip;

namespace Xceed.FileSystem
{
  /// <summary>
  /// A file that can be copied into a folder (a folder of a zip archive here).
  /// </summary>
  public abstract class AbstractFile
  {
    /// <summary>
    /// The archive opened on this file, so that a ZippedFile made on the same file sees the
    /// entries of an update that is not yet written.
    /// </summary>
    internal ZipArchive OpenArchive;

    public abstract string Name { get; }

    public abstract string FullName { get; }

    /// <summary>
    /// Copies this file into the folder, under its own name, and returns the copy.
    /// </summary>
    public AbstractFile CopyTo( AbstractFolder destinationFolder, bool replaceExistingFiles )
    {
      return destinationFolder.ReceiveFile( this, replaceExistingFiles );
    }
  }

  /// <summary>
  /// A folder that files can be copied into and folders created in.
  /// </summary>
  public abstract class AbstractFolder
  {
    public abstract AbstractFolder CreateFolder( string folderName );

    internal abstract AbstractFile ReceiveFile( AbstractFile file, bool replaceExistingFiles );
  }

  /// <summary>
  /// A file on disk.
  /// </summary>
  public class DiskFile : AbstractFile
  {
    private readonly FileInfo _info;

    public DiskFile( string fullName )
    {
      _info = new FileInfo( fullName );
    }

    public override string Name
    {
      get { return _info.Name; }
    }

    public override string FullName
    {
      get { return _info.FullName; }
    }
  }
}
