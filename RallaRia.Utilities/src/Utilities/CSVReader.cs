/*
 * Parses comma-separated text from a file one record at a time into one shared list of column
 * objects. GetNextChar pulls characters through a buffer, GetNextItem cuts them into fields by the
 * quote and line-break rules, and GetNextRow gathers fields until a line ends. ReadHeaderRow names
 * the columns from a record. ReadDataRow then writes each field into the Value of those same
 * objects, so a list returned earlier changes on every later read.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace RallaRia.Utilities
{
    /// <summary>
    /// Description of CSVReader.
    /// </summary>
    public class CSVReader
    {
        private TextReader _reader;

        /// <summary>
        /// The same instance is returned by every read and only ever grows.
        /// </summary>
        private List<CsvReaderColumn> _dataList;

        private bool _endOfSpace;
        /// <summary>
        /// Set when a field ends at a line break. The next GetNextItem call then returns null
        /// without reading, which ends the row in GetNextRow.
        /// </summary>
        private bool _endOfLine;
        /// <summary>
        /// Next unread index in _buffer; when it reaches _length, GetNextChar refills the buffer.
        /// </summary>
        private int _position;
        private int _length;
        private char[] _buffer = new char[4096];

        private string _filePath;

        public CSVReader( string filePath )
        {
            // For a path that does not exist, no reader or column list is created.
            if (File.Exists(filePath))
            {
                _filePath = filePath;
                _reader = new StreamReader(filePath);
                _dataList = new List<CsvReaderColumn>();
            }
        }

        /// <summary>
        /// Reads the first row of the file
        /// </summary>
        public List<CsvReaderColumn> ReadHeaderRow()
        {
            string[] nextRow = GetNextRow();
            if (nextRow == null)
            {
                return null;
            }
            foreach (string i in nextRow)
            {
                if (i != null && i.Length > 0)
                {
                    CsvReaderColumn column = new CsvReaderColumn();
                    column.ColumnHeader = i;

                    // A blank or taken header gets the lowest free ColumnN, checked against every
                    // header added so far, so the header row a,,a yields a, Column1, Column2.
                    if (!this.ContainsColumnHeader(column.ColumnHeader))
                    {
                        this.AddColumn(column);
                    }
                    else
                    {
                        this.AddColumn(this.GetNextColumnHeader());
                    }
                }
                else
                {
                    this.AddColumn(this.GetNextColumnHeader());
                }
            }
            return _dataList;
        }
        public List<CsvReaderColumn> ReadDataRow()
        {
            string[] nextRow = this.GetNextRow();

            if (nextRow == null)
            {
                return null;
            }

            // Rows wider than the header get generated columns. Shorter rows leave the trailing
            // columns empty.
            while (nextRow.Length > _dataList.Count)
            {
                // With headers a,b and the row 1,2,3, Column1 is added and receives 3.
                this.AddColumn(this.GetNextColumnHeader());
            }
            for (int i = 0; i < _dataList.Count; i++)
            {
                // A missing field sets null, overwriting the value from the previous row.
                _dataList[i].Value = i < nextRow.Length ? nextRow[i] : null;
            }

            return _dataList;
        }

        public void Close()
        {
            _reader.Close();
        }
        public void Reset()
        {
            _reader.Close();
            _reader = new StreamReader(_filePath);
            // Zeroing _position and _length forces a refill on the next read. Clearing the flags
            // keeps a pending line end or end of input from carrying over from the old pass. The
            // column list is kept.
            _position = 0;
            _length = 0;
            _endOfSpace = false;
            _endOfLine = false;
        }
        /// <summary>
        /// Adds the CsvReaderColumn with the proper format to the list
        /// </summary>
        /// <param name="csvReaderColumn"></param>
        private void AddColumn(CsvReaderColumn csvReaderColumn)
        {
            _dataList.Add(csvReaderColumn);
        }

        private bool ContainsColumnHeader(string header)
        {
            foreach (CsvReaderColumn existing in _dataList)
            {
                if (existing.ColumnHeader == header)
                {
                    return true;
                }
            }
            return false;
        }

        private CsvReaderColumn GetNextColumnHeader()
        {
            // Counting restarts at 1 on each call, so the result is the lowest unused ColumnN.
            int counter		= 1;
            CsvReaderColumn column = new CsvReaderColumn();
            string name		= null;
            do
            {
                name = "Column" + (counter++);
                column.ColumnHeader = name;
            }while(this.ContainsColumnHeader(column.ColumnHeader));
            return column;
        }

        private string[] GetNextRow()
        {
            ArrayList list = new ArrayList();

            // A blank line gives one empty field, since GetNextItem returns an empty string at the
            // break. Null comes back only when the first item finds no input left.
            while (true)
            {
                string data = this.GetNextItem();
                if (data == null)
                {
                    if (list.Count == 0)
                    {
                        return null;
                    }
                    return (string[])list.ToArray(typeof(string));
                }
                list.Add(data);
            }
        }
        private string GetNextItem()
        {
            if (_endOfLine)
            {
                _endOfLine = false;
                return null;
            }

            bool inQuotedField = false;
            bool startOfField = true;
            bool endOfField = false;
            StringBuilder stringBuilder = new StringBuilder();

            while (true)
            {
                char ch = this.GetNextChar(true);
                if (_endOfSpace)
                {
                    // An empty field at end of input gives null, so a trailing comma adds no
                    // field.
                    if (stringBuilder.Length > 0)
                    {
                        return stringBuilder.ToString();
                    }
                    return null;
                }

                if (endOfField || !inQuotedField)
                {
                    if (ch == ',')
                    {
                        return stringBuilder.ToString();
                    }
                }

                if (startOfField || endOfField || !inQuotedField)
                {
                    if (ch == '\n' || ch == '\r')
                    {
                        _endOfLine = true;
                        // \r\n counts as one break: the \n is peeked, then consumed.
                        if ((ch == '\r') && (this.GetNextChar(false) == '\n'))
                        {
                            this.GetNextChar(true);
                        }
                        return stringBuilder.ToString();
                    }
                }
                if (startOfField && (ch == ' '))
                {
                    continue;
                }

                // A quote opens a quoted field only as the first non-space character; in an
                // unquoted field it is kept as text. Inside quotes, commas and line breaks are
                // kept.
                if (startOfField && (ch == '"'))
                {
                    inQuotedField = true;
                    startOfField = false;
                }
                else if (startOfField)
                {
                    startOfField = false;
                    stringBuilder.Append(ch);
                }
                else if ((ch == '"') && (inQuotedField != false))
                {
                    // A doubled quote yields one quote. A single one closes the field, and
                    // characters after it are still appended, so "ab"c reads as abc.
                    if (this.GetNextChar(false) == '"')
                    {
                        stringBuilder.Append(this.GetNextChar(true));
                    }
                    else
                    {
                        endOfField = true;
                    }
                }
                else
                {
                    stringBuilder.Append(ch);
                }
            }
        }

        private char GetNextChar(bool eat)
        {
            // With eat false this only peeks. A ReadBlock result of 0 marks end of input and
            // returns '\0', which callers ignore by checking _endOfSpace.
            if (_position >= _length)
            {
                _length = _reader.ReadBlock(_buffer, 0, _buffer.Length);
                if (_length == 0)
                {
                    _endOfSpace = true;
                    return '\0';
                }
                _position = 0;
            }
            if (eat)
            {
                return _buffer[_position++];
            }
            return _buffer[_position];
        }
    }
    /// <summary>
    /// Description of CsvReaderColumn.
    /// </summary>
    public class CsvReaderColumn
    {
        private string _columnHeader;
        private object _columnValue;

        public CsvReaderColumn( string columnHeader )
        {
            _columnHeader = columnHeader;
        }
        public CsvReaderColumn()
        {
            //This constructor is there if you need to pass a readercolumn object to a function but you don't know
            //what the header is.
        }

        public virtual object Value
        {
            get { return _columnValue; }
            set { _columnValue = value; }
        }

        public string ColumnHeader
        {
            get { return _columnHeader; }
            set { _columnHeader = value; }

        }
        public virtual string FormattedColumnValue
        {
            get
            {
                if (_columnValue != null)
                {
                    return _columnValue.ToString();
                }
                return string.Empty;
            }
        }

        public void Reset()
        {
            _columnValue = null;
        }

        public virtual void OnAddToCsvReader(CSVReader csvWriter)
        {
            //no-op by default     
        }
    }

}
