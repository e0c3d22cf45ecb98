/*
 * Declares a writer bound to a GSxStream, where each entity is written as a start call, attribute
 * calls and an end call.
 */
namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4
{
    public interface IWriter
    {
        #region Methods

        void Open(GSxStream stream);
        void WriteEntityStart(object entity);
        bool WriteEntityAttribute(string name);
        void WriteEntityEnd();
        void Close();
        void Flush();

        #endregion
    }
}
