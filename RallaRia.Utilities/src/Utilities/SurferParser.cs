/*
 * Opens a file read-only and hands its stream and reader to one SurferGrid. It returns that grid
 * after GetRow reads the header and the data array after GetGridDataRows, or null when a step
 * fails.
 */
using System.IO;

namespace RallaRia.Utilities
{
	/// <summary>
	/// Utilitze class to parse a surfer file contents
	/// </summary>
	public class SurferParser
	{
		BinaryReader			_reader;
		FileStream				_baseFileStream;
		SurferGrid				_sGrid;

		public SurferParser(string fileStream)
		{
			_baseFileStream = new FileStream(fileStream, FileMode.Open, FileAccess.Read);
			_reader = new BinaryReader(_baseFileStream);
			_sGrid = new SurferGrid(_baseFileStream, _reader);
		}
		public SurferGrid GetRow()
		{
			if(_sGrid.GetRow())
			{
				return _sGrid;
			}
			return null;
		}
		public void Close()
		{
			if(_reader !=null)
			{
				_reader.Close();
			}
		}
		public double[,] GetGridDataRows()
		{
			if(_sGrid.GetDataRows())
			{
				return _sGrid.DataRows;
			}
			return null;
		}
	}
}
