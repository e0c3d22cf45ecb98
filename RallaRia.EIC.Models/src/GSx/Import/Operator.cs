/*
 * Holds an operator's name on a tagged entity; Clone builds a new Operator under a target
 * TaskRegion, copying the tag when one was specified, then setting that region as the copy's
 * parent.
 */
using System;

namespace RallaRia.EIC.Models.GSx.Import
{
	public class Operator : TaggedEntity
	{
		#region Public Instance Properties
		public String Name
		{
			get { return this._name; }
			set { this._name = value; }
		}
		#endregion

		#region Variables
		private String _name = String.Empty;
		#endregion
		#region Constructors
		public Operator()
		{
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Clones the entity into the given TaskRegion object hierarchy
		/// </summary>
		public Operator Clone(TaskRegion targetTaskRegion)
		{
			Operator op = new Operator();

			if (TagSpecified)
			{
				op.Tag = Tag;
			}

			op.SetParent(targetTaskRegion);

			return op;
		}
		#endregion
	}
}
