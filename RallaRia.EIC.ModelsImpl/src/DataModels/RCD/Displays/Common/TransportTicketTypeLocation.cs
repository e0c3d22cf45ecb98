using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.ContractorDoc;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Spatial;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:TransportLogFile")]
    [Serializable]
    [DesignerCategory("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    public class TransportTicketTypeLocation : IRcdEntityProcessor, IEntityProcessor
    {
        [XmlElement("UserDefinedLocation", typeof(TransportTicketTypeLocationUserDefinedLocation))]
        [XmlElement("GPSPosition", typeof(Point))]
        public object _Item;

        [XmlIgnore]
        public bool IsGPSPosition
        {
            get
            {
                return (this.GPSPosition != null);
            }
        }

        [XmlIgnore]
        public ISpatialPoint GPSPosition { get; private set; }

        [XmlIgnore]
        public bool IsUserDefinedLocation
        {
            get
            {
                return (this.UserDefinedLocation != null);
            }
        }

        [XmlIgnore]
        public ITransportUserDefinedLocation UserDefinedLocation { get; private set; }

        public void SetReferences()
        {
            throw new NotSupportedException();
        }

        public void SetReferences(ISetup setup)
        {
            if (this._Item is Point)
            {
                ModelUtil.SetReferences((IEntityProcessor) (Point) this._Item);
                this.GPSPosition = this._Item as Point;
            }
            else if (this._Item is TransportTicketTypeLocationUserDefinedLocation)
            {
                ModelUtil.SetReferences((IRcdEntityProcessor) (TransportTicketTypeLocationUserDefinedLocation) this._Item, setup);
                this.UserDefinedLocation = this._Item as TransportTicketTypeLocationUserDefinedLocation;
            }
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            return true;
        }
    }
}
