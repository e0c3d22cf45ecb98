using RallaRia.EIC.Models.GSx.FileParser ;

namespace RallaRia.EIC.ModelsImpl.GSx.GSY
{
    /// <summary>
    /// This class represents a lowest level keyword syntax
    /// Keys: "GPSTime", "gpstime"
    /// </summary>
    [KeywordAttribute("GPSTime")]
    [KeywordAttribute("gpstime")]
    public class GPSTimeKeyword : KeywordIntValue
    {   
        #region Public Constructors
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public GPSTimeKeyword() : base()
        {            
            // The stored name is "GPSTime" whichever of the two attribute spellings matched the
            // line.
            KeywordName = "GPSTime";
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
                // Only the null check runs; the parsed value is never written to the reader, so a
                // GPSTime line is read and dropped.
                if (reader == null)
                {
                    // ExceptionManager.Throw is expected to raise here; if it returned, the method
                    // would simply end with nothing stored.
                    Exceptions.ExceptionManager.Throw(new System.ArgumentNullException("reader"));
                }              
        }
        
        #endregion
    }
}
