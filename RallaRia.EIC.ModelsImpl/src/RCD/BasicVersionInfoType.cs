/*
 * Holds a major and minor version number, written as two XML attributes and exposed read-only
 * through IVersionInfo. XmlSerializer reads and writes the public fields, while Major and Minor
 * are XmlIgnore so each number appears once in the XML. The XmlInclude entries let a serializer
 * built for this type handle the two listed subclasses.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

using RallaRia.EIC.Models.RCD;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    [ Serializable ]
    [ XmlInclude( typeof( SourceAppVersionInfoType ) ) ]
    [ XmlInclude( typeof( VersionInfoType ) ) ]
    [ XmlType( Namespace = "urn:schemas-rallaria-com:BasicTypes" )]
    [ GeneratedCode( "xsd", "2.0.50727.42" ) ]
    [ DesignerCategory( "code" ) ]
    public class BasicVersionInfoType : IVersionInfo
    {
        [ XmlAttribute ]
        public int major;

        [ XmlAttribute ]
        public int minor;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create the object before filling
        /// the fields, which stay 0 until then.
        /// </summary>
        public BasicVersionInfoType()
        {
        }

        public BasicVersionInfoType( int majorVersion, int minorVersion )
        {
            major = majorVersion;
            minor = minorVersion;
        }

        /// <summary>
        /// There is no setter, so after construction the version changes only through the public
        /// fields.
        /// </summary>
        [ XmlIgnore ]
        public int Major
        {
            get { return major; }
        }

        [ XmlIgnore ]
        public int Minor
        {
            get { return minor; }
        }
    }
}
