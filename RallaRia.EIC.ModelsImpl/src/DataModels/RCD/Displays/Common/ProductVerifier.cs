/*
 * Declares an internal delegate that takes a Guid and returns a boolean result.
 */
using System;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    internal delegate bool ProductVerifier(Guid id);
}
