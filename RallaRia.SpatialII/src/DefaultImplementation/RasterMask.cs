/*
 * Holds a two-dimensional grid of flags indexed as [column, row], which starts with every cell
 * false and is read or set through the indexer.
 */
namespace RallaRia.SpatialII.DefaultImplementation
{
	internal class RasterMask
	{
		private bool[,] mask;
		public RasterMask(int columns, int rows)
		{
			mask = new bool[columns, rows];
			for (int currentRow = 0; currentRow < rows; currentRow++)
			{
				for (int currentCol = 0; currentCol < columns; currentCol++)
				{
					mask[currentCol, currentRow] = false;
				}
			}
		}

		public bool this[int x, int y]
		{
			get { return mask[x, y]; }
			set { mask[x, y] = value; }
		}
	}
}
