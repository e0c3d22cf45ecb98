using System;
using RallaRia.Exceptions;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{    
    [Keyword("boomdata")]
    [Keyword("BoomData")]
    public class BoomDataKeyword : GSDKeyword
    {
        public BoomDataKeyword()
            : base()
        {
            base.KeywordName = "BoomData";
        }

        /// <summary>
        /// The value is accepted and parsed but nothing is stored; only the reader is checked.
        /// </summary>
        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("reader"));
            }
        }
    }
}
