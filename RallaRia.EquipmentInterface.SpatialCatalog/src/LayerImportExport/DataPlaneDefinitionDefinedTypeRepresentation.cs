/*
 * Stores a value of a defined, enumerated type in a one-byte column. Export writes the enumeration
 * member's DomainTag, or 255 when the value is invalid. Shape import reads the byte and uses it as
 * an index into the EnumerationMembers of the representation registered under the value's
 * DomainID. Raster import is reported as unsupported.
 */
using System;
using System.Globalization;

using RallaRia.Exceptions;
using RallaRia.EquipmentInterface.SpatialProcessor;
using RallaRia.RepresentationSystem;
using RallaRia.SpatialII.DefaultImplementation;
using DefRasterGridLayer = RallaRia.EIC.SpatialTools.DefRasterGridLayer;
using ISpatialValueDefinedType = RallaRia.GISGeneral.Interfaces.ISpatialValueDefinedType;

namespace RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport
{
	public class DataPlaneDefinitionDefinedTypeRepresentation : DataPlaneDefinition
	{

		
		/// <summary>
		/// Holds the representation passed in at construction. The import and export methods here
		/// use the representation held by the spatial value instead of this field.
		/// </summary>
		private DefinedRepresentation _definedRepresentation;

		public DataPlaneDefinitionDefinedTypeRepresentation (string columnName, DefinedRepresentation definedRepresentation) : base(columnName)
		{
			DefinedRepresentation = definedRepresentation;
		}

		protected override void ValidateSpatialValue()
		{
			if ((InternalSpatialValue != null) && !(InternalSpatialValue is ISpatialValueDefinedType))
			{
				ExceptionManager.Throw(new ApplicationException(string.Format(CultureInfo.CurrentCulture, Strings.UnexpectedType, "ISpatialValueRepresentationNumber", InternalSpatialValue.GetType())));
			}
		}


		public override void WriteShapeValue(ColumnWriter writer)
		{
			ValidateSpatialValue();
			const int invalidEnum = ((int)(byte.MaxValue));
			int value = Convert.ToInt32(invalidEnum);
			
			// An invalid value, or one that is not an ISpatialValueDefinedType, leaves 255 in
			// place. A valid value whose inner value is null is reported as a range error.
			if (SpatialValue.IsValid())
			{
				ISpatialValueDefinedType spatialValueDefinedType = SpatialValue as ISpatialValueDefinedType;
				if (spatialValueDefinedType != null)
				{
					if (spatialValueDefinedType.Value.IsNull)
					{
						ExceptionManager.Throw(new NotImplementedException(Strings.RangeError));
					}
					// The tag is converted to an int and later cast to a byte. For example, a
					// member with DomainTag 4 is written as byte 4.
					value = Convert.ToInt32(spatialValueDefinedType.Value.EnumerationMember.DomainTag);
				}
			}

			SpatialRowValue spatialRowValue = new SpatialRowValue();
			// The column is one unsigned byte, so the code goes to the 8-bit slot, which
			// ImportShapeData reads.
			spatialRowValue.UInt8_T_Val = (byte)value;
			writer.WriteRow(spatialRowValue);
		}

		public override void ImportRasterData(ColumnReader columnReader, SpatialRasterGridLayer spatialRasterGridLayer, DefRasterGridLayer spatialRasterLayer)
		{
			ExceptionManager.Throw(
				new NotImplementedException(string.Format(CultureInfo.CurrentCulture, Strings.MethodNotSupported, "ImportRasterData",
				                                          "DefinedTypes")));
		}

		public override bool ImportShapeData(ColumnReader columnReader)
		{
			ISpatialValueDefinedType spatialValue = (ISpatialValueDefinedType) SpatialValue;
			SpatialRowValue spatialRowValue = columnReader.ReadRow();
			if (spatialRowValue != null)
			{
				DefinedRepresentation definedTypesRepresentation = spatialValue.DefinedRepresentation;
				// The representation is looked up again through RepresentationManager by its
				// DomainID, and the byte picks the member by position. For example, byte 2 gives
				// the third entry of EnumerationMembers.
				spatialValue.Value = new DefinedTypeValue(definedTypesRepresentation, (RepresentationSystem.RepresentationManager.Instance.Representations[definedTypesRepresentation.DomainID] as DefinedRepresentation).EnumerationMembers[spatialRowValue.UInt8_T_Val]);
				
				return true;
			}
			spatialValue.SetInvalid();
			return false;
		}

		public DefinedRepresentation DefinedRepresentation
		{
			get { return _definedRepresentation; }
			set { _definedRepresentation = value; }
		}

		public override SpatialColumnType SpatialColumnType
		{
			get { return SpatialColumnType.CT_U1; }
		}

	}

}
