using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Tools.UI.Converters;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute]
    [DesignerCategoryAttribute("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:LogFile")]
    public class InitialBlockTypeEquipmentConfigurationConnector : EquipmentReferencePointType, IConnector
    {
        [XmlAttribute()]
        public string id;

        [XmlAttribute()]
        public EquipmentPositionType position;

        [XmlIgnoreAttribute()]
        public Guid ID
        {
            get
            {
                if (String.IsNullOrEmpty(id))
                {
                    return Guid.Empty;
                }
                return new Guid(id);
            }
        }

        [XmlIgnoreAttribute()]
        public RallaRia.EIC.Models.RCD.Enums.Position Position
        {
            get { return EquipmentPositionType2Position(position); }
        }

        private static EquipmentPositionType Position2EquipmentPositionType(RallaRia.EIC.Models.RCD.Enums.Position position)
        {
            switch (position)
            {
                case RallaRia.EIC.Models.RCD.Enums.Position.Front:
                    return EquipmentPositionType.front;
                case RallaRia.EIC.Models.RCD.Enums.Position.Rear:
                    return EquipmentPositionType.rear;
                case RallaRia.EIC.Models.RCD.Enums.Position.Middle:
                    return EquipmentPositionType.middle;
                case RallaRia.EIC.Models.RCD.Enums.Position.Top:
                    return EquipmentPositionType.top;
                case RallaRia.EIC.Models.RCD.Enums.Position.Left:
                    return EquipmentPositionType.left;
                case RallaRia.EIC.Models.RCD.Enums.Position.Right:
                    return EquipmentPositionType.right;
                case RallaRia.EIC.Models.RCD.Enums.Position.Other:
                    return EquipmentPositionType.other;
                default:
                    throw new NotSupportedException(position.ToString());
            }
        }

        private static RallaRia.EIC.Models.RCD.Enums.Position EquipmentPositionType2Position(EquipmentPositionType position)
        {
            switch (position)
            {
                case EquipmentPositionType.front:
                    return RallaRia.EIC.Models.RCD.Enums.Position.Front;
                case EquipmentPositionType.rear:
                    return RallaRia.EIC.Models.RCD.Enums.Position.Rear;
                case EquipmentPositionType.middle:
                    return RallaRia.EIC.Models.RCD.Enums.Position.Middle;
                case EquipmentPositionType.top:
                    return RallaRia.EIC.Models.RCD.Enums.Position.Top;
                case EquipmentPositionType.left:
                    return RallaRia.EIC.Models.RCD.Enums.Position.Left;
                case EquipmentPositionType.right:
                    return RallaRia.EIC.Models.RCD.Enums.Position.Right;
                case EquipmentPositionType.other:
                    return RallaRia.EIC.Models.RCD.Enums.Position.Other;
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
