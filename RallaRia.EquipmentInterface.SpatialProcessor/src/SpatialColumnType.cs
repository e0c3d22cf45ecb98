/*
 * Eight column type codes, numbered consecutively from 0 to 7.
 */
namespace RallaRia.EquipmentInterface.SpatialProcessor
{
    public enum SpatialColumnType
    {
        CT_R8 = 0,
        CT_R4 = 1,
        CT_I4 = 2,
        CT_I2 = 3,
        CT_I1 = 4,
        CT_U4 = 5,
        CT_U2 = 6,
        CT_U1 = 7
    }

}
