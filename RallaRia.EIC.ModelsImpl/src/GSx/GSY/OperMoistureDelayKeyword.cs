using System;
using Models = RallaRia.EIC.Models ;
using ModelsGSx = RallaRia.EIC.Models.GSx ;

using RallaRia.EIC.Models.GSx.FileParser ;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.GSx.GSY 
{   
    /// <summary>
    /// This class represents a lowest level keyword syntax
    /// Keys: "OperMoistureDelay" "opermoisturedelay"
    /// </summary>
    [KeywordAttribute("OperMoistureDelay")]
    [KeywordAttribute("opermoisturedelay")]
    public class OperMoistureDelayKeyword : KeywordVariableNumberValue
    {
        #region Public Constructors
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public OperMoistureDelayKeyword() : base()
        {            
            // The canonical spelling is stored even when the lowercase key matched.
            KeywordName = "OperMoistureDelay";
        }
        
        #endregion

        #region Public Methods
        
        /// <summary>
        /// Returns the RepresentationDomainId of the VariableNumber
        /// that is being stored by this keyword.
        /// </summary>
        private UnitOfMeasure sourceUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["sec"];
        
        /// <summary>
        /// The delay is read in seconds.
        /// </summary>
        protected override UnitOfMeasure SourceUnitOfMeasure
        { 
            get { return sourceUnitOfMeasure; }
        }

        protected override string RepresentationDomainId
        {
            get { return "vrLatency"; }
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

            // Changing the delay after points were assigned opens a new region, so earlier points
            // keep the delay they were recorded with.
            if (reader.PointsAssignedToTaskRegion)
            {
                // The comparison uses the file value, not an override, so an override can still
                // trigger a split.
                if (GSYKeyword.AreEqual(reader.MoistureRate.Delay, Value) == false)
                {
                    reader.StartNewTaskRegion();
                }
            }

            // A missing parameter means the file value is used unchanged.
            if(null == reader.Parameters["OverrideMoistureDelay"])
            {
                reader.MoistureRate.Delay = this.Value;
                return;
            }

            double loadInterval = System.Convert.ToDouble(reader.Parameters["OverrideMoistureDelay"].Value);
            reader.MoistureRate.Delay = new VariableNumber("vrLatency", UnitSystemManager.Instance.UnitOfMeasures["sec"], loadInterval);
        }
        
        #endregion
    }
}
