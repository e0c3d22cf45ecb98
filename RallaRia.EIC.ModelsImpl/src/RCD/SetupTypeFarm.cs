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
    public class SetupTypeFarm : EntityReplicationNamedStateType, IFarm
    {
        #region Fields
        
        private IClient _client;
        
        [XmlAttribute()]
        public string clientRef;
        
        #endregion Fields

        #region Constructors
        
        public SetupTypeFarm()
        {
        }

        public SetupTypeFarm(Guid id, Guid hostID)
            : base (id, hostID)
        {
        }

        #endregion Constructors

        #region Properties

        [XmlIgnore()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IClient Client
        {
            set
            { 
                ModelUtil.CheckParamIsNotNull(value, "Client"); 
                this._client = ParticipantType.GetConcreteType(value);
                this.clientRef = ModelUtil.SerializeID(value.ID);
                SignalChange();
            }
            get
            {
                return this._client;
            }
        }

        #endregion Properties

        #region Class Methods

        internal static void Set(SetupTypeFarm toSet, SetupTypeFarm toCopy)
        {
            EntityReplicationNamedStateType.Set(toSet, toCopy);
            toSet._client = toCopy._client;
            toSet.clientRef = toCopy.clientRef;
        }
        
        internal static SetupTypeFarm GetConcreteType(IFarm iface)
        {
            SetupTypeFarm farm = new SetupTypeFarm();
            SetupTypeFarm.Set(farm, (SetupTypeFarm)iface);
            return farm;
        }

        #endregion Class Methods

        #region - ISetup-

        // - ITargetStreamProcessor -
        public void SetReferences(ISetup setup)
        {
            ModelUtil.CheckParamIsNotNull(setup, "setup");
            foreach (IClient cl in setup.Clients)
            {
                if (clientRef != null && cl.ID == new Guid(clientRef))
                {
                    _client = cl;
                    break;
                }
            }
        }
        #endregion
        #region -IValidator Methods-

        public override bool ValidateReferences(ICollection<string> errors)
        {   
            if (!(base.ValidateReferences(errors))) 
                return false;
            if (_client == null)
            {   
                errors.Add(ModelUtil.BuildErrorString(ID.ToString(),"IFarm",
                    "Missing Client"));
                return false;
            }
            return true;
        }

        #endregion
    }
}
