/*
 * Lists material states; None is zero, so it is the default.
 */
namespace RallaRia.EIC.SaveToCard
{
    public enum MaterialClass
    {
        None,
        Solid,
        Liquid,
        Gas
    }
}
