using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD.Setup;
using System.ComponentModel;
using RallaRia.EIC.Tools.UI.Converters;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [DesignerCategory("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class DefaultLotType : IDefaultSeedLot, ITargetStreamProcessor
    {
        [System.Xml.Serialization.XmlElementAttribute("SeedWeight")]
        public DefaultLotTypeSeedWeight _SeedWeight;

        [XmlIgnore]
        [DisplayName("Seed Weight")]
        [TypeConverter( typeof( ExpandableObjectWithoutDisplayConverter ) )]
        public ISeedWeight SeedWeight
        {
            get
            {
                return _SeedWeight;
            }
            set
            {
                if ( value == null )
                {
                    _SeedWeight = null;
                    return;
                }
                _SeedWeight = DefaultLotTypeSeedWeight.CreateMe( value );
            }
        }

        public void SetReferences()
        {
            if ( _SeedWeight != null )
                _SeedWeight.SetReferences();
        }

        public bool ValidateReferences( ICollection<string> errors )
        {
            if ( _SeedWeight != null && !_SeedWeight.ValidateReferences( errors ) )
            {
                return false;
            }
            return true;
        }

        internal static void Set( DefaultLotType toSet, DefaultLotType toCopy )
        {
            toSet.SeedWeight = toCopy.SeedWeight;
        }
        internal static DefaultLotType CreateMe( IDefaultSeedLot toCopy )
        {
            if ( toCopy == null )
                return null;
            DefaultLotType ret = new DefaultLotType();
            ret.SeedWeight = toCopy.SeedWeight;
            return ret;
        }
    }
}
