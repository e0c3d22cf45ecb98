/*
 * Holds one headland's settings (a turn-predictor flag, a driven-exterior flag and two offsets)
 * and maps them to and from an XML HeadLand element. The constructors and property setters pass
 * the offsets through ParamUtils.AuditObjectNull, while DeSerialize writes the fields directly
 * from the XML. Serialize opens the element itself, but DeSerialize expects the navigator to be on
 * that element already and leaves it there after walking the children. The driven-exterior flag is
 * written or read only when the file version is exactly 1.4.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.RepresentationSystem;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
  /// <summary>
  /// Domain object Headland.
  /// </summary>
  [Serializable]
  public class Headland : NamedEntityReplication, ICustomSerializable
  {
    #region variables
    /// <summary>
    /// Saved as the useAsTurnPredictor attribute on every write; the next field is saved as
    /// useDrivenExteriorHeadland, for version 1.4 only.
    /// </summary>
    private bool _turnPredictor;
    private bool _drivenExteriorHeadland;
    /// <summary>
    /// Saved as the vrHeadlandOffset and vrInteriorHeadlandOffset child elements; the parameterless
    /// constructor leaves both null.
    /// </summary>
    private VariableNumber _headlandOffset;
    private VariableNumber _interiorHeadlandOffset;
    #endregion

    #region properties
    /// <summary>
    /// use this headland to built up coverage when predicting turn/headings
    /// </summary>
    public bool TurnPredictor
    {
      get { return _turnPredictor; }
      set { _turnPredictor = value; }
    }

    public bool DrivenExteriorHeadland
    {
      get { return _drivenExteriorHeadland; }
      set { _drivenExteriorHeadland = value; }
    }

    public VariableNumber HeadlandOffset
    {
      get { return _headlandOffset; }
      set
      {
        ParamUtils.AuditObjectNull("HeadlandOffset", value);                
        _headlandOffset = value;
      }
    }

    public VariableNumber InteriorHeadlandOffset
    {
      get { return _interiorHeadlandOffset; }
      set
      {
        ParamUtils.AuditObjectNull("InteriorHeadlandOffset", value);
        _interiorHeadlandOffset = value;        
      }
    }
    #endregion

    #region ctors
    public Headland()
    {
    }

    public Headland(string name,
                    DateTime lastModified,
                    Guid sourceNode,
                    bool turnPredictor,
                    bool drivenExteriorHeadland,
                    VariableNumber headlandOffset, VariableNumber interiorHeadlandOffset)
      : base(name, lastModified, sourceNode)
    {
      // Assigning through the properties makes ParamUtils.AuditObjectNull see each offset, which
      // DeSerialize does not do when it sets the fields.
      TurnPredictor = turnPredictor;
      DrivenExteriorHeadland = drivenExteriorHeadland;
      HeadlandOffset = headlandOffset;
      InteriorHeadlandOffset = interiorHeadlandOffset;
    }

    public Headland(string name,
                    Guid erid,
                    DateTime lastModified,
                    Guid sourceNode,
                    bool turnPredictor,
                    bool drivenExteriorHeadland,
                    VariableNumber headlandOffset, VariableNumber interiorHeadlandOffset)
      : base(name, erid, lastModified, sourceNode)
    {
      TurnPredictor = turnPredictor;
      DrivenExteriorHeadland = drivenExteriorHeadland;
      HeadlandOffset = headlandOffset;
      InteriorHeadlandOffset = interiorHeadlandOffset;
    }
    #endregion

    #region serialization
    public new void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
    {
      xmlWriter.WriteStartElement("HeadLand", String.Empty);
      base.Serialize(xmlWriter, versionInfo);

      // bool.ToString gives "True" or "False"; lower-casing yields the "true" or "false" that
      // XmlConvert.ToBoolean accepts when reading back.
      RcdSerialize.WriteAttribute(xmlWriter, "useAsTurnPredictor", _turnPredictor.ToString(CultureInfo.InvariantCulture).ToLower());
      // The match is exact, so a 1.5 or 2.4 version writes no useDrivenExteriorHeadland attribute.
      if (versionInfo.Major == 1 && versionInfo.Minor == 4)
      {
        RcdSerialize.WriteAttribute(xmlWriter, "useDrivenExteriorHeadland", _drivenExteriorHeadland.ToString(CultureInfo.InvariantCulture).ToLower());
      }
      // Child elements follow all attributes, since an XmlWriter cannot add attributes once
      // element content has started; the interior offset is left out when null.
      RcdSerialize.WriteVRElement(xmlWriter, "vrHeadlandOffset", _headlandOffset);
      if (null != _interiorHeadlandOffset)
      {
        RcdSerialize.WriteVRElement(xmlWriter, "vrInteriorHeadlandOffset", _interiorHeadlandOffset);
      }
      xmlWriter.WriteEndElement(); // HeadLand 
    }

    public new void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
    {
      base.DeSerialize(xpathNavigator, versionInfo);
      // The attribute is required: a missing one comes back as an empty string, which
      // XmlConvert.ToBoolean rejects.
      this._turnPredictor = XmlConvert.ToBoolean(xpathNavigator.GetAttribute("useAsTurnPredictor", String.Empty));
      if (versionInfo.Major == 1 && versionInfo.Minor == 4)
      {
        
        // Read only when present, using Convert.ToBoolean, which accepts "true" or "True" but not
        // "1"; when absent, the field keeps its current value.
        if (xpathNavigator.GetAttribute("useDrivenExteriorHeadland", String.Empty) != String.Empty)
          this._drivenExteriorHeadland = Convert.ToBoolean(xpathNavigator.GetAttribute("useDrivenExteriorHeadland", String.Empty));

      }

      // Only direct children are scanned, and names other than the two offsets are ignored; an
      // offset element that is missing leaves its field unchanged.
      if (xpathNavigator.MoveToFirstChild())
      {
        do
        {
          switch (xpathNavigator.LocalName)
          {
              
            case "vrHeadlandOffset":
              this._headlandOffset = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
              break;
            case "vrInteriorHeadlandOffset":
              this._interiorHeadlandOffset = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
              break;
          }
        } while (xpathNavigator.MoveToNext());
        // Returns the navigator to the HeadLand element, so the caller's position is the same as
        // before the call.
        xpathNavigator.MoveToParent();
      }

    }

    #endregion
  }
}
