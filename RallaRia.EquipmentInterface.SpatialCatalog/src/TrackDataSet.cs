/*
 * Track item types that keep their track records and reference point in XML settings and their
 * line geometry in a separate shape file. TrackDataSet does all the work. DitchTrack and
 * LeveeTrack differ only in the root element name that WriteHeaderElement opens at the start of
 * Serialize and Serialize closes at its end. DeSerialize rebuilds the reference point, signal type
 * and TrackData list from child elements. Fill and Store move the line layer and its slope values
 * through PreparePath.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using RallaRia.Utilities;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport;
using RallaRia.RepresentationSystem;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    #region DitchTrack

    public class DitchTrack : TrackDataSet
    {
        #region Overrides

        protected override void WriteHeaderElement(XmlWriter writer)
        {
            writer.WriteStartElement("DitchTracks", string.Empty);
        }
        #endregion
    }
    #endregion

    #region LeveeTrack

    public class LeveeTrack : TrackDataSet
    {
        #region Overrides

        protected override void WriteHeaderElement(XmlWriter writer)
        {
            writer.WriteStartElement("LeveTrack", string.Empty);
        }
        #endregion
    }
    #endregion

    #region TrackDataSet

    public abstract class TrackDataSet : SpatialItem, ICustomSerializable
    {
        #region Private Members
        /// <summary>
        /// Starts empty; DeSerialize appends to this list rather than replacing it.
        /// </summary>
        private List<TrackData> _trackDataCollection = new List<TrackData>();
        private SpatialPoints _referencePoint;
        private ISpatialShapeLayer _shapeLayer = null;
        private string _fullPath;

        private DefinedTypeValue _dtSignalType = null;
        /// <summary>
        /// Passed by reference to both the importer and the exporter, so Fill can replace this
        /// field.
        /// </summary>
        private ISpatialValueByteArray _slope;
        #endregion

        #region Public Methods

        /// <summary>
        /// Must open exactly one element: Serialize writes everything inside it, and Serialize's
        /// final WriteEndElement closes it.
        /// </summary>
        protected abstract void WriteHeaderElement(XmlWriter writer);

        #endregion

        #region ICustomSerializable Members
        public void Serialize(System.Xml.XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            WriteHeaderElement(xmlWriter);

            base.Serialize(xmlWriter, versionInfo);

            // There is no default signal type here, so the element is written only when one has
            // been set.
            if (OverallSignalType != null)
            {
                //
                // Write our overall signal type
                //
                RcdSerialize.WriteDTElement(xmlWriter, "dtSignalType", OverallSignalType);
            }

            //
            // write the reference point
            // 
            xmlWriter.WriteStartElement("ReferencePoint");
            // ReferencePoint must be set before Serialize. Only its latitude and longitude are
            // copied into a fresh point for writing.
            SpatialPoints refPoint = new SpatialPoints(ReferencePoint.Latitude, ReferencePoint.Longitude);
            refPoint.Serialize(xmlWriter, versionInfo);
            xmlWriter.WriteEndElement();

            // Each TrackData writes its own output, in list order.
            foreach (TrackData trackData in TrackDataCollection)
            {
                trackData.Serialize(xmlWriter, versionInfo);
            }

            xmlWriter.WriteEndElement();
            
        }

        /// <summary>
        /// Child elements are matched by local name, and unknown ones are skipped. Entries already
        /// in TrackDataCollection stay, and each TrackData element read is added after them.
        /// </summary>
        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            //
            // Base DeSerialization
            //
            base.DeSerialize(xpathNavigator, versionInfo);

            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    switch (xpathNavigator.LocalName)
                    {
                        case "ReferencePoint":
                            SpatialPoints point = new SpatialPoints();
                            point.DeSerialize(xpathNavigator, versionInfo);
                            // Only the latitude and longitude of the parsed point are kept.
                            _referencePoint = new SpatialPoints (point.Latitude, point.Longitude);
                            break;
                        case "TrackData":
                            TrackData trackData = new TrackData();
                            trackData.DeSerialize(xpathNavigator, versionInfo);
                            TrackDataCollection.Add(trackData);
                            break;
                        case "dtSignalType":
                            _dtSignalType = RcdSerialize.ReadDTElement(xpathNavigator, versionInfo);
                            break;
                    }
                } while (xpathNavigator.MoveToNext());

                // Moves back to the parent, so the caller is left on the element it passed in.
                xpathNavigator.MoveToParent();
            }
        }
        #endregion

        #region Public Properties
        public ISpatialValueByteArray Slope
        {
            get { return _slope; }
            set { _slope = value; }
        }

        public List<TrackData> TrackDataCollection
        {
            get { return _trackDataCollection; }
            set { _trackDataCollection = value; }
        }

        public ISpatialShapeLayer ShapeLayer
        {
            get
            {
                return _shapeLayer;
            }

            set
            {
                _shapeLayer = value;
            }
        }

        public SpatialPoints ReferencePoint
        {
            get
            {
                return _referencePoint;
            }
            set
            {
                _referencePoint = value;
            }
        }

        public DefinedTypeValue OverallSignalType
        {
            get { return _dtSignalType; }
            set { _dtSignalType = value; }
        }
 
        #endregion

        #region Private Methodds

        /// <summary>
        /// Same path rule as the survey point file: appends \FileName unless the path already ends
        /// with it, stores the result in _fullPath and creates the folder.
        /// </summary>
        private string PreparePath(string path)
        {
            _fullPath = path;

            if (!_fullPath.EndsWith(@"\" + FileName))
            {
                _fullPath = _fullPath + @"\" + FileName;
            }

            PrepareCard(System.IO.Path.GetDirectoryName(_fullPath));

            return _fullPath;
        }

        private static void PrepareCard(string dirPath)
        {
            if (!System.IO.Directory.Exists(dirPath))
            {
                System.IO.Directory.CreateDirectory(dirPath);
            }
        }
        #endregion

        #region ShapeDatabase
        public void Fill(string itemPath)
        {
            // Imports the file as a line layer with no extra data planes, which replaces
            // ShapeLayer. The importer receives _slope by reference and may replace it.
            ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(PreparePath(itemPath), null, SpatialShapeLayerType.Line, true, true, ref _slope);
        }

        public void Store(string _itemPath)
        {
            // The slope flag depends on whether Slope is set, and the same field goes to the
            // exporter by reference.
            bool bHasSlope = (Slope != null);

            RCDSpatialLayerExporter.ExportShapeLayer(PreparePath(_itemPath), ShapeLayer
                , null, SpatialShapeLayerType.Line, bHasSlope, ref _slope);
        }
        #endregion
    }

    #endregion
}
