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
    /// Key: "OperYieldDelay" "operyielddelay"
    /// </summary>
    [KeywordAttribute("OperYieldDelay")]
    [KeywordAttribute("operyielddelay")]
    public class OperYieldDelayKeyword : KeywordVariableNumberValue
    {
        #region Public Constructors
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public OperYieldDelayKeyword() : base()
        {            
            // The canonical spelling is stored even when the lowercase key matched.
            KeywordName = "OperYieldDelay";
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

            // A changed yield delay after points are assigned opens a new region so earlier points
            // keep their delay.
            if (reader.PointsAssignedToTaskRegion)
            {
                // Compared against the file value, so the override does not suppress the split.
                if (GSYKeyword.AreEqual(reader.WetMassRate.Delay, Value) == false)
                {
                    reader.StartNewTaskRegion();
                }
            }

            if(null == reader.Parameters["OverrideYieldDelay"])
            {
                reader.WetMassRate.Delay = this.Value;
                return;
            }

            // An override parameter replaces the file value; non-numeric text throws. For example
            // "3" stores 3 seconds.
            double loadInterval = System.Convert.ToDouble(reader.Parameters["OverrideYieldDelay"].Value);
            reader.WetMassRate.Delay = new VariableNumber("vrLatency", UnitSystemManager.Instance.UnitOfMeasures["sec"], loadInterval);
        }
        
        #endregion
    }
}
