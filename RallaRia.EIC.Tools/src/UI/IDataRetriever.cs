/*
 * Contract for fetching one page of rows as a DataTable from a starting boundary and page size.
 */
using System.Data;

namespace RallaRia.EIC.Tools.UI
{
    public interface IDataRetriever
    {
        DataTable Retrieve(int lowerPageBoundary, int rowsPerPage);
    }
}
