using RallaRia.Core.Util;

namespace RallaRia.EIC.ModelsImpl.DataModels
{
    /// <summary>Takes an <see cref="XpathUtil"/> and performs an actions on it.</summary>
    /// <param name="util">A <see cref="XpathUtil"/></param>
    public delegate bool XpathUtilHandler(XpathUtil util);
}
