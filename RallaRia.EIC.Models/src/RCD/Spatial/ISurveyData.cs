using System;

using RallaRia.RepresentationSystem;
using RallaRia.GISGeneral.Interfaces;


namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// Interface for Survey Data . 
    /// </summary>
    public interface ISurveyData : ISpatialItem
    {
        /// <summary>
        /// ShapeLayer 
        /// </summary>
        ISpatialShapeLayer ShapeLayer { get; set; }

        /// <summary>
        /// Elevation Quality Value Column Name
        /// </summary>
        String ElevationQualityValueColumnName { get; set; }

        /// <summary>
        /// Spatial Value for the column 'Elevation Quality'
        /// </summary>
        ISpatialValueByte ElevationQualitySpatialValue { get; set; }

        /// <summary>
        /// Spatial Value for the Column 'Elevation'
        /// </summary>
        ISpatialValueRepresentationNumber ElevationSpatialValue { get; set; } 
    }
}
