using RallaRia.UnitSystem;

namespace RallaRia.EIC.Models.GSx.Export
{
    /// <summary>
    /// Prescription grid - this is how the prescription rate should be stored/built.
    /// Purpose of calling calls is to provide the correct blockSize so that blockSize blocks
    /// are the ones that get transfered to over to the PWCS intact - so that mapped rates the
    /// same block size.
    /// </summary>
    public interface IPrescriptionGrid
    {
        /// <summary>
        /// Resets the grid.
        /// After this call, a new run of building the grid will begin
        /// </summary>
        void Reset();

        /// <summary>
        /// Ends the current run.
        /// After this call, blocks will be written and will cease to build.
        /// </summary>
        void End();

        /// <summary>
        /// Traverses to the next cell in the grid.
        /// </summary>
        /// <returns>
        /// TRUE - A new block was created
        /// FALSE - The existing block has not been filled
        ///   or block has been filled but no new empty block was created.
        /// </returns>
        bool MoveNext();

        /// <summary>
        /// Gets the present cell value at the current traversal index.
        /// </summary>
        /// <returns></returns>
        int GetCellValue();

        /// <summary> 
        /// block size to use for the PWCS.
        /// </summary>
        int BlockSize{ get; } 

        /// <summary>
        /// Sets the cell value at the current traversal index.  
        /// </summary>
        /// <param name="value">Cell value to set.</param>
        void SetCellValue(int value);

        /// <summary>
        /// Size in feet of a cell, used only for partial block calcations.
        /// </summary>
        BaseNumber CellSize { get; }

        /// <summary>
        /// Number of rows per block, used only for partial block calcuations.
        /// </summary>
        int BlockRowCount { get; set; }

        /// <summary>
        /// Number of columns per block, used only for partial block calculations.
        /// </summary>
        int BlockColumnCount { get; set; }
    }
}
