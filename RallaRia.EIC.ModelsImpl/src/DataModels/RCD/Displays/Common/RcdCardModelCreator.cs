/*
 * Declares a parameterless delegate whose call yields an RcdCardModel for the caller to use.
 */
using RallaRia.EIC.Models.RCD;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    public delegate RcdCardModel RcdCardModelCreator();
}
