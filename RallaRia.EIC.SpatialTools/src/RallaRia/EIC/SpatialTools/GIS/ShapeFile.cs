using System;
using System.Data;
using System.Text;
using System.IO;

using RallaRia.EIC.SpatialTools;
using RallaRia.Exceptions;
using RallaRia.GISGeneral;
using RallaRia.EIC.SpatialTools.Geometry;
using System.Collections.Generic;
using RallaRia.Core;

namespace RallaRia.EIC.SpatialTools.GIS
{
	/// <summary>
	/// This class represents a Shapefile
	/// </summary>
	public class ShapeFile
	{
		private ShapeFileShapeType _shapeType;
		private string _filename;
		private GisExtent _extent;

		private DbaseFile _dbaseFile;
		private FileStream _indexStream;
		private BinaryReader _indexBinaryReader;

		private FileStream _shapeStream;
		private BinaryReader _shapeBinaryReader;

		private PRJImporter _projectionFileReader;
		private int _shapeCount;

		/// <summary>
		/// Create a reader for the Shapefile
		/// </summary>
		/// <param name="fileName">The file with the shapedata, should have the extension 'shp'</param>
		/// <param name="checkDbf">will check for the dbf file if set to true.</param>
		public ShapeFile(string fileName, bool checkDbf)
		{
			_filename = fileName;

			if (!FileSystem.Current.FileExists(fileName))
			{
				throw new FileNotFoundException(string.Format(SpatialTools.File, fileName));
			}

			//Check for all the files
			//1. Dbase File
			string dbaseFilePath = Path.ChangeExtension(_filename,".dbf");
			if(FileSystem.Current.FileExists(dbaseFilePath))
			{
				_dbaseFile = new DbaseFile(dbaseFilePath);
			}
			else if (checkDbf)
			{
				throw new FileNotFoundException(string.Format(SpatialTools.File, dbaseFilePath));
			}
			//2. .shx Shapefile index
			string shapeIndexPath = Path.ChangeExtension(_filename,".shx");
			
			if(!FileSystem.Current.FileExists(shapeIndexPath)) throw new FileNotFoundException(string.Format(SpatialTools.File, shapeIndexPath));
			_indexStream = new FileStream(Path.ChangeExtension(_filename,".shx"),FileMode.Open,FileAccess.Read);
			_indexBinaryReader = new BinaryReader(_indexStream, Encoding.Unicode);
			//3. .shp
			_shapeStream = new FileStream(_filename,FileMode.Open,FileAccess.Read);
			_shapeBinaryReader = new BinaryReader(_shapeStream);

			//4. Read the shapefile header
			ReadIndexFileHeader();
			
			//5. Read the .prj file using the projection importer
			string projectionfile = Path.ChangeExtension(_filename,".prj");
			if(FileSystem.Current.FileExists(projectionfile))
			{
				_projectionFileReader = new PRJImporter(projectionfile);
			}
		}

		/// <summary>
		/// Closes the dbf,shp and idx files
		/// </summary>
		public void Close()
		{
			_shapeBinaryReader.Close();
			_indexBinaryReader.Close();
			if(_dbaseFile != null) _dbaseFile.Close();
		}

		/// <summary>
		/// Returns all the geometries in the shapefile,
		/// </summary>
		/// <returns></returns>
		public GeometryObjects GetAllGeometries()
		{
			GeometryObjects geometries = new GeometryObjects();
			for(uint oid = 0 ;oid < _shapeCount ; oid++)
			{
				GeometryObject geo = ReadGeometry(oid , null);
				if(geo != null)
				{
					if(_dbaseFile != null)
					{
						Dictionary<string,object> values = _dbaseFile.GetDataRow(oid);
						geo.AttributeValues = values;
					}
					geometries.Add(geo);
				}
			}
			return geometries;
		}

		/// <summary>
		/// Get geometries in certain bounding box.
		/// If the bounding box is null, all geometries are returned
		/// </summary>
		/// <param name="extent">bounding box</param>
		/// <returns></returns>
		public GeometryObjects GetGeometriesInBox(GisExtent? extent)
		{
			GeometryObjects geometries = new GeometryObjects();
			for(uint oid = 0 ;oid < _shapeCount ; oid++)
			{
				GeometryObject geo = ReadGeometry(oid , extent);
				if(geo != null)
				{
					if(_dbaseFile != null)
					{
						Dictionary<string,object> values = _dbaseFile.GetDataRow(oid);
						geo.AttributeValues = values;
					}
					geometries.Add(geo);
				}
			}
			return geometries;
		}

		public PRJImporter ProjectionFile 
		{
			get
			{
				return _projectionFileReader;
			}
		}

		public DbaseFile DBaseFile
		{
			get
			{
				return _dbaseFile;
			}
		}


		// Private method used to read the shp index file.
		private void ReadIndexFileHeader()
		{
			int fileCode = ChangeByteOrder(_indexBinaryReader.ReadInt32());
			if(fileCode != 9994) throw new Exception("Invalid index file code");

			_indexBinaryReader.BaseStream.Seek(24,SeekOrigin.Begin);
			int fileLength = ChangeByteOrder(_indexBinaryReader.ReadInt32());
			_shapeCount = (2 * fileLength - 100)/ 8;
			
			_indexBinaryReader.BaseStream.Seek(32, SeekOrigin.Begin);
			_shapeType = (ShapeFileShapeType)_indexBinaryReader.ReadInt32();
			_indexBinaryReader.BaseStream.Seek(36, SeekOrigin.Begin);
			_extent = new GisExtent();
			_extent.XMin = _indexBinaryReader.ReadDouble();
			_extent.YMin = _indexBinaryReader.ReadDouble();
			_extent.XMax = _indexBinaryReader.ReadDouble();
			_extent.YMax = _indexBinaryReader.ReadDouble();
		}

		/// <summary>
		/// Private method used to read shapefile file, separated because created with both the reader and the index file
		/// </summary>
		/// <param name="oid">Feature Identifier</param>
		/// <param name="selectionRectangle">select Area, null if all data is needed</param>
		/// <returns></returns>
		private GeometryObject ReadGeometry(uint oid, GisExtent? selectionRectangle)
		{
			GisExtent extent = new GisExtent();
			//first find in index where data is stored
			int dataPosition = GetShapeDataPosition(oid) + 8;
			//go to data position if needed
			if(_shapeBinaryReader.BaseStream.Position != dataPosition)
			{
				try
				{
					_shapeBinaryReader.BaseStream.Seek(dataPosition , SeekOrigin.Begin);
				}
				catch(ArgumentException aex)
				{
					throw new InvalidInputFile(aex);
				}
			}
			
			//read one type for this shape:
			ShapeFileShapeType shapeType = (ShapeFileShapeType)_shapeBinaryReader.ReadInt32();
			switch(shapeType)
			{
					#region read Null
				case ShapeFileShapeType.Null:
				{
					return null; //no data for empty shape
				}
					#endregion
					#region read point
				case ShapeFileShapeType.Point:
				case ShapeFileShapeType.PointM:
				case ShapeFileShapeType.PointZ:
				{
					MyPoint point = new MyPoint(_shapeBinaryReader.ReadDouble(),_shapeBinaryReader.ReadDouble());
					if(point.IsInside(selectionRectangle))
					{
						return point;
					}
					else
					{
						return null;
					}
				}
					#endregion
					#region read Multi point
				case ShapeFileShapeType.Multipoint:
				case ShapeFileShapeType.MultiPointZ:
				case ShapeFileShapeType.MultiPointM:
				{
					MyMultiPoint multiPoint = new MyMultiPoint();
					extent.XMin = _shapeBinaryReader.ReadDouble();
					extent.YMin = _shapeBinaryReader.ReadDouble();
					extent.XMax = _shapeBinaryReader.ReadDouble();
					extent.YMax = _shapeBinaryReader.ReadDouble();
					if(selectionRectangle != null)
					{
						if( !extent.Intersects(selectionRectangle) ) return null;
					}
					multiPoint.BoundingBox = extent;
					int noOfPoints = _shapeBinaryReader.ReadInt32();
					if(noOfPoints > RemainingShapeBytes() / 16) throw new InvalidInputFile();
					for(int i=0 ; i < noOfPoints; i++)
					{
						multiPoint.Points.Add(new MyPoint(_shapeBinaryReader.ReadDouble(),_shapeBinaryReader.ReadDouble()));
					}
					return multiPoint;
				}
					#endregion
					#region read PolyLine
				case ShapeFileShapeType.PolyLine:
				case ShapeFileShapeType.PolyLineM:
				case ShapeFileShapeType.PolyLineZ:
				{
					MyPolyLine mpl = new MyPolyLine();
					extent.XMin = _shapeBinaryReader.ReadDouble();
					extent.YMin = _shapeBinaryReader.ReadDouble();
					extent.XMax = _shapeBinaryReader.ReadDouble();
					extent.YMax = _shapeBinaryReader.ReadDouble();
					if(selectionRectangle != null)
					{
						if( !extent.Intersects(selectionRectangle) ) return null;
					}
					mpl.BoundingBox = extent;
					int noOfParts = _shapeBinaryReader.ReadInt32();
					if(noOfParts == 0)return null;
					int endOfIndex = _shapeBinaryReader.ReadInt32();
					if(noOfParts < 0 || noOfParts > RemainingShapeBytes() / 4) throw new InvalidInputFile();
					
					int[] polyLineIndex  = new int [noOfParts+1];
					
					for(int jJ = 0; jJ<noOfParts; jJ++)
					{
						polyLineIndex[jJ] = _shapeBinaryReader.ReadInt32();
					}
					polyLineIndex[noOfParts] = endOfIndex;

					for(int jJ = 0; jJ<noOfParts; jJ++)
					{
						MyLineString ml = new MyLineString();
						//Read only the points in this particular part
						for(int k = polyLineIndex[jJ]; k < polyLineIndex[jJ + 1] ; k++)
						{
							ml.Vertices.Add(new MyPoint(_shapeBinaryReader.ReadDouble(),_shapeBinaryReader.ReadDouble()));
						}
						mpl.Lines.Add(ml);
					}
					return mpl;
				}
					#endregion
					#region read Polygon
				case ShapeFileShapeType.Polygon:
				case ShapeFileShapeType.PolygonM:
				case ShapeFileShapeType.PolygonZ:
				{
					MyPolygon polygon = new MyPolygon();
					extent.XMin = _shapeBinaryReader.ReadDouble();
					extent.YMin = _shapeBinaryReader.ReadDouble();
					extent.XMax = _shapeBinaryReader.ReadDouble();
					extent.YMax = _shapeBinaryReader.ReadDouble();
					if(selectionRectangle != null)
					{
						if( !extent.Intersects(selectionRectangle) ) return null;
					}
					polygon.BoundingBox = extent;
					int noOfParts = _shapeBinaryReader.ReadInt32();
					if(noOfParts == 0)return null;
					int endOfIndex = _shapeBinaryReader.ReadInt32();
					if(noOfParts < 0 || noOfParts > RemainingShapeBytes() / 4) throw new InvalidInputFile();
					
					int[] polyLineIndex  = new int [noOfParts+1];
					
					for(int jJ = 0; jJ<noOfParts; jJ++)
					{
						polyLineIndex[jJ] = _shapeBinaryReader.ReadInt32();
					}
					polyLineIndex[noOfParts] = endOfIndex;

					for(int jJ = 0; jJ<noOfParts; jJ++)
					{
						MyRing mr = new MyRing();
						//Read only the points in this particular polygon ring
						for(int k = polyLineIndex[jJ]; k < polyLineIndex[jJ + 1] ; k++)
						{
							try
							{
								mr.Vertices.Add(new MyPoint(_shapeBinaryReader.ReadDouble(),_shapeBinaryReader.ReadDouble()));
							}
							catch (EndOfStreamException ex)
							{								
								throw new InvalidInputFile(ex);
							}
						}
						if(mr.Vertices.Count != 0)
						{
							if(!mr.IsCounterClockWise())
							{
								polygon.Exteriors.Add(mr);
							}
							else
							{
								polygon.Interiors.Add(mr);
							}
						}
					}
					return polygon;
				}
					#endregion
				default:
				{
					throw new InvalidInputFile();
				}
			}
		}
		
		/// <summary>
		/// finds the position inside the .shp file where the data starts for a certain shape index
		/// </summary>
		/// <param name="shapeIndex"></param>
		/// <returns></returns>
		private int GetShapeDataPosition(uint shapeIndex)
		{
			//shape Index starts from 0;
			uint position = 100 + (shapeIndex) * 2 * 4;
			if(_indexBinaryReader.BaseStream.Position != position)
			{
				try
				{
					_indexBinaryReader.BaseStream.Seek(position , SeekOrigin.Begin);
				}
				catch(ArgumentException aex)
				{
					throw new InvalidInputFile(aex);
				}
			}
			//now if the reader is configured the byte order reverses, need to reset it
			int value = ChangeByteOrder(_indexBinaryReader.ReadInt32());
			return value*2;
		}

		private long RemainingShapeBytes()
		{
			Stream stream = _shapeBinaryReader.BaseStream;
			return stream.Length - stream.Position;
		}

		private static int ChangeByteOrder(int i)
		{
			byte[] byteArray = BitConverter.GetBytes(i);
			Array.Reverse(byteArray,0,byteArray.Length);
			return BitConverter.ToInt32(byteArray,0);
		}
	}
}
