/*
 * Physical state of a material, numbered from 1, so 0 names none.
 */
namespace RallaRia.EIC.Models.GSx.Export
{
    public enum CommonModelMaterialClass
    {
        Solid = 1,
        Liquid = 2,
        Gas = 3
    }
}
