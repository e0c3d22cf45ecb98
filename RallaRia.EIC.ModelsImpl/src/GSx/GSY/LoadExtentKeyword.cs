using System;

using Models = RallaRia.EIC.Models ;
using ModelsGSx = RallaRia.EIC.Models.GSx ;

using RallaRia.EIC.Models.GSx.FileParser ;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSY 
{
    /// <summary>
    /// This class represents a lowest level keyword syntax
    /// Kyw: "LoadExtent" "loadextent"
    /// </summary>
    [KeywordAttribute("LoadExtent")]
    [KeywordAttribute("loadextent")]
    public class LoadExtentKeyword : GSYKeyword
    {  
        #region Public Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public LoadExtentKeyword() : base()
        {            
            // The canonical spelling is stored even when the lowercase key matched.
            KeywordName = "LoadExtent";
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Examine the provided call string and set the keyword name.
        /// </summary>
        /// <param name="parser">
        /// The parser provides the methods used to invoke the keyword.
        /// </param>
        /// <param name="parameters">
        /// The parameters from the caller.
        /// </param>
        public override void Process (Parser parser, string parameters)
        {
            // The base call must run first because it fills Parameters, which the parse below
            // reads.
            base.Process(parser, parameters);
            try
            {
                // Case-insensitive, so "full" and "FULL" give the same member; Enum.Parse also
                // accepts numeric text, even a number matching no named member.
                loadExtent = (LoadExtent)Enum.Parse(typeof(LoadExtent),
                    Parameters, true);
            }
            catch
            {
                // Any parse failure, including empty or null text, is reported as one
                // ArgumentException naming the keyword and raw text.
                Exceptions.ExceptionManager.Throw(new System.ArgumentException(System.String.Format(System.Globalization.CultureInfo.CurrentCulture,
                    ModelsImpl.UnexpectedLoadExtentValue, KeywordName, Parameters)));
            }
        }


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
            // LoadExtent is only valid after LoadData has created a HarvestLoad.
            if ((reader.ActiveTaskRegion.Load is HarvestLoad) == false)
            {
                Exceptions.ExceptionManager.Throw(new ApplicationException(String.Format(
                    ModelsImpl.MissingLoadData, "LoadExtent")));
            }
            
            HarvestLoad load = (HarvestLoad) reader.ActiveTaskRegion.Load;
            // If Process was never called or failed, this writes the enum's default value.
            load.LoadExtent = loadExtent;
        }
        #endregion

        #region Private Data
        /// <summary>
        /// Holds the parsed value between Process and Store.
        /// </summary>
        LoadExtent loadExtent;
        #endregion
    }
}
