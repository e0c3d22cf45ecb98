using RallaRia.EIC.ModelsImpl.Licensing;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.IO;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using IJob = RallaRia.EIC.Models.RCD.Setup.IJob;
    using IJobTask = RallaRia.EIC.Models.RCD.Setup.IJobTask;
    using IJobFieldDefinition = RallaRia.EIC.Models.RCD.Setup.IJobFieldDefinition;
    using IJobNote = RallaRia.EIC.Models.RCD.Setup.IJobNote;

    /// <summary>
    /// Job class Implementation
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class JobType : EntityReplicationNamedType, IJob
    {
        #region FIELDS

        [System.Xml.Serialization.XmlElementAttribute("Notes")]
        public string _Notes;

        [System.Xml.Serialization.XmlElementAttribute("JobNote")]
        public JobNoteType[] _JobNote;

        [System.Xml.Serialization.XmlElementAttribute("NonLogTime")]
        public JobTypeNonLogTime[] _NonLogTime;

        [System.Xml.Serialization.XmlElementAttribute("JobTask")]
        public JobTypeJobTask _JobTask;

        [System.Xml.Serialization.XmlElementAttribute("JobFieldDefinition")]
        public JobTypeJobFieldDefinition[] _JobFieldDefinition;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime plannedDate;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool plannedDateSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public JobTypeStatus status;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int jobSequence;

        private List<IJobFieldDefinition> _fieldDefinitions = new List<IJobFieldDefinition>();
        private List<IJobNote> _jobNotes = new List<IJobNote>();

        #endregion

        #region PROPERTIES

        [XmlIgnore()]
        public string Notes
        {
            get { return _Notes; }
            set
            {
                ModelUtil.VerifyNotNull(value, "Notes");
                if (value.Length > 254) throw new ArgumentOutOfRangeException("value", String.Format(Strings.StringTooBigErrorFmt, "Notes", 254));
                _Notes = value;
                _JobNote = new JobNoteType[1];
                _JobNote[0] = new JobNoteType();
                _JobNote[0].content = _Notes;
                _JobNote[0].erid = ModelUtil.ConvertGuid(Guid.NewGuid());
                _JobNote[0].lastModified = DateTime.Now;
                _JobNote[0].sourceNode = ModelUtil.ConvertGuid(HostID);
                _JobNote[0].timeStamp = _JobNote[0].lastModified;
                _jobNotes = ModelUtil.CreateList<IJobNote>(_JobNote);
                this.SignalChange();
            }
        }

        [XmlIgnore()]
        [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.EIC.Models.RCD.Setup.IJobTask Task
        {
            get { return this._JobTask; }
            set
            {
                ModelUtil.VerifyNotNull(value, "Task");
                _JobTask = JobTypeJobTask.Create(value);
                this.SignalChange();
            }
        }

        [XmlIgnore()]
        [System.ComponentModel.TypeConverterAttribute(typeof(CollectionConverter<IJobFieldDefinition>))]
        public IList<IJobFieldDefinition> FieldDefinitions
        {
            get { return _fieldDefinitions; }
            set
            {
                ModelUtil.VerifyNotNull(value, "Field Definitions");
                SetFieldDefinitions(value);
                this.SignalChange();
            }
        }

        [XmlIgnore()]
        public System.DateTime PlannedDate
        {
            get { return this.plannedDate; }
            set
            { 
                this.plannedDate = value;
                this.plannedDateSpecified = true;
                this.SignalChange();
            }
        }

        [XmlIgnore()]
        public RallaRia.EIC.Models.RCD.Enums.JobStatus Status
        {
            get
            {
                switch(this.status)
                {
                    case JobTypeStatus.Planned:
                        return RallaRia.EIC.Models.RCD.Enums.JobStatus.Planned;
            
                    case JobTypeStatus.Started:
                        return RallaRia.EIC.Models.RCD.Enums.JobStatus.Started;
		
                    case JobTypeStatus.Interrupted:
                        return RallaRia.EIC.Models.RCD.Enums.JobStatus.Interrupted;

                    case JobTypeStatus.Canceled:
                        return RallaRia.EIC.Models.RCD.Enums.JobStatus.Canceled;

                    case JobTypeStatus.Completed:
                        return RallaRia.EIC.Models.RCD.Enums.JobStatus.Completed;
            
                    default:
                        throw new NotSupportedException();
                }
            }
            set
            {
                RallaRia.EIC.Models.RCD.Enums.JobStatus enumValue = value;
                switch (enumValue)
                {
                    case RallaRia.EIC.Models.RCD.Enums.JobStatus.Planned:
                        this.status = JobTypeStatus.Planned;
                        break;

                    case RallaRia.EIC.Models.RCD.Enums.JobStatus.Started:
                        this.status = JobTypeStatus.Started;
                        break;

                    case RallaRia.EIC.Models.RCD.Enums.JobStatus.Interrupted:
                        this.status = JobTypeStatus.Interrupted;
                        break;

                    case RallaRia.EIC.Models.RCD.Enums.JobStatus.Canceled:
                        this.status = JobTypeStatus.Canceled;
                        break;

                    case RallaRia.EIC.Models.RCD.Enums.JobStatus.Completed:
                        this.status = JobTypeStatus.Completed;
                        break;

                    default:
                        throw new NotSupportedException();

                }
                this.SignalChange();
            }
        }

        [XmlIgnore()]
        public int Sequence
        {
            get { return this.jobSequence; }
            set
            {
                if ((value < 1) || (value > 200))
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                this.jobSequence = value;
                this.SignalChange();
            }
        }

        [XmlIgnore()]
        [System.ComponentModel.TypeConverterAttribute(typeof(CollectionConverter<RallaRia.EIC.Models.RCD.Setup.IJobNote>))]
        public IList<IJobNote> JobNotes
        {
            get { return _jobNotes; }
            set
            {
                ModelUtil.ThrowIfContractorDocRestricted(LicensedFeatures);
                ModelUtil.VerifyNotNull(value, "Job Note");
                SetJobNotes(value);
                this.SignalChange();
            }
        }

        #endregion

        #region CONSTRUCTION

        /// <summary>
        /// Default Constructor XML serializer only
        /// </summary>
        public JobType()
        {
        }

        /// <summary>
        /// Model Constructor
        /// </summary>
        public JobType(Guid id, Guid hostID, LicensedFeatures licensenedFeatures)
						: base(id, hostID, licensenedFeatures)
        {
        }

        #endregion

        #region METHODS

        public override void SetReferences(RallaRia.EIC.Models.RCD.Setup.ISetup setup)
        {
            base.SetReferences(setup);

            if (_JobTask != null) _JobTask.SetReferences(setup);
            ModelUtil.SetReferences(_JobFieldDefinition, setup);
            ModelUtil.SetReferences(_JobNote, setup);
            _fieldDefinitions = ModelUtil.CreateList<IJobFieldDefinition>(_JobFieldDefinition);
            _jobNotes = ModelUtil.CreateList<IJobNote>(_JobNote);
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            base.ValidateReferences(errors);
            
            if (_JobTask != null)
            {
                _JobTask.ValidateReferences(errors);
            }

            if (jobSequence < 1 || jobSequence > 200)
            {
                errors.Add(ModelUtil.FormValidationError(this.ID.ToString(), "IJob", String.Format(Strings.JobSequenceValueRangeError, "Sequence", jobSequence)));
            }
            if (_JobFieldDefinition == null)
            {
                errors.Add(ModelUtil.FormValidationError(this.ID.ToString(), "IJob", String.Format(Strings.ParamIsNullErrorFmt, "FieldDefinitions")));
                return false;
            }
            else if (_JobFieldDefinition.Length == 0)
            {
                errors.Add(ModelUtil.FormValidationError(this.ID.ToString(), "IJob", String.Format(Strings.InvalidListNumErrorFmt, "FieldDefinitions", _JobFieldDefinition.Length, 1)));
                return false;
            }
            else
            {
                ModelUtil.ValidateReferences(_JobFieldDefinition, errors);
            }

            return errors.Count == 0;
        }

        #region HIDDEN

        /// <summary>
        /// Used by Ordered Children List to apply ordering to the field definitions. Not part of API.
        /// </summary>
        /// <param name="fieldDefinitions"></param>
        internal void SetFieldDefinitions(IList<IJobFieldDefinition> fieldDefinitions)
        {
            ModelUtil.CopyToArray(ref _JobFieldDefinition, fieldDefinitions, new ModelUtil.TypeCreator<IJobFieldDefinition, JobTypeJobFieldDefinition>(JobTypeJobFieldDefinition.Create), true);

            _fieldDefinitions = new List<IJobFieldDefinition>(fieldDefinitions);
        }			

        /// <summary>
        /// Used by Ordered Children List to apply ordering to the Job notes. Not part of API.
        /// </summary>
        /// <param name="jobNotes"></param>
        internal void SetJobNotes(IList<IJobNote> jobNotes)
        {
            ModelUtil.CopyToArray(ref _JobNote, jobNotes, new ModelUtil.TypeCreator<IJobNote, JobNoteType>(JobNoteType.Create));

            _jobNotes = new List<IJobNote>(jobNotes);
        }


        internal static JobType Create(IJob entity)
        {
            JobType newEntity = (JobType)((JobType)entity).MemberwiseClone();
            return newEntity;
        }

        #endregion

        #endregion
    }
}
