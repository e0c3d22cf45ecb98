using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.ComponentModel;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EIC.Tools;
using RallaRia.EIC.Tools.Util;
using RallaRia.RepresentationSystem;
using RallaRia.EIC.Tools.UI.Converters;
using RallaRia.EIC.SpatialTools.ImportExport.RCD;

namespace RallaRia.EIC.ModelsImpl.RCD {
    /// <summary>
    /// Base class for spatial data types in which the value of the spatial multipoint represents the elevation.
    /// </summary>
    [Serializable()]
    [XmlIncludeAttribute(typeof(DrainDesignType))]
    [DesignerCategory("code")]
    [XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(DitchDataType))]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public abstract class ElevationDataType : SpatialItem {
        /// <summary>
        /// Column of the Variable Representation that represents the elevation values.
        /// </summary>
        [XmlElementAttribute("ElevationColumn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public VariableRepresentationColumn _ElevationColumn;
        
        /// <summary>
        /// Defined type column on the Variable Representation that identifies the signal type.
        /// </summary>
        [XmlElementAttribute("SignalTypeColumn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DefinedTypeRepresentationColumn _SignalTypeColumn;
        
        #region CTOR
        
        /// <summary>
        /// c'tor
        /// </summary>
		public ElevationDataType() {
        }
        
        /// <summary>
        /// c'tor
        /// </summary>
        public ElevationDataType(string cardPath, Guid id, Guid hostID)
            : base(cardPath, id, hostID)
        {
        }

        #endregion

        #region Internal

        protected static void Set(ElevationDataType toSet, ElevationDataType toCopy)
        {
            SpatialItem.Set(toSet, toCopy);
            toSet._ElevationColumn = toCopy._ElevationColumn;
            toSet._SignalTypeColumn = toCopy._SignalTypeColumn;
        }

        #endregion
    }   
}
