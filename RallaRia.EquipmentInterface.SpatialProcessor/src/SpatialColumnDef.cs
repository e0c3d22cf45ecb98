using System;
using System.IO;

namespace RallaRia.EquipmentInterface.SpatialProcessor
{
	/// <summary>
	/// Stores the type, name, and number of rows for a single column
	/// in a shape/data file.
	/// </summary>
	public class SpatialColumnDef
	{
		public SpatialColumnType ColumnType
		{
			get
			{
				return _columnType;
			}
			set
			{
				_columnType = value;
			}
		}

		public long RowCount
		{
			get
			{
				return _rowCount;
			}
			set
			{
				// Values outside the uint range throw OverflowException.
				_rowCount = Convert.ToUInt32( value );
			}
		}

		public string ColumnID
		{
			get
			{
				return _columnID;
			}
			set
			{
				_columnID = value;
			}
		}

		/// <summary>
		/// A definition takes 32 bytes on disk: type (4), ID (16), row count (4), two unused uints
		/// (8).
		/// </summary>
		public static SpatialColumnDef Read( BinaryReader reader )
		{
			SpatialColumnDef columnDef = new SpatialColumnDef();

			// read column type
			columnDef.ColumnType = (SpatialColumnType)reader.ReadInt32();
      
			// read name
			string columnID = new string( reader.ReadChars( (int)Constants.SPATIAL_COLUMN_ID_MAX_SIZE ) );

			// truncate at first null found
			int truncAt = columnID.IndexOf( '\0' );
			if (truncAt != -1)
			{
				columnDef.ColumnID = columnID.Remove( truncAt, columnID.Length - truncAt );
			}
			else
			{
				columnDef.ColumnID = columnID;
			}

			// read row count
			columnDef.RowCount = reader.ReadUInt32();      

			// read unused 1 
			columnDef._ununsed1 = reader.ReadUInt32();

			// read unused 2 
			columnDef._ununsed2 = reader.ReadUInt32();

			return columnDef;
		}

		public void Write( BinaryWriter writer )
		{
			// write column type
			writer.Write( (int)_columnType );

			// write name, needs to be null padded to exactly SPATIAL_COLUMN_ID_MAX_SIZE
			char [] nameArray = new char[Constants.SPATIAL_COLUMN_ID_MAX_SIZE];
      
			// initialize everything to nulls
			for (int i = 0; i < nameArray.Length; i++)
			{
				nameArray[i] = '\0';
			}

			// write name data
			for (int i = 0; i < _columnID.Length && i < nameArray.Length; i++)
			{
				nameArray[i] = _columnID[i];
			}
          
			// write characters
			for (int i = 0; i < nameArray.Length; i++)
			{
				// Each character is cast to a single byte, so characters above 127 are not stored
				// as-is.
				sbyte charVal = (sbyte)nameArray[i];
				writer.Write( charVal );
			}

			// write row count
			writer.Write( this._rowCount );

			// write unused members
			writer.Write( _ununsed1 );
			writer.Write( _ununsed2 );
		}

		// private methods/members
		private SpatialColumnType _columnType;
		private string _columnID;
		private uint _rowCount;

		private uint _ununsed1;
		private uint _ununsed2;
	}
}
