namespace RallaRia.EIC.SaveToCard
{
    /// <summary>
    /// The name of a tagged entity; a secondary description also names the tag of the entity it
    /// belongs to (a field under its farm, a variety under its crop…).
    /// </summary>
    public sealed class DescriptionInfo
    {
        private int _tagId;
        private int _secondaryTagId;
        private string _name;

        public DescriptionInfo(int tagId, string name)
        {
            _tagId = tagId;
            _name = name;
        }

        public DescriptionInfo(int tagId, int secondaryTagId, string name)
        {
            _tagId = tagId;
            _secondaryTagId = secondaryTagId;
            _name = name;
        }

        public int TagId
        {
            get { return _tagId; }
        }

        public int SecondaryTagId
        {
            get { return _secondaryTagId; }
        }

        public string Name
        {
            get { return _name; }
        }
    }
}
