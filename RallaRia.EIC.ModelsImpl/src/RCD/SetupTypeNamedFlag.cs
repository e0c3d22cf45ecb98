using System;
using System.Xml.Serialization;
using System.ComponentModel;
using RallaRia.EIC.ModelsImpl.Licensing;

#pragma warning disable 1591


namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    using Ird = RallaRia.EIC.Models.RCD.Setup.IFlag;

	/// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	[TypeConverter(typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
    public class SetupTypeNamedFlagType : FlagType, RallaRia.EIC.Models.RCD.Setup.IFlag {
        /// <remarks/>
        public SetupTypeNamedFlagType() { }

        /// <remarks/>
        public SetupTypeNamedFlagType(Guid id, Guid hostID, LicensedFeatures licensedFeatures) : base(id, hostID, licensedFeatures) { }

        internal new static void CopyInto(SetupTypeNamedFlagType toSet,
                                          SetupTypeNamedFlagType toCopy)
        {
		    FlagType.Set(toSet, toCopy);
        }

		internal static SetupTypeNamedFlagType Create(Ird source) 
	    {
            var Retval = new SetupTypeNamedFlagType();
		    CopyInto(Retval, (SetupTypeNamedFlagType)source);
		    return Retval;
	    }
	}

	/// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	[TypeConverter(typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
    public abstract class FlagType : EntityReplicationNamedStateType {
        /// <remarks/>
        protected FlagType() { }

        /// <remarks/>
        protected FlagType(Guid id, Guid hostID, LicensedFeatures licensedFeatures) : base(id, hostID, licensedFeatures) { }

        protected static void Set(FlagType toSet, FlagType toCopy) {
            ModelUtil.CopyFields<EntityReplicationNamedStateType>(toSet, toCopy);
        }
    }
}
