using System;
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.RepresentationSystem;
using System.ComponentModel;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
  [System.Serializable]
  [System.Xml.Serialization.XmlType(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
  [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
  [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.3038")]
  [System.ComponentModel.DesignerCategory("code")]
  public class BoundarySequence : IBoundarySequence
  {
    private const int SeqOffsetDistanceRepTag = 157;

    private ISequence _enterSeq;
    private ISequence _exitSeq;
    private VariableNumber _enterSeqOffset;
    private VariableNumber _exitSeqOffset;

    [System.Xml.Serialization.XmlElement("EnterSequenceRef")]
    public EntityReplicationRefType _EnterSequenceRef;

    public VariableRepresentationValueType vrEnterSequenceDistanceOffset;

    [System.Xml.Serialization.XmlElement("ExitSequenceRef")]
    public EntityReplicationRefType _ExitSequenceRef;

    public VariableRepresentationValueType vrExitSequenceDistanceOffset;

    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.Xml.Serialization.XmlIgnore]
    public ISequence EnterSequence
    {
      get { return _enterSeq; }
      set {
        ModelUtil.VerifyNotNull(value, "EnterSequence");
        _enterSeq = value;
        EntityReplicationRefType.Set(ref _EnterSequenceRef, (EntityReplicationType)value);
      }
    }

    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.Xml.Serialization.XmlIgnore]
    public VariableNumber EnterSequenceOffset
    {
      get { return _enterSeqOffset; }
      set {
        ModelUtil.VerifyNotNull(value, "EnterSequenceOffset");
        ModelUtil.VerifyRepresentation(value, SeqOffsetDistanceRepTag, "EnterSequenceOffset");
        _enterSeqOffset = value;
        ModelUtil.SetType(ref vrEnterSequenceDistanceOffset, value);
      }
    }

    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.Xml.Serialization.XmlIgnore]
    public ISequence ExitSequence
    {
      get { return _exitSeq; }
      set {
        ModelUtil.VerifyNotNull(value, "ExitSequence");
        _exitSeq = value;
        EntityReplicationRefType.Set(ref _ExitSequenceRef, (EntityReplicationType)value);
      }
    }

    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.Xml.Serialization.XmlIgnore]
    public VariableNumber ExitSequenceOffset
    {
      get { return _exitSeqOffset; }
      set {
        ModelUtil.VerifyNotNull(value, "ExitSequenceOffset");
        ModelUtil.VerifyRepresentation(value, SeqOffsetDistanceRepTag, "ExitSequenceOffset");
        _exitSeqOffset = value;
        ModelUtil.SetType(ref vrExitSequenceDistanceOffset, value);
      }
    }

    public void SetReferences(ISetup setup)
    {
      Guid enterSeqId = EntityReplicationRefType.ExtractID(_EnterSequenceRef);
      Guid exitSeqId = EntityReplicationRefType.ExtractID(_ExitSequenceRef);

      foreach (ISequence seq in setup.Sequences)
      {
        if (seq.ID == enterSeqId)
        {
          _enterSeq = seq;
          _enterSeqOffset = ModelUtil.CreateVariableNum(vrEnterSequenceDistanceOffset);
        }

        if (seq.ID == exitSeqId)
        {
          _exitSeq = seq;
          _exitSeqOffset = ModelUtil.CreateVariableNum(vrExitSequenceDistanceOffset);
        }

        if (_enterSeq != null
          && _exitSeq != null)
        {
          break;
        }
      }
      ClearNamespaces();
    }

    public bool ValidateReferences(ICollection<string> errors)
    {
      if (_EnterSequenceRef != null
        && _EnterSequenceRef.eridRef != null
        && _enterSeq == null)
      {
        errors.Add(ModelUtil.FormValidationError("IBoundarySequence", "Missing enter sequence."));
      }

      if (_ExitSequenceRef != null
        && _ExitSequenceRef.eridRef != null
        && _exitSeq == null)
      {
        errors.Add(ModelUtil.FormValidationError("IBoundarySequence", "Missing exit sequence."));
      }

      if ((EnterSequenceOffset != null) && (!ModelUtil.RepresentationMatches(EnterSequenceOffset, SeqOffsetDistanceRepTag)))
      {
        errors.Add(ModelUtil.FormValidationError("IBoundarySequence.EnterSequenceOffset", string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(EnterSequenceOffset), ModelUtil.GetRepDomainId(SeqOffsetDistanceRepTag))));
      }

      if ((ExitSequenceOffset != null) && (!ModelUtil.RepresentationMatches(ExitSequenceOffset, SeqOffsetDistanceRepTag)))
      {
        errors.Add(ModelUtil.FormValidationError("IBoundarySequence.ExitSequenceOffset", string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(ExitSequenceOffset), ModelUtil.GetRepDomainId(SeqOffsetDistanceRepTag))));
      }

      return (0 == errors.Count);
    }

    internal static void Set(BoundarySequence toSet, BoundarySequence toCopy)
    {
      toSet._enterSeq = toCopy._enterSeq;
      toSet._enterSeqOffset = toCopy._enterSeqOffset;

      toSet._exitSeq = toCopy._exitSeq;
      toSet._exitSeqOffset = toCopy._exitSeqOffset;

      toSet._EnterSequenceRef = toCopy._EnterSequenceRef;
      toSet._ExitSequenceRef = toCopy._ExitSequenceRef;

      toSet.vrEnterSequenceDistanceOffset = toCopy.vrEnterSequenceDistanceOffset;
      toSet.vrExitSequenceDistanceOffset = toCopy.vrExitSequenceDistanceOffset;
    }

    internal static BoundarySequence Create(IBoundarySequence sequence)
    {
      BoundarySequence bSeq = new BoundarySequence();
      Set(bSeq, (BoundarySequence)sequence);
      return bSeq;
    }

    private void ClearNamespaces()
    {
      ModelUtil.ClearNamespace(vrEnterSequenceDistanceOffset);
      ModelUtil.ClearNamespace(vrExitSequenceDistanceOffset);
    }
  }

}
