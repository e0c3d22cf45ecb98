using System;

namespace RallaRia.EquipmentInterface.GSxImportModel
{
	/// <summary>
	/// Base class for entities that have the possibility of having a parent.
	/// </summary>
	[Serializable]
	public class HeirarchicalEntity
	{
			
		/// <summary>
		/// Set only through SetParent, which is internal; the parent is not told about the child.
		/// </summary>
		private HeirarchicalEntity _parent;
		
		/// <summary>
		/// The parent of this entity. Could be null if there isn't one.
		/// </summary>
		public HeirarchicalEntity Parent
		{
			get 
			{ 
				return _parent;
			}
		}

		/// <summary>
		/// Sets the parent of this entity.
		/// </summary>
		/// <param name="parent"></param>
		internal virtual void SetParent( HeirarchicalEntity parent)
		{
			// Overwrites any earlier parent without removing this entity from the old parent's
			// list.
			_parent = parent;
		}
	}
}
