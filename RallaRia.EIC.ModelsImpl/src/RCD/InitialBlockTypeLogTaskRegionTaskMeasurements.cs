using System.ComponentModel;
using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    using RallaRia.EIC.Models.RCD.Log;
    using RallaRia.EIC.Tools.UI.Converters;
    using System;
    using System.Collections.Generic;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:LogFile")]
    [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class InitialBlockTypeLogTaskRegionTaskMeasurements : ITaskMeasurement, ITargetStreamProcessor {
        
        [XmlElement("MeterRef")]
        public InitialBlockTypeLogTaskRegionTaskMeasurementsMeterRef _MeterRef;
        
        [XmlAttribute]
        public InitialBlockTypeLogTaskRegionTaskMeasurementsTaskMeasurementType taskMeasurementType;

        private IMeter _meter;

        // properties ----------------------

        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IMeter Meter
        {
            get { return this._meter; }
        }

        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Task Measurement Type")]
        public RallaRia.EIC.Models.RCD.Enums.TaskMeasurementType Type
        {
            get
            {
                switch(this.taskMeasurementType)
                {
                    case InitialBlockTypeLogTaskRegionTaskMeasurementsTaskMeasurementType.weather:
                        return Models.RCD.Enums.TaskMeasurementType.Weather;
                    case InitialBlockTypeLogTaskRegionTaskMeasurementsTaskMeasurementType.observation:
                        return Models.RCD.Enums.TaskMeasurementType.Observation;
                    case InitialBlockTypeLogTaskRegionTaskMeasurementsTaskMeasurementType.machineInfo:
                        return Models.RCD.Enums.TaskMeasurementType.MachineInformation;
                }
                throw new NotSupportedException(this.taskMeasurementType.ToString());
            }
        }

        // methods ---------------------------

        public void SetReferences()
        {
            throw new NotSupportedException();
        }
        
        public void SetReferences(IList<IEquipmentConfiguration> equipConfigs)
        {
            if(this._MeterRef != null)
                this._meter = ModelUtil.FindMeterFromEquipConfigs(this._MeterRef.idRef, equipConfigs);
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            return true;
        }
    }

}
