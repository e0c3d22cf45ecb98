namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    using System;
    using RallaRia.EIC.Models.GSx.FileParser;

    /// <summary>
    /// Represents the GPSTime Keyword.
    /// </summary>
    /// <example>
    /// GPSTime time
    /// This represents the time (in machine time) that the implement reported receipt of a GPS message. Due to implement time sync practices, the time is likely not exactly the same as other machine data messages. 
    /// </example>
    [Keyword("gpstime")]
    [Keyword("GPSTime")]
    public class GPSTimeKeyword : KeywordIntValue
    {
        #region Constructors.
        /// <summary>
        /// Initializes a new instance of the GPSTimeKeyword class.
        /// </summary>
        public GPSTimeKeyword()
        {
            //No need to set LoadDefault in constructor as TaskRegions are not created yet at this stage.
            this.KeywordName = "GPSTime";
        }
        #endregion

        #region Methods.

        /// <summary>
        /// Stores GPSTime data specific to Task Region.
        /// </summary>
        /// <param name="reader">Data store to use for storing GPSTime data.</param>
        /// <exception cref="System.ArgumentNullException">when parameter is null.</exception>
        public override void Store(GSDReader reader)
        {
            // A GPSTime keyword is parsed but stores nothing. It only checks the reader argument,
            // so its value is unused here.
            if (reader == null)        
            {
                throw new ArgumentNullException("reader");
            }
        }
        #endregion
    }
}
