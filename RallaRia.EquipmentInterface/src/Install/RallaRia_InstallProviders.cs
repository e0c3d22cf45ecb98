using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Security.Permissions;
using System.Resources;
using System.Security.Cryptography;
using System.IO;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.Install
{
    #region Provider Admin

    #region ProviderInfoAttribute

    /// <summary>
    /// Class that decorates a class with information that is neccessary to register the
    /// assembly so that the assembly can be found by the host at run-time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ProviderInfoAttribute : Attribute
    {
        #region fields

        private BaseProviderInfo _providerInfo;
        /// <summary>
        /// Stays false unless the three-argument constructor is used.
        /// </summary>
        private bool _instanceNode;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for the ProviderInfoAttribute.
        /// </summary>
        /// <param name="guid">The GUID of the provider.</param>
        /// <param name="description">A description of the provider.</param>
        public ProviderInfoAttribute(string guid, string description)
        {
            // Attribute arguments are only constructed when reflection reads the attribute, so a
            // malformed GUID string surfaces as a FormatException at that point, not at compile
            // time.
            _providerInfo = new BaseProviderInfo(new Guid(guid), description);
        }

        /// <summary>
        /// Constructor for the ProviderInfoAttribute.
        /// </summary>
        /// <param name="guid">The GUID of the provider.</param>
        /// <param name="description">A description of the provider.</param>
        /// <param name="instanceNode">
        /// If true, then a new set of trees is created which causes it to use a different insance.  
        /// If false, then it uses the idirctory that exists in the host.
        /// </param>
        public ProviderInfoAttribute(string guid, string description, bool instanceNode)
        {
            _providerInfo = new BaseProviderInfo(new Guid(guid), description);
            _instanceNode = instanceNode;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the GUID for the provider.  This method calls a base method.
        /// </summary>
        public Guid Guid
        {
            get { return _providerInfo.Guid; }
        }

        /// <summary>
        /// Gets the description for the provider.  This method calls a base method.
        /// </summary>
        public string Description
        {
            get { return _providerInfo.Description; }
        }

        /// <summary>
        /// Gets the instance node value for the provider.
        /// </summary>
        public bool InstanceNode
        {
            get { return _instanceNode; }
        }

        #endregion
    }

    #endregion

    #region BaseProviderInfo

    /// <summary>
    /// This class represents a provider.
    /// </summary>
    public class BaseProviderInfo
    {
        #region Fields

        private string _description;
        /// <summary>
        /// Every constructor overwrites this, so Guid.Empty is seen only if SetGuid is later given
        /// it.
        /// </summary>
        private Guid _guid = Guid.Empty;

        #endregion

        #region Constructors

        internal BaseProviderInfo(Guid guid, string description)
        {
            // A null description is passed to ExceptionManager.Throw rather than stored.
            if (description == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("description"));
            }
            _guid = guid;
            _description = description;
        }

        #endregion

        #region Properties

        /// <summary>
        /// This property gets the value of the providers GUID.  This is used for lookups into
        /// the registry represented as an XML manifest.
        /// </summary>
        public Guid Guid
        {
            get { return _guid; }
        }

        /// <summary>
        /// This property returns a string describing the provider, such as Transform Provider, 
        /// Organization Provider, etc.
        /// </summary>
        public string Description
        {
            get { return _description; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// No check here, so any GUID, including Guid.Empty, is accepted.
        /// </summary>
        internal void SetGuid(Guid guid)
        {
            _guid = guid;
        }

        internal void SetDescription(string description)
        {
            if (description == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("description"));
            }
            _description = description;
        }
        #endregion
    }

    #endregion

    #region ProviderInfo

    /// <summary>
    /// This is a class that represents a provider.
    /// </summary>
    public class ProviderInfo : BaseProviderInfo
    {
        #region fields

        private string _name;
        private Guid _node;
        private string _typeName;
        private string _qualifiedName;

        #endregion 

        #region Constructors

        /// <summary>
        /// The provider name is also passed to the base as the description, so Description and Name
        /// hold the same string. A null name therefore goes through the base null check.
        /// </summary>
        internal ProviderInfo(string providerName, Guid providerID, Guid node,
                            string assemblyName, string typeName)
                            : base(providerID, providerName)
        {
            _name = providerName;
            _node = node;
            _typeName = typeName;
            // The assemblyName argument is what AssemblyName returns.
            _qualifiedName = assemblyName;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The name of the provider.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Gets the instance node value for the provider.  Each provider is installed under a directory
        /// structure which is called a tree.  If the tree is standard, the standard host can find the
        /// provider and enumerate over it.  If the tree is non-standard, the standard host will not 
        /// be able to find the provider.  In this case the host must be customized.  Currently the only
        /// way to customize is to have the host be passed the key for the tree which the provider can
        /// be loaded from.
        /// </summary>
        public Guid InstanceNode
        {
            get { return _node; }
        }

        /// <summary>
        /// The name of the assembly where the provider resides.
        /// </summary>
        public string AssemblyName
        {
            get { return _qualifiedName; }
        }

        /// <summary>
        /// The string representing the type in the assembly that is the main type for the provider.
        /// This type must implement a specific interface based on the type of provider - transform,
        /// standard or organization.  
        /// </summary>
        public string TypeName
        {
            get { return _typeName; }
        }

        #endregion
    }

    #endregion

    #region ProviderDetails
    /// <summary>
    /// This class helps extract GUIDs from the provider 
    /// manifest file, which is an XML file.
    /// </summary>
    public abstract class ProviderDetails
    {
        #region Provider Methods

        /// <summary>
        /// This method will get the provider info object based on a string which
        /// is the GUID.
        /// </summary>
        /// <param name="guid">String representing the provider's GUID.</param>
        /// <returns></returns>
        public static ProviderInfo GetProviderInfo(string guid)
        {
            // A null string raises ArgumentNullException and a malformed one FormatException, both
            // from the Guid constructor.
            return GetProviderInfo(new Guid(guid));
        }

        /// <summary>
        /// This method will get the ProviderInfo object based on a GUID.
        /// </summary>
        /// <param name="guid">Provider GUID.</param>
        /// <returns></returns>
        public static ProviderInfo GetProviderInfo(Guid guid)
        {
            // Stays null when no manifest row carries the requested GUID.
            ProviderInfo retVal = null;

            ProviderManifest providerData = new ProviderManifest();

            // The manifest is read on every call from the folder holding this assembly, so it must
            // be deployed beside the DLL; nothing is cached between lookups.
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            string myPath = Path.GetDirectoryName(myAssembly.Location);

            providerData.ReadXml(Path.Combine(myPath, "ProviderManifest.xml"));

            if (providerData.ProviderEntry.Rows.Count > 0)
            {
                foreach (ProviderManifest.ProviderEntryRow row in providerData.ProviderEntry.Rows)
                {
                    // Every row's ProviderID is parsed, so one malformed ID makes the lookup throw
                    // even when the wanted row is elsewhere.
                    Guid rowGuid = new Guid(row.ProviderID);
                    if (rowGuid == guid)
                    {
                        // The loop keeps going after a match, so if several rows share the GUID,
                        // the last one read wins. InstanceNode is parsed only for matching rows.
                        retVal = new ProviderInfo(row.ProviderName, new Guid(row.ProviderID), new Guid(row.InstanceNode),
                                        row.AssemblyName, row.ClassName);
                    }
                }
            }
            return retVal;
        }
        #endregion
    }
    #endregion

    #endregion
}
