/*
 * Creates each kind of spatial value a layer can carry: doubles, 32-bit integers, booleans,
 * numbers with source and target units, numbers tied to a variable representation, and
 * defined-type values in both ordinary and IC forms.
 */
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.GISGeneral.Interfaces
{
	public interface ISpatialLayerSpatialValueCreator
	{
		ISpatialValueDouble AddSpatialValueDouble();
		ISpatialValueNumber AddSpatialValue(UnitOfMeasure uomSource,UnitOfMeasure uomTarget);
		ISpatialValueRepresentationNumber AddSpatialValueRepresentationNumber(VariableRepresentation variableRepresentation,UnitOfMeasure uomSource, UnitOfMeasure uomTarget);

		ISpatialValueDefinedType AddSpatialICValueDefinedType(DefinedRepresentation representation);
		ISpatialValueInt32 AddSpatialValueInt32();
		ISpatialValueBool AddSpatialValueBool();

		ISpatialValueDefinedType AddSpatialValueDefinedType(DefinedRepresentation definedRepresentation);
	}
}
