using RallaRia.EIC.Models.GSx.FileParser;

using System;
using Models = RallaRia.EIC.Models ;
using ModelsGSx = RallaRia.EIC.Models.GSx ;

namespace RallaRia.EIC.ModelsImpl.GSx.GSY 
{
    /// <summary>
    /// This class represents a lowest level keyword syntax
    /// Keys "NoPoints" "nopoints" 
    /// </summary>
    /// <remarks>
    /// You might encounter free standing keywords like 
    /// "nopoints" that mean continue.  
    /// </remarks>
    [KeywordAttribute("NoPoints")]
    [KeywordAttribute("nopoints")]
    public class NoPointsKeyword : GSYKeyword
    {        
        #region Public Constructors 
        /// <summary>
        /// Constructor.
        /// </summary>
        public NoPointsKeyword() : base()
        {            
            // The canonical spelling is stored even when the lowercase key matched.
            KeywordName = "NoPoints";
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

            // Takes no parameter; the flag is only ever set here, never cleared, for the current
            // region.
            reader.ActiveTaskRegion.NoPoints = true;
        }

        #endregion
    } 
}
