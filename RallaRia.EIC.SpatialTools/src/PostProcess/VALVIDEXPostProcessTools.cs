using System;
using System.Linq;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.SpatialII;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.SpatialTools.PostProcess
{
	/// <summary>
	/// Contains Post Processing Tools methods to be used by the client application.
	/// </summary>
	public class VALVIDEXPostProcessTools
	{

		/// <summary>
		/// Creates a column and adds area values from polygon to each shape in the layer.
		/// </summary>
		/// <param name="shapeLayer">ISpatialShapeLayer.</param>
		/// <param name="representation">Valid variable representation object.</param>
		/// <returns>Newly created ISpatialValueUomNumber object.</returns>
		public static ISpatialValueUomNumber AddShapeAreaFromPoly(ISpatialShapeLayer shapeLayer, VariableRepresentation representation)
		{
			ISpatialValueUomNumber newSV = null;

			//Create name to hold the unit of measure and construct a unit of measure to work with 

			BaseNumber newQty = new BaseNumber(0.0d, shapeLayer.TargetUnitOfMeasure) * new BaseNumber(0.0d, shapeLayer.TargetUnitOfMeasure);
			UnitOfMeasure newUom = newQty.SourceUnitOfMeasure;

			//Attempt to cast the layer object to it's Editable interface resulting in the ability to add a column
			ISpatialLayerSpatialValueCreator editableShapeLayer = shapeLayer as ISpatialLayerSpatialValueCreator;
			// A layer that cannot create columns gets no column, and the method returns null.
			if (editableShapeLayer != null)
			{
				//Conditionally Add the Spatial Value Column With Variable Representation Assigned
				if (representation != null)
				{
					newSV = editableShapeLayer.AddSpatialValueRepresentationNumber(
						representation,
						newUom, //Unit of measure used to calculate color rendering
						newUom);//Target Unit of measure  (if it matches the values, no conversion occurs)
				}
				else
				{
					newSV = editableShapeLayer.AddSpatialValue( //Add spatial value
						newUom,  //Unit of measure used to calculate color rendering
						newUom);//Target Unit of measure  (if it matches the values, no conversion occurs)
				}


				//Cast the generic layer passed in as an Operator to enable quick access to compute methods
				SpatialLayerOperator shapeLayerOperator = new SpatialLayerOperator(shapeLayer);

				//cycle through every shape and assign the polygon area to the new value column
				shapeLayer.ResetShapeCursor();
				while (shapeLayer.MoveToNextShape())
				{
					// Each assignment writes to the shape under the cursor, so the cursor must be
					// reset before the loop.
					newSV.Number = shapeLayerOperator.ComputeShapeArea();
				}
			}
			return newSV;
		}


		/// <summary>
		/// Creates a column and each value is a division of the scalar by the passed in areas column value.
		/// </summary>
		/// <param name="shapeLayer">ISpatialShapeLayer.</param>
		/// <param name="svScalar">ISpatialValueUomNumber scalar overall value.</param>
		/// <param name="svArea">ISpatialValueUomNumber areas value.</param>
		/// <param name="representation">Valid variable representation object.</param>
		/// <returns>Newly created ISpatialValueUomNumber object.</returns>
		public static ISpatialValueUomNumber AddPerArea(ISpatialShapeLayer shapeLayer, ISpatialValueUomNumber svScalar, ISpatialValueUomNumber svArea, VariableRepresentation representation)
		{
			ISpatialValueUomNumber newSV = null;

			if (svScalar != null)
			{
				// The quotient is used only to derive the result unit, such as kilograms per
				// hectare. A null svArea throws here even though svScalar was checked.
				BaseNumber newQty = new BaseNumber(0.0d, svScalar.SourceUnitOfMeasure) / new BaseNumber(1.0d, svArea.TargetUnitOfMeasure);
				if (newQty != null)
				{
					UnitOfMeasure newUom = newQty.SourceUnitOfMeasure;

					//Attempt to cast the layer object to it's Editable interface resulting in the ability to add a column
					ISpatialLayerSpatialValueCreator editableShapeLayer = shapeLayer as ISpatialLayerSpatialValueCreator;
					if (editableShapeLayer != null)
					{
						//Conditionally Add the Spatial Value Column With Variable Representation Assigned
						if (representation != null)
						{
							newSV = editableShapeLayer.AddSpatialValueRepresentationNumber(
								representation,
								newUom, //Unit of measure used to calculate color rendering
								newUom);//Target Unit of measure  (if it matches the values, no conversion occurs)
						}
						else
						{
							newSV = editableShapeLayer.AddSpatialValue( //Add spatial value
								newUom,  //Unit of measure used to calculate color rendering
								newUom);//Target Unit of measure  (if it matches the values, no conversion occurs)
						}


						//cycle through every shape and perform the quotient
						shapeLayer.ResetShapeCursor();
						while (shapeLayer.MoveToNextShape())
						{
							// The value is cleared first, so a shape with a null input or a zero
							// area ends up with a null value rather than a stale one.
							newSV.Number = null;

							if (NorvaZo.IsNull(svArea.Number) == false &&
								NorvaZo.IsNull(svScalar.Number) == false &&
								svArea.Number.SourceValue != 0.0d)
							{
								newSV.Number = BaseNumber.Divide(svScalar.Number, svArea.Number);
							}
						}
					}
				}
			}

			return newSV;
		}

		/// <summary>
		/// Creates and populates a new column and for each shape multiples data from the distance column 
		/// with the width column using the passed in column data as an argument.
		/// 
		/// Width can be Fixed or Variable.
		/// </summary>
		/// <param name="shapeLayer">ISpatialShapeLayer.</param>
		/// <param name="representation">Valid variable representation object.</param>
		/// <param name="width">IVariableNumber.</param>
		/// <param name="svDistance">ISpatialValueUomNumber.</param>
		/// <returns>Newly created ISpatialValue object.</returns>
		public static ISpatialValue AddShapeAreaFromData(ISpatialShapeLayer shapeLayer,
													VariableRepresentation representation,
													IVariableNumber width,
													ISpatialValueUomNumber svDistance)
		{
			VerifyNotNull("shapeLayer", shapeLayer);
			VerifyNotNull("representation", representation);
			VerifyNotNull("width", width);
			VerifyNotNull("distance", svDistance);

			ISpatialValueUomNumber newSV = null;

			// The area unit is the square of the distance's target unit.
			BaseNumber newQty = new BaseNumber(0.0d, svDistance.TargetUnitOfMeasure) * new BaseNumber(0.0d, svDistance.TargetUnitOfMeasure);
			UnitOfMeasure newUom = newQty.SourceUnitOfMeasure;

			//Attempt to cast the layer object to it's Editable interface resulting in the ability to add a column
			ISpatialLayerSpatialValueCreator editableShapeLayer = shapeLayer as ISpatialLayerSpatialValueCreator;
			if (editableShapeLayer != null)
			{
				//Conditionally Add the Spatial Value Column With Variable Representation Assigned
				if (representation != null)
				{
					newSV = editableShapeLayer.AddSpatialValueRepresentationNumber(
						representation,
						newUom, //Unit of measure used to calculate color rendering
						newUom);//Target Unit of measure  (if it matches the values, no conversion occurs)
				}
				else
				{
					newSV = editableShapeLayer.AddSpatialValue( //Add spatial value
						newUom,  //Unit of measure used to calculate color rendering
						newUom);//Target Unit of measure  (if it matches the values, no conversion occurs)
				}

				//cycle through every shape and assign distance times width to the new value column
				shapeLayer.ResetShapeCursor();
				while (shapeLayer.MoveToNextShape())
				{
					// When the distance is null, the new column is left as it is for that shape.
					if (svDistance.Number != null)
					{
						// A zero or negative distance yields a null area instead of a non-positive
						// one.
						if (svDistance.Number.SourceValue > 0.0d)
						{
							newSV.Number = BaseNumber.Multiply(width, svDistance.Number, true);
						}
						else
						{
							newSV.Number = null;
						}
					}
				}
			}
			return newSV;
		}

		/// <summary>
		/// Verifies the parameter is not null, throws an exception if it is null.
		/// </summary>
		/// <param name="paramName">paramName.</param>
		/// <param name="value">value.</param>
		private static void VerifyNotNull(string paramName, object value)
		{
			if (value == null)
				throw new ArgumentNullException(paramName);
		}

	}
}
