namespace RallaRia.EIC.SaveToCard
{
    /// <summary>
    /// One implement of a task plan: its implement type tag and its own tag.
    /// </summary>
    public sealed class ImplementInfo
    {
        private int _implementTypeTagId;
        private int _implementTagId;

        public ImplementInfo()
        {
        }

        public ImplementInfo(int implementTypeTagId, int implementTagId)
        {
            _implementTypeTagId = implementTypeTagId;
            _implementTagId = implementTagId;
        }

        public int ImplementTypeTagId
        {
            get { return _implementTypeTagId; }
        }

        public int ImplementTagId
        {
            get { return _implementTagId; }
        }
    }
}
