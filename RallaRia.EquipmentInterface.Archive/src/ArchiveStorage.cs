/*
 * Holds an archive manifest as a DataSet with one table, ArchiveEntry, that has one row per packed
 * entry. The constructor builds the table and registers it in Tables. AddArchiveEntryRow fills a
 * row by column position and appends it. Because the table overrides NewRowFromBuilder, every row
 * it makes is an ArchiveEntryRow, so the typed getters and setters can cast the stored values
 * straight back.
 */
using System;
using System.Data;

namespace RallaRia.EquipmentInterface.Archive
{
  /// <summary>
  /// Typed DataSet of the archive manifest (schema: ArchiveStorage.xsd), with the members the
  /// archive calls.
  /// </summary>
  [Serializable]
  public class ArchiveStorage : DataSet
  {
    /// <summary>
    /// The set's only table. It is created once in the constructor and returned unchanged by
    /// ArchiveEntry.
    /// </summary>
    private ArchiveEntryDataTable _archiveEntry;

    public ArchiveStorage()
    {
      DataSetName = "ArchiveStorage";
      Namespace = "http://tempuri.org/ArchiveStorage.xsd";
      _archiveEntry = new ArchiveEntryDataTable();
      // Registering the table in Tables is what makes it part of the set, so the set's XML reading
      // and writing cover its rows.
      Tables.Add( _archiveEntry );
    }

    public ArchiveEntryDataTable ArchiveEntry
    {
      get { return _archiveEntry; }
    }

    /// <summary>
    /// One row per packed entry.
    /// </summary>
    public class ArchiveEntryDataTable : DataTable
    {
      public ArchiveEntryDataTable() : base( "ArchiveEntry" )
      {
        // The order of these columns is a contract: AddArchiveEntryRow assigns ItemArray by
        // position, so reordering here would put values under the wrong names or fail the type
        // conversion.
        Columns.Add( "EntryName", typeof( string ) );
        Columns.Add( "EntryDate", typeof( DateTime ) );
        Columns.Add( "ContentDate", typeof( DateTime ) );
        Columns.Add( "EntryType", typeof( string ) );
        Columns.Add( "EntryId", typeof( string ) );
        Columns.Add( "EntryCRC", typeof( long ) );
        Columns.Add( "EntryFileName", typeof( string ) );
      }

      public ArchiveEntryRow AddArchiveEntryRow( string entryName, DateTime entryDate, DateTime contentDate,
        string entryType, string entryId, long entryCRC, string entryFileName )
      {
        // This cast only succeeds because NewRowFromBuilder below returns an ArchiveEntryRow.
        ArchiveEntryRow row = (ArchiveEntryRow)NewRow();
        row.ItemArray = new object[] { entryName, entryDate, contentDate, entryType, entryId, entryCRC, entryFileName };
        Rows.Add( row );
        return row;
      }

      protected override Type GetRowType()
      {
        return typeof( ArchiveEntryRow );
      }

      protected override DataRow NewRowFromBuilder( DataRowBuilder builder )
      {
        return new ArchiveEntryRow( builder );
      }

      /// <summary>
      /// Clone and Copy create the new table through this method, so a copy keeps the typed table
      /// and its typed rows.
      /// </summary>
      protected override DataTable CreateInstance()
      {
        return new ArchiveEntryDataTable();
      }
    }

    /// <summary>
    /// A manifest row.
    /// </summary>
    public class ArchiveEntryRow : DataRow
    {
      internal ArchiveEntryRow( DataRowBuilder builder ) : base( builder )
      {
      }

      /// <summary>
      /// Every getter casts the stored object directly. A column left unset holds DBNull, and
      /// casting DBNull throws InvalidCastException.
      /// </summary>
      public string EntryName
      {
        get { return (string)this["EntryName"]; }
        set { this["EntryName"] = value; }
      }

      public DateTime EntryDate
      {
        get { return (DateTime)this["EntryDate"]; }
        set { this["EntryDate"] = value; }
      }

      public DateTime ContentDate
      {
        get { return (DateTime)this["ContentDate"]; }
        set { this["ContentDate"] = value; }
      }

      public string EntryType
      {
        get { return (string)this["EntryType"]; }
        set { this["EntryType"] = value; }
      }

      public string EntryId
      {
        get { return (string)this["EntryId"]; }
        set { this["EntryId"] = value; }
      }

      public long EntryCRC
      {
        get { return (long)this["EntryCRC"]; }
        set { this["EntryCRC"] = value; }
      }

      public string EntryFileName
      {
        get { return (string)this["EntryFileName"]; }
        set { this["EntryFileName"] = value; }
      }
    }
  }
}
