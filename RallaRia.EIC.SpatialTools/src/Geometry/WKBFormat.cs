/*
 * Serializes geometry objects to little-endian well-known-binary byte arrays. WriteGeometryObject
 * creates a new stream and writer on each call and writes the byte-order marker. It then
 * dispatches on the runtime type to one writer method and copies out the bytes written. The writer
 * methods share the _writer field, so they work only inside that call.
 */
using System;
using System.IO;
using System.Text;

namespace RallaRia.EIC.SpatialTools.Geometry
{
	public class WKBFormat
	{
		private BinaryWriter _writer;

		private MemoryStream _baseStream;

		/// <summary>
		/// Serializes a given geometry to WKB.
		/// Unknown geometry will lead to an exception.
		/// </summary>
		/// <param name="geometry">Geometry Object</param>
		/// <returns></returns>
		public byte[] WriteGeometryObject (GeometryObject geometry)
		{
			this._baseStream = new MemoryStream ();
			this._writer = new BinaryWriter (this._baseStream, Encoding.ASCII);
			_writer.Write ((byte)wkbByteOrder.WkbNDR);
			// Z subclasses are tested before their base types, because `is` also matches a
			// subclass. Putting MyPoint first would write a MyPointZ without its Z.
			if (geometry is MyPointZ) {//(WkbPointZ)
				this.WritePointZ (geometry as MyPointZ);
			} else if (geometry is MyPoint) {//(WkbPoint)
				this.WritePoint (geometry as MyPoint);
			} else if (geometry is MyMultiPointZ) {//(WkbMultiPointZ)
				this.WriteMultiPointZ (geometry as MyMultiPointZ);
			} else if (geometry is MyMultiPoint) {//(WkbMultiPoint)
				this.WriteMultiPoint (geometry as MyMultiPoint);
			} else if (geometry is MyPolyLine) {//(WkbPolyLine)
				this.WritePolyLine (geometry as MyPolyLine);
			} else if (geometry is MyPolygon) {//(WkbPolygon)
				this.WritePolygon (geometry as MyPolygon);
			} else if (geometry is MyRing) {//(MyRing)
				this.WriteRing (geometry as MyRing);
			} else if (geometry is MyLineString) {//(MyLineString)
				this.WriteLineString (geometry as MyLineString);
			} else {
				throw new Exception ("unknown geometry type.");
			}
			// GetBuffer returns the whole internal buffer, which can be longer than the data, so
			// only Length bytes are copied. The copy is made before the writer is closed.
			byte[] array = new byte[this._baseStream.Length];
			Array.Copy (this._baseStream.GetBuffer (), array, array.Length);
			this._writer.Close ();
			return array;
		}

		private void WriteLineString (MyLineString myLineString)
		{
			this._writer.Write ((int)WkbType.WkbLineString);
			this._writer.Write (myLineString.Vertices.Count);
			foreach (var point in myLineString.Vertices) {
				this._writer.Write (point.X);
				this._writer.Write (point.Y);
			}
		}

		private void WriteRing (MyRing myRing)
		{
			this._writer.Write ((int)WkbType.WkbLinearRing);
			this._writer.Write (myRing.Vertices.Count);
			foreach (var point in myRing.Vertices) {
				this._writer.Write (point.X);
				this._writer.Write (point.Y);
			}
		}

		private void WritePolygon (MyPolygon myPolygon)
		{
			this._writer.Write ((int)WkbType.WkbPolygon);
			// Exterior and interior rings share one count. Each ring is written as a vertex count
			// and X,Y pairs, with no type code of its own, exteriors first. One exterior of 5
			// vertices and one interior of 4 give 1 + 4 + 4 + (4 + 80) + (4 + 64) = 161 bytes.
			int rings = (myPolygon.Exteriors.Count + myPolygon.Interiors.Count);
			this._writer.Write (rings);
			for (int i = 0; i < myPolygon.Exteriors.Count; i++) {
				int linearRingPointCount = myPolygon.Exteriors [i].Vertices.Count;
				this._writer.Write (linearRingPointCount);
				foreach (var point in myPolygon.Exteriors[i].Vertices) {
					this._writer.Write (point.X);
					this._writer.Write (point.Y);
				}
			}
			for (int i = 0; i < myPolygon.Interiors.Count; i++) {
				int linearRingPointCount = myPolygon.Interiors [i].Vertices.Count;
				this._writer.Write (linearRingPointCount);
				foreach (var point in myPolygon.Interiors[i].Vertices) {
					this._writer.Write (point.X);
					this._writer.Write (point.Y);
				}
			}
		}

		private void WritePolyLine (MyPolyLine myPolyLine)
		{
			// Each line is written as its vertex count followed by its X,Y pairs, in list order.
			this._writer.Write ((int)WkbType.WkbPolyline);
			this._writer.Write (myPolyLine.Lines.Count);
			foreach (var line in myPolyLine.Lines) {
				this._writer.Write (line.Vertices.Count);
				foreach (var point in line.Vertices) {
					this._writer.Write (point.X);
					this._writer.Write (point.Y);
				}
			}
		}

		private void WriteMultiPoint (MyMultiPoint myMultiPoint)
		{
			this._writer.Write ((int)WkbType.WkbMultipoint);
			this._writer.Write (myMultiPoint.Points.Count);
			foreach (var point in myMultiPoint.Points) {
				this._writer.Write (point.X);
				this._writer.Write (point.Y);
			}
		}

		private void WriteMultiPointZ (MyMultiPointZ myMultiPoint)
		{
			this._writer.Write ((int)WkbType.WkbMultipointZ);
			this._writer.Write (myMultiPoint.Points.Count);
			// The foreach casts each element to MyPointZ, so a plain MyPoint in the list throws
			// InvalidCastException.
			foreach (MyPointZ point in myMultiPoint.Points) {
				this._writer.Write (point.X);
				this._writer.Write (point.Y);
				this._writer.Write (point.Z);
			}
		}

		private void WritePoint (MyPoint point)
		{
			// A point takes 21 bytes in total: 1 for byte order, 4 for the type code and 8 each
			// for X and Y.
			this._writer.Write ((int)WkbType.WkbPoint);
			this._writer.Write (point.X);
			this._writer.Write (point.Y);
		}

		private void WritePointZ (MyPointZ point)
		{
			// The same layout as WritePoint with 8 more bytes for Z, 29 bytes in all.
			this._writer.Write ((int)WkbType.WkbPointZ);
			this._writer.Write (point.X);
			this._writer.Write (point.Y);
			this._writer.Write (point.Z);
		}
	}
}
