using System;

namespace RallaRia.EIC.Models.GSx.Export
{
	/// <summary>
	/// Base of the tagged export entities: the integer tag that keys an entity in the GSx files.
	/// </summary>
	[Serializable]
	public class TagType
	{
		/// <summary>
		/// Integer key value
		/// </summary>
		private int _tag;

		/// <summary>
		/// Constructor
		/// </summary>
		public TagType()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="tag">Integer key value</param>
		public TagType(int tag)
		{
			_tag = tag;
		}

		/// <summary>
		/// Gets or sets the tag.
		/// </summary>
		public int Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}
	}
}
