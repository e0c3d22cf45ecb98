using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections;
using RallaRia.EIC.ModelsImpl.Licensing;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using ITask = RallaRia.EIC.Models.RCD.Setup.ITask;
    using IJobTask = RallaRia.EIC.Models.RCD.Setup.IJobTask;

	/// <summary>
	/// Implementation of JobTypeJobTask
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	[System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public class JobTypeJobTask : TaskBaseType, IJobTask
	{
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string relatedTask;
    
		private ITask _relatedTask;

		/// <summary>
		/// Default Constructor is for XML serialization only
		/// </summary>
		public JobTypeJobTask()
		{
		}

		/// <summary>
		/// Constructor for model
		/// </summary>
		public JobTypeJobTask(Guid id, Guid hostID, LicensedFeatures features)
						: base(id, hostID, features)
        {}

		#region PROPERTIES

		[XmlIgnore()]
		[System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ITask RelatedTask
		{
			get { return _relatedTask; }
			set 
			{ 
				_relatedTask = value;
				if (_relatedTask != null)
				{ 
					relatedTask = ModelUtil.ConvertGuid(_relatedTask.ID);				
				}
				else
				{
					relatedTask = null;
				}
				SignalChange();
			}
		}

		[XmlIgnore()]
		public bool Active
		{
			get { return true; }
			set { throw new NotSupportedException(); }
		}

		#endregion

		#region METHODS

		public override bool ValidateReferences(ICollection<string> errors)
		{
			base.ValidateReferences(errors);

			if (relatedTask != null && _relatedTask == null)
			{
                errors.Add(ModelUtil.FormValidationError(this.ID.ToString(), "IJobTask", "Missing Related Task"));
			}
			return errors.Count == 0;
		}

		public override void SetReferences(RallaRia.EIC.Models.RCD.Setup.ISetup setup)
		{
			base.SetReferences(setup);

			if (!string.IsNullOrEmpty(relatedTask))
			{
				Guid relatedTaskID = new Guid(relatedTask);
				_relatedTask = setup.FindTask(relatedTaskID);
				_relatedTask = _relatedTask ?? setup.FindJobTask(relatedTaskID);
			}
		}

        internal static JobTypeJobTask Create(IJobTask entity)
        {
            if (!(entity is JobTypeJobTask))
            {
                return ModelUtil.CreateShallowCopy<JobTypeJobTask>(entity);
            }
            JobTypeJobTask newEntity = (JobTypeJobTask)((JobTypeJobTask)entity).MemberwiseClone();
            return newEntity;
        }
		#endregion

	}
}
