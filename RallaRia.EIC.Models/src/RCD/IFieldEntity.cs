/*
 * Entity bound to one field and one setup, also searchable by field.
 */
using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.Models.RCD
{
    public interface IFieldEntity : ISearchableByFieldEntity<IField>
    {
        IField Field { get; }
        ISetup Setup { get; }
    }
}
