using System;

namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>
    /// The client, farm, field and task (CFFT) that a GSx file belongs to: the ids from the file's
    /// signature and task keyword, with the names found for them.
    /// </summary>
    [Serializable]
    public class CFFTEntity
    {
        private readonly int _clientId;
        private readonly int _farmId;
        private readonly int _fieldId;
        private readonly int _taskId;
        private readonly string _clientName;
        private readonly string _farmName;
        private readonly string _fieldName;
        private readonly string _taskName;

        public CFFTEntity(int clientId, int farmId, int fieldId, int taskId,
            string clientName, string farmName, string fieldName, string taskName)
        {
            _clientId = clientId;
            _farmId = farmId;
            _fieldId = fieldId;
            _taskId = taskId;
            _clientName = clientName;
            _farmName = farmName;
            _fieldName = fieldName;
            _taskName = taskName;
        }

        public int ClientId { get { return _clientId; } }
        public int FarmId { get { return _farmId; } }
        public int FieldId { get { return _fieldId; } }
        public int TaskId { get { return _taskId; } }
        public string ClientName { get { return _clientName; } }
        public string FarmName { get { return _farmName; } }
        public string FieldName { get { return _fieldName; } }
        public string TaskName { get { return _taskName; } }
    }
}
