/*
 * Maps an enumeration-style defined-type spatial value to a one-byte CT_U1 column through its
 * member's domain tag. Export writes the current member's DomainTag, or 255 when the value is
 * invalid. A valid value that reports IsNull throws. Shape import fetches the representation from
 * the RepresentationManager singleton by the value's DomainID and picks the enumeration member
 * keyed by the stored byte. Raster import is not supported.
 */
using System;
using System.Globalization;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EquipmentInterface.SpatialProcessor;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.SpatialTools.ImportExport.RCD 
{
    public class DataPlaneDefinitionDefinedTypeRepresentation : DataPlaneDefinition
    {
        private DefinedRepresentation _definedRepresentation;

        public DataPlaneDefinitionDefinedTypeRepresentation(string columnName, DefinedRepresentation definedRepresentation)
            : base(columnName) 
        {
            DefinedRepresentation = definedRepresentation;
        }

        protected override void ValidateSpatialValue()
        {
            if (InternalSpatialValue != null)
            {
                if ((InternalSpatialValue is ISpatialValueDefinedType) == false)
                {
                    throw new ApplicationException(string.Format(CultureInfo.CurrentCulture, SpatialTools.UnexpectedType, "ISpatialValueRepresentationNumber", InternalSpatialValue.GetType()));
                }
            }
        }

        public DefinedRepresentation DefinedRepresentation
        {
            get { return _definedRepresentation; }
            set { _definedRepresentation = value; }
        }

        public override SpatialColumnType SpatialColumnType
        {
            get
            {
                return SpatialColumnType.CT_U1;
            }
        }
        
        public override void WriteShapeValue(ColumnWriter writer)
        {
            ValidateSpatialValue();
            // 255 is written when the spatial value is invalid.
            int localWriteValue = 255;

            if (this.SpatialValue.IsValid())
            {
                ISpatialValueDefinedType spatialValueDefinedType = (ISpatialValueDefinedType)this.SpatialValue;
                if (spatialValueDefinedType != null)
                {
                    // A valid value with no member cannot be encoded and throws with the range
                    // error message.
                    if (spatialValueDefinedType.Value.IsNull)
                    {
                        throw new NotImplementedException(SpatialTools.RangeError);
                    }
                    // The member's DomainTag is the stored byte. For example, a member with tag 3
                    // is written as 3.
                    localWriteValue = spatialValueDefinedType.Value.EnumerationMember.DomainTag;
                }
            }
            SpatialRowValue spatialRowValue = new SpatialRowValue();
            spatialRowValue.UInt8_T_Val = (byte)localWriteValue;
            writer.WriteRow(spatialRowValue);
        }

        /// <summary>
        /// Always throws NotImplementedException, so defined types can only be read from shape
        /// rows.
        /// </summary>
        public override void ImportRasterData(ColumnReader columnReader, SpatialRasterGridLayer spatialRasterGridLayer, DefRasterGridLayer spatialRasterLayer)
        {
            throw new NotImplementedException(string.Format(CultureInfo.CurrentCulture, SpatialTools.MethodNotSupported, "ImportRasterData", "DefinedTypes"));
        }

        public override bool ImportShapeData(ColumnReader columnReader)
        {
            ISpatialValueDefinedType spatialValueDefinedType = (ISpatialValueDefinedType)this.SpatialValue;
            SpatialRowValue spatialRowValue = columnReader.ReadRow();
            if (spatialRowValue != null)
            {
                // The representation is looked up by the DomainID of the value's own
                // representation and cast with as. The stored byte then selects the member, so a
                // stored 2 picks EnumerationMembers[2].
                DefinedRepresentation currentRepresentation = RepresentationManager.Instance.Representations[spatialValueDefinedType.DefinedRepresentation.DomainID] as DefinedRepresentation;
                // The new value pairs the spatial value's representation with the member found in
                // the looked-up representation.
                spatialValueDefinedType.Value = new DefinedTypeValue(spatialValueDefinedType.DefinedRepresentation, currentRepresentation.EnumerationMembers[spatialRowValue.UInt8_T_Val]);
                return true;
            }
            // When no row is left, the value is marked invalid and false tells the caller nothing
            // was read.
            spatialValueDefinedType.SetInvalid();
            return false;
        }

    }
}
