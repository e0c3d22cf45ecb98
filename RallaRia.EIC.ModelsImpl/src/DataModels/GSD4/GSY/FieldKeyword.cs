namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using RallaRia.EIC.Models.GSx.FileParser;
	using RallaRia.EIC.Models.GSx.Import;

	#endregion

	/// <summary>
	/// Supports the processing of the Field keyword. Sets the current Field in GSY.
	/// </summary>
	[Keyword("field")]
	[Keyword("Field")]
	public class FieldKeyword : KeywordIntValue
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldKeyword"/> class.
		/// </summary>
		public FieldKeyword()
		{
			KeywordName = "Field";
		}

		#endregion

		#region Methods

		/// <summary>
		/// Stores the keyword processing results in the specified reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		public override void Store(GSYReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// The tag is always stored. A name is filled in only when a matching Field entry
			// exists in Assign, and if several entries match, the last one wins.
			reader.Field.Tag = Value;

			if (reader.RootModelObjects.Assign != null)
			{
				foreach (Assign assign in reader.RootModelObjects.Assign)
				{
					if (assign.Entity == AssignEntity.Field && assign.ID == Value)
					{
						reader.Field.Name = assign.Name;
					}
				}
			}
		}

		#endregion
	}
}
