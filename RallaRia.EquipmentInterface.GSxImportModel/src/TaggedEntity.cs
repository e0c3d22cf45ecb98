namespace RallaRia.EquipmentInterface.GSxImportModel
{
	/// <summary>
	/// Base class for "tagged" entities - that is, these entities can
	/// hold references using a unique numeric tag to identify the entity
	/// within a collection. For example, Client A might have a tag of 1,
	/// while Client B it 2. Yes, this seems overkill for clients, but it 
	/// makes deserialization a piece of cake compared to tracking the
	/// references some other way.
	/// </summary>
	public class TaggedEntity : HeirarchicalEntity
	{
		/// <summary>
		/// Returns whether or not this TaggedEntity instance is equal to the 
		/// Object passed as parameter. If the Object is a reference, returns true.
		/// If the Object is null or not of the same type as the instance, returns
		/// false. 
		/// If the Object passed as parameter is of the same type as the instance,
		/// the tags (and, for tagged parents, the parents) are compared.
		/// </summary>
		/// <param name="obj">The Object to compare with this instance</param>
		/// <returns>True if the Object passed as parameter is a reference to this instance or 
		/// if the Object has the same type and value of this instance, false otherwise</returns>
		public override bool Equals(object obj)
		{
			if ( object.ReferenceEquals( obj, this))
			{
				return true;
			}

			// Exact runtime type must match, so a subclass instance never equals a base-class
			// instance with the same tag.
			if ( obj == null || !this.GetType().Equals(obj.GetType()))
			{
				return false;
			}

			TaggedEntity te = (TaggedEntity)obj;
			// When either entity's parent is tagged, both must have that same parent.
			if ( Parent is TaggedEntity || te.Parent is TaggedEntity)
			{
				TaggedEntity parent = te.Parent as TaggedEntity;
				// The parents are compared by reference, so they must be the same instance.
				return te.Tag == Tag && object.ReferenceEquals(parent, Parent);
			} 
			return te.Tag == Tag;
		}

		/// <summary>
		/// Returns the hash code for this tag entity instance
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode ()
		{
			if ( Parent is TaggedEntity)
			{
				// The hash uses the parent's hash, so calling SetParent or changing a parent's tag
				// after the entity is in a hashed collection makes it unfindable.
				return Parent.GetHashCode() ^ Tag.GetHashCode();
			}
			return Tag.GetHashCode();
		}

		private int _tag;

		/// <summary>
		/// Gets and sets the Tag code of this entity. Each instance of TaggedEntity should be
		/// unique within its collection.
		/// </summary>
		public virtual int Tag
		{
			// Defaults to 0 until it is set; check TagSpecified to tell a real 0 from an unset
			// one.
			get { return _tag; }
			set 
			{
				_tag = value;
				// Once true, this flag never goes back to false.
				_tagSpecified = true;
			}
		}

		private bool _tagSpecified;

		/// <summary>
		/// True if the Tag property has been set, otherwise false
		/// </summary>
		public virtual bool TagSpecified
		{
			get { return _tagSpecified; }
		}
	}
}
