using System;

namespace RallaRia.EIC.ModelsImpl.Licensing
{
    /// <summary>
    /// Thrown when an operation needs a licensed feature that the current licence restricts.
    /// </summary>
    [Serializable]
    public class LicenseFeatureRestrictedException : Exception
    {
        private readonly string _featureName;

        /// <summary>
        /// Creates the exception for the named feature (a <see cref="LicensedFeature"/> name).
        /// </summary>
        public LicenseFeatureRestrictedException(string featureName)
            : base("The licence restricts the feature " + featureName + ".")
        {
            _featureName = featureName;
        }

        /// <summary>
        /// Gets the name of the restricted feature.
        /// </summary>
        public string FeatureName { get { return _featureName; } }
    }
}
