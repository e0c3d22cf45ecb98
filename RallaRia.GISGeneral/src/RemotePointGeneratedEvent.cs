/*
 * Event argument types for map interaction: one carries a picked point in both map units (double)
 * and screen pixels (int), and two carry lists of IJDFigure for a changed selection or changed
 * geometry.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using RallaRia.UnitSystem;


namespace RallaRia.GISGeneral
{
    public class PointSelectedEventArgs : EventArgs
    {
        public double MapX;
        public double MapY;
        public int ScreenX;
        public int ScreenY;

        public PointSelectedEventArgs(double mapX,double mapY,int screenX,int screenY)
        {
            this.MapX = mapX;
            this.MapY = mapY;
            this.ScreenX = screenX;
            this.ScreenY = screenY;
        }
 
    }
    public class SelectionChangedEventArgs : EventArgs
    {
        private List<IJDFigure> _selectedFiguresList;
        
        public List<IJDFigure> SelectedFiguresList
        {
            get { return _selectedFiguresList; }
            set { _selectedFiguresList = value; }
        }

        public SelectionChangedEventArgs(List<IJDFigure> selectedFigures)
        {
            // The caller's list is kept by reference, so later changes to it show through
            // SelectedFiguresList.
            _selectedFiguresList = selectedFigures;
        }

    
    }
    public class GeometryChangedEventArgs : EventArgs
    {
        private List<IJDFigure> _changedFiguresList;

        public List<IJDFigure> ChangedFiguresList
        {
            get { return _changedFiguresList; }
            set { _changedFiguresList = value; }
        }

        public GeometryChangedEventArgs(List<IJDFigure> changedFiguresList)
        {
            // Kept by reference like the selection list; the setter can replace it after
            // construction.
            _changedFiguresList = changedFiguresList;
        }


    }
}
