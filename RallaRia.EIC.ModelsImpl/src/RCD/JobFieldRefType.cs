namespace RallaRia.EIC.ModelsImpl.RCD {
    using System;
    using System.Xml;
    using System.Collections;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.ComponentModel;
    using RallaRia.EIC.Models.RCD.Enums;
    using RallaRia.EIC.Models.RCD.Setup;
    using RallaRia.EIC.Tools.UI.Converters;
    
    [Serializable()]
    [XmlType(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [DesignerCategory("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    public abstract class JobFieldRefType : EntityReplicationRefType {
        
        [XmlAttribute()]
        public JobFieldRefTypeStatus status;
        
        private RallaRia.EIC.Models.RCD.Setup.IField _field;
        
        [DisplayName("Field")]
        [XmlIgnore()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.EIC.Models.RCD.Setup.IField Field {
            get {
                return this._field;
            }
            set {
                ModelUtil.CheckParameterForNull(value, "Field");
                this._field = value;
                this.eridRef = ModelUtil.EncodeGuidAsString(this._field.ID);
            }
        }
        
        [DisplayName("Job Status")]
        [XmlIgnore()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.EIC.Models.RCD.Enums.JobStatus JobStatus {
            get {
                switch (this.status) {
                    case JobFieldRefTypeStatus.Planned:
                        return RallaRia.EIC.Models.RCD.Enums.JobStatus.Planned;
                    case JobFieldRefTypeStatus.Started:
                        return RallaRia.EIC.Models.RCD.Enums.JobStatus.Started;
                    case JobFieldRefTypeStatus.Interrupted:
                        return RallaRia.EIC.Models.RCD.Enums.JobStatus.Interrupted;
                    case JobFieldRefTypeStatus.Completed:
                        return RallaRia.EIC.Models.RCD.Enums.JobStatus.Completed;
                }
                throw new System.NotSupportedException();
            }
            set {
                switch (value) {
                    case RallaRia.EIC.Models.RCD.Enums.JobStatus.Planned:
                        this.status = JobFieldRefTypeStatus.Planned;
                        return;
                    case RallaRia.EIC.Models.RCD.Enums.JobStatus.Started:
                        this.status = JobFieldRefTypeStatus.Started;
                        return;
                    case RallaRia.EIC.Models.RCD.Enums.JobStatus.Interrupted:
                        this.status = JobFieldRefTypeStatus.Interrupted;
                        return;
                    case RallaRia.EIC.Models.RCD.Enums.JobStatus.Completed:
                        this.status = JobFieldRefTypeStatus.Completed;
                        return;
                }
                throw new System.NotSupportedException();
            }
        }
        
        protected static void Set(RallaRia.EIC.ModelsImpl.RCD.JobFieldRefType toSet, RallaRia.EIC.ModelsImpl.RCD.JobFieldRefType toCopy) {
            toSet._field = toCopy._field;
            toSet.eridRef = toCopy.eridRef;
            toSet.status = toCopy.status;
        }
        
        public virtual void SetReferences(RallaRia.EIC.Models.RCD.Setup.ISetup setup) {
            ModelUtil.CheckParameterForNull(setup, "setup");
            System.Collections.Generic.IEnumerator<RallaRia.EIC.Models.RCD.Setup.IField> enumerator = setup.Fields.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    RallaRia.EIC.Models.RCD.Setup.IField i = enumerator.Current;
                    if ((i.ID == new System.Guid(this.eridRef))) {
                        this._field = i;
                    }
                }
            }
            finally {
                if ((enumerator != null)) {
                    enumerator.Dispose();
                }
            }
        }
        
        public virtual bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
            if ((this._field == null)) {
                errors.Add(ModelUtil.MakeProcessingError("IJobFieldDefinition", "Missing Field"));
                return false;
            }
            return true;
        }
    }
}
