using System;
using System.Xml.Serialization;
using System.ComponentModel;

#pragma warning disable 1591

using ModelUtil = RallaRia.EIC.ModelsImpl.ModelUtil<RallaRia.EIC.ModelsImpl.RCD.SetupTypeNamedFlagType>;

namespace RallaRia.EIC.ModelsImpl.RCD {
    using Ird = RallaRia.EIC.Models.RCD.Setup.IFlag;

	/// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	[TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
    public class SetupTypeNamedFlagType : FlagType, RallaRia.EIC.Models.RCD.Setup.IFlag {
        /// <remarks/>
        public SetupTypeNamedFlagType() { }

        /// <remarks/>
        public SetupTypeNamedFlagType(Guid id, Guid hostID) : base(id, hostID) { }

        internal new static void CopyInto(SetupTypeNamedFlagType toSet,
                                          SetupTypeNamedFlagType toCopy)
        {
		    FlagType.Set(toSet, toCopy);
        }

		internal static SetupTypeNamedFlagType CopyInto(Ird source) 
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
	[TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
    public abstract class FlagType : EntityReplicationNamedStateType {
        /// <remarks/>
        protected FlagType() { }

        /// <remarks/>
        protected FlagType(Guid id, Guid hostID) : base(id, hostID) { }

        protected static void Set(FlagType toSet, FlagType toCopy) {
            EntityReplicationNamedStateType.Set(toSet, toCopy);
        }
    }
}
