using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.Tools;
using RallaRia.EIC.Tools.UI.Converters;
using RallaRia.EIC.Tools.Util;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    /// <summary>
    /// Base class for spatial catalog entities.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlInclude(typeof(global::RallaRia.EIC.ModelsImpl.RCD.DrainageMapDataType))]
    [System.Xml.Serialization.XmlInclude(typeof(global::RallaRia.EIC.ModelsImpl.RCD.ElevationDataType))]
    [System.Xml.Serialization.XmlInclude(typeof(global::RallaRia.EIC.ModelsImpl.RCD.DepressionMapDataType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SurveyDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DitchDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowDirectionDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContourDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LeveeTrackType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DitchTrackType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ABCurveType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DrainDesignType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CurvedTrackLineType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:SpatialTypes")]
    public abstract class SpatialItem : EntityReplicationType, ISpatialItem
    {
        #region Constants

        public const string DataFileExtension = ".fdData";
        public const string ShapeFileExtension = ".fdShape";
        private const int _signalTypeRepTag = 1028;

        #endregion

        #region Fields

        /// <summary>
        /// Spatial bounding rectangle for the spatial item.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("MBR")]
        public RallaRia.EIC.ModelsImpl.RCD.MBRType _MBR;

        /// <summary>
        /// Defined Type used to represent the signal type of the spatial item.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public DefinedTypeRepresentationValue dtSignalType;

        /// <summary>
        /// The type of spatial geometry objects represented by the catalog entity.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SpatialItemSpatialGeometryType spatialGeometryType;

        /// <summary>
        /// File name of the main spatial file, without extension.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fileName;

        #endregion

        #region Backing

        private string _cardPath;
        private ISpatialLayer _layer;

        #endregion

        #region Public

        /// <summary>
        /// Imports spatial data from the card using the available data from the catalog entity.
        /// </summary>
        public abstract void ImportSpatialLayer();

        /// <summary>
        /// Exports the spatial item from memory to the source card.
        /// </summary>
        public abstract void ExportSpatialLayer();

        #endregion

        #region Protected

        /// <summary>
        /// The fully qualified path and name of the spatial file without extension. Files include the shape and data files.
        /// </summary>
        protected abstract string GetSpatialFilePath();

        #endregion

        #region CTOR

        /// <summary>
        /// c'tor
        /// </summary>
        protected SpatialItem()
        {
        }

        /// <summary>
        /// c'tor
        /// </summary>
        protected SpatialItem(string cardPath, Guid id, Guid hostID)
            : base(id, hostID)
        {
            _cardPath = cardPath;
        }

        /// <summary>
        /// c'tor
        /// </summary>
        protected SpatialItem(string cardPath, Guid id, Guid hostID, string name, IMBR mbr)
            : base(id, hostID)
        {
            _cardPath = cardPath;

            this.fileName = name;
            this.MBR = mbr;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Geometry type of the surface spatial representation
        /// </summary>
        [DisplayName("Geometry Type")]
        [XmlIgnore]
        public GeometryType GeometryType
        {
            get
            {
                return ConvertSpatialGeometryType(this.spatialGeometryType);
            }
            set
            {
                this.spatialGeometryType = ConvertToSpatialItemSpatialGeometryType(value);
                SignalChange();
            }
        }

        /// <summary>
        /// File name without file extension
        /// </summary>
        [XmlIgnore]
        [DisplayName("File Name")]
        public string FileName
        {
            get
            {
                return this.fileName;
            }
            set
            {
                ModelUtil.AssertParameterNotNull(value, "FileName");

                string junk;
                if (ModelUtil.ContainsIllegalCharacters(value, out junk))
                {
                    throw new ArgumentException(string.Format(ModelsImpl.IllegalCharErrorFmt, junk));
                }
                
                this.fileName = value;
                SignalChange();
            }
        }

        /// <summary>
        /// The type of signal represented by the spatial data layer.
        /// </summary>
        /// <remarks>Properly validated when used.</remarks>
        [XmlIgnore]
        [DisplayName("Signal Type")]
        public DefinedTypeValue SignalType
        {
            get
            {
                return ModelUtil.GetAsValueDisp(this.dtSignalType);
            }
            set
            {
                // NOTE: Do not validate the domain ID here because SignalType is abstract and the valid domain is in the subclasses.
                ModelUtil.AssertParameterNotNull(value, _signalTypeRepTag, "SignalType");
                ModelUtil.SetAsValue(ref this.dtSignalType, value);
                SignalChange();
            }
        }

        /// <summary>
        /// Minimum bounding rectangle of the spatial data.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("MBR")]
        public IMBR MBR
        {
            get
            {
                return this._MBR;
            }
            set
            {
                ModelUtil.AssertParameterNotNull(value, "MBR");

                this._MBR = MBRType.Convert(value);
                SignalChange();
            }
        }

        /// <summary>
        /// The spatial data layer.
        /// </summary>
        [DisplayName("Spatial Layer")]
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialLayer SpatialLayer
        {
            get { return _layer; }
            set { _layer = value; }
        }

        #endregion

        #region Public

        #region ICatalogEntity Members

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        /// <param name="stream"></param>
        public virtual void SetReferences(IRcdStream stream)
        {
            base.SetReferences();
            _cardPath = stream.CardPath;
            if (null != this._MBR)
            {
                this._MBR.SetReferences();
            }
            ModelUtil.VerifyReferencing(dtSignalType);
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            if (!base.ValidateReferences(errors))
            {
                return false;
            }

            if (null == _cardPath)
            {
                errors.Add(ModelUtil.ToModelElementName(this.ID.ToString(), "ISpatialItem", "Missing card path."));
                return false;
            }

            if (null != _MBR && !_MBR.ValidateReferences(errors))
            {
                return false;
            }

            if (null != SignalType && !ModelUtil.HasValidDomainID(SignalType, _signalTypeRepTag))
            {
                errors.Add(ModelUtil.ToModelElementName(this.ID.ToString(), "ISpatialItem.SignalType", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetDomainIDDisp(SignalType), ModelUtil.GetRepresentationName(_signalTypeRepTag))));
                return false;
            }

            return true;
        }

        #endregion

        public virtual void Copy(string cardPath, bool overwrite)
        {
            string SpatialFilePath = this.GetSpatialFilePath();
            string sourceDir = Path.GetDirectoryName(SpatialFilePath);
            string sourceFileData = string.Format("{0}{1}", SpatialFilePath, DataFileExtension);
            string sourceFileShape = string.Format("{0}{1}", SpatialFilePath, ShapeFileExtension);

            string relativePath = "";

            if (sourceDir.Length > this.CardPath.Length)  // Subdirectory copy
            {
                relativePath = sourceDir.Substring(this.CardPath.Length, sourceDir.Length - this.CardPath.Length);
            }
            
            string destPath = cardPath;

            if (!destPath.EndsWith(new string(Path.DirectorySeparatorChar, 1)))
            {
                destPath += Path.DirectorySeparatorChar;
            }

            if (!string.IsNullOrEmpty(relativePath))
            {
                destPath += relativePath;
                destPath += Path.DirectorySeparatorChar;
            }
            
            if (!Directory.Exists(destPath))
            {
                Directory.CreateDirectory(destPath);
            }

            string destFileData = string.Format("{0}{1}", Path.Combine(destPath, this.fileName), DataFileExtension);
            string destFileShape = string.Format("{0}{1}", Path.Combine(destPath, this.fileName), ShapeFileExtension);

            if (File.Exists(sourceFileData))
            {
                File.Copy(sourceFileData, destFileData, overwrite);
            }

            if (File.Exists(sourceFileShape))
            {
                File.Copy(sourceFileShape, destFileShape, overwrite);
            }

        }

        public virtual void Delete()
        {
            foreach (string filePath in GetSpatialFilePaths())
            {
                FileUtil.DeleteIfExists(filePath);
            }
        }

        public virtual FileInfo[] GetAssociatedFiles()
        {
            List<FileInfo> files = new List<FileInfo>();

            foreach (string filePath in GetSpatialFilePaths())
            {
                files.Add(new FileInfo(filePath));
            }

            return files.ToArray();
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Path to the card whose file system will contain the source map layer file.
        /// </summary>
        protected string CardPath
        {
            get { return this._cardPath; }
        }

        #endregion

        #region Protected Methods

        protected static void Set(SpatialItem toSet, SpatialItem toCopy)
        {
            EntityReplicationType.Set(toSet, toCopy);

            toSet._cardPath = toCopy._cardPath;
            toSet._layer = toCopy._layer;
            toSet.spatialGeometryType = toCopy.spatialGeometryType;
            toSet.fileName = toCopy.fileName;
            toSet._MBR = toCopy._MBR;
            toSet.dtSignalType = toCopy.dtSignalType;
        }

        protected static bool IsValidSpatialFile(string filePath)
        {
            FileInfo fi = new FileInfo(filePath);
            if (fi.Exists)
            {
                return fi.Length > 0;
            }
            
            return false;
        }

        #endregion

        #region Private Static Methods

        /// <returns>GeometryType mapped to the provided SpatialItemSpatialGeometryType value.</returns>
        private static GeometryType ConvertSpatialGeometryType(SpatialItemSpatialGeometryType value)
        {
            switch (value)
            {
                case SpatialItemSpatialGeometryType.point:
                    {
                        return GeometryType.Point;
                    }
                case SpatialItemSpatialGeometryType.polygon:
                    {
                        return GeometryType.Polygon;
                    }
                case SpatialItemSpatialGeometryType.line:
                    {
                        return GeometryType.Line;
                    }
                case SpatialItemSpatialGeometryType.rasterGrid:
                    {
                        return GeometryType.RasterGrid;
                    }
                default:
                    {
                        throw new NotSupportedException(value.ToString());
                    }
            }
        }

        /// <returns>
        /// SpatialItemSpatialGeometryType mapped to the provided GeometryType value.
        /// </returns>
        private static SpatialItemSpatialGeometryType ConvertToSpatialItemSpatialGeometryType(GeometryType value)
        {
            switch (value)
            {
                case GeometryType.Point:
                    {
                        return SpatialItemSpatialGeometryType.point;
                    }
                case GeometryType.Polygon:
                    {
                        return SpatialItemSpatialGeometryType.polygon;
                    }
                case GeometryType.Line:
                    {
                        return SpatialItemSpatialGeometryType.line;
                    }
                case GeometryType.RasterGrid:
                    {
                        return SpatialItemSpatialGeometryType.rasterGrid;
                    }
                default:
                    {
                        throw new NotSupportedException(value.ToString());
                    }
            }
        }

        #endregion

        #region Helper Methods

        protected string[] GetSpatialFilePaths()
        {
            string SpatialFilePath = this.GetSpatialFilePath();
            string sourceDir = Path.GetDirectoryName(SpatialFilePath);
            string sourceFileData = string.Format("{0}{1}", SpatialFilePath, DataFileExtension);
            string sourceFileShape = string.Format("{0}{1}", SpatialFilePath, ShapeFileExtension);

            return new string[] { sourceFileData, sourceFileShape };
        }

        #endregion
    }
}
