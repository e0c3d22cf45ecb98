using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Tools.UI.Converters;

namespace RallaRia.EIC.ModelsImpl.RCD
{
	//--------------------------------------------------------------------------

	[ Serializable ]
    [ XmlInclude( typeof( EntityDefinedNamedStateType ) ) ]
    [ XmlType( Namespace = "urn:schemas-rallaria-com:BasicTypes" ) ]
    [ GeneratedCode( "xsd", "2.0.50727.42" ) ]
    [ DesignerCategory( "code" ) ]
    [ TypeConverter( typeof( ExpandableObjectWithoutDisplayConverter ) )]
	public abstract class EntityDefinedNamedType : EntityDefinedType, INamedEntity< int >, ITargetStreamProcessor
	{
        //--------------------------------------------------------------------------
        #region Fields

		private bool _cachedVariablesInitialized;

		/// <summary>
		/// Serialized as an attribute. The Name property rejects null or empty values, but this
		/// field itself does not.
		/// </summary>
		[ XmlAttribute ]
		public string name;

		/// <summary>
		/// Parsed from sourceNode on demand; sourceNode is the serialized form.
		/// </summary>
		private Guid _hostID = Guid.Empty;		// cached sourceNode

		#endregion 

        //--------------------------------------------------------------------------
        #region Constructors

		protected EntityDefinedNamedType(int identifier, Guid hostID)
		{
			// The fields are set directly, so the ID setter's negative check does not apply here;
			// the default constructor stores -1.
			id = identifier;
			sourceNode = ModelUtil.GuidOrEmptyToString( hostID );

			// Stores the host GUID without marking the cache initialized, so a sourceNode set later
			// by deserialization is parsed on first read; stamps the creation time as the last change.
			_hostID = hostID;
			SignalChange();
		}

        protected EntityDefinedNamedType()
            : this( -1, Guid.Empty )
        {
        }

		#endregion

        //--------------------------------------------------------------------------
        #region Properties

		/// <summary>
		/// Gets or sets the ID.
		/// </summary>
		[ XmlIgnore ]
		public int ID
		{
            get { return id; }
			// Negative IDs are rejected; -1 only comes from the default constructor.
			set { if( value < 0 )
			          throw new ArgumentOutOfRangeException( "ID" );
                
			      id = value;
                  SignalChange();
		    }
		}

		/// <summary>
		/// Gets or sets the name of the host system that created this object.
		/// </summary>
		/// <value> The host GUID. </value>
		[ DisplayName( "Host ID" ) ]
		[ XmlIgnore ]
		public Guid HostID
		{
            get
            {
                // After deserialization only sourceNode is filled, so the GUID is parsed from it
                // on the first read.
                if( !_cachedVariablesInitialized )
                    UpdateCachedVariables();

                return _hostID;
            }
			set
			{
				_hostID = value;
				// Keeps the serialized string in step with the cached GUID.
				sourceNode = ModelUtil.GuidOrEmptyToString( value );
			}
		}

		/// <summary>
		/// Time of last modified / signaled change.
		/// </summary>
		[ DisplayName( "Last Modified")]
		[ XmlIgnore ]
		public DateTime LastModified
		{
			get { return lastModified; }
			// Assigning a time has no effect, because SignalChange then overwrites it with the
			// current time.
			set
			{
				lastModified = value;
                SignalChange();
			}
		}

		[ XmlIgnore ]
		public string Name
		{
			get { return name; }
			set
			{
			    ModelUtil.AssertStringIsNotNullOrEmpty( value );
				name = value;
                SignalChange();
			}
		}

        #endregion

        //--------------------------------------------------------------------------
        #region Methods

		/// <summary>
		/// If this object has references to other objects, update those references to 
		/// point to the correct objects.
		/// </summary>
		public virtual void SetReferences()
		{
			// Derived classes that override this method should call the base so the host GUID is
			// parsed again from sourceNode.
			UpdateCachedVariables();
		}

	    /// <summary>
        /// Validates that all references are valid instances.  
	    /// Note that all references may not be required.
	    /// </summary>
		/// <param name="errors"> All errors that are encountered will be accumulated here. </param>
		/// <returns> True if there were no errors, false otherwise. </returns>
		public virtual bool ValidateReferences( ICollection< string > errors )
		{
			// Most objects do not have references, just return true.
			return true;
		}

		/// <summary>
		/// Copies the cached GUID and sourceNode together so that they stay consistent, without
		/// parsing again.
		/// </summary>
		protected static void Set( EntityDefinedNamedType toSet, EntityDefinedNamedType toCopy )
		{
			toSet._hostID = toCopy._hostID;
			toSet.id = toCopy.id;
			toSet.lastModified = toCopy.lastModified;
			toSet.name = toCopy.name;
			toSet.sourceNode = toCopy.sourceNode;
		}

        protected void SignalChange()
		{
			// Local time, not UTC, so values written from different time zones do not compare
			// directly.
			lastModified = DateTime.Now;
		}

		private void UpdateCachedVariables()
		{
			// new Guid throws FormatException when sourceNode is not a GUID string.
			_hostID = string.IsNullOrEmpty( sourceNode ) ? Guid.Empty : new Guid( sourceNode );

			_cachedVariablesInitialized = true;
		}

		#endregion
	}
}
