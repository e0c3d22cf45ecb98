/*
 * Grid of cells grouped into blocks, exposing Start, MoveNext and End with the current row, column
 * and cell validity, plus grid and unprojected extents.
 */
using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.GISGeneral
{
	public interface IGisGrid
	{
		int HorizontalBlockCount{get;}

		int VerticalBlockCount{get;}

		int ColumnCount{get;}

		int RowCount{get;}

		int CurrentColumn{get;}
        
		int CurrentRow{get;}

		int CellSize { get; set; }

		int BlockSize { get; set; }

		GisExtent GridExtent { get; }
        
		GisExtent UnprojectedLayerExtent { get; }

		bool IsLegacyTarget { get; set; }

		bool IsCurrentCellValid { get; }

		void Start();

		void End();
        
		bool MoveNext();
	}
}
