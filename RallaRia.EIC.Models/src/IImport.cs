/*
 * Contract for loading an item, with optional merge and validation, and for telling whether it can
 * be loaded or is already loaded.
 */
namespace RallaRia.EIC.Models
{
    public interface IImport
    {
        bool CanImport { get; }
        bool IsImported { get; }

        void Import();
        void Import(bool merge);
        void Import(bool merge, bool validate);
    }
}
