using System;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EquipmentInterface.SpatialProcessor;
using RallaRia.UnitSystem;
using System.Globalization;

namespace RallaRia.EIC.SpatialTools.ImportExport.RCD
{
    /// <summary>
    /// A class to simplify handling of spatial values
    /// </summary>
    public abstract class DataPlaneDefinition
    {
        /// <summary>
        /// The column ID
        /// </summary>
        private string _columnID;

        /// <summary>
        /// The concrete spatial value type
        /// </summary>
        private ISpatialValue _spatialValue;

        protected abstract void ValidateSpatialValue();

        public abstract SpatialColumnType SpatialColumnType { get; }

        /// <summary>
        /// The column ID string
        /// </summary>
        public string ColumnID
        {
            get
            {
                return _columnID;
            }
            set
            {
                _columnID = value;
            }
        }

        /// <summary>
        /// The spatial value object
        /// </summary>
        public ISpatialValue SpatialValue
        {
            get
            {
                ValidateSpatialValue();
                return _spatialValue;
            }
            set
            {
                _spatialValue = value;
                ValidateSpatialValue();
            }
        }

        /// <summary>
        /// The spatial value object. Not available for use without a ValidateSpatialValue call
        /// </summary>
        public ISpatialValue InternalSpatialValue
        {
            get
            {
                return _spatialValue;
            }
        }



        /// <summary>
        /// Constructor for base class
        /// </summary>
        /// <param name="columnName"></param>
        public DataPlaneDefinition(string columnName)
        {
            _columnID = columnName;
        }

        /// <summary>
        /// Creates the infrustructure for accessing a data plane value
        /// </summary>
        /// <param name="spatialValue">
        /// The value of the data plane value. 
        /// If Bool the column will contain bool values etc.
        /// </param>
        /// <param name="columnName">
        /// The column name referring to a Cereal column containing the column.
        /// </param>
        public static DataPlaneDefinition CreateDataPlane(ISpatialValue spatialValue, string columnName)
        {
            DataPlaneDefinition dataPlane;

            if (spatialValue is ISpatialValueBool)
            {
                dataPlane = new DataPlaneDefinitionBool(columnName);
            }
            else if (spatialValue is ISpatialValueDefinedType)
            {
                var v = (ISpatialValueDefinedType)spatialValue;
                dataPlane = new DataPlaneDefinitionDefinedTypeRepresentation(columnName, v.DefinedRepresentation);
            }
            else if (spatialValue is ISpatialValueInt32)
            {
                dataPlane = new DataPlaneDefinitionInt32(columnName);
            }
            else if (spatialValue is ISpatialValueRepresentationNumber)
            {
                var v = (ISpatialValueRepresentationNumber)spatialValue;
                dataPlane = new DataPlaneDefinitionVariableRepresentation(columnName,
                    v.SourceUnitOfMeasure,
                    v.TargetUnitOfMeasure,
                    v.VariableRepresentation);
            }
            else if (spatialValue is ISpatialValueNumber)
            {
                var v = (ISpatialValueNumber)spatialValue;
                dataPlane = new DataPlaneDefinitionNumber(columnName,
                    v.SourceUnitOfMeasure,
                    v.TargetUnitOfMeasure);
            }
            else if (spatialValue is ISpatialValueInt64)
            {
                dataPlane = new DataPlaneDefinitionInt64(columnName);
            }
            else if (spatialValue is ISpatialValueByte)
            {
                dataPlane = new DataPlaneDefinitionByte(columnName);
            }
            else
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, SpatialTools.UnknownType, spatialValue.GetType()));
            }
            dataPlane.SpatialValue = spatialValue;
            return dataPlane;
        }


        /// <summary>
        /// Copies the spatial data plane value from data layer specified to the SpatialValue.
        /// </summary>
        /// <param name="reader">Source data description and reader</param>
        /// <param name="spatialRasterGridLayer">The grid layer settings</param>
        /// <param name="spatialRasterLayer">The grid layer being populated</param>
        /// <exception cref="SpatialTools.Exceptions.InvalidInputFile">Thrown if error occurs during copy</exception>        
        public abstract void ImportRasterData(ColumnReader reader, SpatialRasterGridLayer spatialRasterGridLayer, DefRasterGridLayer spatialRasterLayer);

        /// <summary>
        /// Copies the spatial data plane value from the SpatialRowValue to a row in the ColumnWriter.
        /// </summary>
        /// <param name="writer">The destination for the spatial data plane value.</param>
        /// <exception cref="SpatialTools.Exceptions.InvalidInputFile">Thrown if error occurs during copy</exception>
        public abstract void WriteShapeValue(ColumnWriter writer);

        /// <summary>
        /// Copies the spatial data plane value from the ColumnReader to the SpatialValue
        /// </summary>
        /// <param name="columnReader">Column reader from which the spatial data plane is imported</param>
        /// <exception cref="SpatialTools.Exceptions.InvalidInputFile">Thrown if error occurs during copy</exception>
        /// <returns>true if record was read, false otherwise</returns>
        public abstract bool ImportShapeData(ColumnReader columnReader);
    }


    public class DataPlaneDefinitionNumber : DataPlaneDefinition
    {
        private UnitOfMeasure _uomTarget;
        private UnitOfMeasure _uomSource;


        public DataPlaneDefinitionNumber(string columnName, UnitOfMeasure uomSource, UnitOfMeasure uomTarget)
            : base(columnName)
        {
            UomSource = uomSource;
            UomTarget = uomTarget;
        }

        public override void WriteShapeValue(ColumnWriter writer)
        {
            ValidateSpatialValue();
            var s = (ISpatialValueNumber) SpatialValue;
            s.Value.TargetUnitOfMeasure = UomSource;
            var v = new SpatialRowValue();
            v.Float64_T_Val = s.Value.TargetValue;
            writer.WriteRow(v);
        }

        public override void ImportRasterData(ColumnReader columnReader, SpatialRasterGridLayer spatialRasterGridLayer, DefRasterGridLayer spatialRasterLayer)
        {
            var s = (ISpatialValueNumber)SpatialValue;
            for (var row = 0; row < spatialRasterGridLayer.Rows; row++)
            {
                for (var col = 0; col < spatialRasterGridLayer.Columns; col++)
                {
                    var v = columnReader.ReadRow();
                    spatialRasterLayer.SetCurrentCell(col, row);
                    s.Value = new BaseNumber(v.Float64_T_Val, UomSource);
                }
            }
        }

        public override bool ImportShapeData(ColumnReader columnReader)
        {
            var s = (ISpatialValueNumber)SpatialValue;
            var v = columnReader.ReadRow();
            if (v != null)
            {
                s.Value = new BaseNumber(v.Float64_T_Val, UomSource);
                return true;
            }
            else
            {
                s.SetInvalid();
                return false;
            }
        }

        protected override void ValidateSpatialValue()
        {
            if (InternalSpatialValue != null && !(InternalSpatialValue is ISpatialValueNumber))
            {
                throw new ApplicationException(string.Format(CultureInfo.CurrentCulture, SpatialTools.UnexpectedType, "ISpatialValueNumber", InternalSpatialValue.GetType()));
            }

        }

        public override SpatialColumnType SpatialColumnType
        {
            get { return SpatialColumnType.CT_R8; }
        }


        public UnitOfMeasure UomTarget
        {
            get
            {
                return _uomTarget;
            }
            set
            {
                _uomTarget = value;
            }
        }

        public UnitOfMeasure UomSource
        {
            get
            {
                return _uomSource;
            }
            set
            {
                _uomSource = value;
            }
        }
    }
}
