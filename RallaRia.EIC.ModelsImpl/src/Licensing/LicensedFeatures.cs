/*
 * Holds the eight restriction flags of a licence as an immutable value: the constructor stores
 * them once and the read-only properties expose them under the DisplayName labels that
 * System.ComponentModel-aware UIs show. A true flag means the feature is restricted.
 * LicenseManager builds one with all eight flags true and replaces it on each Initialize.
 * CreateDefaultFeatureSet supplies the set used where no licence manager is at hand.
 */
using System.ComponentModel;
using RallaRia.EIC.Models;
using RallaRia.EIC.ModelsImpl.DataModels;

namespace RallaRia.EIC.ModelsImpl.Licensing
{
    /// <summary>
    /// Licensed features: each flag that is true marks a feature as restricted under the current licence.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class LicensedFeatures : ILicensedFeatures
    {
        #region Constructors .............................................................................

        /// <summary>
        /// The parameters are all bool and are stored in the order given.
        /// </summary>
        public LicensedFeatures(bool itecRestricted, bool documentationRestricted, bool surfaceWaterManagementRestricted,
            bool readGuidanceDataRestricted, bool writeGuidanceDataRestricted, bool universalSwathControlProRestricted,
            bool contractorDocRestricted, bool jobsRestricted)
        {
            // The eight bool parameters are positional, so swapping two arguments compiles fine
            // but restricts or opens the wrong feature. Each field is assigned from the parameter
            // in the same position.
            m_itecRestricted = itecRestricted;
            m_documentationRestricted = documentationRestricted;
            m_surfaceWaterManagementRestricted = surfaceWaterManagementRestricted;
            m_readGuidanceDataRestricted = readGuidanceDataRestricted;
            m_writeGuidanceDataRestricted = writeGuidanceDataRestricted;
            m_universalSwathControlProRestricted = universalSwathControlProRestricted;
            m_contractorDocRestricted = contractorDocRestricted;
            m_jobsRestricted = jobsRestricted;
        }

        #endregion

        #region Public methods ...........................................................................

        /// <summary>
        /// A true value blocks the feature, so callers should allow a feature only when its
        /// property is false.
        /// </summary>
        [DisplayName("ITEC Restricted?")]
        public bool ItecRestricted { get { return m_itecRestricted; } }

        [DisplayName("Documentation Restricted?")]
        public bool DocumentationRestricted { get { return m_documentationRestricted; } }

        [DisplayName("Surface Water Management Restricted?")]
        public bool SurfaceWaterManagementRestricted { get { return m_surfaceWaterManagementRestricted; } }

        [DisplayName("Read Guidance Data Restricted?")]
        public bool ReadGuidanceDataRestricted { get { return m_readGuidanceDataRestricted; } }

        [DisplayName("Write Guidance Data Restricted?")]
        public bool WriteGuidanceDataRestricted { get { return m_writeGuidanceDataRestricted; } }

        [DisplayName("Universal Swath Control Pro Restricted?")]
        public bool UniversalSwathControlProRestricted { get { return m_universalSwathControlProRestricted; } }

        [DisplayName("Contractor Documentation Restricted?")]
        public bool ContractorDocRestricted { get { return m_contractorDocRestricted; } }

        [DisplayName("Jobs Restricted?")]
        public bool JobsRestricted { get { return m_jobsRestricted; } }

        /// <summary>
        /// The feature set used where no licence manager is at hand: the plain features (ITEC,
        /// documentation) are open, every licensed one (surface water management, guidance data,
        /// universal swath control pro, contractor documentation, jobs) is restricted.
        /// </summary>
        public static LicensedFeatures CreateDefaultFeatureSet()
        {
            // The first two arguments are false, so ItecRestricted and DocumentationRestricted
            // return false. The other six are true, so every feature from
            // SurfaceWaterManagementRestricted to JobsRestricted stays restricted, unlike the
            // all-true set that LicenseManager keeps.
            return new LicensedFeatures(false, false, true, true, true, true, true, true);
        }

        #endregion

        #region Private fields

        /// <summary>
        /// The fields are readonly, so an instance never changes after construction, and a changed
        /// licence state needs a new LicensedFeatures object.
        /// </summary>
        private readonly bool m_itecRestricted;
        private readonly bool m_documentationRestricted;
        private readonly bool m_surfaceWaterManagementRestricted;
        private readonly bool m_readGuidanceDataRestricted;
        private readonly bool m_writeGuidanceDataRestricted;
        private readonly bool m_universalSwathControlProRestricted;
        private readonly bool m_contractorDocRestricted;
        private readonly bool m_jobsRestricted;

        #endregion
    }
}
