/*
 * Contract for items that can be exported, with optional merge and validate flags, either to the
 * current display or to a given one. It also lets callers ask whether a display is supported, with
 * or without a stated reason.
 */
namespace RallaRia.EIC.Models
{
    public interface IExport
    {
        bool CanExport { get; }
        bool IsExported { get; }

        void Export();
        void Export(bool merge);
        void Export(bool merge, bool validate);
        void Export(DisplayInfo displayInfo);
        void Export(DisplayInfo displayInfo, bool merge);
        void Export(DisplayInfo displayInfo, bool merge, bool validate);

        bool SupportsExport(DisplayInfo displayInfo);
        bool SupportsExport(DisplayInfo displayInfo, out string reasonNotSupported);
    }
}
