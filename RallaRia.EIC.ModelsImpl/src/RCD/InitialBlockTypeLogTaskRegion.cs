using System;
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsImpl.RCD.Xpath;
using RallaRia.UnitSystem;
using System.ComponentModel;
using RallaRia.EIC.Tools.UI.Converters;
using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:LogFile")]
    [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.ComponentModel.DesignerCategory("code")]
    public class InitialBlockTypeLogTaskRegion : ILogTaskRegion, ITargetStreamProcessor
    {
        private Guid _taskRegionID;
        private ILogConfigurationBlock _configBlock;
        private INumber _logInterval;
        private IMachine _machine;
        private IOperator _operator;
        private MachineImplementConfig _machineImplementConfig;
        private List<IImplement> _implements = new List<IImplement>();
        private InitialBlockTypeLogTaskRegion _parent;
        private IList<ILogOperation> _logOperations = new List<ILogOperation>();
        private IList<ITaskMeasurement> _taskMeasurements = new List<ITaskMeasurement>();
        private TaskRegionSpatialShapeLayer _spatialLayer;
        private static readonly UnitOfMeasure _msUOM = UnitSystemManager.Instance.UnitOfMeasures["ms"];
        
        [System.Xml.Serialization.XmlElementAttribute("MachineRef")]
        public EntityReplicationRefType _MachineRef;
        
        [System.Xml.Serialization.XmlElementAttribute("ImplementRef")]
        public EntityReplicationRefType[] _ImplementRef;
        
        [System.Xml.Serialization.XmlElementAttribute("OperatorRef")]
        public EntityReplicationRefType _OperatorRef;
        
        [System.Xml.Serialization.XmlArrayAttribute("MachineImplementConfiguration")]
        [System.Xml.Serialization.XmlArrayItemAttribute("Connection", IsNullable=false)]
        public InitialBlockTypeLogTaskRegionConnection[] _MachineImplementConfiguration;
        
        [System.Xml.Serialization.XmlElementAttribute("Operation")]
        public InitialBlockTypeLogTaskRegionOperation[] _Operation;
        
        [System.Xml.Serialization.XmlElementAttribute("TaskMeasurements")]
        public InitialBlockTypeLogTaskRegionTaskMeasurements[] _TaskMeasurements;

        [System.Xml.Serialization.XmlElementAttribute("Comment")]
        public string _Comment;

        [System.Xml.Serialization.XmlElementAttribute("GrowthStage")]
        public string _GrowthStage;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string taskRegionId;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime timeStamp;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string timeColumnID;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int logInterval;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool logIntervalSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int cropYear;

        public InitialBlockTypeLogTaskRegion()
        {
            logInterval = -1;
        }

        [XmlIgnore]
        public Guid ID
        {
            get
            {
                return _taskRegionID;
            }
        }

        [XmlIgnore]
        [DisplayName("Crop Season")]
        public int CropSeason
        {
            get
            {
                return cropYear;
            }
        }

        [XmlIgnore]
        [DisplayName("Local Time Stamp")]
        public DateTime LocalTimeStamp
        {
            get
            {
                return timeStamp;
            }
            set
            {
                timeStamp = value;
            }
        }

        [XmlIgnore]
        [DisplayName("UTC Time Stamp")]
        public DateTime UtcTimeStamp
        {
            get
            {
                return timeStamp.ToUniversalTime();
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Log Interval")]
        public INumber LogInterval
        {
            get
            {
                return _logInterval;
            }
        }

        [XmlIgnore]
        [DisplayName("Time Column Name")]
        public string TimeColumnName
        {
            get
            {
                return timeColumnID;
            }
        }

        [XmlIgnore]
        [DisplayName("Comment")]
        public string Comment
        {
            get
            {
                if (_Comment == null)
                {
                    return "";
                }
                return _Comment;
            }
        }

        [XmlIgnore]
        [DisplayName("Growth Stage")]
        public string GrowthStage
        {
            get
            {
                if (_GrowthStage == null)
                {
                    return "";
                }
                return _GrowthStage;
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IMachine Machine
        {
            get
            {
                return _machine;
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IOperator Operator
        {
            get
            {
                return _operator;
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Machine Implement Configuration")]
        public IMachineImplementConfiguration MachineImplementConfiguration
        {
            get
            {
                return _machineImplementConfig;
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IImplement>))]
        public IList<IImplement> Implements
        {
            get
            {
                return _implements;
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<ILogOperation>))]
        [DisplayName("Log Operations")]
        public IList<ILogOperation> LogOperations
        {
            get
            {
                return _logOperations;
            }
        }
        
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<ITaskMeasurement>))]
        [DisplayName("Task Measurements")]
        public IList<ITaskMeasurement> TaskMeasurements
        {
            get
            {
                return _taskMeasurements;
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public ILogTaskRegionSpatialShapeLayer SpatialLayer
        {
            get
            {
                return _spatialLayer;
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        internal InitialBlockTypeLogTaskRegion Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }

        #region ITargetStreamProcessor Members

        public void SetReferences()
        {
            throw new NotSupportedException();
        }

        public void SetReferences(string cardPath, LogXpathUtil xpathUtil, ILogConfigurationBlock configBlock)
        {
            _configBlock = configBlock;

            if (string.IsNullOrEmpty(taskRegionId))
            {
                _taskRegionID = Guid.Empty;
            }
            else
            {
                _taskRegionID = new Guid(taskRegionId);
            }

            if (logInterval != -1)
            {
                _logInterval = new BaseNumber(logInterval, _msUOM);
            }
            else
            {
                _logInterval = null;
            }

            _machineImplementConfig = new MachineImplementConfig(_MachineImplementConfiguration);

            Guid id;

            id = Guid.Empty;
            #region Machine Ref
            if (this._MachineRef != null)
            {
                id = new Guid(_MachineRef.eridRef);
                foreach (IMachine mchn in configBlock.Setup.Machines)
                {
                    if (mchn.ID == id)
                    {
                        _machine = mchn;
                        break;
                    }
                }
            }
            #endregion

            #region Implement Ref
            if (this._ImplementRef != null)
            {
                foreach (EntityReplicationRefType erRef in _ImplementRef)
                {
                    id = new Guid(erRef.eridRef);
                    foreach (IImplement impl in configBlock.Setup.Implements)
                    {
                        if (impl.ID == id)
                        {
                            _implements.Add(impl);
                            break;
                        }
                    }
                }
            }
            #endregion

            #region Operator Ref
            id = Guid.Empty;
            if (this._OperatorRef != null)
            {
                id = new Guid(_OperatorRef.eridRef);
                foreach (IOperator ooper in configBlock.Setup.Operators)
                {
                    if (ooper.ID == id)
                    {
                        _operator = ooper;
                        break;
                    }
                }
            }
            #endregion

            #region Operation
            if (this._Operation != null)
            {
                foreach (InitialBlockTypeLogTaskRegionOperation olo in this._Operation)
                {
                    // This yields it's results by populating the setting other objects related to operations.
                    olo.SetReferences(cardPath,
                                      xpathUtil,
                                      ID,
                                      configBlock.Setup,
                                      configBlock.EquipmentConfigurations);
                }
            }
            #endregion

            #region TaskMeasurements
            if (this._TaskMeasurements != null)
            {
                foreach (InitialBlockTypeLogTaskRegionTaskMeasurements ilotm in _TaskMeasurements)
                {
                    ilotm.SetReferences(configBlock.EquipmentConfigurations);
                }
            }
            #endregion

            _logOperations = ModelUtil.CopyToList<ILogOperation>(_Operation);
            _taskMeasurements = ModelUtil.CopyToList<ITaskMeasurement>(_TaskMeasurements);

            timeStamp = timeStamp.ToLocalTime();
            _spatialLayer = new TaskRegionSpatialShapeLayer(this);
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            return true;
        }

        #endregion

        internal INavigationReference ActiveNavigationReference
        {
            get
            {
                return _configBlock.ActiveNavigationReference;
            }
        }
    }
}
