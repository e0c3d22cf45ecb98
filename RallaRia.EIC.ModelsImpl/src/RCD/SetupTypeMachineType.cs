/*
 * Represents a machine type in setup data and keeps two views of its compatible implement types:
 * the serialized `_ImplementTypeRef` array of ID references and the live `_compatibles` object
 * list. The `CompatibleImplementTypes` setter rebuilds both views together. After deserialization,
 * `SetReferences` fills the live list from the stored IDs, and `ValidateReferences` then reports
 * any reference that did not resolve.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.CodeDom.Compiler;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Planning;
using RallaRia.EIC.Models.RCD.Setup;
using System.ComponentModel;
using RallaRia.EIC.Tools.UI.Converters;
using RallaRia.EIC.Tools.UI.Design.Editors;
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Review;
using System.Runtime.CompilerServices;
using ME = global::RallaRia.EIC.Models.RCD;
using CL = System.Collections;

namespace RallaRia.EIC.ModelsImpl.RCD
{
	#region SetupTypeMachineType
	[Serializable]
	[DesignerCategory("code"),
		GeneratedCode("xsd", "2.0.50727.42"),
		XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup"),
		TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
	public class SetupTypeMachineType : EntityReplicationNamedStateType, IMachineType
	{
		[XmlElement("ImplementTypeRef")]
		public EntityReplicationRefType[] _ImplementTypeRef;

		private List<IImplementType> _compatibles = new List<IImplementType>();

		[XmlAttribute]
		public int refID;

		[XmlIgnore]
		public bool refIDSpecified;

		[XmlIgnore, DisplayName("Reference ID")]
		public int RefID
		{
			// -1 stands for "no reference ID". Setting -1 clears `refIDSpecified`, so the
			// serializer omits the `refID` attribute.
			get { return refIDSpecified ? refID : -1; }
			set
			{
				refID = value;
				refIDSpecified = value != -1;

				SignalChange();
			}
		}

		public SetupTypeMachineType() {}

		public SetupTypeMachineType(Guid id, Guid hostID)
			: base(id, hostID) {}

		#region IMachineType Members
		
		[XmlIgnore, DisplayName("Compatible Implement Types"),
			TypeConverter(typeof(CollectionConverter<IImplementType>))]
		public IList<IImplementType> CompatibleImplementTypes
		{
			// Callers get a read-only wrapper, so changes must go through the setter, which keeps
			// the reference array in step.
			get { return _compatibles.AsReadOnly(); }
			set
			{
				ModelUtil.CheckNull(value, "CompatibleImplementTypes");
				_compatibles = new List<IImplementType>(value);

				EntityReplicationRefType[] refTypes = 
					new EntityReplicationRefType[value.Count];
				for (int i = 0; i < value.Count; i++)
				{
					refTypes[i] = EntityReplicationRefType.From(value[i]);
				}

				_ImplementTypeRef = refTypes;
				SignalChange();
			}
		}

		#endregion

		public void SetReferences(IList<IImplementType> implementTypes)
		{
			if (_ImplementTypeRef == null)
			{
				return;
			}

			foreach (EntityReplicationRefType type in _ImplementTypeRef)
			{
				foreach (IImplementType implementType in implementTypes)
				{
					// Each stored reference is parsed as a Guid and matched against every supplied
					// type. Matches are appended to the existing list, and unmatched references
					// add nothing.
					if (new Guid(type.eridRef) == implementType.ID)
					{
						_compatibles.Add(implementType);
					}
				}
			}
		}

		public override bool ValidateReferences(ICollection<string> errors)
		{
			if (!base.ValidateReferences(errors))
			{
				return false;
			}

			if (_ImplementTypeRef == null)
			{
				return true;
			}

			// A count mismatch means some reference did not resolve. For example, 3 stored refs
			// with only 2 matches produce the error.
			if (_ImplementTypeRef.Length != _compatibles.Count)
			{
				errors.Add(ModelUtil.Format(ID.ToString(), 
					"IMachineType",
					"Missing compatible implement type."));

				return false;
			}

			return true;
		}

		internal static new void Set(SetupTypeMachineType to, SetupTypeMachineType from)
		{
			EntityReplicationNamedStateType.Set(to, from);
			// The list and array are shared by reference rather than copied.
			to._compatibles = from._compatibles;
			to._ImplementTypeRef = from._ImplementTypeRef;
			to.refID = from.refID;
			to.refIDSpecified = from.refIDSpecified;
		}

		internal static SetupTypeMachineType From(IMachineType machineType)
		{
			SetupTypeMachineType fdComplianceInfo = new SetupTypeMachineType();

			// The cast throws for any other `IMachineType` implementation.
			Set(fdComplianceInfo, (SetupTypeMachineType)machineType);

			return fdComplianceInfo;
		}
	}
	#endregion
}
