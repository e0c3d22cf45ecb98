/*
 * Callback contract taking parsed keywords and binary records through two separate calls.
 */
using RallaRia.EIC.Models.GSx.FileParser;

namespace RallaRia.EIC.Models.GSx.FileParser
{
    public interface IFileParserProcessor
    {
        void ProcessKeyword(IKeyword keyword);
        void ProcessBinaryRecord(BinaryRecord binaryRecord);
    }
}
