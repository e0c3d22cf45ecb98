using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Tools.UI.Converters;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
namespace RallaRia.EIC.ModelsImpl.RCD
{
	[Serializable]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
	[GeneratedCode("xsd", "2.0.50727.42")]
	[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
	public class SetupTypeImplementType : EntityReplicationNamedStateType, IImplementType
	{
		[XmlAttribute]
		public int refID;

		[XmlIgnore]
		public bool refIDSpecified;

		[DisplayName("Reference ID")]
		[XmlIgnore]
		public int RefID
		{
			get
			{
				if (!this.refIDSpecified)
				{
					return -1;
				}
				return this.refID;
			}
			set
			{
				this.refID = value;
				this.refIDSpecified = (value != -1);
				this.SignalChange();
			}
		}

		public SetupTypeImplementType()
		{
		}

		public SetupTypeImplementType(Guid id, Guid hostID) : base(id, hostID)
		{
		}

		internal static void Copy(SetupTypeImplementType target, SetupTypeImplementType source)
		{
			EntityReplicationNamedStateType.Set(target, source);
			target.refID = source.refID;
			target.refIDSpecified = source.refIDSpecified;
		}

		internal static SetupTypeImplementType Create(IImplementType implementType)
		{
			SetupTypeImplementType setupTypeImplementType = new SetupTypeImplementType();
			SetupTypeImplementType.Copy(setupTypeImplementType, (SetupTypeImplementType)implementType);
			return setupTypeImplementType;
		}

		public override void SetReferences()
		{
			base.SetReferences();
		}

		public override bool ValidateReferences(ICollection<string> errors)
		{
			return true;
		}
	}
}
