/*
 * Accepts Comment lines so they are recognised, but stores nothing: Store only checks for a null
 * reader.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Summary description for CommentKeyword.
	/// </summary>
	[Keyword("Comment")]
    [Keyword("comment")]
    public class CommentKeyword : GSDKeyword
	{
		public CommentKeyword()
		{
			KeywordName = "Comment";
		}

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException("reader"));
			}
		}
	}
}
