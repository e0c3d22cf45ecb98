using System;
using Models = RallaRia.EIC.Models ;
using ModelsGSx = RallaRia.EIC.Models.GSx ;

using RallaRia.EIC.Models.GSx.FileParser;

namespace RallaRia.EIC.ModelsImpl.GSx.GSY 
{
    /// <summary>
    /// This class represents a lowest level keyword syntax
    /// Keys: "Model", "model"
    /// </summary>
    [KeywordAttribute("Model")]
    [KeywordAttribute("model")]
    public class ModelKeyword : KeywordStringValue 
    {
        #region Public Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public ModelKeyword() : base()
        {            
            // The canonical spelling is stored even when the lowercase key matched.
            KeywordName = "Model";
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

            // Written to the shared machine, not the task region, so a later Model line overwrites
            // it for every region.
            reader.Machine.Model = this.Value;
        }
        #endregion
    }
}
