/*
 * Reads RCD shape files into in-memory shape layers. OpenShapeReader checks that the header is a
 * shape layer, CreateShapeLayer builds a point, line or polygon layer in arc degrees with a
 * geographic projection, a ReadPoints overload copies geometry and slope, and
 * ProcessDataPlaneDefinitions adds value columns and fills them from the file. Columns are matched
 * by ColumnID and read one row per shape, so their rows line up with the shapes ReadPoints just
 * created. The double-slope form can append marker shapes that the exporter splits on; the
 * byte-array form packs the slopes of a shape or part into one byte array.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.SpatialUtilities;
using RallaRia.SpatialII.DefaultImplementation;
using RallaRia.EquipmentInterface.SpatialProcessor;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.SpatialTools.ImportExport.RCD
{
	/// <summary>
	/// Holds only static methods and no state.
	/// </summary>
	public class RCDSpatialLayerImporter
	{
		/// <summary>
		/// Imports a RCD formatted shape layer from the specified file path/name.
		/// </summary>
		/// <param name="filePathName">The file path/name of the RCD shape layer to import.</param>
		/// <param name="dataPlaneDefinitions">The data plane definitions (data columns for this layer).</param>
		/// <param name="spatialShapeLayerType">Type of the shape layer.</param>
		/// <param name="processSlope">if set to <c>true</c> then the slope data is processed.</param>
		/// <param name="slope">The slope column if <paramref name="processSlope"/> is <c>true</c>.</param>
		/// <returns>An implementation of ISpatialShapeLayer</returns>
		public static ISpatialShapeLayer ImportShapeLayer(string filePathName, DataPlaneDefinition[] dataPlaneDefinitions, SpatialShapeLayerType spatialShapeLayerType, bool processSlope, ref ISpatialValueDouble slope)
		{
			// Passes false, so no marker shapes are added between file shapes.
			return ImportShapeLayer(filePathName, dataPlaneDefinitions, spatialShapeLayerType, processSlope, ref slope, false);
		}

		/// <summary>
		/// Imports a RCD formatted shape layer from the specified file path/name.
		/// </summary>
		/// <param name="filePathName">The file path/name of the RCD shape layer to import.</param>
		/// <param name="dataPlaneDefinitions">The data plane definitions (data columns for this layer).</param>
		/// <param name="spatialShapeLayerType">Type of the shape layer.</param>
		/// <param name="processSlope">if set to <c>true</c> then the slope data is processed.</param>
		/// <param name="slope">The slope column if <paramref name="processSlope"/> is <c>true</c>.</param>
		/// <returns>An implementation of ISpatialShapeLayer</returns>
		public static ISpatialShapeLayer ImportShapeLayer(string filePathName, DataPlaneDefinition[] dataPlaneDefinitions, SpatialShapeLayerType spatialShapeLayerType, bool processSlope, ref ISpatialValueDouble slope, bool addExtraPointBetweenShapes)
		{
			// Throws ArgumentException before any layer is built when the header is not a shape
			// layer.
			ShapeReader shapeReader = OpenShapeReader(filePathName);

			DefShapeLayerBase shapeLayer = CreateShapeLayer(spatialShapeLayerType);

			ReadPoints(shapeReader, shapeLayer, processSlope, ref slope, addExtraPointBetweenShapes);

			// A null or empty definition array skips the column data entirely.
			if (dataPlaneDefinitions != null && dataPlaneDefinitions.Length > 0)
			{
				ProcessDataPlaneDefinitions(dataPlaneDefinitions, shapeLayer, filePathName);
			}

			return (ISpatialShapeLayer)shapeLayer;
		}

		/// <summary>
		/// With convertPartsToShapes each file part becomes its own shape with its own slope bytes;
		/// otherwise file shapes are kept.
		/// </summary>
		public static ISpatialShapeLayer ImportShapeLayer(string filePathName, DataPlaneDefinition[] dataPlaneDefinitions, SpatialShapeLayerType spatialShapeLayerType, bool convertPartsToShapes, bool processSlope, ref ISpatialValueByteArray slope)
		{
			ShapeReader shapeReader = OpenShapeReader(filePathName);

			DefShapeLayerBase shapeLayer = CreateShapeLayer(spatialShapeLayerType);

			ReadPoints(shapeReader, shapeLayer, convertPartsToShapes, processSlope, ref slope);

			if (dataPlaneDefinitions != null && dataPlaneDefinitions.Length > 0)
			{
				ProcessDataPlaneDefinitions(dataPlaneDefinitions, shapeLayer, filePathName);
			}

			return (ISpatialShapeLayer)shapeLayer;
		}

		private static ShapeReader OpenShapeReader(string filePathName)
		{
			ShapeReader shapeReader = new ShapeReader();
			shapeReader.Open(filePathName);

			if (shapeReader.SpatialHeader.LayerType != RallaRia.EquipmentInterface.SpatialProcessor.SpatialLayerType.SHAPE_LAYER_TYPE)
			{
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, SpatialTools.IncorrectFileType,RallaRia.EquipmentInterface.SpatialProcessor.SpatialLayerType.SHAPE_LAYER_TYPE, shapeReader.SpatialHeader.LayerType));
			}

			return shapeReader;
		}

		private static DefShapeLayerBase CreateShapeLayer(SpatialShapeLayerType spatialShapeLayerType)
		{
			// Both axes are stored in arc degrees.
			UnitOfMeasure uomArcDegree = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];

			DefShapeLayerBase shapeLayer = null;

			switch (spatialShapeLayerType)
			{
				case SpatialShapeLayerType.Point:
					shapeLayer = new DefPointShapeLayer(uomArcDegree, uomArcDegree);
					break;
				case SpatialShapeLayerType.Polygon:
					shapeLayer = new DefPolygonShapeLayer(uomArcDegree, uomArcDegree);
					break;
				case SpatialShapeLayerType.Line:
					shapeLayer = new DefLineShapeLayer(uomArcDegree, uomArcDegree);
					break;
				default:
					// Any type other than Point, Polygon or Line throws.
					throw new ArgumentException(SpatialTools.UnrecognizedShapeType, spatialShapeLayerType.ToString());
			}

			shapeLayer.SourceProjection = new GeographicProjection();

			return shapeLayer;
		}

		/// <summary>
		/// For a point layer each file point becomes its own one-part, one-point shape, so file
		/// shape boundaries are lost unless addExtraPointEndOfShape appends a marker shape at
		/// (-999.9, -999.9) with slope 999.9 after each file shape. Line and polygon layers keep
		/// shapes and parts, and their slopes are not stored.
		/// </summary>
		private static void ReadPoints(ShapeReader shapeReader, DefShapeLayerBase shapeLayer, bool processSlope, ref ISpatialValueDouble slope, bool addExtraPointEndOfShape)
		{
			if (processSlope)
			{
				// When processSlope is false the caller's slope is left as passed, and the point
				// branch still writes to it if it is not null.
				slope = shapeLayer.AddSpatialValueDouble();
			}

			if (shapeLayer is DefPointShapeLayer)
			{
				while (shapeReader.ReadShape())
				{
					while (shapeReader.ReadPart())
					{
						SpatialPoint spatialPoint;

						while ((spatialPoint = shapeReader.ReadPoint()) != null)
						{
							IShape shape = shapeLayer.NewShape();
							IPart part = shape.NewPart();
							IPoint point = part.NewPoint();
							point.SetXY(spatialPoint.X, spatialPoint.Y);

							if (!Equals(slope, null))
							{
								slope.Value = spatialPoint.Slope;
							}
						}
					}
					// The marker follows every file shape, the last included, which is why the
					// exporter drops a trailing empty shape.
					if (addExtraPointEndOfShape)
					{
						IShape shape = shapeLayer.NewShape();
						IPart part = shape.NewPart();
						IPoint point = part.NewPoint();
						point.SetXY(-999.9, -999.9);
						if (!Equals(slope, null))
						{
							slope.Value = 999.9;
						}
					}
				}
			}
			else
			{
				while (shapeReader.ReadShape())
				{
					IShape shape = shapeLayer.NewShape();
					while (shapeReader.ReadPart())
					{
						IPart part = shape.NewPart();
						SpatialPoint spatialPoint;
						while ((spatialPoint = shapeReader.ReadPoint()) != null)
						{
							IPoint point = part.NewPoint();
							point.SetXY(spatialPoint.X, spatialPoint.Y);
						}
					}
				}
			}
			shapeReader.Close();
		}

		/// <summary>
		/// A new MemoryStream and BinaryWriter start with each output shape, and every point's
		/// slope is written as a 4-byte float, so a shape of 3 points stores 12 bytes.
		/// </summary>
		private static void ReadPoints(ShapeReader shapeReader, DefShapeLayerBase shapeLayer, bool convertPartsToShape, bool processSlope, ref ISpatialValueByteArray slope)
		{
			if (processSlope)
			{
				slope = shapeLayer.AddSpatialvalueByteArray();
			}

			MemoryStream stream = null;
			BinaryWriter writer = null;

			while (shapeReader.ReadShape())
			{
				// Left null here when parts become shapes; the part loop then creates one shape
				// per part.
				IShape shape = null;
				if (!convertPartsToShape)
				{
					shape = shapeLayer.NewShape();
					stream = new MemoryStream();
					writer = new BinaryWriter(stream);
				}
				while (shapeReader.ReadPart())
				{
					if (convertPartsToShape)
					{
						shape = shapeLayer.NewShape();
						stream = new MemoryStream();
						writer = new BinaryWriter(stream);
					}
					IPart part = shape.NewPart();
					SpatialPoint spatialPoint;
					while ((spatialPoint = shapeReader.ReadPoint()) != null)
					{
						IPoint point = part.NewPoint();
						point.SetXY(spatialPoint.X, spatialPoint.Y);
						
						if (processSlope && !Equals(slope, null))
						{
							writer.Write(spatialPoint.Slope);
						}
					}
					if (convertPartsToShape)
					{
						if (processSlope && !Equals(slope, null))
						{
							// GetBuffer returns the whole internal buffer, which can be longer
							// than the data, so only Length bytes are copied; 3 points copy 12
							// bytes.
							byte[] val = new byte[stream.Length];
							Array.Copy(stream.GetBuffer(), val, stream.Length);
							slope.Value = val;
							writer.Close();
						}
					}
				}
				if (!convertPartsToShape)
				{
					if (processSlope && !Equals(slope, null))
					{
						byte[] val = new byte[stream.Length];
						Array.Copy(stream.GetBuffer(), val, stream.Length);
						slope.Value = val;
						writer.Close();
					}
				}
			}
			shapeReader.Close();
		}

		/// <summary>
		/// The first pass creates a layer value for each definition by its concrete type and
		/// indexes definitions by ColumnID; the second reads the file's columns in order, feeding
		/// matched ones to ImportShapeData once per shape.
		/// </summary>
		private static void ProcessDataPlaneDefinitions(DataPlaneDefinition[] dataPlaneDefinitions, DefShapeLayerBase shapeLayer, string filePathName)
		{
			Hashtable dataPlaneDefinitionHashTable = new Hashtable(16);
			foreach (DataPlaneDefinition dataPlaneDefinition in dataPlaneDefinitions)
			{
				// Hashtable.Add throws ArgumentException on a duplicate ColumnID.
				dataPlaneDefinitionHashTable.Add(dataPlaneDefinition.ColumnID, dataPlaneDefinition);

				if (dataPlaneDefinition is DataPlaneDefinitionVariableRepresentation)
				{
					DataPlaneDefinitionVariableRepresentation def = (DataPlaneDefinitionVariableRepresentation)dataPlaneDefinition;
					dataPlaneDefinition.SpatialValue = shapeLayer.AddSpatialValueRepresentationNumber(def.VariableRepresentation, def.UomSource, def.UomTarget);
				}
				else if (dataPlaneDefinition is DataPlaneDefinitionDefinedTypeRepresentation)
				{
					DataPlaneDefinitionDefinedTypeRepresentation def = (DataPlaneDefinitionDefinedTypeRepresentation)dataPlaneDefinition;
					dataPlaneDefinition.SpatialValue = shapeLayer.AddSpatialValueDefinedType(def.DefinedRepresentation);
				}
				else if (dataPlaneDefinition is DataPlaneDefinitionNumber)
				{
					DataPlaneDefinitionNumber def = (DataPlaneDefinitionNumber)dataPlaneDefinition;
					dataPlaneDefinition.SpatialValue = shapeLayer.AddSpatialValue(def.UomSource, def.UomTarget);
				}
				else if (dataPlaneDefinition is DataPlaneDefintionBool)
				{
					dataPlaneDefinition.SpatialValue = shapeLayer.AddSpatialValueBool();
				}
				else if (dataPlaneDefinition is DataPlaneDefinitionInt32)
				{
					dataPlaneDefinition.SpatialValue = shapeLayer.AddSpatialValueInt32();
				}
				else if (dataPlaneDefinition is DataPlaneDefinitionInt64)
				{
					dataPlaneDefinition.SpatialValue = shapeLayer.AddSpatialValueInt32();
				}
				else if (dataPlaneDefinition is DataPlaneDefinitionByte)
				{
					dataPlaneDefinition.SpatialValue = shapeLayer.AddSpatialValueByte();
				}
				else
				{
					// An unknown definition type throws before the column file is opened.
					throw new ApplicationException(string.Format(CultureInfo.CurrentCulture, SpatialTools.UnexpectedDataPlaneType, dataPlaneDefinition.GetType(), dataPlaneDefinition.ColumnID));
				}
			}

			ColumnReader columnReader = new ColumnReader();
			columnReader.Open(filePathName);

			SpatialColumnDef spatialColumnDef;
			while ((spatialColumnDef = columnReader.ReadColumn()) != null)
			{
				if (dataPlaneDefinitionHashTable.Contains(spatialColumnDef.ColumnID))
				{
					DataPlaneDefinition currentDataPlaneDefinition = (DataPlaneDefinition)dataPlaneDefinitionHashTable[spatialColumnDef.ColumnID];
					
					shapeLayer.ResetShapeCursor();
					while (shapeLayer.MoveToNextShape())
					{
						currentDataPlaneDefinition.ImportShapeData(columnReader);
					}
				}
				else
				{
					// Unmatched columns are still read one row per shape so the reader stays
					// aligned for the next column.
					shapeLayer.ResetShapeCursor();
					while (shapeLayer.MoveToNextShape())
					{
						columnReader.ReadRow();
					}
				}
			}
			columnReader.Close();
		}
	}
}
