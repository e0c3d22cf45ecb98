/*
 * Recognizes the Altitude keyword in either casing; its trimmed text stays in the inherited
 * Parameters property, and Store only checks the reader, recording nothing in it.
 */
using System;
using RallaRia.Exceptions;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
    [Keyword("Altitude")]
    [Keyword("altitude")]
    public class AltitudeKeyword : GSDKeyword
    {
        public AltitudeKeyword()
            : base()
        {
            base.KeywordName = "Altitude";
        }

        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("reader"));
            }
        }
    }
}
