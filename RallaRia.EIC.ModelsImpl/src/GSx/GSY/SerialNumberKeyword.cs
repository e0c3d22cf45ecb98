using System;
using Models = RallaRia.EIC.Models ;
using ModelsGSx = RallaRia.EIC.Models.GSx ;

using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.ModelsImpl.GSx.GSY 
{
    /// <summary>
    /// This class represents a lowest level keyword syntax
    /// Keys: "Serial", "serial"
    /// </summary>
    [KeywordAttribute("Serial")]
    [KeywordAttribute("serial")]
    public class SerialNumberKeyword : KeywordStringValue
    {
        #region Public Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public SerialNumberKeyword() : base()
        {            
            // Stored as "SerialNumber" although the keys matched are "Serial" and "serial".
            KeywordName = "SerialNumber";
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

            // Held on the shared machine, so the last Serial line applies to all regions.
            reader.Machine.MappingProcessorSerialNumber = this.Value;
        }
        #endregion
    }
}
