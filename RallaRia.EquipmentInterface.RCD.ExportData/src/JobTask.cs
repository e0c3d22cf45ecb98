using System;
using System.Xml;
using System.Xml.XPath;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.ExportData {
	/// <summary>
	/// Class to hold job task information.
	/// </summary>
	[Serializable]
	public class JobTask : TaskBase, ICustomSerializable {
		private Task _relatedTask;

		private Job _schemaParent;

		/// <summary>
		/// Get/set the related task of the job task.
		/// </summary>
		public Task RelatedTask {
			get { return _relatedTask; }
			set { _relatedTask = value; }
		}

		/// <summary>
		/// Get/set the reference to the SchemaParent instance.
		/// </summary>
		public new Job SchemaParent {
			get { return _schemaParent; }
			set {
				_schemaParent = value;
				// A null Job throws here. The base class gets the Job's own parent, so TaskBase
				// sees the Setup rather than the Job.
				base.SchemaParent = value.SchemaParent;
			}
		}

		/* JobTask */
		#region Public Members
		/// <summary>
		/// Default (no argument) ctor.
		/// </summary>
		public JobTask() {
		}

		/// <summary>
		/// Create a new JobTask using the specified job task property.
		/// </summary>
		/// <param name="name">The name for the job task.</param>
		/// <param name="lastModified">A DateTime for the last modified date.</param>
		/// <param name="sourceNode">Id of the node that initialized the job task.</param>
		/// <param name="comment">The comment for the job task.</param>
		/// <param name="machine">The machine for the job task.</param>
		/// <param name="operatorDetails">The operator details for the job task.</param>
		public JobTask(string name, DateTime lastModified, Guid sourceNode, string comment, Machine machine, Operator operatorDetails) : base(name, lastModified, sourceNode, comment, machine, operatorDetails) {
		}

		/// <summary>
		/// Create a new JobTask using the specified job task property.
		/// </summary>
		/// <param name="name">The name for the job task.</param>
		/// <param name="erid">A Guid for the entity replication id.</param>
		/// <param name="lastModified">A DateTime for the last modified date.</param>
		/// <param name="sourceNode">Id of the node that initialized the job task.</param>
		/// <param name="comment">The comment for the job task.</param>
		/// <param name="machine">The machine for the job task.</param>
		/// <param name="operatorDetails">The operator details for the job task.</param>
		public JobTask(string name, Guid erid, DateTime lastModified, Guid sourceNode, string comment, Machine machine, Operator operatorDetails)
			: base(name, erid, lastModified, sourceNode, comment, machine, operatorDetails) {
		}

		/// <summary>
		/// serialization method for the xml schema.
		/// </summary>
		/// <param name="xmlWriter">An instance of an XmlWriter.</param>
		/// <param name="versionInfo">An instance of VersionInfo.</param>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo) {
			xmlWriter.WriteStartElement("JobTask", "urn:schemas-rallaria-com:RCD:Setup");

			if (this._relatedTask != null) {
				// Only the related task's braced erid is stored, so the reader has to find that
				// task again through the Job's parent.
				RcdSerialize.WriteAttribute(xmlWriter, "relatedTask", ((EntityReplication)_relatedTask).Erid.ToString("B"));
			}

			base.Serialize(xmlWriter, versionInfo);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// deserialization method for the xml schema.
		/// </summary>
		/// <param name="xpathNavigator">An instance of type XPathNavigator.</param>
		/// <param name="versionInfo">An instance of type VersionInfo.</param>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo) {
			string relatedTask = xpathNavigator.GetAttribute("relatedTask", string.Empty);
			if (relatedTask != string.Empty) {
				// XmlConvert.ToGuid throws on malformed text.
				Guid relatedTaskId = XmlConvert.ToGuid(relatedTask);
				// Requires SchemaParent, and its parent, to be set before DeSerialize. The related
				// task must be findable at this point, so it has to be loaded before this job
				// task.
				this._relatedTask = this.SchemaParent.SchemaParent.FindTask(relatedTaskId);
			}

			// This attribute is read before the base class moves on to the child elements.
			base.DeSerialize(xpathNavigator, versionInfo);
		}
		#endregion
	}
}
