namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using RallaRia.EIC.Models.RCD.Enums;
    using RallaRia.EIC.Models.RCD.Log;

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:LogFile")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class InitialBlockTypeLogTaskRegionTaskMeasurements : ITaskMeasurement, IEntityProcessor
    {

        #region ITaskMeasurement Members

        [System.Xml.Serialization.XmlElementAttribute("MeterRef")]
        public InitialBlockTypeLogTaskRegionTaskMeasurementsMeterRef _MeterRef;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public InitialBlockTypeLogTaskRegionTaskMeasurementsTaskMeasurementType taskMeasurementType;

        private IMeter _meter;

        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IMeter Meter
        {
            get { return _meter; }
        }

        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Task Measurement Type")]
        public TaskMeasurementType Type
        {
            get
            {
                switch (taskMeasurementType)
                {
                    case InitialBlockTypeLogTaskRegionTaskMeasurementsTaskMeasurementType.observation:
                        return TaskMeasurementType.Observation;
                    case InitialBlockTypeLogTaskRegionTaskMeasurementsTaskMeasurementType.weather:
                        return TaskMeasurementType.Weather;
                    case InitialBlockTypeLogTaskRegionTaskMeasurementsTaskMeasurementType.machineInfo:
                        return TaskMeasurementType.MachineInfo;
                    default:
                        throw new NotSupportedException(taskMeasurementType.ToString());
                }
            }
        }

        #endregion

        #region IEntityProcessor Members

        public void SetReferences()
        {
            throw new NotSupportedException();
        }

        public void SetReferences(IList<IEquipmentConfiguration> equipConfigs)
        {
            if (_MeterRef != null)
            {
                _meter = ModelUtil.FindMeter(_MeterRef.idRef, equipConfigs);
            }
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            return true;
        }

        #endregion
    }
}
