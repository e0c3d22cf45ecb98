using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    // ╔═════════════════════════════════════════════════════════════════════╗
    // ║ BEGIN WARNING                                                       ║
    // ║                                                                     ║
    // ║ THE FOLLOWING DEFINITION REQUIRES MANUAL CHANGES                    ║
    // ║                                                                     ║
    // ╚═════════════════════════════════════════════════════════════════════╝

    /// <remarks/>
    [GeneratedCode("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true,
              Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class SpatialCatalogSpatialItemsBoundaryNameIDPair : IBoundaryAttribute
    {
        #region Each Instance's Setable State

        /// <remarks/>
        private bool _isExterior;

        /// <remarks/>
        [XmlAttribute("Name")]
        public string _Name;

        /// <remarks/>
        [XmlAttribute("ID")]
        public byte _ID;

        /// <remarks/>
        [DefaultValue(false)]
        [XmlAttribute]
        public bool passable;

        /// <remarks/>
        [DefaultValue(false)]
        [XmlAttribute]
        public bool useDrivenHeadland;

        #endregion

        #region Constructor

        /// <summary>
        /// Construct a <c>SpatialCatalogSpatialItemsBoundaryNameIDPair</c> instance representing
        /// either an interior or exterior boundary according to <paramref name="isExterior"/>.
        /// </summary>
        public SpatialCatalogSpatialItemsBoundaryNameIDPair(bool isExterior)
        {
            _isExterior = isExterior;
        }

        #endregion

        #region Additional Properties

        /// <summary>
        /// 8-Bit boundary ID. Valid values 0-255. Optional. Settable.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">If the value does not meet the
        /// constraints.</exception>
        [XmlIgnore]
        public int ID
        {
            get { return _ID; }
            set
            {
                if (value < 0 || value > 255)
                {
                    throw new ArgumentOutOfRangeException("ID");
                }
                _ID = (byte) value;
            }
        }

        /// <summary>Name of boundary. Optional. Settable.</summary>
        [XmlIgnore]
        public string Name
        {
            get { return _Name; }
            set
            {
                ModelUtil.VerifyNotNull(value, "Name");
                _Name = value;
            }
        }

        /// <summary>Passable status. Only valid for interior boundaries. Required (by External
        /// Files). Settable.
        /// </summary>
        /// <exception cref="ArgumentException">If <see cref="IBoundaryAttribute.IsPassable"/> is
        /// not <c>false</c> for exterior boundaries.</exception>
        [DisplayName("Is Passable?")]
        [XmlIgnore]
        public bool IsPassable
        {
            get { return passable; }
            set
            {
                if (_isExterior && value)
                {
                    throw new ArgumentException(ModelsImpl.ExteriorBoundaryIsPassableError);
                }
                passable = value;
            }
        }

        /// <summary>Driven headland status. Required (by External Files). Settable.</summary>
        [DisplayName("Is Driven Headland?")]
        [XmlIgnore]
        public bool IsDrivenHeadland
        {
            get { return useDrivenHeadland; }
            set { useDrivenHeadland = value; }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Insert the data in the specified source into the specified destination
        /// </summary>
        internal static void Set(SpatialCatalogSpatialItemsBoundaryNameIDPair destination,
                                 SpatialCatalogSpatialItemsBoundaryNameIDPair source)
        {
            destination.ID = source.ID;
            destination._Name = source._Name;
            destination.passable = source.passable;
            destination.useDrivenHeadland = source.useDrivenHeadland;
        }

        /// <summary>
        /// Create a copy of the specified <see cref="IBoundaryAttribute"/>.
        /// </summary>
        internal static SpatialCatalogSpatialItemsBoundaryNameIDPair From(IBoundaryAttribute o)
        {
            var result = new SpatialCatalogSpatialItemsBoundaryNameIDPair();
            Set(result, (SpatialCatalogSpatialItemsBoundaryNameIDPair) o);
            return result;
        }

        #endregion

        /// <remarks/>
        public SpatialCatalogSpatialItemsBoundaryNameIDPair()
        {
            passable = false;
            useDrivenHeadland = false;
        }
    }
}
