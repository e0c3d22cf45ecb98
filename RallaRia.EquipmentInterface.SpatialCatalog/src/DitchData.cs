/*
 * Models ditch items that persist in two ways: metadata goes to and from XML through Serialize and
 * DeSerialize, and a point shape layer with elevation and signal-type columns goes to and from a
 * file through Store and Fill. DitchData fixes the shared XML content and leaves the opening
 * element and any extra child elements to subclasses; Serialize opens through WriteStartElement,
 * writes the shared content, calls SerializeAdditionalElements and closes the element. A subclass
 * DeSerialize calls the base first and then rescans the same children for its own names. The
 * column definitions must be set before Store or Fill, which build data-plane definitions from
 * them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
  /// <summary>
  /// Subclasses supply the XML element name and extra content, while the base handles the track
  /// reference, the two column definitions and the shape file.
  /// </summary>
  public abstract class DitchData : SpatialItem, ICustomSerializable
  {
    /// <summary>
    /// Set only by the constructor and DeSerialize; written as the trackRef attribute and matched
    /// against track Erid values in SetDitchTrack.
    /// </summary>
    private Guid _ditchTrackRef;
    /// <summary>
    /// Together with _trackName, filled only by SetDitchTrack or the setters; Serialize writes
    /// neither.
    /// </summary>
    private Guid _trackSetGuid;
    private string _trackName;

    /// <summary>
    /// Read from the ElevationColumn and SignalTypeColumn children; Store and Fill dereference
    /// both, so they must be set first.
    /// </summary>
    private VariableRepresentationColumn _elevationColumn;
    private DefinedTypeColumn _signaTypeColumn;

    private ISpatialShapeLayer _shapeLayer;
    private string _fullPath;
    /// <summary>
    /// Values that Store exports and that Fill replaces from the imported layer.
    /// </summary>
    private ISpatialValueRepresentationNumber _elevationValue;
    private ISpatialValueDefinedType _signalType;

    public DitchData(Guid trackRef)
      : base()
    {
      _ditchTrackRef = trackRef;
    }

    public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
    {
      WriteStartElement(xmlWriter);
      // The "B" format writes the Guid in braces, and DeSerialize reads it back with
      // XmlConvert.ToGuid; the attribute comes before base.Serialize and the column elements
      // because XmlWriter takes attributes only before an element's content.
      RcdSerialize.WriteAttribute(xmlWriter, "trackRef", _ditchTrackRef.ToString("B"));
      base.Serialize(xmlWriter, versionInfo);

      RcdSerialize.WriteVariableRepresentationColumn(xmlWriter, "ElevationColumn", this.ElevationColumn);
      // A default SignalTypeColumn is set only when none was loaded or set, so an existing value
      // is what gets written.
      if (SignalTypeColumn == null)
        SignalTypeColumn = new DefinedTypeColumn("SignalType", "dtSignalType");
      RcdSerialize.WriteDefinedTypeColumn(xmlWriter, "SignalTypeColumn", this.SignalTypeColumn);

      SerializeAdditionalElements(xmlWriter);
      // Closes the element opened by the subclass's WriteStartElement, so an override must open
      // exactly one element.
      xmlWriter.WriteEndElement();
    }
    /// <summary>
    /// Must open the item's element and may add attributes, but should write no content, since
    /// trackRef is added right after.
    /// </summary>
    protected abstract void WriteStartElement(XmlWriter writer);

    /// <summary>
    /// Called after the shared columns, while the item element is still open; an override may write
    /// nothing.
    /// </summary>
    protected abstract void SerializeAdditionalElements(XmlWriter writer);
    public virtual void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
    {
      base.DeSerialize(xpathNavigator, versionInfo);
      // Read from the navigator's current node, so this relies on base.DeSerialize leaving the
      // navigator on the item element.
      _ditchTrackRef = XmlConvert.ToGuid(xpathNavigator.GetAttribute("trackRef", String.Empty));

      // Children are matched by local name in any order; unlisted names, including dtSignalType,
      // are skipped, and a missing column element leaves the current column value in place.
      if (xpathNavigator.MoveToFirstChild())
      {
        do
        {
          switch (xpathNavigator.LocalName)
          {
            case "ElevationColumn":
              _elevationColumn = RcdSerialize.ReadVariableRepresentationColumn(xpathNavigator, versionInfo);
              break;
            case "SignalTypeColumn":
              _signaTypeColumn = RcdSerialize.ReadDefinedTypeColumn(xpathNavigator, versionInfo);
              break;
            case "dtSignalType":
            default:
              break;
          }
        } while (xpathNavigator.MoveToNext());

        // Returns the navigator to the item element, which the subclass override needs so it can
        // read its own attribute and scan the children again.
        xpathNavigator.MoveToParent();
      }
    }


    public void Store(string _itemPath)
    {
      ISpatialValueDouble ditchWidthValue = null;
      List<DataPlaneDefinition> dataColumns = new List<DataPlaneDefinition>();

      // The source unit of measure is passed for both unit arguments.
      DataPlaneDefinitionVariableRepresentation elevationCol = new DataPlaneDefinitionVariableRepresentation
        (this._elevationColumn.ColumnId, this._elevationColumn.SourceUnitOfMeasure,
        this._elevationColumn.SourceUnitOfMeasure, this._elevationColumn.VariableRepresentation);
      elevationCol.SpatialValue = this.Elevation;
      dataColumns.Add(elevationCol);

      DataPlaneDefinitionDefinedTypeRepresentation typeCol = new DataPlaneDefinitionDefinedTypeRepresentation
        (this._signaTypeColumn.ColumnId, this._signaTypeColumn.DefinedRepresentation);
      typeCol.SpatialValue = this.SignalType;

      dataColumns.Add(typeCol);

      // Exports a point layer to the path from PreparePath, which also creates the folder; the
      // width value passed by reference starts null and is not used afterwards.
      RCDSpatialLayerExporter.ExportShapeLayer(this.PreparePath(_itemPath), this.ShapeLayer,
        dataColumns.ToArray(),
          global::RallaRia.GISGeneral.Interfaces.SpatialShapeLayerType.Point, false, ref ditchWidthValue);
    }

    /// <summary>
    /// Reads the shape file with its elevation and signal-type columns back, the reverse of Store.
    /// </summary>
    public void Fill(string _itemPath)
    {
      ISpatialValueDouble ditchWidthValue = null;
      // Built like Store's definitions; the importer fills their SpatialValue, which is read back
      // after the import.
      DataPlaneDefinition elevationCol = new DataPlaneDefinitionVariableRepresentation
        (this._elevationColumn.ColumnId, this._elevationColumn.SourceUnitOfMeasure,
        this._elevationColumn.SourceUnitOfMeasure, this._elevationColumn.VariableRepresentation);
      DataPlaneDefinition typeCol = new DataPlaneDefinitionDefinedTypeRepresentation
        (this._signaTypeColumn.ColumnId, this._signaTypeColumn.DefinedRepresentation);

      this.ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(this.PreparePath(_itemPath),
        new DataPlaneDefinition[] { elevationCol, typeCol }, SpatialShapeLayerType.Point, false, ref ditchWidthValue);
      // The casts accept null, but a value of another type raises InvalidCastException.
      this.Elevation = (ISpatialValueRepresentationNumber)elevationCol.SpatialValue;
      this.SignalType = (ISpatialValueDefinedType)typeCol.SpatialValue;
    }

    public Guid DitchTrackDataSet
    {
      get { return _trackSetGuid; }
      set { _trackSetGuid = value; }
    }

    public string DitchTrackName
    {
      get { return _trackName; }
      set { _trackName = value; }
    }

    /// <summary>
    /// Read-only here; only DeSerialize changes it after construction.
    /// </summary>
    public Guid DitchTrack
    {
      get { return _ditchTrackRef; }
    }
    public ISpatialShapeLayer ShapeLayer
    {
      get { return _shapeLayer; }
      set { _shapeLayer = value; }
    }
    public VariableRepresentationColumn ElevationColumn
    {
      get { return _elevationColumn; }
      set { _elevationColumn = value; }
    }
    public DefinedTypeColumn SignalTypeColumn
    {
      get { return _signaTypeColumn; }
      set { _signaTypeColumn = value; }
    }
    public ISpatialValueRepresentationNumber Elevation
    {
      get { return _elevationValue; }
      set { _elevationValue = value; }
    }
    public ISpatialValueDefinedType SignalType
    {
      get { return _signalType; }
      set { _signalType = value; }
    }
    /// <summary>
    /// Appends a backslash and FileName unless the path already ends with them, e.g. D:\out with
    /// FileName f becomes D:\out\f, while D:\out\f stays as it is; the result is also kept in
    /// _fullPath.
    /// </summary>
    private string PreparePath(string path)
    {
      this._fullPath = path;

      if (!_fullPath.EndsWith("\\" + this.FileName))
        _fullPath += "\\" + this.FileName;

      // The folder is created from the parent of the completed path, so the directory made is
      // never the file path.
      PrepareCard(Path.GetDirectoryName(_fullPath));

      return _fullPath;
    }

    private static void PrepareCard(string dirPath)
    {
      // Directory.CreateDirectory also makes any missing parent folders.
      if (!Directory.Exists(dirPath))
        Directory.CreateDirectory(dirPath);
    }
    /// <summary>
    /// Scans the set's tracks for the one whose Erid equals the stored track reference; the first
    /// match supplies the name and the set's Erid, and with no match both fields keep their old
    /// values.
    /// </summary>
    public void SetDitchTrack(TrackDataSet ditchTrackSet)
    {
      foreach (TrackData trackData in ditchTrackSet.TrackDataCollection)
      {
        if (trackData.Erid == _ditchTrackRef)
        {
          _trackName = trackData.Name;
          _trackSetGuid = ditchTrackSet.Erid;
          break;
        }
      }
    }
  }

  /// <summary>
  /// Drain design tied to a track and to a ditch item through ditchRef; the drain type decides
  /// which parameters are written and which are required.
  /// </summary>
  public class BestFitDrain : DitchData
  {
    private VariableNumber _minBestFitDrainCutDepth;
    private VariableNumber _maxBestFitDrainCutDepth;
    private VariableNumber _minBestFitDrainSlope;
    private VariableNumber _maxBestFitDrainSlope;
    private VariableNumber _linearFitDrainSlope;
    private VariableNumber _linearFitDrainOffset;
    private VariableNumber _equipmentWidth;
    private VariableNumber _cutVolume;
    /// <summary>
    /// Must be set before serializing, because its domain ID picks which parameter group is
    /// written.
    /// </summary>
    private DefinedTypeValue drainType;
    private Guid _ditchRef;

    public BestFitDrain(Guid trackRef, Guid ditchRef)
      : base(trackRef)
    {
      _ditchRef = ditchRef;
    }
    protected override void WriteStartElement(XmlWriter writer)
    {
      writer.WriteStartElement("DrainDesign");
      // Written inside WriteStartElement, so it lands before the base adds trackRef and any child
      // content.
      RcdSerialize.WriteAttribute(writer, "ditchDataRef", _ditchRef.ToString("B"));
    }

    protected override void SerializeAdditionalElements(XmlWriter xmlWriter)
    {
      // Best-fit drains write the four cut-depth and slope limits and linear drains the slope and
      // offset; any other type writes neither group, while width, volume and type are written for
      // all.
      if (this.DrainType.EnumerationMember.DomainID == "dtiDrainTypeBestFit")
      {
        RcdSerialize.WriteVRElement(xmlWriter, "vrMinBestFitDrainCutDepth", this.MinBestFitDrainCutDepth, null);
        RcdSerialize.WriteVRElement(xmlWriter, "vrMaxBestFitDrainCutDepth", this.MaxBestFitDrainCutDepth, null);
        RcdSerialize.WriteVRElement(xmlWriter, "vrMinBestFitDrainSlope", this.MinBestFitDrainSlope, null);
        RcdSerialize.WriteVRElement(xmlWriter, "vrMaxBestFitDrainSlope", this.MaxBestFitDrainSlope, null);
      }
      else if (this.DrainType.EnumerationMember.DomainID == "dtiDrainTypeLinear")
      {
        RcdSerialize.WriteVRElement(xmlWriter, "vrLinearFitDrainSlope", this.LinearFitDrainSlope, null);
        RcdSerialize.WriteVRElement(xmlWriter, "vrLinearFitDrainOffset", this.LinearFitDrainOffset, null);
      }
      RcdSerialize.WriteVRElement(xmlWriter, "vrEquipmentWidth", this.EquipmentWidth, null);
      RcdSerialize.WriteVRElement(xmlWriter, "vrCutVolume", this.CutVolume, null);
      RcdSerialize.WriteDTElement(xmlWriter, "dtDrainType", this.DrainType, null);
    }
    public override void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
    {
      // The base reads trackRef and the column elements first; this override then reads its own
      // attribute and rescans the same children for the drain elements.
      base.DeSerialize(xpathNavigator, versionInfo);
      _ditchRef = XmlConvert.ToGuid(xpathNavigator.GetAttribute("ditchDataRef", String.Empty));

      if (xpathNavigator.MoveToFirstChild())
      {
        do
        {
          switch (xpathNavigator.LocalName)
          {
            case "vrMinBestFitDrainCutDepth":
              this.MinBestFitDrainCutDepth = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
              break;
            case "vrMaxBestFitDrainCutDepth":
              this.MaxBestFitDrainCutDepth = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
              break;
            case "vrMinBestFitDrainSlope":
              this.MinBestFitDrainSlope = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
              break;
            case "vrMaxBestFitDrainSlope":
              this.MaxBestFitDrainSlope = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
              break;
            case "vrLinearFitDrainSlope":
              this.LinearFitDrainSlope = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
              break;
            case "vrLinearFitDrainOffset":
              this.LinearFitDrainOffset = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
              break;
            case "vrEquipmentWidth":
              this.EquipmentWidth = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
              break;
            case "vrCutVolume":
              this.CutVolume = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
              break;
            case "dtDrainType":
              this.DrainType = RcdSerialize.ReadDTElement(xpathNavigator, versionInfo);
              break;
            default:
              break;
          }
        } while (xpathNavigator.MoveToNext());

        xpathNavigator.MoveToParent();
      }
      // The audited values follow the drain type just read and match the groups
      // SerializeAdditionalElements writes, so a dtDrainType child is needed; width and cut volume
      // are audited for every type.
      if (this.DrainType.EnumerationMember.DomainID == "dtiDrainTypeBestFit")
      {
        ParamUtils.AuditObjectNull("vrMinBestFitDrainCutDepth", MinBestFitDrainCutDepth);
        ParamUtils.AuditObjectNull("vrMaxBestFitDrainCutDepth", MaxBestFitDrainCutDepth);
        ParamUtils.AuditObjectNull("vrMinBestFitDrainSlope", MinBestFitDrainSlope);
        ParamUtils.AuditObjectNull("vrMaxBestFitDrainSlope", MaxBestFitDrainSlope);
      }
      else if (this.DrainType.EnumerationMember.DomainID == "dtiDrainTypeLinear")
      {

        ParamUtils.AuditObjectNull("vrLinearFitDrainSlope", LinearFitDrainSlope);
        ParamUtils.AuditObjectNull("vrLinearFitDrainOffset", LinearFitDrainOffset);
      }
      ParamUtils.AuditObjectNull("vrCutVolume", CutVolume);
      ParamUtils.AuditObjectNull("vrEquipmentWidth", EquipmentWidth);
    }
    public VariableNumber MinBestFitDrainCutDepth
    {
      get { return _minBestFitDrainCutDepth; }
      set { _minBestFitDrainCutDepth = value; }
    }
    public VariableNumber MaxBestFitDrainCutDepth
    {
      get { return _maxBestFitDrainCutDepth; }
      set { _maxBestFitDrainCutDepth = value; }
    }
    public VariableNumber MinBestFitDrainSlope
    {
      get { return _minBestFitDrainSlope; }
      set { _minBestFitDrainSlope = value; }
    }
    public VariableNumber MaxBestFitDrainSlope
    {
      get { return _maxBestFitDrainSlope; }
      set { _maxBestFitDrainSlope = value; }
    }
    public VariableNumber LinearFitDrainSlope
    {
      get { return _linearFitDrainSlope; }
      set { _linearFitDrainSlope = value; }
    }
    public VariableNumber LinearFitDrainOffset
    {
      get { return _linearFitDrainOffset; }
      set { _linearFitDrainOffset = value; }
    }
    public VariableNumber EquipmentWidth
    {
      get { return _equipmentWidth; }
      set { _equipmentWidth = value; }
    }
    public VariableNumber CutVolume
    {
      get { return _cutVolume; }
      set { _cutVolume = value; }
    }
    public DefinedTypeValue DrainType
    {
      get { return drainType; }
      set { drainType = value; }
    }

  }

  /// <summary>
  /// Opens a DitchData element and adds no content beyond the shared track reference and columns.
  /// </summary>
  public class DitchElevationData : DitchData
  {
    public DitchElevationData(Guid trackRef)
      : base(trackRef)
    {
    }

    protected override void WriteStartElement(XmlWriter writer)
    {
      writer.WriteStartElement("DitchData");
    }

    protected override void SerializeAdditionalElements(XmlWriter xmlWriter)
    {
    }
  }
}
