namespace RallaRia.EIC.SaveToCard
{
    /// <summary>
    /// A flag and whether it marks a pest.
    /// </summary>
    public sealed class FlagInfo
    {
        private int _flagTagId;
        private bool _isPest;

        public FlagInfo(int flagTagId, bool isPest)
        {
            _flagTagId = flagTagId;
            _isPest = isPest;
        }

        public int FlagTagId
        {
            get { return _flagTagId; }
        }

        public bool IsPest
        {
            get { return _isPest; }
        }
    }
}
