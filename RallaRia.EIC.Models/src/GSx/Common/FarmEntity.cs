namespace RallaRia.EIC.Models.GSx.Common
{
    public class FarmEntity : SetupEntity
    {
        public FarmEntity(int tag, string name, string directory)
            : base(tag, name, directory)
        {
        }

        // Methods
        /// <summary>
        /// Gets the field of the farm.
        /// </summary>
        /// <param name="tag">The tag of the field.</param>
        /// <returns>The wanted field.</returns>
        public FieldEntity GetField(int tag)
        {
            // Passes this farm's Tag so that only the fields in this farm's section are searched.
            FieldFile setupFile = new FieldFile(FileDirectory, Tag);
            return setupFile.ReadEntity(tag) as FieldEntity;
        }
    }
}
