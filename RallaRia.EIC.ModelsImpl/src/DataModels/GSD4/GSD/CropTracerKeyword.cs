namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    using System;
    using System.Globalization;
    using RallaRia.EIC.Models.GSx.FileParser;

    /// <summary>
    /// This represents the CropTracer keyword.
    /// </summary>
    /// <example>
    /// croptracer OFF | ON
    /// this keyword is used to cause subsequent data points to not be written to the LOAD node (OFF), or to resume writing the LOAD node should it be off (ON). This keyword is typically used on 1) initial Folder creation and Saving, 2) Yield calculation.
    /// </example>
    [Keyword("CropTracer")]
    [Keyword("croptracer")]
    public class CropTracerKeyword : KeywordStringValue
    {
        #region Constructors.

        /// <summary>
        /// Initializes a new instance of the CropTracerKeyword class.
        /// </summary>
        public CropTracerKeyword()
        {
            //No need to set LoadDefault in constructor as TaskRegions are not created yet at this stage.
            this.KeywordName = "CropTracer";
        }
        #endregion

        #region Methods.
        /// <summary>
        /// Stores CropTracer data specific to Task Region.
        /// </summary>
        /// <param name="reader">Data store to use for storing CropTracer data.</param>
        /// <exception cref="System.ArgumentNullException">when parameter is null.</exception>
        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // The tracer is on only for a case-insensitive "on". Any other value, including "OFF"
            // or something unknown, turns it off.
            reader.CropTracerOn = string.Compare(this.Value, "on", true, CultureInfo.InvariantCulture) == 0;
            if(!reader.CropTracerOn)
            {
                // If points were already written against the current load, the task region is
                // cloned before the load is cleared. This keeps those points with their load.
                if (reader.PointsAssignedToTaskRegion && reader.ActiveTaskRegion.Load != null)
                {
                    reader.CloneTaskRegion();
                }

                // While the tracer is off, the active region has no load, so later points are not
                // written to a load node.
                reader.ActiveTaskRegion.Load = null;
            }
        }
        #endregion
    }
}
