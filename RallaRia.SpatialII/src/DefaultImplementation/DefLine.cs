namespace RallaRia.SpatialII.DefaultImplementation
{
	using System;
	using System.Collections;
	using System.IO;
	using RallaRia.Exceptions;
	using RallaRia.UnitSystem;
	using RallaRia.GISGeneral.Interfaces;


	/// <summary>
	/// Provides default implementation for ILine in .Net
	/// </summary>
	public class DefLine : ILine, IPart
	{
		private DefLineShape _parent;
		private ArrayList _points = new ArrayList();
		private int _currentIndex = -1;

		#region Constructors
		public DefLine(DefLineShape parent)
		{
			if (parent == null)
				ExceptionManager.Throw(new ArgumentNullException(Strings.ParentShape));
			_parent = parent;
		}
		#endregion
		#region IPoint implementation

		#region IPart implementation
		public void ResetPointCursor()
		{
			_currentIndex = -1;
		}

		public bool MoveToNextPoint()
		{
			_currentIndex++;
			return _currentIndex < _points.Count;
		}

		public IPoint CurrentPoint
		{
			get
			{
				DefPointStandAlone point = (DefPointStandAlone)_points[_currentIndex];
				return point;
			}
		}

		#endregion

		public IPoint NewPoint()
		{
			// points are newly created in lineshape creator units, which are not known here.
			// must be initialized outside!
			BaseNumber _x = new BaseNumber(0.0, _parent.ShapeLayer.SourceUnitOfMeasure);
			_x.TargetUnitOfMeasure = _parent.ShapeLayer.TargetUnitOfMeasure;
			BaseNumber _y = new BaseNumber(0.0, _parent.ShapeLayer.SourceUnitOfMeasure);
			_y.TargetUnitOfMeasure = _parent.ShapeLayer.TargetUnitOfMeasure;
			DefPointStandAlone point = new DefPointStandAlone(_x, _y);
			_points.Add(point);
			_currentIndex = _points.Count - 1;
			return point;
		}

		/// <summary>
		/// The point is tested against each segment between consecutive points, stopping at the
		/// first that holds it; a line of one point holds only that point. The point's X and Y get
		/// their target unit changed as a side effect.
		/// </summary>
		public bool IsPointValid(IPoint point)
		{
			if(point == null)
				ExceptionManager.Throw(new ArgumentNullException("Point"));
			bool BoPoint = false; // to calculate, if point on the segment
			BaseNumber BoX = point.X;  //Reference
			BaseNumber BoY = point.Y;
			//Calculate the line definition according to y = m * x + n for each segment
			ResetPointCursor();
			if (MoveToNextPoint())
			{
				UnitOfMeasure lTargetUom = CurrentPoint.X.TargetUnitOfMeasure; // Varibales for convert in the same target unit
				BaseNumber X = CurrentPoint.X; 
				X.TargetUnitOfMeasure  = lTargetUom;
				BaseNumber Y = CurrentPoint.Y; 
				Y.TargetUnitOfMeasure= lTargetUom;
				
				BoX.TargetUnitOfMeasure = lTargetUom;
				BoY.TargetUnitOfMeasure = lTargetUom;

				BaseNumber X2 = X;  //End point of the segment
				BaseNumber Y2 = Y;
				do
				{
					if (MoveToNextPoint())
					{
						X2 = CurrentPoint.X; 
						X2.TargetUnitOfMeasure   = lTargetUom;
						Y2 = CurrentPoint.Y; 
						Y2.TargetUnitOfMeasure = lTargetUom;
					}
					//Wide range of Point in Y-Range  and X from X2 to X
					BaseNumber YLow;
					BaseNumber YHigh;
					BaseNumber XLow;
					BaseNumber XHigh;
					if(Y > Y2) 
					{
						YLow = Y2; YHigh = Y;
					}
					else
					{
						YLow = Y; YHigh = Y2;
					}
					if(X > X2) 
					{
						XLow = X2; XHigh = X;
					}
					else
					{
						XLow = X; XHigh = X2;
					}

				
					// Identical end points (a line of one point): only an exact coordinate match counts.
					if(X == X2 && Y == Y2) // Point 1 == Point 2
					{
						BoPoint =  X.TargetValue == BoX.TargetValue && Y2.TargetValue == BoY.TargetValue;
					}
					else if(Y == Y2) //Line horizontal
					{
						BoPoint = BoY.TargetValue == Y2.TargetValue && (BoX.TargetValue >= XLow.TargetValue && BoX.TargetValue <= XHigh.TargetValue);
					}
					else // General equation
					{
						// A vertical segment has a zero run and gives an infinite slope, so the exact
						// equality below can then not hold.
						double m = (Y2.TargetValue - Y.TargetValue ) / (X2.TargetValue - X.TargetValue); //y = m * x +n 
						double n = Y.TargetValue - m * X.TargetValue;
						if(BoY <= YHigh && BoY >= YLow) 
						{
							if( XHigh >= BoX || XLow >=BoX ) //near second X
								BoPoint =  BoY.TargetValue == (m * BoX.TargetValue + n);
						}
					}
					X = X2; Y = Y2; //Next segment starts where this one ends
				} while (!BoPoint && _currentIndex < _points.Count - 1);
			}
			return BoPoint;
		}

		#endregion

		/// <summary>
		/// Writes a classical WKB Line referring to OpenGIS
		/// Returns a byte-array.
		/// </summary>
		public byte[] GetAsWKBLine()
		{
			MemoryStream memStream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(memStream, System.Text.Encoding.ASCII);
			// Byte order 1 is little-endian (NDR), which matches BinaryWriter's output.
			writer.Write((Byte)1);	//Byte-Order  
			// Type code 2 is LineString; Count is written as a 4-byte int, and each coordinate as
			// an 8-byte double.
			writer.Write(2);	//Type LineString 
			writer.Write(Count);// NumPoints

			ResetPointCursor();
			while(MoveToNextPoint())
			{
				//workaround;
				//normally one will store x and y coordinate in polygons unit of measure
				//here the spatial libraries target uom will be used to satisfy any application
				//to access the point from other applications.
				writer.Write(CurrentPoint.X.TargetValue);
				writer.Write(CurrentPoint.Y.TargetValue);
			}
			// GetBuffer can be longer than the written data, so only Length bytes are copied; e.g.
			// 3 points give 1+4+4+3*16 = 57 bytes.
			byte[] returnValue = new byte[memStream.Length];
			System.Array.Copy(memStream.GetBuffer(),returnValue,returnValue.Length);
			writer.Close();
			return returnValue;
		}

		#region line info

		public int Count
		{
			get {return _points.Count; }
		}
		#endregion

		public ISpatialExtent Extent
		{
			get 
			{
				ISpatialExtent extent = new DefSpatialExtent();
				SpatialExtentOperator op = new SpatialExtentOperator(extent);
				#region determine extent
				ResetPointCursor();
				while(MoveToNextPoint())
				{
					op.Extend(CurrentPoint);
				}
				#endregion
				return extent;
			}
		}
	}
}
