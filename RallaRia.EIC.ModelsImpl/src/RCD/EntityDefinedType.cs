/*
 * Adds an integer id attribute to the lastModified and sourceNode attributes inherited from
 * EntityVersionType.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    [ Serializable ]
    [ XmlInclude( typeof( EntityDefinedNamedType ) ) ]
    [ XmlInclude( typeof( EntityDefinedNamedStateType ) ) ]
    [ XmlType( Namespace = "urn:schemas-rallaria-com:BasicTypes" )]
    [ GeneratedCode( "xsd", "2.0.50727.42" ) ]
    [ DesignerCategory( "code" ) ]
    public class EntityDefinedType : EntityVersionType
    {
        /// <summary>
        /// EntityDefinedNamedType sets this through its ID property, which rejects negative values,
        /// and its parameterless constructor stores -1.
        /// </summary>
        [ XmlAttribute ]
        public int id;
    }
}
