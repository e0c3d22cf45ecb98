/*
 * Radio button setting with three states, including a Random option beside On and Off.
 */
namespace RallaRia.EIC.Tools.UI
{
    public enum RadioButtonSelection
    {
        On,
        Off,
        Random
    }
}
