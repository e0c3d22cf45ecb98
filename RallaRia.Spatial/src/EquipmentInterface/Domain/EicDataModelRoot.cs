using System;


namespace RallaRia.EquipmentInterface.Domain
{
	/// <summary>
	/// Base class in the Generated data model assembly(s)
	/// </summary>
	public abstract class EicDataModelRoot
	{
		#region Static Members
		#endregion

		#region Instance Members
    // model info object
    private EicModelInfo _eicModelInfo = default(EicModelInfo);

    // the provider data version
    private Version _providerVersion = default(Version);

    // provider supplied name
    private string _providerName = string.Empty;

    // provider supplied id 
    private Guid _providerID = Guid.Empty;

    #endregion

		#region Constructors

    /// <summary>
    /// Empty default constructor required for serialization.
    /// </summary>
    public EicDataModelRoot()
    {

    }


		/// <summary>
		/// Fills the model info and the provider identity in one step; the parameterless
		/// constructor leaves them at their defaults (null model info and version, empty name and
		/// Guid).
		/// </summary>
		protected EicDataModelRoot( string dataModelNamespace, Version version, string providerName, Guid providerID, Version providerVersion )
		{
      // the constructor with these properties is intended to be used once per session to identify 
      // the data provider and list the data model that this instance of Ag Equipment Interface
      // is licensed for.
      _eicModelInfo = new EicModelInfo( dataModelNamespace, version );

      _providerName = providerName;

      _providerID = providerID;

      _providerVersion = providerVersion;
		}
		#endregion

		

    #region ModelInfo

		/// <summary>
		/// Information about the model source.
		/// </summary>
    public EicModelInfo ModelInfo
		{
			get
			{
        return _eicModelInfo;
			}
			set
			{
				_eicModelInfo = value;
			}
		}
		#endregion

    #region ProviderName

    /// <summary>
    /// Name of the data provider.
    /// </summary>
    public string ProviderName
    {
      get
      {
        return _providerName;
      }
      set
      {
        _providerName = value;
      }
    }
    #endregion

    #region ProviderId

    /// <summary>
    /// Id of the data provider.
    /// </summary>
    public Guid ProviderId
    {
      get
      {
        return _providerID;
      }
      set
      {
        _providerID = value;
      }
    }
    #endregion

    #region ProviderVersion

    /// <summary>
    /// Version of the data provider.
    /// </summary>
    public Version ProviderVersion
    {
      get
      {
        return _providerVersion;
      }
      set
      {
        _providerVersion = value;
      }
    }
    #endregion
	}
}
