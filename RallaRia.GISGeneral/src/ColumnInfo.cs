/*
 * Describes a column by name, type and ordinal; ordering, equality and hashing all use the name
 * alone, so two entries with the same name but different types or ordinals count as equal.
 */
using System;

namespace RallaRia.GISGeneral
{
    public class ColumnInfo : IComparable
    {
        private string _columnName;
        private System.Type _columnType;
        private int _columnOrdinal;

        public ColumnInfo(string attributeName, System.Type attributeType, int attributeOrdinal)
        {
            _columnName = attributeName;
            _columnType = attributeType;
            _columnOrdinal = attributeOrdinal;
        }

        public string ColumnName
        {
            get{return _columnName;}
        }

        public System.Type ColumnType
        {
            get{return _columnType;}
        }

        public int AttrOrdinal
        {
            get{return _columnOrdinal;}
        }

        public int CompareTo(object obj)
        {
            // Anything that is not a ColumnInfo, null included, yields -1, so Equals returns false
            // for it.
            if (!(obj is ColumnInfo))
                return -1;
            ColumnInfo tempColInfo = (ColumnInfo)obj;

            // string.CompareTo compares by the current culture.
            return _columnName.CompareTo(tempColInfo.ColumnName);
        }

        public override bool Equals(object obj)
        {
            return CompareTo(obj) == 0;
        }

        public override int GetHashCode()
        {
            return _columnName.GetHashCode();
        }

    }
}
