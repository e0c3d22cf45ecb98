/*
 * Contract for a drawing surface that holds a graphics list, raises events when figures are
 * selected, reshaped, added or deleted, and keeps undo and redo lists with their counts. It offers
 * conversion to both map and screen coordinates, takes ranged legends together with an attribute
 * name, and exposes unit, zoom, pan, full-extent and context-menu settings.
 */
using RallaRia.UnitSystem;
using RallaRia.GISGeneral;

namespace RallaRia.GISGeneral
{
	public interface ICanvas
	{
		UnitOfMeasure RxRateUnitOfMeasure
		{
			get;
			set;
		}
		UnitOfMeasure RadiusUnitOfMeasure
		{
			get;
		}

		int UndoListCount
		{
			get;
		}
		int RedoListCount
		{
			get;
		}

		bool FullExtent
		{
			get;
			set;
		}

		bool ZoomEnabled
		{
			get;
			set;
		}

		bool PanEnabled
		{
			get;
			set;
		}

		MenuItemsShow ShowContextMenuItems
		{
			get;
			set;
		}

		void CanvasActiveTool(ToolType toolType);
		event SelectionChangedHandler FigureSelectionChanged;
		event GeometryChangedHandler FigureGeometryChanged;
		event NewFigureAddedHandler NewFigureAdded;
		event FigureDeletedHandler FigureDeleted;
		void SetGraphicsList(IGraphicsList graphicsList);
		void SetLegendsToFigures(IGisRangedLegendCollection legendCollection, string attributeName );
		void CalculateMapCoordinates(bool processActualPoints);
		void CalculateScreenCoordinates(bool processActualPoints);
		void UpdateUndoList();
		void ClearUndoList();
		void ClearRedoList();
		void ShowHideContextMenuItems();

	}
}
