/*
 * A span of rows given by a start and an end index.
 */
namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IOperationRowRange
    {
        int RowStartIndex { get; set; }
        int RowEndIndex { get; set; }
    }
}
