namespace RallaRia.EIC.ModelsImpl.RCD
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;    // For Type Converters
    using System.Xml.Serialization;
    using RallaRia.EIC.Models.RCD.Setup;
    using RallaRia.EIC.Tools.UI;
    using RallaRia.EIC.Tools.UI.Converters;
    
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class JobTypeJobTask : TaskBaseType, IJobTask
    {
        #region Fields
        
        private ITask _relatedTask;
        
        [XmlAttribute()]
        public string relatedTask;
        
        #endregion Fields

        #region Constructors
        
        public JobTypeJobTask()
        {
        }

        public JobTypeJobTask(Guid id, Guid hostID)
            :
                base(id, hostID)
        {
        }

        #endregion Constructors

        #region Properties
        
        /// <summary>
        /// This is a reference to a Task.
        /// </summary>
        [XmlIgnore()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Related Task")]
        public ITask RelatedTask
        {
            set
            {
                this._relatedTask = value;
                if ( this._relatedTask != null )
                {
                    this.relatedTask = ModelUtil.SerializeID(this._relatedTask.ID);
                }
                else
                {
                    this.relatedTask = null;
                }
                this.SignalChange();
            }
            get
            {
                return this._relatedTask;
            }
        }

        #endregion Properties

        #region - ISetup-

        [XmlIgnore()]
        public bool Active
        {
            get
            {
                return true;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        // - ITargetStreamProcessor -
        public override void SetReferences(ISetup setup)
        {
            base.SetReferences(setup);
            if (!string.IsNullOrEmpty(this.relatedTask))
            {
                foreach (ITask t in setup.Tasks)
                {
                    if (t.ID == new Guid(this.relatedTask))
                    {
                        this._relatedTask = t;
                        break;
                    }
                }
            }
        }
        #endregion

        #region -IValidator Methods-

        public override bool ValidateReferences(ICollection<string> errors)
        {   
            if (!base.ValidateReferences(errors))
                return false;
            if (this._relatedTask == null && this.relatedTask != null)
            {
                errors.Add(ModelUtil.BuildErrorString(ID.ToString(), "IJobTask",
                    "Missing Related Task"));
                return false;
            }
            return true;
        }

        #endregion
        
        internal static JobTypeJobTask GetConcreteType(IJobTask iface)
        {
            JobTypeJobTask task = new JobTypeJobTask();
            JobTypeJobTask.Set(task, (JobTypeJobTask)iface);
            return task;
        }

        internal static void Set(JobTypeJobTask toSet, JobTypeJobTask toCopy)
        {
            TaskBaseType.Set(toSet, toCopy);
            toSet._relatedTask = toCopy._relatedTask;
            toSet.relatedTask = toCopy.relatedTask;
        }
    }
}
