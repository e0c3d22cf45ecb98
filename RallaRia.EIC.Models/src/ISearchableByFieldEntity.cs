/*
 * Lets a stream report whether it holds the entity with a given Guid; RcdCardModel.FindByFieldID
 * relies on it.
 */
using System;

namespace RallaRia.EIC.Models
{
    public interface ISearchableByFieldEntity<T> where T: RallaRia.EIC.Models.RCD.INamedStateEntity<Guid>
    {
        #region Operations

        bool HasInstance(Guid instanceID);

        #endregion

    }
}
