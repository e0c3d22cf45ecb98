using System;
using System.Collections.Generic;

using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// Interface for Surface Water Management Stream.
    /// </summary>
    public interface ISurfaceWaterManagementStream : IRcdStream, ITargetStream, IImport, IExport, IValidate, IDisposable, IFieldEntity, ISearchableByFieldEntity <IField> 
    {
        /// <summary>
        /// BestFitLevee
        /// </summary>
        IContourData BestFitLevee { get; set; }

        /// <summary>
        /// Ditch Track
        /// </summary>
        IDitchTrack DitchTrack { get; set; }

        /// <summary>
        /// Levee Track
        /// </summary>
        ILeveeTrack LeveeTrack { get; set; }

        /// <summary>
        /// Survey Data
        /// </summary>
        ISurveyData SurveyData { get; set; }

        /// <summary>
        /// Drainage Surface Map Data
        /// </summary>
        IDrainageMap DrainageMap { get; set; }

        /// <summary>
        ///  Depression Map Map Data
        /// </summary>
        IDepressionMap DepressionMap { get; set; }

        /// <summary>
        /// Collection of Drain Design
        /// </summary>
        IList<IDrainDesign> DrainDesign { get; set; }

        /// <summary>
        /// Collection of Ditch Data
        /// </summary>
        IList<IDitchData> DitchData { get; set; }

        /// <summary>
        /// Collection of Benchmark Elevations
        /// </summary>
        IList<IBenchmarkElevation> BenchmarkElevationData { get; set; }

        /// <summary>
        /// ContourData
        /// </summary>
        IContourData ContourData { get; set; }
    }
}
