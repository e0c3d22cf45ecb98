using System;
using System.Xml;
using System.Xml.XPath;
using RallaRia.RepresentationSystem;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    /// <summary>
    /// A distance given either as a plain distance (vrDistance) or as a RowDistance. The caller
    /// writes the enclosing element; this writes the useRows attribute and the chosen child.
    /// </summary>
    [Serializable]
    public class DistanceChoice : ICustomSerializable
    {
        private VariableNumber _distance;
        private RowDistance _rowDistance;

        public DistanceChoice()
        {
        }

        public DistanceChoice(VariableNumber distance)
        {
            _distance = distance;
        }

        public DistanceChoice(RowDistance rowDistance)
        {
            _rowDistance = rowDistance;
        }

        /// <summary>
        /// The plain distance; null when the distance is given in rows.
        /// </summary>
        public VariableNumber Distance
        {
            get { return _distance; }
            set { _distance = value; _rowDistance = null; }
        }

        /// <summary>
        /// The distance in rows; null when a plain distance is given.
        /// </summary>
        public RowDistance RowDistance
        {
            get { return _rowDistance; }
            set { _rowDistance = value; _distance = null; }
        }

        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            RcdSerialize.WriteAttribute(xmlWriter, "useRows", (_rowDistance != null).ToString().ToLower());
            if (_rowDistance != null)
            {
                _rowDistance.Serialize(xmlWriter, versionInfo);
            }
            else if (_distance != null)
            {
                RcdSerialize.WriteVRElement(xmlWriter, "vrDistance", _distance);
            }
        }

        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    switch (xpathNavigator.LocalName)
                    {
                        case "vrDistance":
                            Distance = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                        case "RowDistance":
                            RowDistance rowDistance = new RowDistance();
                            rowDistance.DeSerialize(xpathNavigator, versionInfo);
                            RowDistance = rowDistance;
                            break;
                    }
                } while (xpathNavigator.MoveToNext());
                xpathNavigator.MoveToParent();
            }
        }
    }
}
