using System;

namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>
    /// Used for serialization classing.
    /// </summary>
    [Serializable()]
    public class HeirarchicalEntity
    {
        /// <summary>
        /// Set only through SetParent, by the parent's Add method, so Parent is null until the
        /// entity is added somewhere.
        /// </summary>
        private HeirarchicalEntity _parent;

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public HeirarchicalEntity Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// Sets the parent.
        /// </summary>
        /// <param name="parent">The parent.</param>
        internal virtual void SetParent(HeirarchicalEntity parent)
        {
            _parent = parent;
        }
    }
}
