namespace RallaRia.VALVIDEX.ModelsImpl.RCD
{
	using System.Xml.Serialization;
	using System.ComponentModel;
	using System;
	using RallaRia.VALVIDEX.Models.RCD.Setup;
	using RallaRia.EIC.Tools.UI.Converters;

	[Serializable]
	[XmlIncludeAttribute(typeof(OperatorType))]
	[TypeConverterAttribute(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	[DesignerCategoryAttribute("code")]
	public class ParticipantType : EntityReplicationNamedStateType, IClient
	{
		public ParticipantType()
		{
		}

		public ParticipantType(Guid id, Guid hostID)
			: base(id, hostID)
		{
		}

		internal static void Set(ParticipantType toSet, ParticipantType toCopy)
		{
			EntityReplicationNamedStateType.Set(toSet, toCopy);
		}

		internal static ParticipantType ConvertFrom(IClient client)
		{
			ParticipantType participantType = new ParticipantType();
			ParticipantType.Set(participantType, (ParticipantType)client);
			return participantType;
		}
	}

}
