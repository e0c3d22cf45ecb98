/*
 * Names a column and produces its new value for a given spatial row.
 */
using System;
using RallaRia.RepresentationSystem;

namespace RallaRia.GISGeneral
{
    public interface IColumnUpdate
    {
        String ColumnName{  get; set; }
        Object GetObjectNewValue(SpatialRow dataRow);
    }
}
