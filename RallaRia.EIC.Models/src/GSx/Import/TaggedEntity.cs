using System;

namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>
    /// All imported entities will inherit from this class.
    /// </summary>
    public class TaggedEntity : HeirarchicalEntity
    {
        private int _tag;
        private bool _tagSpecified;

        /// <summary>
        /// Determines whether the specified object is equal to this entity.
        /// </summary>
        /// <returns>
        /// true if the object has the same type, tag and parent; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(obj, this))
            {
                return true;
            }

            if (obj == null || !this.GetType().Equals(obj.GetType()))
            {
                return false;
            }

            TaggedEntity taggedEntity = (TaggedEntity)obj;
            if (this.Parent is TaggedEntity || taggedEntity.Parent is TaggedEntity)
            {
                // Either entity having a tagged parent requires both to share that same parent.
                TaggedEntity parentEntity = taggedEntity.Parent as TaggedEntity;
                return taggedEntity.Tag == Tag &&
                        object.ReferenceEquals(parentEntity, Parent);
            }
            return taggedEntity.Tag == Tag;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Mixes in the parent's hash to match Equals. Re-parenting or changing Tag while the
            // entity sits in a hashed collection strands it.
            if (this.Parent is TaggedEntity)
            {
                return this.Parent.GetHashCode() ^ Tag.GetHashCode();
            }
            return Tag.GetHashCode();
        }

        /// <summary>
        /// Gets or sets the tag.
        /// </summary>
        /// <value>The tag.</value>
        public virtual int Tag
        {
            get { return _tag; }
            set 
            { 
                _tag = value;
                // Any assignment, including 0, marks the tag as specified.
                _tagSpecified = true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="TaggedEntity"/> has a Tag or not.
        /// </summary>
        /// <value><c>true</c> if has tag; otherwise, <c>false</c>.</value>
        public virtual bool TagSpecified
        {
            get
            {
                return _tagSpecified;
            }
        }
    }
}
