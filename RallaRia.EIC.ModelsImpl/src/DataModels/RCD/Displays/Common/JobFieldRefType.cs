using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [XmlType(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [DesignerCategory("code")]
    public abstract class JobFieldRefType : EntityReplicationRefType, IRcdEntityProcessor, IEntityProcessor
    {
        [XmlAttribute]
        public JobFieldRefTypeStatus status;
        private IField _field;

        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        [DisplayName("Field")]
        public IField Field
        {
            get
            {
                return this._field;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "Field");
                this._field = value;
                base.eridRef = ModelUtil.ConvertGuid(this._field.ID);
            }
        }

        [DisplayName("Job Status")]
        [XmlIgnore]
        public JobStatus JobStatus
        {
            get
            {
                switch (this.status)
                {
                    case JobFieldRefTypeStatus.Planned:
                        return JobStatus.Planned;

                    case JobFieldRefTypeStatus.Started:
                        return JobStatus.Started;

                    case JobFieldRefTypeStatus.Interrupted:
                        return JobStatus.Interrupted;

                    case JobFieldRefTypeStatus.Completed:
                        return JobStatus.Completed;
                }
                throw new NotSupportedException();
            }
            set
            {
                JobStatus status = value;
                switch (status)
                {
                    case JobStatus.Completed:
                        this.status = JobFieldRefTypeStatus.Completed;
                        return;

                    case JobStatus.Interrupted:
                        this.status = JobFieldRefTypeStatus.Interrupted;
                        return;

                    case JobStatus.Planned:
                        this.status = JobFieldRefTypeStatus.Planned;
                        return;

                    case JobStatus.Started:
                        this.status = JobFieldRefTypeStatus.Started;
                        return;
                }
                throw new NotSupportedException();
            }
        }

        public void SetReferences()
        {
        }

        public virtual void SetReferences(ISetup setup)
        {
            this._field = setup.FindField(new Guid(base.eridRef));
        }

        public virtual bool ValidateReferences(ICollection<string> errors)
        {
            if (this._field == null)
            {
                errors.Add(ModelUtil.FormValidationError("IJobFieldDefinition", "Missing Field"));
                return false;
            }
            return true;
        }

        protected JobFieldRefType()
        {
        }
    }
}
