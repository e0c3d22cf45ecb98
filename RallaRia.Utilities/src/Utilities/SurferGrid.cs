/*
 * Reads a binary grid through a BinaryReader in two steps that must run in order. GetRow reads a
 * header of two 64-bit counts, rows then columns, followed by six doubles: X and Y minimum, X and
 * Y size, Z minimum and maximum. GetDataRows then reads rows times columns doubles, starting where
 * the header ended, into a two-dimensional array. Either step closes the reader and returns false
 * when the stream runs out; GetDataRows also does so when the counts fail its size checks.
 */
using System.IO;

namespace RallaRia.Utilities
{
	/// <summary>
	/// SurferGrid class to hold the SurferParser content
	/// </summary>
	public class SurferGrid
	{
		BinaryReader			_reader;
		FileStream				_baseStream;
		double					_xSize;
		double					_ySize;
		double					_xMin;
		double					_yMin;
		double					_zMin;
		double					_zMax;
		long					_nRows;
		long					_nColumns;
		double[,]				_dataRows;

		public double XSize
		{
			get{return _xSize;}
			set{_xSize = value;}
		}
		public double YSize
		{
			get{return _ySize;}
			set{_ySize = value;}
		}
		public double XMin
		{
			get{return _xMin;}
			set{_xMin = value;}
		}
		public double YMin
		{
			get{return _yMin;}
			set{_yMin = value;}
		}
		public double ZMin
		{
			get{return _zMin;}
			set{_zMin = value;}
		}
		public double ZMax
		{
			get{return _zMax;}
			set{_zMax = value;}
		}
		public long Rows
		{
			set{_nRows = value;}
			get{return _nRows;}
		}
		public long Columns
		{
			set{_nColumns = value;}
			get{return _nColumns;}
		}
		public double[,] DataRows
		{
			get{return _dataRows;}
		}
		public SurferGrid()
		{	}

		public SurferGrid(string fileStream)
		{
			_baseStream = new FileStream(fileStream, FileMode.Open, FileAccess.Read);
			_reader = new BinaryReader(_baseStream);
		}

		public SurferGrid(FileStream fileStream, BinaryReader reader)
		{
			_baseStream = fileStream;
			_reader = reader;	
		}

		public bool GetRow()
		{
			// Each field is preceded by an end-of-stream check, so a file ending between fields
			// returns false. Close on the reader also closes the stream.
			if(_baseStream.Length == _baseStream.Position)
			{
				_reader.Close();
				return false;
			}
			Rows = _reader.ReadInt64();
			if(_baseStream.Length == _baseStream.Position)
			{
				_reader.Close();
				return false;
			}
			Columns = _reader.ReadInt64();
			if(_baseStream.Length == _baseStream.Position)
			{
				_reader.Close();
				return false;
			}
			XMin	= _reader.ReadDouble();
			if(_baseStream.Length == _baseStream.Position)
			{
				_reader.Close();
				return false;
			}
			YMin	= _reader.ReadDouble();
			if(_baseStream.Length == _baseStream.Position)
			{
				_reader.Close();
				return false;
			}
			XSize	= _reader.ReadDouble();
			if(_baseStream.Length == _baseStream.Position)
			{
				_reader.Close();
				return false;
			}
			YSize	= _reader.ReadDouble();
			if(_baseStream.Length == _baseStream.Position)
			{
				_reader.Close();
				return false;
			}
			ZMin	= _reader.ReadDouble();
			if(_baseStream.Length == _baseStream.Position)
			{
				_reader.Close();
				return false;
			}
			ZMax	= _reader.ReadDouble();

			return true;
		}

		public bool GetDataRows()
		{
			if(_baseStream.Length == _baseStream.Position)
			{
				_reader.Close();
				return false;
			}
			// Counts must be non-negative and within int range, and must need no more doubles than
			// remain. Dividing instead of multiplying avoids overflow. Example: 400 bytes left is
			// 50 doubles, so 10 columns allow at most 5 rows.
			long remainingValues = (_baseStream.Length - _baseStream.Position) / sizeof(double);
			if(_nRows < 0 || _nColumns < 0 || _nRows > int.MaxValue || _nColumns > int.MaxValue ||
				(_nColumns != 0 && _nRows > remainingValues / _nColumns))
			{
				_reader.Close();
				return false;
			}
			_dataRows = new double[_nRows,_nColumns];
			// Values arrive row by row, with the column index changing fastest.
			for(int i = 0; i < _nRows; i++)
			{
				for(int k = 0; k < _nColumns; k++)
				{
					if(_baseStream.Length == _baseStream.Position)
					{
						_reader.Close();
						return false;
					}
					_dataRows[i,k] = _reader.ReadDouble();
				}
			}
			return true;
		}
	}
}
