using System;
using Models = RallaRia.EIC.Models ;
using ModelsGSx = RallaRia.EIC.Models.GSx ;

using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.GSx.GSY 
{
    /// <summary>
    /// This class represents a lowest level keyword syntax
    /// Keys: "OperName", "opername"
    /// </summary>
    [KeywordAttribute("OperName")]
    [KeywordAttribute("opername")]
    public class OperNameKeyword : KeywordIntValue 
    {
        #region Public Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public OperNameKeyword() : base()
        {            
            // The canonical spelling is stored even when the lowercase key matched.
            KeywordName = "OperName";
        }
		
        #endregion

        #region Public Methods
        /// <summary>
        /// Store the value into a associated class and property.
        /// </summary>
        /// <param name="reader">
        /// The readr is the instance that has the methods that can be invoked
        /// </param>
        public override void Store(GSYReader reader)
        {
            if (reader == null)
            {
                Exceptions.ExceptionManager.Throw(new ArgumentNullException("reader"));
            }

            // A new Operator replaces any earlier one on this region; no new region is started
            // when it changes.
            reader.ActiveTaskRegion.Operator = new Operator();
            // The operator is kept as an integer tag, not as text.
            reader.ActiveTaskRegion.Operator.Tag = this.Value;
        }
        #endregion
    } 
}
