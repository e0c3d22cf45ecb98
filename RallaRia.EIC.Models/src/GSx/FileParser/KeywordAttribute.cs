#region Using Statements
using System;


using RallaRia.EIC;
#endregion

namespace RallaRia.EIC.Models.GSx.FileParser
{
	/// <summary>
	/// Represents HSS file custom attribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class,AllowMultiple=true)]
	public sealed class KeywordAttribute:Attribute
	{
		#region Data Members
		private string _keywordTagName;
		private int[] _signatures;
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes an instance of attribute class.
		/// </summary>
		/// <param name="keywordTagName">The keyword name.</param>
		public KeywordAttribute(string keywordTagName)
		{
			// Null and empty tag names are rejected when the attribute is built, so every instance
			// has a non-empty tag.
			if(keywordTagName==null)
				throw new System.ArgumentNullException(Models.NullArgument);
			if(keywordTagName.Length==0)
				throw new System.ArgumentException(Models.InvalidArgument);
			this._keywordTagName=keywordTagName;
			// Null here marks an attribute made without signatures; the other constructor never
			// leaves it null.
			this._signatures=null;
		}

		/// <summary>
		/// Initializes an instance of the keyword attribute class.
		/// </summary>
		/// <param name="keywordTagName">The keyword name.</param>
		/// <param name="signatures">The signatures related to the keyword.</param>
		public KeywordAttribute(string keywordTagName,int[] signatures)
		{
			if(keywordTagName==null)
				throw new System.ArgumentNullException(Models.NullArgument);
			if(keywordTagName.Length==0)
				throw new System.ArgumentException(Models.InvalidArgument);
			// A signature list has to hold at least one entry; null and empty arrays are both
			// refused.
			if(signatures==null || signatures.Length==0)
				throw new System.ArgumentException(Models.InvalidArgument);
			this._keywordTagName=keywordTagName;
			this._signatures=signatures;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Property for the keyword name.
		/// </summary>
		public string KeywordTagName
		{
			get {return _keywordTagName;}
		}
		/// <summary>
		/// Property for the keyword signatures.
		/// </summary>
		public int[] Signatures
		{
			// Returns the stored array itself, so changes made by a caller affect this attribute.
			get {return _signatures;}
		}
		#endregion
	}
	/// <summary>
	/// Represents the default keyword attribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class KeywordDefaultAttribute:Attribute
	{
		private string _keywordTagName;
		/// <summary>
		/// Initializes an instance of the default keyword attribute class.
		/// </summary>
		public KeywordDefaultAttribute()
		{
			// Fixed tag name; this constructor takes no arguments.
			this._keywordTagName="Default";
		}
		/// <summary>
		/// Property for the keyword tag name.
		/// </summary>
		public string KeywordTagName
		{
			get {return _keywordTagName;}
		}
	}
}
