/*
 * Maps a number tied to a variable representation to a 64-bit float column and handles the unit
 * conversion. Export validates the type, sets the value's target unit to UomSource, and writes its
 * TargetValue, so the column holds the number in the source unit. Imports wrap each stored double
 * in a BaseNumber in UomSource and then in a VariableNumber. Raster import uses the representation
 * passed at construction; shape import uses the spatial value's own representation.
 */
using System;
using System.Globalization;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EquipmentInterface.SpatialProcessor;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.SpatialTools.ImportExport.RCD
{
    public class DataPlaneDefinitionVariableRepresentation : DataPlaneDefinitionNumber
    {
        private VariableRepresentation _variableRepresentation;

        public DataPlaneDefinitionVariableRepresentation(string columnName, RallaRia.UnitSystem.UnitOfMeasure uomSource, RallaRia.UnitSystem.UnitOfMeasure uomTarget, VariableRepresentation variableRepresentation)
            : base(columnName, uomSource, uomTarget) 
        {
            VariableRepresentation = variableRepresentation;
        }
        
        /// <summary>
        /// Null passes. Any value that is not an ISpatialValueRepresentationNumber throws
        /// ApplicationException naming both types.
        /// </summary>
        protected override void ValidateSpatialValue()
        {
            if (InternalSpatialValue != null)
            {
                if ((InternalSpatialValue is ISpatialValueRepresentationNumber) == false)
                {
                    throw new ApplicationException(string.Format(CultureInfo.CurrentCulture, SpatialTools.UnexpectedType, "ISpatialValueRepresentationNumber", InternalSpatialValue.GetType()));
                }
            }
        }
        
        public VariableRepresentation VariableRepresentation
        {
            get { return _variableRepresentation; }
            set { _variableRepresentation = value; }
        }
        
        public override void WriteShapeValue(ColumnWriter writer)
        {
            ValidateSpatialValue();
            ISpatialValueRepresentationNumber spatialValueNumber = (ISpatialValueRepresentationNumber)this.SpatialValue;
            // Setting the target unit to UomSource before reading TargetValue makes the written
            // double use the same unit that both imports assume when reading it back.
            spatialValueNumber.Value.TargetUnitOfMeasure = UomSource;
            SpatialRowValue spatialRowValue = new SpatialRowValue();
            spatialRowValue.Float64_T_Val = spatialValueNumber.Value.TargetValue;
            writer.WriteRow(spatialRowValue);
        }

        /// <summary>
        /// Reads one row per cell, row by row with x fastest, so the column must hold Rows ×
        /// Columns doubles.
        /// </summary>
        public override void ImportRasterData(ColumnReader columnReader, SpatialRasterGridLayer spatialRasterGridLayer, DefRasterGridLayer spatialRasterLayer)
        {
            ISpatialValueRepresentationNumber spatialValueNumber = (ISpatialValueRepresentationNumber)this.SpatialValue;
            for (int y = 0; y < spatialRasterGridLayer.Rows; y++)
            {
                for (int x = 0; x < spatialRasterGridLayer.Columns; x++)
                {
                    SpatialRowValue spatialRowValue = columnReader.ReadRow();
                    spatialRasterLayer.SetCurrentCell(x, y);
                    // Each cell gets a new VariableNumber built from the stored double as a
                    // UomSource quantity, using the representation passed to the constructor.
                    spatialValueNumber.Value = new VariableNumber(VariableRepresentation, new RallaRia.UnitSystem.BaseNumber(spatialRowValue.Float64_T_Val, UomSource));
                }
            }
        }

        public override bool ImportShapeData(ColumnReader columnReader)
        {
            ISpatialValueRepresentationNumber spatialValueNumber = (ISpatialValueRepresentationNumber)this.SpatialValue;
            SpatialRowValue spatialRowValue = columnReader.ReadRow();
            if (spatialRowValue != null)
            {
                // Shape rows use the spatial value's own VariableRepresentation rather than the
                // one held by this definition.
                spatialValueNumber.Value = new VariableNumber(spatialValueNumber.VariableRepresentation, new RallaRia.UnitSystem.BaseNumber(spatialRowValue.Float64_T_Val, UomSource));
                return true;
            }
            // When no row is left, the value is marked invalid and false is returned.
            spatialValueNumber.SetInvalid();
            return false;
        }
    }
}
