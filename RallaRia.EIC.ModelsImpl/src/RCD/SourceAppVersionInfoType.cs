using System;
using System.Xml.Serialization;
using System.ComponentModel;
using RallaRia.EIC.Models.RCD;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:BasicTypes")]
    [DesignerCategory("code")]
    public class SourceAppVersionInfoType : VersionInfoType, ISourceAppVersionInfo
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string nameSourceApp;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string uuidSourceApp;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string uuidSourceAppNode;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string uuidSession;

        public SourceAppVersionInfoType()
        {
        }

        public SourceAppVersionInfoType( int major, int minor, int build, int revision, string name, Guid id, Guid nodeID, Guid sessionID ) : base( major, minor, build, revision )
        {
            this.nameSourceApp = name;
            this.uuidSourceApp = ModelUtil.ConvertGuid( id );
            this.uuidSourceAppNode = ModelUtil.ConvertGuid( nodeID );
            this.uuidSession = ModelUtil.ConvertGuid( sessionID );
        }
        [XmlIgnore]
        [Browsable( false )]
        public string Name
        {
            get
            {
                return nameSourceApp;
            }
        }
        [XmlIgnore]
        public Guid ID
        {
            get
            {
                if ( String.IsNullOrEmpty( uuidSourceApp ) )
                {
                    return Guid.Empty;
                }
                return new Guid( uuidSourceApp );
            }
        }
        [XmlIgnore]
        [DisplayName( "Node ID" )]
        public Guid NodeID
        {
            get
            {
                if ( String.IsNullOrEmpty( uuidSourceAppNode ) )
                {
                    return Guid.Empty;
                }
                return new Guid( uuidSourceAppNode );
            }
        }
        [XmlIgnore]
        [DisplayName( "Session ID" )]
        public Guid SessionID
        {
            get
            {
                if ( String.IsNullOrEmpty( uuidSession ) )
                {
                    return Guid.Empty;
                }
                return new Guid( uuidSession );
            }
        }
    }
}
