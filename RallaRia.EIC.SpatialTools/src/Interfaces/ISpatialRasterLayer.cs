/*
 * Describes a raster layer as a grid of cell columns and rows with a current cell.
 */
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.GISGeneral.Interfaces
{
	public interface ISpatialRasterLayer : ISpatialLayer
	{
		int CellColumnCount { get;}
		int CellRowCount { get;}

		BaseNumber CellWidth { get; }
		BaseNumber CellHeight { get; }

		/// <summary>
		/// Takes the column first, then the row; GetCurrentCell returns them in the same order.
		/// </summary>
		void SetCurrentCell(int column, int row);
		bool GetCurrentCell(out int column, out int row);

		int CurrentRow { get; }
		int CurrentColumn { get; }

		IPoint CurrentCellCenter { get;}

		bool CellValid { get; set; }		
	}
}
