using System;
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	using ArrayList = System.Collections.ArrayList;
	using List = System.Collections.Generic.List<RallaRia.EIC.Models.RCD.Log.ITaskMeasurement>;
	using System.Collections.Generic;
	using ILogTaskRegion = RallaRia.EIC.Models.RCD.Log.ILogTaskRegion;
	using CardModelType = RallaRia.EIC.Models.CardModelType;
	using IMachine = RallaRia.EIC.Models.RCD.Setup.IMachine;
	using IOperator = RallaRia.EIC.Models.RCD.Setup.IOperator;
	using ILogConfigurationBlock = RallaRia.EIC.Models.RCD.Log.ILogConfigurationBlock;
	using ExpandableObjectWithoutDisplayConverter = RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter;
	using LogXpathUtil = RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath.LogXpathUtil;
	using System.Xml.Serialization;
	using System.CodeDom.Compiler;
	using INavigationReference = RallaRia.EIC.Models.RCD.Log.INavigationReference;
	using UnitOfMeasure = RallaRia.UnitSystem.UnitOfMeasure;
	using UnitSystemManager = RallaRia.UnitSystem.UnitSystemManager;
	using INumber = RallaRia.UnitSystem.INumber;
	using BaseNumber = RallaRia.UnitSystem.BaseNumber;
	using ILogTaskRegionSpatialShapeLayer = RallaRia.EIC.Models.RCD.Log.ILogTaskRegionSpatialShapeLayer;
	using System.ComponentModel;

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:LogFile")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class InitialBlockTypeLogTaskRegion : ILogTaskRegion, IEntityProcessor {
		
		private static readonly UnitOfMeasure MsUom = UnitSystemManager.Instance.UnitOfMeasures["ms"];
		
		private ILogConfigurationBlock _configBlock;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("MachineRef")]
		public EntityReplicationRefType _MachineRef;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("ImplementRef")]
		public EntityReplicationRefType[] _ImplementRef;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("OperatorRef")]
		public EntityReplicationRefType _OperatorRef;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute("MachineImplementConfiguration")]
		[System.Xml.Serialization.XmlArrayItemAttribute("Connection", IsNullable=false)]
		public InitialBlockTypeLogTaskRegionConnection[] _MachineImplementConfiguration;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Operation")]
		public InitialBlockTypeLogTaskRegionOperation[] _Operation;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("TaskMeasurements")]
		public InitialBlockTypeLogTaskRegionTaskMeasurements[] _TaskMeasurements;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Comment")]
		public string _Comment;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("GrowthStage")]
		public string _GrowthStage;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string taskRegionId;

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public System.DateTime timeStamp;

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string timeColumnID;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int logInterval;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool logIntervalSpecified;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int cropYear;
		
		private MachineImplementConfig _machineImplementConfig;
		
		private InitialBlockTypeLogTaskRegion _parent;
		
		private TaskRegionSpatialShapeLayer _spatialLayer;
		
		private IList<RallaRia.EIC.Models.RCD.Setup.IImplement> _implements = new List<RallaRia.EIC.Models.RCD.Setup.IImplement>();
		
		private IList<RallaRia.EIC.Models.RCD.Log.ILogOperation> _logOperations = new List<RallaRia.EIC.Models.RCD.Log.ILogOperation>();
		
		private IList<RallaRia.EIC.Models.RCD.Log.ITaskMeasurement> _taskMeasurements = new List<RallaRia.EIC.Models.RCD.Log.ITaskMeasurement>();
		
		/// <remarks/>
		public InitialBlockTypeLogTaskRegion()
        {
            this.logInterval = -1; // Default for NULL
		}
		
		[XmlIgnore]
		public Guid ID {
			get;
            private set;
		}
		
		/// <remarks/>
		[XmlIgnore]
		public int CropSeason {
			get {
				return this.cropYear;
			}
		}

        /// <remarks/>
        [XmlIgnore]
        public System.DateTime LocalTimeStamp
        {
			get {
                return this.timeStamp;
            }
            set
            {
                this.timeStamp = value;
            }
		}
		
		[XmlIgnore]
		public System.DateTime UtcTimeStamp {
			get {
				return timeStamp.ToUniversalTime();
			}
		}
		
		/// <remarks/>
		[XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public INumber LogInterval
        {
            get;
            private set;
		}
		
		/// <remarks/>
		[XmlIgnore]
		public string TimeColumnName {
			get {
				return this.timeColumnID;
			}
		}
		
		/// <remarks/>
		[XmlIgnore]
		public string Comment {
			get {
				return this._Comment ?? "";
			}
		}
		
		/// <remarks/>
		[XmlIgnore]
		public string GrowthStage {
			get {
				return this._GrowthStage ?? "";
			}
		}
		
		/// <remarks/>
		[XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public IMachine Machine {
			get;
            private set;
		}
		
		/// <remarks/>
		[XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public IOperator Operator {
			get;
            private set;
		}
		
		/// <remarks/>
		[XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.EIC.Models.RCD.Log.IMachineImplementConfiguration MachineImplementConfiguration {
			get {
				return this._machineImplementConfig;
			}
		}
		
		/// <remarks/>
		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<RallaRia.EIC.Models.RCD.Setup.IImplement>))]
		public IList<RallaRia.EIC.Models.RCD.Setup.IImplement> Implements {
			get {
				return this._implements;
			}
		}
		
		/// <remarks/>
		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<RallaRia.EIC.Models.RCD.Log.ILogOperation>))]
		public IList<RallaRia.EIC.Models.RCD.Log.ILogOperation> LogOperations {
			get {
				return this._logOperations;
			}
		}
		
		/// <remarks/>
		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<RallaRia.EIC.Models.RCD.Log.ITaskMeasurement>))]
		public IList<RallaRia.EIC.Models.RCD.Log.ITaskMeasurement> TaskMeasurements {
			get {
				return this._taskMeasurements;
			}
		}

        [XmlIgnore, Browsable(false)]
        public ILogTaskRegionSpatialShapeLayer SpatialLayer
		{
			get {
				return this._spatialLayer;
			}
            internal set
            {
                this._spatialLayer = (TaskRegionSpatialShapeLayer) value;
            }
        }
		
		[Browsable(false)]
		[XmlIgnore]
        internal InitialBlockTypeLogTaskRegion Parent
        {
			get {
				return this._parent;
			}
			set {
				this._parent = value;
			}
		}
		
		/// <summary>
		/// Use the overload that takes the card path and the configuration block.
		/// </summary>
		public void SetReferences()
        {
			throw new NotSupportedException();
		}
		
		public void SetReferences(string cardPath, CardModelType cardModelType, LogXpathUtil xpathUtil, ILogConfigurationBlock configBlock, bool isContractorDocRestricted)
        {
            this._configBlock = configBlock;
			this.ID = !string.IsNullOrEmpty(this.taskRegionId) ? new Guid(this.taskRegionId) : Guid.Empty;
			this.LogInterval = this.logInterval == -1 ? null : new BaseNumber(this.logInterval, MsUom);
            this._machineImplementConfig = new MachineImplementConfig(this._MachineImplementConfiguration);
            Guid tempGuid;
            if (_MachineRef != null)
            {
                tempGuid = new Guid(_MachineRef.eridRef);
                this.Machine = configBlock.Setup.FindMachine(tempGuid);
            }
            if (_OperatorRef != null)
            {
                tempGuid = new Guid(_OperatorRef.eridRef);
                this.Operator = configBlock.Setup.FindOperator(tempGuid);
            }
            if (_ImplementRef != null)
            {
                for (int i = 0; i < this._ImplementRef.Length; i++)
                {
                    tempGuid = new Guid(_ImplementRef[i].eridRef);
                    RallaRia.EIC.Models.RCD.Setup.IImplement impl = configBlock.Setup.FindImplement(tempGuid);
                    if (impl != null)
                    {
                        this._implements.Add(impl);
                    }
                   
                }
            }
            if (this._Operation != null)
            {
                for (int i = 0; i < this._Operation.Length; i++)
				{
                    this._Operation[i].SetReferences(cardPath, cardModelType, xpathUtil, ID, configBlock.Setup, configBlock.EquipmentConfigurations, isContractorDocRestricted);
                }
			}
            if (this._TaskMeasurements != null)
            {
                for (int i = 0; i < this._TaskMeasurements.Length; i++)
                {
                    this._TaskMeasurements[i].SetReferences(configBlock.EquipmentConfigurations);
                }
            }
			this._logOperations = ModelUtil.CreateReadOnlyList<RallaRia.EIC.Models.RCD.Log.ILogOperation>(this._Operation);
			this._taskMeasurements = ModelUtil.CreateReadOnlyList<RallaRia.EIC.Models.RCD.Log.ITaskMeasurement> (this._TaskMeasurements);
			this.timeStamp = this.timeStamp.ToLocalTime();
    		this._spatialLayer = this.CreateSpatialLayer();
		}

        public TaskRegionSpatialShapeLayer CreateSpatialLayer()
        {
            return new TaskRegionSpatialShapeLayer(this);
        }

		public void InitializeSpatialLayer(TaskRegionSpatialShapeLayer layer, bool doNullLatency)
		{
			if (this._spatialLayer == null)
            {
                this._spatialLayer = this.CreateSpatialLayer();
            }
			this._spatialLayer.Initialize(layer, doNullLatency);
        }

		public bool ValidateReferences(ICollection<string> errors)
        {
			if (this.LogOperations.Count == 0)
            {
				errors.Add("No operations available in the task region");
			}
			return errors.Count == 0;
		}

        public void Release()
        {
            this.SpatialLayer = null;
            Parent = null;
        }
        internal INavigationReference GetActiveNavigationReference()
        {
            return _configBlock.ActiveNavigationReference;
        }
	}
}
