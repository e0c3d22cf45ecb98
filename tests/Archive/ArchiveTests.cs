/*
 * Tests the archive with xUnit. Each test works in a fresh folder under the temp path. An Archive
 * is configured through ArchivePath and used in a using block. Entries are Guidance entries whose
 * ArchiveContents wrap a directory, and they are added, listed, unpacked, removed, or refused when
 * invalid. The first test opens two Archive instances on the same path, which shows that the zip
 * and its listing outlive the instance that wrote them.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using RallaRia.EquipmentInterface.Archive;
using Xunit;

namespace RallaRia.Tests.Archive
{
  public class ArchiveTests
  {
    private static string NewFolder()
    {
      // The "N" format gives 32 hex digits with no hyphens, so each call creates its own empty
      // folder. The folder is left in place after the test.
      return Directory.CreateDirectory( Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString( "N" ) ) ).FullName;
    }

    private static DefArchiveEntry FolderEntry( string folder )
    {
      // Each call gets a new EntryId, so two entries made here never share an archive file name.
      var entry = new DefArchiveEntry { EntryName = "North,1", EntryType = EntryType.Guidance, EntryId = Guid.NewGuid(),
        ContentDate = new DateTime( 2008, 5, 1 ), EntryDate = DateTime.Now };
      entry.EntryContents = new ArchiveContents( entry, new DirectoryInfo( folder ) );
      return entry;
    }

    [Fact]
    public void FolderEntryIsPackedListedUnpackedAndRemoved()
    {
      string root = NewFolder();
      string field = Directory.CreateDirectory( Path.Combine( root, "Field" ) ).FullName;
      File.WriteAllText( Path.Combine( field, "a.txt" ), "alpha" );
      File.WriteAllText( Path.Combine( Directory.CreateDirectory( Path.Combine( field, "RCD" ) ).FullName, "b.txt" ), "beta" );
      DefArchiveEntry entry = FolderEntry( field );
      string archivePath = Path.Combine( root, "Archive" );

      using ( var archive = new RallaRia.EquipmentInterface.Archive.Archive { ArchivePath = archivePath } )
      {
        archive.Add( entry );
        // The stored file is named after the entry ID in the hyphenated "D" format with ".zip".
        Assert.True( File.Exists( Path.Combine( archivePath, entry.EntryId.ToString( "D" ) + ".zip" ) ) );
      }
      using ( var archive = new RallaRia.EquipmentInterface.Archive.Archive { ArchivePath = archivePath } )
      {
        IArchiveEntry listed = Assert.Single( archive.GetArchiveContents() );
        Assert.Equal( entry.EntryId, listed.EntryId );
        Assert.Equal( "North,1", listed.EntryName );

        // A probe carrying only the ID is enough to unpack. UnpackArchiveContents fills its
        // EntryContents, whose DataElement is then a FileInfo array.
        var probe = new DefArchiveEntry { EntryId = entry.EntryId };
        archive.UnpackArchiveContents( probe, Path.Combine( root, "Out" ) );
        var files = (FileInfo[])probe.EntryContents.DataElement;
        // File order is not fixed, so the texts are sorted. "beta" comes from the RCD subfolder,
        // which shows that nested folders are packed too.
        Assert.Equal( new[] { "alpha", "beta" }, files.Select( f => File.ReadAllText( f.FullName ) ).OrderBy( s => s ) );
        // A CRC computed over the unpacked files equals the CRC of the entry that was added, so
        // the contents came back unchanged.
        Assert.Equal( entry.CRC, new ArchiveContents( probe, files ).CRC );

        archive.Remove( entry );
        Assert.False( File.Exists( Path.Combine( archivePath, entry.EntryFileName ) ) );
        // Contains can still report the entry right after Remove. The loop polls up to 50 times
        // with 100 ms waits, about 5 seconds.
        for ( int i = 0; i < 50 && archive.Contains( entry ); i++ )
        {
          Thread.Sleep( 100 );
        }
        Assert.False( archive.Contains( entry ) );
      }
    }

    [Fact]
    public void EntryWithTheSameContentsAndALongerNameIsAddedBesideAShortName()
    {
      string root = NewFolder();
      string field = Directory.CreateDirectory( Path.Combine( root, "Field" ) ).FullName;
      File.WriteAllText( Path.Combine( field, "a.txt" ), "alpha" );
      DefArchiveEntry first = FolderEntry( field );
      first.EntryName = "N";
      var second = new DefArchiveEntry { EntryName = "North,2", EntryType = EntryType.Guidance,
        ContentDate = new DateTime( 2008, 6, 1 ), EntryDate = DateTime.Now };
      second.EntryContents = new ArchiveContents( second, new DirectoryInfo( field ) );

      using ( var archive = new RallaRia.EquipmentInterface.Archive.Archive { ArchivePath = Path.Combine( root, "Archive" ) } )
      {
        archive.Add( first );
        // Same folder and contents as first, but a different name and no EntryId set. It is not
        // contained before it is added, and afterwards both names are listed.
        Assert.False( archive.Contains( second ) );
        archive.Add( second );
        Assert.True( archive.Contains( second ) );
        Assert.Equal( new[] { "N", "North,2" }, archive.GetArchiveContents().Select( e => e.EntryName ).OrderBy( n => n ) );
      }
    }

    [Fact]
    public void WrongOrMissingEntryIsRefused()
    {
      string root = NewFolder();
      using ( var archive = new RallaRia.EquipmentInterface.Archive.Archive { ArchivePath = Path.Combine( root, "Archive" ) } )
      {
        DefArchiveEntry gone = FolderEntry( Path.Combine( root, "Missing" ) );
        // A folder that does not exist makes Add throw ApplicationException, and so does removing
        // an entry with every field at its default.
        Assert.Throws<ApplicationException>( () => archive.Add( gone ) );
        Assert.Throws<ApplicationException>( () => archive.Remove( new DefArchiveEntry() ) );

        var unknown = new DefArchiveEntry { EntryId = Guid.NewGuid() };
        // An unknown ID does not throw. The probe's contents simply stay null, and nothing was
        // ever added.
        archive.UnpackArchiveContents( unknown, Path.Combine( root, "Out" ) );
        Assert.Null( unknown.EntryContents );
        Assert.Empty( archive.GetArchiveContents() );
      }
    }
  }
}
