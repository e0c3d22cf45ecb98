using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.ContractorDoc;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.RepresentationSystem;
using TicketType = RallaRia.EIC.Models.RCD.Enums.TransportTicketType;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    /// <summary>
    /// A load or unload ticket of a transport log: its cargo, weights and location.
    /// </summary>
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType("TransportTicket", Namespace = "urn:schemas-rallaria-com:RCD:TransportLogFile")] // TransportTicketType is the XML name of its type enum
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class TransportTicketType : EntityReplicationType, ITransportTicket
    {
        [XmlElement("Cargo")]
        public TransportTicketTypeCargo _Cargo;

        [XmlElement("vrCargoWeight")]
        public VariableRepresentationValueType _vrCargoWeight;

        [XmlElement("vrMeasuredWeight")]
        public VariableRepresentationValueType _vrMeasuredWeight;

        [XmlElement("Location")]
        public TransportTicketTypeLocation _Location;

        [XmlAttribute("sequenceID")]
        public int _sequenceID;

        [XmlAttribute("localTimeStamp")]
        public DateTime _localTimeStamp;

        [XmlAttribute("utcTimeStamp")]
        public DateTime _utcTimeStamp;

        [XmlAttribute("type")]
        public TicketType _type;

        [XmlAttribute("status")]
        public TicketStatus _status;

        [XmlAttribute("measuredWeightStatus")]
        public MeasuredWeightStatus _measuredWeightStatus;

        [XmlIgnore] public int SequenceID { get { return _sequenceID; } }
        [XmlIgnore] public DateTime LocalTimeStamp { get { return _localTimeStamp; } }
        [XmlIgnore] public DateTime UtcTimeStamp { get { return _utcTimeStamp; } }
        [XmlIgnore] public TicketType Type { get { return _type; } }
        [XmlIgnore] public TicketStatus Status { get { return _status; } }
        [XmlIgnore] public ITransport Cargo { get { return _Cargo == null ? null : _Cargo._Item; } }
        [XmlIgnore] public VariableNumber CargoWeight { get { return _vrCargoWeight == null ? null : ModelUtil.CreateVariableNum(_vrCargoWeight); } }
        [XmlIgnore] public VariableNumber MeasuredWeight { get { return _vrMeasuredWeight == null ? null : ModelUtil.CreateVariableNum(_vrMeasuredWeight); } }
        [XmlIgnore] public MeasuredWeightStatus MeasuredWeightStatus { get { return _measuredWeightStatus; } }
        [XmlIgnore] public bool IsGPSPosition { get { return _Location != null && _Location.IsGPSPosition; } }
        [XmlIgnore] public ISpatialPoint GPSPosition { get { return _Location == null ? null : _Location.GPSPosition; } }
        [XmlIgnore] public bool IsUserDefinedLocation { get { return _Location != null && _Location.IsUserDefinedLocation; } }
        [XmlIgnore] public ITransportUserDefinedLocation UserDefinedLocation { get { return _Location == null ? null : _Location.UserDefinedLocation; } }

        public override void SetReferences(ISetup setup)
        {
            base.SetReferences(setup);
            if (_Cargo != null && _Cargo._Item != null)
            {
                _Cargo._Item.SetReferences(setup);
            }
            if (_Location != null)
            {
                _Location.SetReferences(setup);
            }
        }
    }

    /// <summary>
    /// The product of a log operation as the display reports it, with the sections that applied it.
    /// </summary>
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:LogFile")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class RecordedOperationTypeProductInfo : IProductInfoUse
    {
        [XmlElement("ProductRef")]
        public EntityReplicationRefType _ProductRef;

        [XmlElement("SectionRef")]
        public RecordedOperationTypeProductInfoSectionRef[] _SectionRef;

        [XmlAttribute("inUse")]
        public bool _inUse;

        [XmlAttribute("mapColor")]
        public byte _mapColor;

        [XmlIgnore]
        public bool _mapColorSpecified;

        private IBrandedEntity _product;
        private readonly List<ISection> _sections = new List<ISection>();

        [XmlIgnore] public bool IsInUse { get { return _inUse; } }
        [XmlIgnore] public IList<ISection> Sections { get { return _sections; } }
        [XmlIgnore] public bool HasMapColor { get { return _mapColorSpecified; } }
        [XmlIgnore] public RcdColor MapColor { get { return RcdColorTable.GetColor(_mapColor); } }
        [XmlIgnore] public IBrandedEntity Product { get { return _product; } }

        internal void SetReferences(ISetup setup, IList<IMeter> meters)
        {
            _product = null;
            if (_ProductRef != null)
            {
                Guid id = new Guid(_ProductRef.eridRef);
                _product = (IBrandedEntity)setup.FindCropVariety(id) ?? setup.FindProduct(id);
            }
            _sections.Clear();
            if (_SectionRef != null && meters != null)
            {
                foreach (RecordedOperationTypeProductInfoSectionRef sectionRef in _SectionRef)
                {
                    foreach (IMeter meter in meters)
                    {
                        ISection section = FindSection(meter.Sections, sectionRef.idRef);
                        if (section != null && !_sections.Contains(section))
                        {
                            _sections.Add(section);
                        }
                    }
                }
            }
        }

        private static ISection FindSection(IList<ISection> sections, int id)
        {
            if (sections != null)
            {
                foreach (ISection section in sections)
                {
                    if (section.ID == id)
                    {
                        return section;
                    }
                }
            }
            return null;
        }
    }
}
