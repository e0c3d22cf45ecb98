namespace RallaRia.EIC.SaveToCard
{
    /// <summary>
    /// Where the card writer puts its files: the folder of the card (its setup files) and the folder of its log.
    /// </summary>
    public sealed class SetupDataContext
    {
        private string _cardPath;
        private string _logPath;

        public SetupDataContext(string cardPath, string logPath)
        {
            _cardPath = cardPath;
            _logPath = logPath;
        }

        public string CardPath
        {
            get { return _cardPath; }
        }

        public string LogPath
        {
            get { return _logPath; }
        }
    }
}
