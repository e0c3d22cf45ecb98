/*
 * Discrete legend entry that adds label, area, filter expression, flag and layer identifiers to
 * base legend styling, and a collection of such entries that creates, inserts, fetches by index,
 * removes and sorts them.
 */
using System;
using System.Collections.Generic;
using RallaRia.RepresentationSystem;

namespace RallaRia.GISGeneral
{
    public interface IGisDiscreteLegend : IGisLegend
    {
        #region properties

        string Label{ get; set; }

        VariableNumber Area{ get; set; }

        string FilterExpression { get; set; }

		int SpatialLayerOID { get; set;}

        bool ShowLabel { get; set; }

		int FlagNumber { get; set; }

		string FlagMode { get; set; }

		String FlagTypeName { get; set; }

		int LayerOID { get; set; }

		bool ActiveFlag { get; set;}
        #endregion

        #region methods
        string GetExpression(string name);
        #endregion
    }

    /// <summary>
    /// As an ICollection it also exposes Count, CopyTo and synchronisation members.
    /// </summary>
    public interface IGisDiscreteLegendCollection : System.Collections.ICollection
    {
        void Clear();
        IGisDiscreteLegend AddNew();
        void AddExisting(IGisDiscreteLegend legend);
        IGisDiscreteLegend InsertNew(int index);
        IGisDiscreteLegend GetAt(int index);
        void Remove(IGisDiscreteLegend legend);
        void SortLegend(bool ascending);
    }
}
