/*
 * A replicated named entity with no data of its own: its constructors and both serialization
 * methods pass straight through to StateNamedEntityReplication.
 */
using System;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.Utilities;
using RallaRia.RepresentationSystem;
using System.Xml;
using System.Xml.XPath;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    [Serializable]
    public class CropInput : StateNamedEntityReplication, ICustomSerializable
    {
        public CropInput()
        {
        }

        public CropInput(string name, DateTime lastModified, Guid sourceNode, bool active)
            : base(name, lastModified, sourceNode, active)
        {
        }

        public CropInput(string name, Guid erid, DateTime lastModified, Guid sourceNode, bool active)
            : base(name, erid, lastModified, sourceNode, active)
        {
        }

        #region ICustomSerializable Members

        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            base.Serialize(xmlWriter, versionInfo);
        }

        /// <summary>
        /// "new" hides the base method, so a call through a base-typed reference reaches the base
        /// directly; the result is the same here.
        /// </summary>
        new public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            base.DeSerialize(xpathNavigator, versionInfo);
        }

        #endregion
    }
}
