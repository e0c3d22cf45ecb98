/*
 * A named keyword that processes its own parameter text given the Parser.
 */
namespace RallaRia.EIC.Models.GSx.FileParser
{
    public interface IKeyword
    {
        string KeywordName { get; set; }
        void Process(Parser parser, string parameters);
    }
}
