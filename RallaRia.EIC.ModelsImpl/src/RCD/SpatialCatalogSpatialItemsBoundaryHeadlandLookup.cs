namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	using System;
	using RallaRia.EIC.Models.RCD.Spatial;
	using System.Collections.Generic;
	using RallaRia.EIC.Models.RCD;
	using System.Xml.Serialization;
	using TypeConverter = System.ComponentModel.TypeConverterAttribute;
	using RallaRia.EIC.ModelsImpl.DataModels;
	using DesignerCategory = System.ComponentModel.DesignerCategoryAttribute;

	/// <remarks/>
	[DesignerCategory("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    public class SpatialCatalogSpatialItemsBoundaryHeadlandLookup
    {

        #region Extended properties
        private IHeadlandGroup _headland;
        [XmlIgnore()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IHeadlandGroup Headland
        {
            get { return _headland; }
            set { _headland = value; }
        }
        #endregion Extended properties

        #region Custom implementation


        /// <remarks/>
        [XmlAttribute("ID")]  
        public System.Byte _ID;

        /// <remarks/>
        [XmlAttribute()]
        public string eridRef;


        /// <remarks/>
        public void SetReferences(IList<IHeadlandGroup> headlands)
        {
            if (eridRef != null)
            {
                foreach (IHeadlandGroup headland in headlands)
                {
                    if (headland.ID == new Guid(eridRef))
                    {
                        _headland = headland;
                        break;
                    }
                }
            }
        }


        /// <remarks/>
        public bool ValidateReferences(ICollection<string> errors)
        {
            if (_headland == null)
            {
                errors.Add(ModelUtil.FormValidationError(string.Format("Headland lookup id : {0}", _ID), "Missing Headland"));
                return false;
            }
            return true;
        }

        public IHeadlandGroup GetHeadland()
        {
            return this._headland;
        }

        #endregion
    }
}
