/*
 * Serves cell values for a virtual grid from two cached pages of rows, fetching missing pages
 * through the retriever. The constructor fills both slots with rows 0 to 2×rowsPerPage−1. On a
 * miss, Retrieve fetches the page holding the row, overwrites the slot farther from it, and tries
 * again. Each DataPage keeps its table and its inclusive bounds, which start at a multiple of the
 * page size.
 */
using System.Data;

namespace RallaRia.EIC.Tools.UI
{
	public class DataGridCache
	{
		/// <summary>
		/// Per instance, so each cache keeps its own page size; DataPage's static boundary math
		/// receives it as an argument.
		/// </summary>
		private int _rowsPerPage;
		/// <summary>
		/// Holds exactly two pages once the constructor returns; the lookup and eviction code index
		/// slots 0 and 1 directly.
		/// </summary>
		private DataPage[] _cachePages;
		private IDataRetriever _dataRetriever;

		public DataGridCache(IDataRetriever dataRetriever, int rowsPerPage)
		{
			_dataRetriever = dataRetriever;
			_rowsPerPage = rowsPerPage;
			// Must run after both fields are set, because page loading reads them. A rowsPerPage
			// of zero fails here with a divide-by-zero in the boundary math.
			LoadFirstTwoPages();
		}

		public object Retrieve(int rowIndex, int columnIndex)
		{
			object element = default(object);
			if (!SetElementIfCached(rowIndex, columnIndex, ref element))
			{
				element = RetrieveAndCacheData(rowIndex, columnIndex);
			}
			return element;
		}

		private bool SetElementIfCached(int rowIndex, int columnIndex, ref object element)
		{
			bool returnValue = false;
			if (IsRowCachedInPage(0, rowIndex))
			{
				element =
					_cachePages[0].Table.Rows[rowIndex % _rowsPerPage][columnIndex];
				returnValue = true;
			}
			else if (IsRowCachedInPage(1, rowIndex))
			{
				element =
					_cachePages[1].Table.Rows[rowIndex % _rowsPerPage][columnIndex];
				returnValue = true;
			}

			return returnValue;
		}

		private void LoadFirstTwoPages()
		{
			_cachePages = new[]
			                    {
			                        new DataPage(
			                            _dataRetriever.Retrieve(DataPage.MapToLowerBoundary(0, _rowsPerPage),
			                                                    _rowsPerPage), 0, _rowsPerPage),
			                        new DataPage(
			                            _dataRetriever.Retrieve(
			                                DataPage.MapToLowerBoundary(_rowsPerPage, _rowsPerPage),
			                                _rowsPerPage), _rowsPerPage, _rowsPerPage)
			                    };
		}

		private object RetrieveAndCacheData(int rowIndex, int columnIndex)
		{
			DataTable table = _dataRetriever.Retrieve(
				DataPage.MapToLowerBoundary(rowIndex, _rowsPerPage), _rowsPerPage);
			// Writes through a ref into the array slot, because DataPage is a struct and assigning
			// to a copy would leave the cache unchanged; the Retrieve call below then finds the
			// row in the new page.
			ref DataPage unused = ref _cachePages[GetIndexToUnusedPage(rowIndex)];
			unused = new DataPage(table, rowIndex, _rowsPerPage);
			return Retrieve(rowIndex, columnIndex);
		}

		/// <summary>
		/// Picks the slot to overwrite: the page whose near edge is farther from the row. With 10
		/// rows per page, pages 0–9 and 10–19 and row 35, the distances are 26 and 16, so slot 0 is
		/// replaced.
		/// </summary>
		private int GetIndexToUnusedPage(int rowIndex)
		{
			int retVal;
			if (rowIndex > _cachePages[0].HighestIndex &&
			    rowIndex > _cachePages[1].HighestIndex)
			{
				int diff0 = rowIndex - _cachePages[0].HighestIndex;
				int diff1 = rowIndex - _cachePages[1].HighestIndex;
				retVal = diff0 < diff1 ? 1 : 0;
			}
			else
			{
				int diff0 = _cachePages[0].LowestIndex - rowIndex;
				int diff1 = _cachePages[1].LowestIndex - rowIndex;
				retVal = diff0 < diff1 ? 1 : 0;
			}
			return retVal;
		}

		private bool IsRowCachedInPage(int pageNumber, int rowIndex)
		{
			return rowIndex <= _cachePages[pageNumber].HighestIndex &&
			       rowIndex >= _cachePages[pageNumber].LowestIndex;
		}

		private struct DataPage // This is meant to minimize lame caculations by storing the boundaries
		{
			private readonly DataTable _table;
			private readonly int _lowestIndex;
			private readonly int _highestIndex;

			public DataPage(DataTable table, int rowIndex, int rowsPerPage)
			{
				_table = table;
				_lowestIndex = MapToLowerBoundary(rowIndex, rowsPerPage);
				_highestIndex = MapToUpperBoundary(rowIndex, rowsPerPage);
			}

			public DataTable Table
			{
				get { return _table; }
			}

			public int LowestIndex
			{
				get { return _lowestIndex; }
			}

			public int HighestIndex
			{
				get { return _highestIndex; }
			}

			public static int MapToLowerBoundary(int rowIndex, int rowsPerPage)
			{
				// Integer division truncates toward zero, so row 37 with 10 per page maps to 30
				// and its upper boundary is 39.
				return rowIndex / rowsPerPage * rowsPerPage;
			}

			private static int MapToUpperBoundary(int rowIndex, int rowsPerPage)
			{
				return MapToLowerBoundary(rowIndex, rowsPerPage) + rowsPerPage - 1;
			}
		}
	}
}
