/*
 * Keeps non-null IdentityPreserved entries in insertion order in an untyped ArrayList; the typed
 * indexer and ToArray cast them back.
 */
using System;
using System.Collections;

namespace RallaRia.EIC.Models.GSx.Export
{
    /// <summary>
    /// The identity-preserved entries of the export model, in the order they were added.
    /// </summary>
    [Serializable]
    public class IdentityPreservedCollection : IEnumerable
    {
        private readonly ArrayList _list = new ArrayList();

        public int Count
        {
            get { return _list.Count; }
        }

        public IdentityPreserved this[int index]
        {
            // An index outside 0 to Count - 1 makes the ArrayList throw
            // ArgumentOutOfRangeException.
            get { return (IdentityPreserved)_list[index]; }
        }

        public int Add(IdentityPreserved value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            return _list.Add(value);
        }

        public IdentityPreserved[] ToArray()
        {
            return (IdentityPreserved[])_list.ToArray(typeof(IdentityPreserved));
        }

        public IEnumerator GetEnumerator()
        {
            // This is the ArrayList's own enumerator, so calling Add during a foreach makes the
            // next MoveNext throw InvalidOperationException.
            return _list.GetEnumerator();
        }
    }
}
