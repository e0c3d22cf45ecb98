/*
 * Holds a field's tag, name and directory, checked by SetupEntity.
 */
namespace RallaRia.EIC.Models.GSx.Common
{
    public class FieldEntity : SetupEntity
    {
        public FieldEntity(int tag, string name, string directory) : base(tag, name, directory) {}
    }
}
