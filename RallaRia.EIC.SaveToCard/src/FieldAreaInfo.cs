/*
 * Immutable area record for one field, keyed by farm and field tags; SetupData.AddFieldArea writes
 * it as a FieldArea line, e.g. farm 3, field 7 and area 12.5 give FieldArea, 3, 7, 12.5 separated
 * by tabs.
 */
namespace RallaRia.EIC.SaveToCard
{
    /// <summary>
    /// The area of a field, in hectares.
    /// </summary>
    public sealed class FieldAreaInfo
    {
        private int _farmTagId;
        private int _fieldTagId;
        private double _area;

        public FieldAreaInfo(int farmTagId, int fieldTagId, double area)
        {
            _farmTagId = farmTagId;
            _fieldTagId = fieldTagId;
            _area = area;
        }

        public int FarmTagId
        {
            get { return _farmTagId; }
        }

        public int FieldTagId
        {
            get { return _fieldTagId; }
        }

        public double Area
        {
            get { return _area; }
        }
    }
}
