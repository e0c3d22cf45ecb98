using System;

namespace RallaRia.EIC.Models.GSx.Common
{
    /// <summary>
    /// Wrapper class for root element schema
    /// </summary>
    public class EicModelInfo
    {
        /// <summary>
        /// The data model version
        /// </summary>
        private Version _modelVersion;

        /// <summary>
        /// The data model namespace
        /// </summary>
        private string _modelNamespace = string.Empty;


        /// <summary>
        /// Create an new instance of <see cref="EicModelInfo"/> class with the specified
        /// namespace and version.
        /// </summary>
        /// <param name="modelNamespace">Namespace of the data model</param>
        /// <param name="modelVersion">Version of the data model</param>
        public EicModelInfo(string modelNamespace, Version modelVersion)
        {
            // Both values are stored as given; nulls are allowed.
            ModelNamespace = modelNamespace;
            ModelVersion = modelVersion;
        }

        /// <summary>
        /// Gets or sets The namespace of the data model
        /// </summary>
        public string ModelNamespace
        {
            get { return _modelNamespace; }
            set { _modelNamespace = value; }
        }


        /// <summary>
        /// Gets or sets The version of the data model being wrapped
        /// </summary>
        public Version ModelVersion
        {
            get { return _modelVersion; }
            set { _modelVersion = value; }
        }
    }


    /// <summary>
    /// A common object that serves as the root of an EIC Data Model.
    /// </summary>
    public abstract class EicDataModelRoot
    {
        /// <summary>
        /// A wrapper class for accessing xml schema attribute values
        /// </summary>
        private EicModelInfo _eicModelInfo;

        /// <summary>
        /// The version of the DM creator (if any)
        /// </summary>
        private Version _providerVersion;

        /// <summary>
        /// The name of the DM creator
        /// </summary>
        private string _providerName = string.Empty;

        /// <summary>
        /// The identifier of the DM creator
        /// </summary>
        private Guid _providerID = Guid.Empty;

        /// <summary>
        /// Initializes a new instance of the EicDataModelRoot class.
        /// </summary>
        public EicDataModelRoot()
        {
        }


        /// <summary>
        /// Initializes a new instance of the EicDataModelRoot class.
        /// </summary>
        /// <param name="dataModelNamespace">Namespace of the data model</param>
        /// <param name="version">Version of the data model</param>
        /// <param name="providerName">Name of the data model creator</param>
        /// <param name="providerID">Identifier of the data model creator</param>
        /// <param name="providerVersion">Version of the data model creator</param>
        protected EicDataModelRoot(string dataModelNamespace,
                                           Version version,
                                           string providerName,
                                           Guid providerID,
                                           Version providerVersion)
        {
            // The model info is built only by this constructor; the parameterless one leaves
            // ModelInfo and ProviderVersion null.
            _eicModelInfo = new EicModelInfo(dataModelNamespace, version);
            _providerName = providerName;
            // An empty Guid is the default when no provider ID is given.
            _providerID = providerID;
            _providerVersion = providerVersion;
        }



        /// <summary>
        /// Gets or sets eicModelInfo
        /// </summary>
        public EicModelInfo ModelInfo
        {
            get { return _eicModelInfo; }
            set { _eicModelInfo = value; }
        }


        /// <summary>
        /// Gets or Sets the Data Model Provider Name for this DataModel object
        /// </summary>
        public string ProviderName
        {
            get { return _providerName; }
            set { _providerName = value; }
        }


        /// <summary>
        /// Gets or Sets the Data Model Provider ID for this DataModel object
        /// </summary>
        public Guid ProviderId
        {
            get { return _providerID; }
            set { _providerID = value; }
        }


        /// <summary>
        /// Gets or sets ProviderVersion
        /// </summary>
        public Version ProviderVersion
        {
            get { return _providerVersion; }
            set { _providerVersion = value; }
        }
    }
}
