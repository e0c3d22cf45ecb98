namespace RallaRia.EIC.ModelsImpl {
    using System.ComponentModel;
    using EIC.Models;
    using EIC.Tools.UI.Converters;

    /// <summary>
    /// Each member is a distinct power of two, so values can be combined with bitwise OR and tested
    /// with AND. For example, ITEC | WriteGuidanceData = 1 + 16 = 17. The enum has no Flags
    /// attribute, so ToString on a combined value prints the number rather than member names.
    /// </summary>
    internal enum LicensedFeature
    {
        /// <summary>
        /// Zero means no feature bit is set. It cannot be tested with AND, because x &amp; 0 is
        /// always 0.
        /// </summary>
        None                    = 0,
        ITEC                    = 1 << 0,        
        Documentation           = 1 << 1,
        SurfaceWaterManagement  = 1 << 2,    
        ReadGuidanceData        = 1 << 3,        
        /// <summary>
        /// Any new member must take the next unused bit, 1 &lt;&lt; 5. Reusing a bit would make two
        /// features indistinguishable.
        /// </summary>
        WriteGuidanceData       = 1 << 4                
    }

    /// <summary>
    /// Licensed features 
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class LicensedFeatures : ILicensedFeatures
    {
        #region Constructors .............................................................................

        /// <summary>
        /// The parameters are all bool and are stored in the order given. Swapping two arguments at
        /// a call site compiles without error but changes which feature is reported as restricted.
        /// </summary>
        internal LicensedFeatures(bool itecRestricted, bool documentationRestricted, bool surfaceWaterManagementRestricted, bool readGuidanceDataRestricted, bool writeGuidanceDataRestricted) {
            m_itecRestricted                    = itecRestricted;
            m_documentationRestricted           = documentationRestricted;
            m_surfaceWaterManagementRestricted  = surfaceWaterManagementRestricted;
            m_readGuidanceDataRestricted        = readGuidanceDataRestricted;
            m_writeGuidanceDataRestricted       = writeGuidanceDataRestricted;
        }

        #endregion

        #region Public methods ...........................................................................

        /// <summary>
        /// Gets the itec restricted flag.
        /// </summary>
        /// <value>
        /// The itec restricted flag.
        /// </value>
        [DisplayName( "ITEC Restricted?" )]
        public bool ItecRestricted { get { return m_itecRestricted; } }
        /// <summary>
        /// Gets the documentation restricted flag.
        /// </summary>
        /// <value>
        /// The documentation restricted flag.
        /// </value>
        [DisplayName( "Documentation Restricted?" )]
        public bool DocumentationRestricted { get { return m_documentationRestricted; } }
        /// <summary>
        /// Gets the surface water management restricted flag.
        /// </summary>
        /// <value>
        /// The surface water management restricted flag.
        /// </value>
        [DisplayName( "Surface Water Management Restricted?" )]
        public bool SurfaceWaterManagementRestricted { get { return m_surfaceWaterManagementRestricted; } }
        /// <summary>
        /// Gets the read guidance data restricted flag.
        /// </summary>
        /// <value>
        /// The read guidance data restricted flag.
        /// </value>
        [DisplayName("Read Guidance Data Restricted?")]
        public bool ReadGuidanceDataRestricted { get { return m_readGuidanceDataRestricted; } }
        /// <summary>
        /// Gets the write guidance data restricted flag.
        /// </summary>
        /// <value>
        /// The write guidance data restricted flag.
        /// </value>
        [DisplayName("Write Guidance Data Restricted?")]
        public bool WriteGuidanceDataRestricted { get { return m_writeGuidanceDataRestricted; } }

        internal static LicensedFeatures GetDefaultFullyEnabledLicensedFeatures() {
            return new LicensedFeatures(false, false, true, true, true);
        }

        #endregion
        #region Private fields

        /// <summary>
        /// The fields are assigned only in the constructor, and only getters expose them. The flags
        /// therefore never change after construction.
        /// </summary>
        private bool m_itecRestricted;
        private bool m_documentationRestricted;
        private bool m_surfaceWaterManagementRestricted;
        private bool m_readGuidanceDataRestricted;
        private bool m_writeGuidanceDataRestricted;
        #endregion
    }
}
