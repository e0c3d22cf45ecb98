using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    /// <summary>
    /// see urn:schemas-rallaria-com:RCD:Setup
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class DefaultLotType : IDefaultSeedLot, IEntityProcessor
    {

        [System.Xml.Serialization.XmlElementAttribute("SeedWeight")]
        public DefaultLotTypeSeedWeight _SeedWeight;

        [XmlIgnore]
        [DisplayName("Seed Weight")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISeedWeight SeedWeight
        {
            get { return _SeedWeight; }
            set
            {
                if (value == null)
                {
                    _SeedWeight = null;
                    return;
                }

                _SeedWeight = DefaultLotTypeSeedWeight.Create(value);
            }
        }

        public void SetReferences()
        {
            if (_SeedWeight != null)
            {
                _SeedWeight.SetReferences();
            }
        }

        public bool ValidateReferences(System.Collections.Generic.ICollection<string> errors)
        {
            if (_SeedWeight != null)
            {
                if (!_SeedWeight.ValidateReferences(errors))
                {
                    return false;
                }
            }

            return true;
        }

        internal static void Set(DefaultLotType toSet, DefaultLotType toCopy)
        {
            toSet.SeedWeight = toCopy.SeedWeight;
        }

        internal static DefaultLotType Create(IDefaultSeedLot entity)
        {

            if (entity == null)
            {
                return null;
            }

            DefaultLotType newDefLot = new DefaultLotType();
            newDefLot.SeedWeight = entity.SeedWeight;

            return newDefLot;
        }
    }
}
