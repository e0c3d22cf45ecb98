using System;

namespace RallaRia.EquipmentInterface.Domain
{
	/// <summary>
	/// ModelInfo contains information about a particular data model
	/// </summary>
	public class EicModelInfo
	{
		#region Static Members
		#endregion

		#region Instance Members

    /// <summary>
    /// Starts as an empty string so the namespace is never null unless a caller sets it to null.
    /// </summary>
    private string _modelNamespace = string.Empty;

    /// <summary>
    /// Left null until set through the constructor or the property.
    /// </summary>
    private Version _modelVersion;
    #endregion

		#region Constructors

		/// <summary>
		/// Create a ModelInfo object with necessary information
		/// </summary>
		/// <param name="modelNamespace">The XML Namespace that is inheriently tied to this model.</param>
		/// <param name="modelVersion">Version of the model</param>
		public EicModelInfo( string modelNamespace, Version modelVersion )
		{
			// The constructor stores its arguments without checking them, so either may be null or
			// empty.
			ModelNamespace = modelNamespace;

			ModelVersion = modelVersion;

			

		}
		#endregion

		

		#region ModelNamespace

		/// <summary>
		/// The XML Namespace that is inheritately tied to this model.
		/// </summary>
		public string ModelNamespace
		{
			get
			{
				return _modelNamespace;
			}
			set
			{
				_modelNamespace = value;
			}
		}
		#endregion

		#region ModelVersion

		/// <summary>
		/// Version of the given data model
		/// </summary>
		public Version ModelVersion
		{
			get
			{
				return _modelVersion;
			}
			set
			{
				_modelVersion = value;
			}
		}
		#endregion

	}
}
