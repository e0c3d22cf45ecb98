/*
 * Groups an optional headland sequence and an optional passable sequence under one XML element and
 * reads and writes them as its children. DeSerialize walks the child elements of the current node.
 * For each Headland or Passable element it builds the matching sequence, points the sequence's
 * SchemaParent back at this object, and then delegates to it. Afterwards it returns the navigator
 * to the node it started on. Serialize writes a BoundarySequences element in the Setup namespace
 * and emits whichever sequences are set, headland first.
 */
namespace RallaRia.EquipmentInterface.RCD.ExportData
{
  #region Using Directives

  using System.Collections;
  using System.Xml;
  using System.Xml.XPath;

  using RallaRia.Utilities;

  #endregion

  /// <summary>
  /// Holds the headland and passable sequences of the implement automation settings.
  /// </summary>
  public class BoundarySequences : ICustomSerializable, IValidate
  {
    private HeadlandSequence _headlandSequence;
    private PassableSequence _passableSequence;
    /// <summary>
    /// Owning settings object; nothing in this class assigns it, so the owner has to set it.
    /// </summary>
    private ImplementAutomationSettings _schemaParent;

    #region Constructors

    public BoundarySequences()
    {
    }

    public BoundarySequences(HeadlandSequence headlandSequence, 
      PassableSequence passableSequence)
    {
      _headlandSequence = headlandSequence;
      _passableSequence = passableSequence;
    }

    #endregion

    #region Properties

    public HeadlandSequence HeadlandSequence
    {
      get { return _headlandSequence; }
      set { _headlandSequence = value; }
    }

    public PassableSequence PassableSequence
    {
      get { return _passableSequence; }
      set { _passableSequence = value; }
    }

    public ImplementAutomationSettings SchemaParent
    {
      get { return _schemaParent; }
      set { _schemaParent = value; }
    }

    #endregion

    #region ICustomSerializable Members
    
    public void DeSerialize( XPathNavigator xpathNavigator,
      VersionInfo versionInfo )
    {
      // With no child elements nothing is read and the navigator stays where it is, so both
      // sequences keep whatever values they already had.
      if( xpathNavigator.MoveToFirstChild() ) 
      {
        do 
        {
          switch ( xpathNavigator.LocalName )
          {
            // Elements with other names are skipped, and a second Headland element replaces the
            // sequence read from the first.
            case "Headland":
              _headlandSequence = new HeadlandSequence();
              // The parent link is set before the child reads, so it is already in place while the
              // child's DeSerialize runs.
              _headlandSequence.SchemaParent = this;
              _headlandSequence.DeSerialize( xpathNavigator, versionInfo );
              break;

            case "Passable":
              _passableSequence = new PassableSequence();
              _passableSequence.SchemaParent = this;
              _passableSequence.DeSerialize( xpathNavigator, versionInfo );
              break;
          }
        } 
        while ( xpathNavigator.MoveToNext() );

        // Moves back up to the BoundarySequences element, so the caller's navigator ends on the
        // node it passed in.
        xpathNavigator.MoveToParent();
      }
    }

    public void Serialize( XmlWriter xmlWriter, VersionInfo versionInfo )
    {
        // A null sequence writes no child, so the element can be empty; reading such an element
        // back leaves both sequences unset.
        xmlWriter.WriteStartElement("BoundarySequences", "urn:schemas-rallaria-com:RCD:Setup");

        if (_headlandSequence != null)
            _headlandSequence.Serialize(xmlWriter, versionInfo);

        if (_passableSequence != null)
            _passableSequence.Serialize(xmlWriter, versionInfo);

        xmlWriter.WriteEndElement();
    }

    #endregion

    #region IValidate Members

    public System.Collections.ArrayList Validate()
    {
      // Returns null rather than an empty list, and the overload below checks for that before
      // adding anything.
      return null;
    }

    public void Validate(ArrayList validationMessages)
    {
      ArrayList messages = Validate();
      if (messages != null)
        validationMessages.AddRange(messages);
    }

    #endregion
  }
}
