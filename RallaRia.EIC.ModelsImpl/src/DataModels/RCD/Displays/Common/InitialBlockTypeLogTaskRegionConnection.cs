using System;
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	using List = System.Collections.Generic.List<RallaRia.EIC.Models.RCD.Log.ITaskMeasurement>;
	using System.Collections.Generic;
	using IConnection = RallaRia.EIC.Models.RCD.Log.IConnection;
	using IConnector = RallaRia.EIC.Models.RCD.Log.IConnector;
	using ExpandableObjectWithoutDisplayConverter = RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter;
	using System.Xml.Serialization;
	using System.CodeDom.Compiler;
	using System.ComponentModel;

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:LogFile")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class InitialBlockTypeLogTaskRegionConnection : IConnection, IEntityProcessor {

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string fromConnectorRef;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string toConnectorRef;

		private IConnector _to;
		
		private IConnector _from;
		
		public InitialBlockTypeLogTaskRegionConnection() {
		}
		
		public InitialBlockTypeLogTaskRegionConnection(IConnector to, IConnector from) {
			ModelUtil.VerifyNotNull(to, "to");
			ModelUtil.VerifyNotNull(from, "from");
			this._to = to;
			this._from = from;
		}
		
		/// <remarks/>
		[XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("To Connector")]
        public IConnector To
        {
			get {
				return this._to;
			}
		}
		
		/// <remarks/>
		[XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("From Connector")]
        public IConnector From
        {
			get {
				return this._from;
			}
		}
		
		public void SetReferences() {
			throw new NotSupportedException();
		}
		
		public void SetReferences(IList<RallaRia.EIC.Models.RCD.Log.IEquipmentConfiguration> equipConfigs) {
			foreach (RallaRia.EIC.Models.RCD.Log.IEquipmentConfiguration equipConfig in equipConfigs)
            {
				foreach (IConnector connector in equipConfig.Connectors)
                {
					if (connector.ID == new Guid(this.toConnectorRef))
                    {
						this._to = connector;
						if (this._from != null)
                        {
							return;
						}
						continue;
					}
					if (connector.ID == new Guid(this.fromConnectorRef))
                    {
						this._from = connector;
						if (this._to != null)
                        {
							return;
						}
					}
				}
			}
		}
		
		public bool ValidateReferences(ICollection<string> errors) {
			return true;
		}
	}
}
