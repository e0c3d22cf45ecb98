/*
 * Adds a geometry type, a file name and an optional MBR to the replication data of
 * EntityReplication, and moves them through XML. Serialize opens no element of its own and writes
 * into the one the caller has started, as FlowDirectionMap does: first the base data, then two
 * attributes, then the MBR as a child element. DeSerialize reads the same parts from the caller's
 * node, picks the MBR out of the children and leaves the navigator back on that node.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Globalization;

using RallaRia.Utilities;
using RallaRia.GISGeneral.Interfaces;

using RallaRia.RepresentationSystem;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
	public class SpatialItem : EntityReplication, ICustomSerializable
	{
		#region Private Fields
		private GeometryType _geometryType;
		private MBR _mbr;
		private string _fileName = string.Empty;
		#endregion
		#region Public Properties
		/// <summary>
		/// Geometry type that this object contains
		/// </summary>
		public GeometryType GeometryType
		{
			get { return _geometryType; }
			set { _geometryType = value; }
		}
		/// <summary>
		/// File name associated to this entry
		/// </summary>
		public string FileName
		{
			get { return _fileName; }
			set { _fileName = value; }
		}
		/// <summary>
		/// Contains the MBR entry
		/// </summary>
		public MBR MBR
		{
			get { return _mbr; }
			set { _mbr = value; }
		}
		#endregion
		#region Constructors
		public SpatialItem() {}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="lastModified"></param>
		/// <param name="sourceNode"></param>
		/// <param name="geometryType"></param>
		/// <param name="fileName"></param>
		/// <param name="mbr"></param>
		public SpatialItem(
			DateTime lastModified,
			Guid sourceNode,
			GeometryType geometryType,
			string fileName,
			MBR mbr
			)
			: base(lastModified, sourceNode)
		{
			this.GeometryType		= geometryType;
			this.FileName			= fileName;
			this.MBR				= mbr;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="erid"></param>
		/// <param name="lastModified"></param>
		/// <param name="sourceNode"></param>
		/// <param name="geometryType"></param>
		/// <param name="fileName"></param>
		/// <param name="mbr"></param>
		public SpatialItem(
			Guid erid,
			DateTime lastModified,
			Guid sourceNode,
			GeometryType geometryType,
			string fileName,
			MBR mbr
			)
			: base(erid, lastModified, sourceNode)
		{
			this.GeometryType		= geometryType;
			this.FileName			= fileName;
			this.MBR				= mbr;
		}

		#endregion
		#region ICustomSerializable Members
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			base.Serialize(xmlWriter, versionInfo);

			// The first letter is lowercased, so a member named Polygon is written as polygon.
			// Enum.Parse in DeSerialize ignores case, which maps it back to the same member.
			string geometryTypeLiteral = _geometryType.ToString();
			geometryTypeLiteral = geometryTypeLiteral[0].ToString(CultureInfo.InvariantCulture).ToLower() +
				geometryTypeLiteral.Remove(0, 1);

			// The attributes have to come before the MBR child, because XmlWriter accepts
			// attributes only before an element's content is written.
			RcdSerialize.WriteAttribute(xmlWriter, "spatialGeometryType", geometryTypeLiteral);
			RcdSerialize.WriteAttribute(xmlWriter, "fileName", _fileName);

			if (_mbr != null)
				_mbr.Serialize(xmlWriter, versionInfo);
		}

		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			base.DeSerialize(xpathNavigator, versionInfo);

			string geometryTypeLiteral = xpathNavigator.GetAttribute("spatialGeometryType", string.Empty);
			if (geometryTypeLiteral != null)
			{
				_geometryType = (GeometryType)Enum.Parse(typeof(GeometryType), geometryTypeLiteral, true);
			}
			_fileName = xpathNavigator.GetAttribute("fileName", string.Empty);

			// MoveToFirstChild returns false without moving when there are no children, so the
			// MoveToParent at the end runs only when the loop has gone down a level. Children
			// other than MBR are skipped, and if several MBR children appear, the last one
			// replaces the earlier ones.
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					string localName = xpathNavigator.LocalName;
					switch (localName)
					{
						case "MBR":
                            _mbr = new MBR();
							_mbr.DeSerialize(xpathNavigator, versionInfo);
							break;
					}
				}
				while (xpathNavigator.MoveToNext());

				xpathNavigator.MoveToParent();
			}
		}
		#endregion
	}
}
