using System;
using System.Collections;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;

using RallaRia.Utilities;
using RallaRia.GISGeneral;
using RallaRia.EquipmentInterface.RCD.Common;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
	/// <summary>
	/// Represents a Variety Data Value of the spatial catalog.
	/// </summary>
	/// <threadsafety static="true" instance="false"/>
	public class VarietyDataValue : SpatialItemDataPlane, ICustomSerializable
	{
		#region Fields

		/// <summary>
		/// Keys are boxed bytes and values are boxed Guids. Lookups must pass a byte, since a boxed
		/// int with the same value would not match.
		/// </summary>
		private Hashtable _cropLookup = new Hashtable(16);

		#endregion //End of Fields

		#region Public methods
		/// <summary>
		/// Indexer to find a variety based on the given CropInputAlias number.
		/// <param name="cropInputAlias">The CropInputAlias number.</param>
		/// </summary>
		public Guid this[byte cropInputAlias]
		{
			get
			{
				// An alias that is not present gives null, and unboxing it throws
				// NullReferenceException.
				return (Guid)_cropLookup[cropInputAlias];
			}
		}

		/// <summary>
		/// Indexer to find a CropInputAlias number based on the given Variety Erid.
		/// <param name="cropVariety">The CropVariety Erid.</param>
		/// </summary>
		public byte this[Guid cropVariety]
		{
			get
			{
				// 0xFF is returned when no alias maps to the given variety.
				byte byteReturn = 0xFF;
				// A linear scan over all entries. If several aliases share a variety, the last one
				// met in Hashtable order wins.
				foreach (DictionaryEntry dictEntry in _cropLookup)
				{
					if ((Guid)dictEntry.Value == cropVariety)
						byteReturn = (byte)dictEntry.Key;
				}
				return byteReturn;
			}
		}

		/// <summary>
		/// This methods is used to add the crop variety in spatial catalog to the given CropInputAlias number.
		/// <param name="cropInputAlias">The CropInputAlias number.</param>
		/// <param name="cropInputErid">The CropInput Erid.</param>
		/// </summary>

		public void AddCropInputAlias(byte cropInputAlias, Guid cropInputErid)
		{
			ParamUtils.AuditObjectNull("cropInputAlias", cropInputAlias);
			ParamUtils.AuditObjectNull("cropInputErid", cropInputErid);

			// Hashtable.Add throws ArgumentException when the alias is already present.
			_cropLookup.Add(cropInputAlias, cropInputErid);
		}

        #endregion

		#region ICustomSerializable Members

        /// <summary>
        /// Serializes the contents of this VarietyDataValue into the XmlWriter given.
        /// </summary>
        /// <param name="xmlWriter">The XmlWriter.</param>
        /// <param name="versionInfo">The version information.</param>

		public new void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			xmlWriter.WriteStartElement("VarietyDataValue");

			// The base plane data is written inside this element, before the alias children.
			base.Serialize(xmlWriter, versionInfo);

			foreach (DictionaryEntry dictEntry in _cropLookup)
			{
				xmlWriter.WriteStartElement("CropInputAlias", String.Empty);
				// The "B" format writes the Guid in braces with invariant culture.
				RcdSerialize.WriteAttribute(xmlWriter, "eridCropInputRef", ((Guid)dictEntry.Value).ToString("B", CultureInfo.InvariantCulture));
				RcdSerialize.WriteAttribute(xmlWriter, "cropInputAlias", ((byte)dictEntry.Key).ToString());
				xmlWriter.WriteEndElement();
			}
			xmlWriter.WriteEndElement();
		}
        /// <summary>
        /// De-serializes the contents of this VarietyDataValue given an XPathNavigator.
        /// </summary>
        /// <param name="xpathNavigator">The XPathNavigator.</param>
        /// <param name="versionInfo">The versionInfo of the data being deserialized.</param>

		public new void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			base.DeSerialize(xpathNavigator, versionInfo);

			// Child elements other than CropInputAlias are skipped.
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch(xpathNavigator.LocalName)
					{
						case "CropInputAlias":
							Guid variety = XmlConvert.ToGuid(xpathNavigator.GetAttribute("eridCropInputRef", String.Empty));
							byte cropInputAlias = XmlConvert.ToByte(xpathNavigator.GetAttribute("cropInputAlias", String.Empty));
							// A repeated alias in the XML throws, because Add rejects duplicate
							// keys.
							_cropLookup.Add(cropInputAlias, variety);
							break;
					}

				}while (xpathNavigator.MoveToNext());
				// Returns the navigator to the element it started on, so the caller can continue
				// from there.
				xpathNavigator.MoveToParent();
			}
		}

		#endregion
	}
}
