namespace RallaRia.EIC.SaveToCard
{
    /// <summary>
    /// Maps a client tag to the card folder of its setup files ("\" for the card root).
    /// </summary>
    public sealed class ClientInfo
    {
        private int _clientTagId;
        private string _folder;

        public ClientInfo(int clientTagId, string folder)
        {
            _clientTagId = clientTagId;
            _folder = folder;
        }

        public int ClientTagId
        {
            get { return _clientTagId; }
        }

        public string Folder
        {
            get { return _folder; }
        }
    }
}
