using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models;
using System.ComponentModel;
using RallaRia.EIC.Tools.UI.Converters;
using System.Xml.Serialization;
using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models;
using System.ComponentModel;
using RallaRia.EIC.Tools.UI.Converters;


namespace RallaRia.EIC.ModelsImpl.RCD {
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.TypeConverterAttribute(typeof(global::RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]	
    [System.SerializableAttribute()]
    public abstract class TaskBaseType : RallaRia.EIC.ModelsImpl.RCD.EntityReplicationNamedType {

        private const int _maxOperationCount = 8;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MachineRef")]
        public RallaRia.EIC.ModelsImpl.RCD.EntityReplicationRefType _MachineRef;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ImplementRef")]
        public RallaRia.EIC.ModelsImpl.RCD.EntityReplicationRefType[] _ImplementRef;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OperatorRef")]
        public RallaRia.EIC.ModelsImpl.RCD.EntityReplicationRefType _OperatorRef;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Operation")]
        public TaskBaseTypeOperation[] _Operation;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Comment")]
        public string _Comment;

        private IMachine _machine;

        private IOperator _operator;

        private System.Collections.Generic.List<RallaRia.EIC.Models.RCD.Setup.IImplement> _implements = new System.Collections.Generic.List<RallaRia.EIC.Models.RCD.Setup.IImplement>();

        protected TaskBaseType()
        {
        }

        protected TaskBaseType(Guid id, Guid hostID)
            : base(id, hostID)
        {
        }
        
		/// <remarks/>
        [System.Xml.Serialization.XmlIgnore()]
        public string Comment {
            get {
                if ((!string.IsNullOrEmpty(this._Comment))) {
                    return this._Comment;
                }
                
                return string.Empty;
            }
            set {
                ModelUtil.CheckForNull(value, "Comment");
                if ((value.Length > 254)) {
                    throw new System.ArgumentOutOfRangeException("Comment", string.Format(RallaRia.EIC.ModelsImpl.ModelsImpl.StringTooBigErrorFmt, "Comment", 254));
                }
                this._Comment = value;
                this.SignalChange();
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.TypeConverterAttribute(typeof(global::RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
        public IMachine Machine {
            get {
                return this._machine;
            }
            set {
                this._machine = value;
                EntityReplicationRefType.SetRef(ref this._MachineRef, value as EntityReplicationType);
                this.SignalChange();
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.TypeConverterAttribute(typeof(global::RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
        public IOperator Operator {
            get {
                return this._operator;
            }
            set {
                this._operator = value;
                EntityReplicationRefType.SetRef(ref this._OperatorRef, value as EntityReplicationType);
                this.SignalChange();
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.TypeConverterAttribute(typeof(global::RallaRia.EIC.Tools.UI.Converters.CollectionConverter<RallaRia.EIC.Models.RCD.Setup.IImplement>))]
        public  System.Collections.Generic.IList<IImplement> Implements {
            get {
                return this._implements.AsReadOnly();
            }
            set {
                ModelUtil.CheckForNull(value, "Implements");
                ModelUtil.ListToArray<EntityReplicationRefType, RallaRia.EIC.Models.RCD.Setup.IImplement>(ref this._ImplementRef, value,(i) => { return EntityReplicationRefType.Create(i); });
                this._implements = new System.Collections.Generic.List<RallaRia.EIC.Models.RCD.Setup.IImplement>(value);
                this.SignalChange();
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.TypeConverterAttribute(typeof(global::RallaRia.EIC.Tools.UI.Converters.CollectionConverter<RallaRia.EIC.Models.RCD.Setup.IOperation>))]
        public System.Collections.Generic.IList<IOperation> Operations {
            get {
                return ModelUtil.ToList<IOperation>(this._Operation);
            }
            set {
                ModelUtil.CheckForNull(value, "Operations");
                if ((value.Count > _maxOperationCount)) {
                    throw new System.ArgumentOutOfRangeException("Operations", string.Format(RallaRia.EIC.ModelsImpl.ModelsImpl.InvalidListNumErrorFmt, "Operations", value.Count, "0 - " + _maxOperationCount));
                }
                ModelUtil.ListToArray<TaskBaseTypeOperation,RallaRia.EIC.Models.RCD.Setup.IOperation>(ref this._Operation,value,(i) => { return TaskBaseTypeOperation.Create(i); });
                this.SignalChange();
            }
        }

        /// <summary>
        /// Sets internal references with the values from the setup
        /// For XML reading, etc.
        /// </summary>
        public virtual void SetReferences(ISetup setup)
        {
            ModelUtil.CheckForNull(setup, "setup");

            if (_MachineRef != null)
            {
                foreach( IMachine machine in setup.Machines )
                {
                    if( machine.ID == new Guid(_MachineRef.eridRef ))
                    {
                        _machine = machine;
                        break;
                    }
                }
            }

            if (_OperatorRef != null)
            {
                foreach (IOperator ioperator in setup.Operators)
                {
                    if (ioperator.ID == new Guid(_OperatorRef.eridRef))
                    {
                        _operator = ioperator;
                        break;
                    }
                }
            }

            if(_ImplementRef != null )
            {
                foreach (EntityReplicationRefType implementref in _ImplementRef)
                {
                    foreach (IImplement implement in setup.Implements )
                    {
                        if (implement.ID == new Guid(implementref.eridRef))
                        {
                            _implements.Add(implement);
                            break;
                        }
                    }
                }
            }

            if (this._Operation != null)
            {
                foreach (TaskBaseTypeOperation operation in this._Operation)
                {
                    operation.SetReferences(setup);
                }
            }

        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            if (!base.ValidateReferences(errors))
            {
                return false;
            }

            if (this._MachineRef != null && this._machine == null)
            {
                errors.Add(ModelUtil.GetDescription((this.ID).ToString(), "ITask", "Missing Machine"));
                return false;
            }

            if (this._ImplementRef != null && this._ImplementRef.Length != this._implements.Count)
            {
                errors.Add(ModelUtil.GetDescription((this.ID).ToString(), "ITask", "Missing Implement"));
                return false;
            }

            if (this._OperatorRef != null && this._operator == null)
            {
                errors.Add(ModelUtil.GetDescription((this.ID).ToString(), "ITask", "Missing Operator"));
                return false;
            }

            if (this._Operation != null )
            {
                if (this._Operation.Length > _maxOperationCount)
                {
                    errors.Add(ModelUtil.GetDescription((this.ID).ToString(), "ITask", string.Format(RallaRia.EIC.ModelsImpl.ModelsImpl.InvalidListNumErrorFmt, "Operations", this._Operation.Length, "0 - " + _maxOperationCount)));
                    return false;
                }

                foreach (TaskBaseTypeOperation operation in _Operation)
                {
                    if (!operation.ValidateReferences(errors))
                        return false;
                }
            }
            return true;
        }

        protected static void Set( TaskBaseType toSet, TaskBaseType toCopy )
        {
            EntityReplicationNamedType.Set( toSet , toCopy );

            toSet._implements = toCopy._implements;
            toSet._machine = toCopy._machine;
            toSet._operator = toCopy._operator;

            toSet.Comment = toCopy.Comment;
            toSet._ImplementRef = toCopy._ImplementRef;
            toSet._MachineRef = toCopy._MachineRef;
            toSet._Operation = toCopy._Operation;
            toSet._OperatorRef = toCopy._OperatorRef;
        }
    }
}
