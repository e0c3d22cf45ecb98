/*
 * Exposes one read-only flag per feature area, each telling whether that feature is restricted;
 * nothing here sets or combines them.
 */
namespace RallaRia.EIC.Models
{
    public interface ILicensedFeatures
    {
        bool ItecRestricted { get; }

        bool DocumentationRestricted { get; }

        bool SurfaceWaterManagementRestricted { get; }

        bool ReadGuidanceDataRestricted { get; }

        bool WriteGuidanceDataRestricted { get; }

        bool UniversalSwathControlProRestricted { get; }

        bool ContractorDocRestricted { get; }

        bool JobsRestricted { get; }
    }
}
