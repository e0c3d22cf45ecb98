/*
 * Point index over a fixed extent that stores each item with its coordinates in QuadNode leaves,
 * which split into four quadrants once they hold more than kmax points. Besides insertion it
 * answers neighbourhood queries: all leaves, leaves and points within a distance of a leaf or a
 * coordinate, leaves until a point count is reached, and leaves found by IsNeighbor. Most queries
 * climb from a leaf through Parent links and use each node's Row and Col, its slot in the parent's
 * 2x2 SubNodes array, to skip the branch they came from.
 */
using System;
using System.Collections.Generic;

namespace RallaRia.GISGeneral
{
	/// <summary>
	/// Summary description for QuadTree.
	/// Used to store coordinates in a quad tree and
	/// provide methods to directly locate adjacent nodes
	/// </summary>
	public class QuadTree<T>
	{
		#region Member variables

		private QuadNode<T> _root;
		/// <summary>
		/// Leaf capacity handed to every node; it is not checked here, and a negative value makes
		/// the List capacity in QuadNode's constructor throw.
		/// </summary>
		private int _kMax;
		private GisExtent _extent = new GisExtent();

		#endregion
      
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="QuadTree&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="extent">The extent.</param>
		/// <param name="kmax">The kmax.</param>
		public QuadTree(GisExtent extent, int kmax)
		{
			// An empty extent is refused with ArgumentNullException before the root is built.
			if(extent.IsEmpty())
				throw new System.ArgumentNullException("extent");

			this._extent = extent;
			this._kMax = kmax;
			// The root has no parent and slot (0, 0); every upward walk stops when Parent is null,
			// so that slot is never compared.
			this._root = new QuadNode<T>(this._kMax, this._extent, null, 0, 0);
		}


		#endregion

		#region Public Methods

		/// <summary>
		/// Inserts the specified point.
		/// </summary>
		/// <param name="point">The point.</param>
		/// <param name="data">The data.</param>
		public void Insert(Coordinate point, T data)
		{
			// A point outside the tree extent makes QuadNode.Insert throw
			// ArgumentOutOfRangeException.
			this._root.Insert(point, data);
		}

		/// <summary>
		/// Gets the leaf nodes.
		/// </summary>
		/// <returns></returns>
		public List< QuadNode<T>> GetLeafNodes()
		{
			// Leaves come back in SubNodes order at each level: row 0 (Y at or above the centre)
			// before row 1, column 0 before column 1. A tree that never split yields only the
			// root.
			List< QuadNode<T>> arrayList = new List< QuadNode<T>>();
			GetLeafNodes(this._root, ref arrayList);
			return arrayList;
		}

		/// <summary>
		/// Gets the neighbor points.
		/// </summary>
		/// <param name="segement">The segement.</param>
		/// <param name="distance">The distance.</param>
		/// <returns></returns>
		public QuadNode<T>.NodeData[] GetNeighborPoints(QuadNode<T> segement, double distance)
		{

			// The leaf's box grows by distance on every side; a leaf spanning (0,0)-(10,10) with
			// distance 2 gives (-2,-2)-(12,12).
			GisExtent extent = new GisExtent();
			extent.XMin = segement.Extent.XMin - distance;
			extent.YMin = segement.Extent.YMin - distance;
			extent.XMax = segement.Extent.XMax + distance;
			extent.YMax = segement.Extent.YMax + distance;
			List< QuadNode<T>> neighbors = new List< QuadNode<T>>();
			// Gathers non-empty leaves elsewhere in the tree that meet the box; the segment's own
			// leaf is never among them, so its points are not returned.
			GetNeighbors(segement, ref neighbors, extent);

			List< QuadNode<T>.NodeData>  returnData = new List< QuadNode<T>.NodeData>();

			foreach(QuadNode<T> node in neighbors)
			{
				// Neighbours are whole leaves that may reach past the box, so each point is tested
				// against the box again.
				foreach(QuadNode<T>.NodeData data in node.Data)
				{
					if (extent.Contains(data.X, data.Y))
						returnData.Add(data);
				}
			}

			return returnData.ToArray();

		}

		/// <summary>
		/// Gets the neighbors.
		/// </summary>
		/// <param name="segement">The segement.</param>
		/// <param name="distance">The distance.</param>
		/// <returns></returns>
		public List< QuadNode<T>> GetNeighbors(QuadNode<T> segement, double distance)
		{

			// Same grown box as GetNeighborPoints, but returns the leaves themselves without
			// trimming points and again without the segment.
			GisExtent extent = new GisExtent();
			extent.XMin = segement.Extent.XMin - distance;
			extent.YMin = segement.Extent.YMin - distance;
			extent.XMax = segement.Extent.XMax + distance;
			extent.YMax = segement.Extent.YMax + distance;
			List< QuadNode<T>> neighbors = new List< QuadNode<T>>();
			GetNeighbors(segement, ref neighbors, extent);

			return neighbors;
			
		}

		/// <summary>
		/// Gets the neighbors.
		/// </summary>
		/// <param name="segement">The segement.</param>
		/// <param name="numberOfPoints">The number of points.</param>
		/// <returns></returns>
		public List< QuadNode<T>> GetNeighbors(QuadNode<T> segement, int numberOfPoints)
		{
			// The counter starts at zero and the int argument is the minimum point count the climb
			// aims for; the private overload does the work.
			List< QuadNode<T>> neighbours = new List< QuadNode<T>>();
			int i = 0;
			GetNeighbors(segement, ref neighbours, ref i, numberOfPoints);
			return neighbours;
		}

		/// <summary>
		/// Gets the neighbors.
		/// </summary>
		/// <param name="segement">The segement.</param>
		/// <returns></returns>
		public List< QuadNode<T>> GetNeighbors(QuadNode<T> segement)
		{
			// Searches top-down from the root rather than climbing from the segment.
			List< QuadNode<T>> neighbours = new List< QuadNode<T>>();
			GetNeighbors(this._root, segement, ref neighbours);
			return neighbours;
		}

		/// <summary>
		/// Gets the neighbors.
		/// </summary>
		/// <param name="x">The x.</param>
		/// <param name="y">The y.</param>
		/// <param name="distance">The distance.</param>
		/// <returns></returns>
		public QuadNode<T>.NodeData[] GetNeighbors(double x, double y, double distance)
		{
			
			// The search area is a square, not a circle: for (5,5) with distance 2 it is
			// (3,3)-(7,7), so (6.9,6.9), about 2.69 away, still counts.
			GisExtent extent = new GisExtent();
			extent.XMin = x - distance;
			extent.YMin = y - distance;
			extent.XMax = x + distance;
			extent.YMax = y + distance;

			// The leaf holding (x, y) can be null if the point lies outside the tree extent; in
			// that case every leaf is checked against the search box.
			QuadNode<T> segement = GetSegement(this._root, x, y);
			List< QuadNode<T>> neighbors = new List< QuadNode<T>>();
			if (segement == null)
			{
				GetLeafNodes(this._root, ref neighbors);
			}
			else
			{
				// The point's own leaf is added first, unlike GetNeighborPoints, so its points are
				// candidates too.
				neighbors.Add(segement);
				GetNeighbors(segement, ref neighbors, extent);
			}

			List< QuadNode<T>.NodeData> returnData = new List< QuadNode<T>.NodeData>();
			foreach(QuadNode<T> node in neighbors)
			{
				foreach(QuadNode<T>.NodeData data in node.Data)
				{
					if (extent.Contains(data.X, data.Y))
						returnData.Add(data);
				}
			}

			return returnData.ToArray();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Depth-first collection; a leaf passed in directly is returned on its own.
		/// </summary>
		private static void GetLeafNodes(QuadNode<T> parent, ref List< QuadNode<T>> leafNodes)
		{
			if (parent.IsLeaf)
			{
				leafNodes.Add(parent);
				return;
			}

			QuadNode<T> node;
			QuadNode<T>[,] subNodes = parent.SubNodes;
			int upperBoundOfFirstDim = subNodes.GetUpperBound(0);
			int upperBoundOfSecondDim = subNodes.GetUpperBound(1);

			for (int i = subNodes.GetLowerBound(0); i <= upperBoundOfFirstDim; i++)
			{
				for (int j = subNodes.GetLowerBound(1); j <= upperBoundOfSecondDim; j++)
				{
					node = subNodes[i, j];
					if (node != null)
					{
						if(node.IsLeaf)
						{
							leafNodes.Add(node);
						}
						else
						{
							GetLeafNodes(node, ref leafNodes);
						}
					}
				}
			}
		}

		/// <summary>
		/// Descends into the first child, scanning row by row, whose extent contains the point. A
		/// leaf is returned with no containment test, so a tree that never split returns the root
		/// for any coordinate, while an interior node with no containing child gives null.
		/// </summary>
		private static QuadNode<T> GetSegement(QuadNode<T> parent, double x, double y)
		{
			if(parent.IsLeaf)
			{
				return parent;
			}

			QuadNode<T> node, nodeToReturn;
			QuadNode<T>[,] subNodes = parent.SubNodes;
			int upperBoundOfFirstDim = subNodes.GetUpperBound(0);
			int upperBoundOfSecondDim = subNodes.GetUpperBound(1);

			for (int i = subNodes.GetLowerBound(0); i <= upperBoundOfFirstDim; i++)
			{
				for (int j = subNodes.GetLowerBound(1); j <= upperBoundOfSecondDim; j++)
				{
					node = subNodes[i, j];
					if (node != null)
					{
						if(node.Extent.Contains(x, y))
						{
							nodeToReturn = GetSegement(node, x, y);
							return nodeToReturn;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Climbs one level per call, adding every leaf under the segment's siblings and their
		/// point counts, until the running total reaches minimumOfPoints or the root is passed. The
		/// segment's own points are never counted.
		/// </summary>
		private static void GetNeighbors(QuadNode<T> segement, ref List< QuadNode<T>> neighbors, ref int numberOfPoints, int minimumOfPoints)
		{
			QuadNode<T> parent = segement.Parent;
			if(parent != null)
			{
				for(int i = 0; i < 2; i++)
				{
					for(int j = 0; j < 2; j++ )
					{
						if(parent.SubNodes[i, j] != null)
						{
							// Skips the slot the walk came from: the segment itself on the first
							// step, and on later steps the branch already handled below.
							if (!(segement.Row ==i && segement.Col == j ))
							{
								// A leaf sibling is added even when empty, adding zero to the
								// count; a split sibling contributes all its leaves at once, so
								// the result can overshoot the minimum.
								if(parent.SubNodes[i, j].IsLeaf)
								{
									neighbors.Add(parent.SubNodes[i, j]);
									numberOfPoints += parent.SubNodes[i, j].Data.Count;
								}
								else
								{
									List< QuadNode<T>> leafNodes = new List< QuadNode<T>>();
									GetLeafNodes(parent.SubNodes[i, j], ref leafNodes);
									foreach(QuadNode<T> node in leafNodes)
									{
										numberOfPoints += node.Data.Count;
										neighbors.Add(node);
									}
								}
							}
						}
					}
				}

				// With minimum 10 and siblings holding 3, 0 and 4 points, the total is 7, so the
				// parent's siblings are added next; at the root the walk ends whatever the count.
				if(numberOfPoints < minimumOfPoints)
				{
					GetNeighbors(parent, ref neighbors, ref numberOfPoints, minimumOfPoints);
				}
			}
			
		}

		/// <summary>
		/// Descent stops at any node for which IsNeighbor is false against the segment's extent,
		/// skipping its whole subtree; leaves reached are collected.
		/// </summary>
		private static void GetNeighbors(QuadNode<T> start, QuadNode<T> segement,
			ref List< QuadNode<T>> neighbors)
		{                                                
			if(start.Extent.IsNeighbor(segement.Extent))
			{
				if(start.IsLeaf)
				{
					neighbors.Add(start);  // got you
					return;
				}
				
				for(int i = 0; i < 2; i++)
				{
					for(int j = 0; j < 2; j++)
					{
						if(start.SubNodes[i, j] != null)
						{
							GetNeighbors(start.SubNodes[i, j], segement, ref neighbors);
						}
					}
				}
			}
		}

		/// <summary>
		/// Climbs from the segment, adding non-empty leaves from sibling branches whose extents
		/// meet the box, and stops once a parent's extent no longer intersects it.
		/// </summary>
		private static void GetNeighbors(QuadNode<T> segement, ref List< QuadNode<T>> neighbors, GisExtent extent)
		{
			QuadNode<T> parent = segement.Parent;
			if(parent != null)
			{
				GisExtent parentExtnt = parent.Extent;

				if(parentExtnt.Intersects(extent))
				{
					for(int i = 0; i < 2; i++)
					{
						for(int j = 0; j < 2; j++)
						{
							if(parent.SubNodes[i, j] != null)
							{
								if (!(segement.Row ==i && segement.Col == j))
								{
									if(parent.SubNodes[i, j].Extent.Intersects(extent))
									{
										// Empty leaves, left over from a split that placed no
										// points in a quadrant, go to the else branch, where the
										// count check drops them.
										if(parent.SubNodes[i, j].IsLeaf
											&& parent.SubNodes[i, j].Data.Count > 0)
										{
											neighbors.Add(parent.SubNodes[i, j]);
										}
										else
										{
											List<QuadNode<T>> leafNodes = new List< QuadNode<T>>();
											GetLeafNodes(parent.SubNodes[i, j], ref leafNodes);
											foreach(QuadNode<T> node in leafNodes)
											{
												if(node.Data.Count > 0)
												{
                                                    neighbors.Add(node);
												}
											}
										}
									}
								}
							}
						}
					}
					// Recurses with the parent as the new segment, so its slot in the grandparent
					// is skipped, its children having been handled on this step.
					GetNeighbors(parent, ref neighbors, extent);
				}
			}
		}

		#endregion
	}
}
