using System.IO;
using System.Collections;

namespace RallaRia.Utilities
{
	/// <summary>
	/// Description of CsvWriterColumn.
	/// </summary>
	public class CsvWriterColumn
	{
		private string columnHeader;
		private object columnValue;
		
		public CsvWriterColumn( string columnHeader )
		{
			this.columnHeader = columnHeader;
		}
		
		public virtual object Value
		{
			get{ return columnValue; } 
			set{ columnValue = value; }
		}

		public string ColumnHeader
		{
			get{ return columnHeader; }

		}
		public virtual string FormattedColumnValue
		{
			get
			{
				if( columnValue != null )
				{
					return columnValue.ToString();
				}
				return string.Empty;
			}
		}

		public void Reset()
		{
			columnValue = null;
		}
		
		public virtual void OnAddToCsvWriter( CsvWriter csvWriter )
		{
		 //no-op by default     
		}
	}
	
	/// <summary>
	/// Description of CsvWriter.
	/// </summary>
	public class CsvWriter
	{
		private TextWriter writer;
		private ArrayList columns;
		private bool appendMode = false;
		
		public CsvWriter( string filePath )
		{
			writer = new StreamWriter( filePath );
			columns = new ArrayList();
		}
		
		/// <summary>
		/// When appending to a file that already exists, appendMode is set so no header is written.
		/// </summary>
		public CsvWriter( string filePath, bool append )
		{
			if( append && File.Exists( filePath ) )
			{
				appendMode = true;
			}
			writer = new StreamWriter(filePath, append);
			columns = new ArrayList();
		}
		
		public void AddColumn( CsvWriterColumn csvWriterColumn )
		{
			columns.Add( csvWriterColumn );
			// Lets column subclasses hook into the writer once they are registered.
			csvWriterColumn.OnAddToCsvWriter( this );
		}
		
		public void WriteHeaderRow()
		{
			if( !appendMode && columns.Count > 0 )
			{
				writer.Write( ((CsvWriterColumn)columns[0]).ColumnHeader );
				for( int i=1; i<columns.Count;i++ )
				{
					writer.Write( ",{0}",((CsvWriterColumn)columns[i]).ColumnHeader );
				}
				writer.WriteLine();
			}
		}
		
		/// <summary>
		/// Values containing a comma, quote or newline are quoted, with embedded quotes doubled.
		/// Each value is cleared after writing, so unset columns come out empty
		/// on the next row.
		/// </summary>
		public void WriteCurrentRow()
		{
			if( columns.Count > 0 )
			{
				writer.Write( EscapeValue( ((CsvWriterColumn)columns[0]).FormattedColumnValue ) );
				((CsvWriterColumn)columns[0]).Reset();
				
				for( int i=1; i<columns.Count;i++ )
				{
					writer.Write( ",{0}",EscapeValue( ((CsvWriterColumn)columns[i]).FormattedColumnValue ) );
					((CsvWriterColumn)columns[i]).Reset();
				}
				writer.WriteLine();
			}
		}
		
		public void Close()
		{
			writer.Close();
		}
		
		private static string EscapeValue( string value )
		{
			if( value != null && value.IndexOfAny( new char[]{ ',', '"', '\r', '\n' } ) >= 0 )
			{
				return "\"" + value.Replace( "\"", "\"\"" ) + "\"";
			}
			return value;
		}
	}
}
