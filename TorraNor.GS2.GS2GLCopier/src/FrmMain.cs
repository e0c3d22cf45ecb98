/*
 * Lets the user pick a source and a destination card image (each a folder holding setup.fds),
 * shows each card's tree of business, farm and field domains in a grid, and copies guidance lines
 * from source fields to destination fields. Dragging a source field row onto a destination field
 * row that has no guidance lines records a link from destination key to source key and shows the
 * source's farm and field beside the target. ApplyUpdates walks those links and copies each pair
 * between the two chosen folders, then drops them. While links are pending, changing either folder
 * or closing the form first asks whether to apply them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using C1.Win.C1FlexGrid;
using System.Drawing;
using TorraNor.COM.FODM;
using TorraNor.FODDs.eicFOD;


namespace TorraNor.GS2.GS2GLCopier
{
    public partial class FrmMain : Form
    {
        #region Private Member Variables

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// One reader serves every disk access here: parsing setup.fds in LoadGrid, testing a field
        /// folder for guidance lines or a map, and copying guidance lines in ApplyUpdates.
        /// </summary>
        private eicSetupReader m_eicReader = new eicSetupReader();

        /// <summary>
        /// Pending copies, keyed by destination field domain key, valued by source field domain
        /// key. Null before the first grid load and after links are applied or cleared; LoadGrid
        /// replaces it with an empty dictionary, so links never survive a reload of either grid.
        /// </summary>
        private Dictionary<string, string> m_destToSourceLinks;

        #endregion


        public FrmMain()
        {
            InitializeComponent();
        }


		
		#region Private Event Handlers

        private void FrmMain_Load(object sender, EventArgs e)
        {
            // Minimum pane widths in pixels, so the splitter cannot squeeze either grid below a
            // usable width.
            splitContainer.Panel1MinSize = 170;
            splitContainer.Panel2MinSize = 180;

            // Columns and styles must be set up before LoadGrid adds rows under column 0 and
            // before CompleteDragDrop writes columns 1 and 2.
            InitSrcGrid();
            InitDestGrid();
        }

        private void btnSrcPath_Click(object sender, EventArgs e)
        {
            // The user's choice is captured before the folder dialog, so cancelling the dialog
            // leaves both grids and the pending links untouched.
            bool bApply = false;

            //
            // If the destination domain grid hasn't been updated, notify the user.
            //
            if (IsDirty)
            {
                string caption = this.Text;
                string text = "Some fields have not been updated. Do you wish to update these fields now?";
                // Yes applies the pending links once a folder is chosen, No discards them, Cancel
                // abandons the whole folder change.
                DialogResult result = MessageBox.Show(this, text, caption, MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Cancel)
                    return;
                bApply = (result == DialogResult.Yes);
            }

            string folder = SelectFolder("Browse for source folder");
            if (folder != string.Empty)
            {
                // ApplyUpdates reads txtBoxSrcPath, so it must run before the text box is
                // overwritten with the new folder. Reloading the destination afterwards refreshes
                // its icons and drop targets; on No, the shown source names are blanked instead.
                if (bApply)
                {
                    if (ApplyUpdates())
                        LoadGrid(gridDest, txtBoxDestPath.Text);
                }
                else
                {
                    ClearLinks();
                }

                txtBoxSrcPath.Text = folder;
                // Loading the source grid also replaces the link dictionary with an empty one.
                LoadGrid(gridSrc, folder);
            }
        }

        private void btnDestPath_Click(object sender, EventArgs e)
        {
            bool bApply = false;

            //
            // If the destination domain grid hasn't been updated, notify the user.
            //
            if (IsDirty)
            {
                string caption = this.Text;
                string text = "Some fields have not been updated. Do you wish to update these fields now?";
                DialogResult result = MessageBox.Show(this, text, caption, MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Cancel)
                    return;
                bApply = (result == DialogResult.Yes);
            }

            string folder = SelectFolder("Browse for destination folder");
            if (folder != string.Empty)
            {
                // The copy goes to the old destination folder because txtBoxDestPath still holds
                // it. No separate clearing is needed on No, since LoadGrid below replaces the link
                // dictionary and rebuilds every destination row.
                if (bApply)
                    ApplyUpdates();

                txtBoxDestPath.Text = folder;
                LoadGrid(gridDest, folder);
            }
        }

        private void gridSrc_BeforeMouseDown(object sender, BeforeMouseDownEventArgs e)
        {
            // BeforeMouseDown supplies grid client coordinates, so no conversion is needed here,
            // unlike the drag events below.
            InitializeDragDrop(new Point(e.X, e.Y));
        }

        private void gridDest_DragOver(object sender, DragEventArgs e)
        {
            // Drag events report screen coordinates; hit testing needs grid client coordinates.
            Point point = gridDest.PointToClient(new Point(e.X, e.Y));
            e.Effect = DragOverUpdate(point);
        }

        private void gridDest_DragDrop(object sender, DragEventArgs e)
        {
            Point point = gridDest.PointToClient(new Point(e.X, e.Y));
            // The payload is the source row's DomainInfo placed there by InitializeDragDrop; any
            // other dragged data gives null and is ignored.
            DomainInfo sourceInfo = e.Data.GetData(typeof(DomainInfo)) as DomainInfo;
            if (sourceInfo != null)
                CompleteDragDrop(point, sourceInfo);
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // The destination is reloaded only when ApplyUpdates reports that at least one link
            // was copied; with nothing pending it returns false and the grid stays as is.
            if (ApplyUpdates())
                LoadGrid(gridDest, txtBoxDestPath.Text);
        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (IsDirty)
            {
                string caption = this.Text;
                string text = "Some fields have not been updated. Do you wish to update these fields now?";
                DialogResult result = MessageBox.Show(this, text, caption, MessageBoxButtons.YesNoCancel);
                // Yes copies the links and lets the form close, No closes and discards them,
                // Cancel keeps the form open.
                switch (result)
                {
                    case DialogResult.Yes:
                        ApplyUpdates();
                        break;
                    case DialogResult.No:
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
        }
        #endregion


        #region GridSetup Methods

        /// <summary>
        /// Source grid: a single read-only tree column of domains that serves only as a drag
        /// origin.
        /// </summary>
        private void InitSrcGrid()
        {
            //
            // Set up the grid's style.
            //
            gridSrc.Cols.Count = 1;
            gridSrc.Cols.Fixed = 0;
            gridSrc.AllowEditing = false;
            gridSrc.Tree.Column = 0;
            gridSrc.Styles.Normal.BackColor = SystemColors.Window;
            gridSrc.Styles.Normal.Border.Style = BorderStyleEnum.None;
            gridSrc.Tree.Style = TreeStyleFlags.Lines | TreeStyleFlags.Symbols;
            gridSrc.ExtendLastCol = true;
            gridSrc.AllowSorting = AllowSortingEnum.None;
            gridSrc.BackColor = SystemColors.Window;
            // With manual drag mode the grid never starts a drag itself; only
            // gridSrc_BeforeMouseDown does, through InitializeDragDrop.
            gridSrc.DragMode = DragModeEnum.Manual;
            gridSrc.HighLight = HighLightEnum.Always;

            //
            // Set up the Domain column
            //
            gridSrc.Cols[0].Name = "Domains";
            gridSrc.Cols[0].Caption = "Source Domains";

            //
            // Add an empty row.
            //
            gridSrc.Rows.Count = 1;
        }

        /// <summary>
        /// Destination grid: the domain tree plus two text columns that CompleteDragDrop fills with
        /// the linked source's farm and field names. Whole-row selection lets DragOverUpdate
        /// highlight the full target row.
        /// </summary>
        private void InitDestGrid()
        {
            //
            // Set up the grid's style.
            //
            gridDest.Cols.Count = 3;
            gridDest.Cols.Fixed = 0;
            gridDest.AllowEditing = false;
            gridDest.Tree.Column = 0;
            gridDest.Styles.Normal.BackColor = SystemColors.Window;
            gridDest.Styles.Normal.Border.Style = BorderStyleEnum.None;
            gridDest.Tree.Style = TreeStyleFlags.Lines | TreeStyleFlags.Symbols;
            gridDest.SelectionMode = SelectionModeEnum.Row;
            gridDest.ExtendLastCol = true;
            gridDest.AllowSorting = AllowSortingEnum.None;
            // Manual drop mode hands all drop handling to gridDest_DragOver and gridDest_DragDrop.
            gridDest.DropMode = DropModeEnum.Manual;
            gridDest.HighLight = HighLightEnum.Always;

            //
            // Set up the Domain column
            //
            gridDest.Cols[0].Name = "Domains";
            gridDest.Cols[0].Caption = "Destination Domains";
            gridDest.Cols[0].WidthDisplay = 200;

            //
            // Setup the Source column.
            //
            gridDest.Cols[1].Name = "SourceFarm";
            gridDest.Cols[1].Caption = "Source Farm";

            //
            // Setup the Source column.
            //
            gridDest.Cols[2].Name = "SourceField";
            gridDest.Cols[2].Caption = "Source Field";

            //
            // Add an empty row.
            //
            gridDest.Rows.Count = 1;
        }

        /// <summary>
        /// Clears the grid to its single header row, reads folder\setup.fds and builds the tree in
        /// three passes over the domains: businesses, then farms, then fields, so each parent row
        /// exists before its children look it up by key. A domain whose parent row is not found is
        /// skipped along with its subtree. Every added row keeps a DomainInfo in UserData, which
        /// all later lookups and drag logic depend on.
        /// </summary>
        private void LoadGrid(C1FlexGrid grid, string folder)
        {
            Cursor currentCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            //
            // These method calls toggle redrawing on and off.  Without them the grid
            // appears to flicker while being loaded.
            //
            grid.Rows.Count = 1;
            // Lets the cleared grid repaint before the setup file is read.
            Application.DoEvents();
            grid.SuspendLayout();

            // Reset happens for either grid, so loading the source or destination discards any
            // pending links.
            m_destToSourceLinks = new Dictionary<string, string>();

            IfoSummary3 summary = m_eicReader.ReadSetupFile(Path.Combine(folder, "setup.fds"));
            IfoDomains domains = summary.Domains;

            //Add the business nodes.
            foreach (IfoDomain dom in domains)
            {
                if (dom.DomainType == FODM_DomainTypes.fomdtCustomer)
                {
                    Row aRow = grid.Rows.Add();
                    aRow.IsNode = true;
                    aRow.Node.Image = imageList.Images[0];
                    // Business rows are drawn two pixels taller than the default row height.
                    aRow.HeightDisplay += 2;
                    aRow.Node.Level = 0;
                    aRow[0] = dom.Name;
                    aRow.UserData = new DomainInfo(dom.Key, dom.DomainType, dom.Name, string.Empty);
                }
            }

            //Add the farm nodes.
            foreach (IfoDomain dom in domains)
            {
                if (dom.DomainType == FODM_DomainTypes.fomdtGrower)
                {
                    Row parentRow = GetRowByDomainKey(grid, dom.Parent.Key);
                    if (parentRow != null)
                    {
                        // Index parent + direct child count + 1 puts the new node after the
                        // parent's existing children. Example: a business at row 1 with farms at
                        // rows 2 and 3 gets its next farm at 1 + 2 + 1 = 4. The parent is searched
                        // again for each domain because earlier inserts shift row indexes.
                        Node aNode = grid.Rows.InsertNode(parentRow.Index + parentRow.Node.Children + 1, 1);
                        aNode.Image = imageList.Images[1];
                        aNode.Row[0] = (dom.Name);
                        aNode.Row.UserData = new DomainInfo(dom.Key, dom.DomainType, dom.Name, dom.Parent.Name);
                    }
                }
            }

            //Add the field nodes.
            foreach (IfoDomain dom in domains)
            {
                if (dom.DomainType == FODM_DomainTypes.fomdtField)
                {
                    Row parentRow = GetRowByDomainKey(grid, dom.Parent.Key);
                    if (parentRow != null)
                    {
                        // Each field's data lives in a subfolder named by its domain key under the
                        // card folder.
                        string f = Path.Combine(folder, dom.Key);

                        // The source lists only fields that have guidance lines, the only useful
                        // drag sources. The destination lists only fields with a map, shown with
                        // icon 2 when guidance lines exist and icon 3 when not.
                        if (grid == gridSrc)
                        {
                            if (m_eicReader.GuidanceLinesExist(f))
                            {
                                Node aNode = grid.Rows.InsertNode(parentRow.Index + parentRow.Node.Children + 1, 2);
                                aNode.Row[0] = (dom.Name);
                                aNode.Row.UserData = new DomainInfo(dom.Key, dom.DomainType, dom.Name, dom.Parent.Name);
                                aNode.Image = imageList.Images[2];

                            }
                        }
                        else
                        {
                            if (m_eicReader.MapExists(f))
                            {
                                Node aNode = grid.Rows.InsertNode(parentRow.Index + parentRow.Node.Children + 1, 2);
                                aNode.Row[0] = (dom.Name);
                                aNode.Row.UserData = new DomainInfo(dom.Key, dom.DomainType, dom.Name, dom.Parent.Name);
                                if (m_eicReader.GuidanceLinesExist(f))
                                    aNode.Image = imageList.Images[2];
                                else
                                    aNode.Image = imageList.Images[3];
                            }
                        }
                    }
                }
            }

            grid.ResumeLayout();
            this.Cursor = currentCursor;

        }

        /// <summary>
        /// Linear scan returning the first row whose DomainInfo key matches, or null. Rows without
        /// DomainInfo, such as the header row, yield an empty key.
        /// </summary>
        private Row GetRowByDomainKey(C1FlexGrid grid, string key)
        {
            foreach (Row aRow in grid.Rows)
            {
                if (GetRowDomainKey(aRow) == key)
                    return aRow;
            }
            return null;
        }

        private string GetRowDomainKey(Row row)
        {
            string key = string.Empty;
            if ((row != null) && (row.UserData != null))
            {
                DomainInfo info = row.UserData as DomainInfo;
                if (info != null)
                    key = info.Key;
            }
            return key;
        }

        /// <summary>
        /// True only for a row whose DomainInfo is of field type; null rows and rows without
        /// UserData give false.
        /// </summary>
        private bool RowIsFieldDomain(Row row)
        {
            bool result = false;
            if ((row != null) && (row.UserData != null))
            {
                DomainInfo info = row.UserData as DomainInfo;
                result = (info.DomainType == FODM_DomainTypes.fomdtField);
            }
            return result;
        }
        #endregion


        #region DragDrop Methods

        /// <summary>
        /// Column headers and points beyond the last row (Row -1) are ignored, and only field rows
        /// start a drag. The row is selected first so the user sees what is being dragged;
        /// DoDragDrop then runs the drag loop until the drop ends or is cancelled.
        /// </summary>
        private void InitializeDragDrop(Point clientPoint)
        {
            HitTestInfo ht = gridSrc.HitTest(clientPoint);

            if ((ht.Type != HitTestTypeEnum.ColumnHeader) && (ht.Row > -1))
            {
                Row row = gridSrc.Rows[ht.Row];
                if (RowIsFieldDomain(row))
                {
                    gridSrc.Select(ht.Row, 0);
                    gridSrc.DoDragDrop(row.UserData, DragDropEffects.Copy);
                }
            }
        }

        /// <summary>
        /// Returns Copy only over a valid destination field row and selects that row as feedback;
        /// anywhere else None, which refuses the drop.
        /// </summary>
        private DragDropEffects DragOverUpdate(Point clientPoint)
        {
            DragDropEffects effect = DragDropEffects.None;

            HitTestInfo ht = gridDest.HitTest(clientPoint);
            if ((ht.Type != HitTestTypeEnum.ColumnHeader) && (ht.Row > -1))
            {
                Row row = gridDest.Rows[ht.Row];
                if (RowIsValidDropTarget(row))
                {
                    effect = DragDropEffects.Copy;
                    gridDest.Select(ht.Row, 0);
                }
            }

            return effect;
        }

        /// <summary>
        /// The drop position is hit-tested and validated again rather than relying on the last
        /// DragOver result.
        /// </summary>
        private void CompleteDragDrop(Point clientPoint, DomainInfo sourceDomainInfo)
        {
            HitTestInfo ht = gridDest.HitTest(clientPoint);
            if (ht.Type != HitTestTypeEnum.ColumnHeader)
            {
                Row row = gridDest.Rows[ht.Row];
                if (RowIsValidDropTarget(row))
                {
                    DomainInfo destDomainInfo = row.UserData as DomainInfo;
                    // Indexer assignment means dropping onto the same destination again replaces
                    // its earlier source instead of adding a second entry.
                    m_destToSourceLinks[destDomainInfo.Key] = sourceDomainInfo.Key;
                    //update the destination row.
                    row[1] = sourceDomainInfo.ParentName;
                    row[2] = sourceDomainInfo.Name;
                }
            }
        }

        /// <summary>
        /// A destination field accepts a drop only when its folder under the current destination
        /// path has no guidance lines yet. This is checked on disk at each call, not taken from the
        /// icon set at load.
        /// </summary>
        private bool RowIsValidDropTarget(Row row)
        {
            bool result = false;
            if (RowIsFieldDomain(row))
            {
                DomainInfo info = row.UserData as DomainInfo;
                string domainPath = Path.Combine(txtBoxDestPath.Text, info.Key);
                result = !m_eicReader.GuidanceLinesExist(domainPath);
            }
            return result;
        }

        #endregion


        #region Class DomainInfo

        /// <summary>
        /// Per-row snapshot of a domain stored in UserData and used as the drag payload. ParentName
        /// is empty for business rows and the parent domain's name otherwise.
        /// </summary>
        private class DomainInfo
        {
            public readonly string Key;
            public readonly FODM_DomainTypes DomainType;
            public readonly string Name;
            public readonly string ParentName;
            
            public DomainInfo(string key, FODM_DomainTypes domainType, string name, string parentName)
            {
                Key = key;
                DomainType = domainType;
                Name = name;
                ParentName = parentName;
            }
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Shows a file dialog pre-filled with setup.fds but returns only the chosen file's
        /// directory, or an empty string when cancelled, which callers test to skip everything.
        /// </summary>
        private string SelectFolder(
                string caption
                )
        {
            string folder = string.Empty;
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = caption;
            dialog.FileName = "setup.fds";
            dialog.Filter = "fds files (*.fds)|*.fds|All files (*.*)|*.*";
            dialog.FilterIndex = 1;
            //
            // If the user didn't cancel the folder selection, store the name
            // return it to the caller.
            //
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                folder = Path.GetDirectoryName(dialog.FileName);
            }

            return folder;
        }

        /// <summary>
        /// True when at least one link is pending; null and empty dictionaries both count as clean.
        /// </summary>
        private bool IsDirty
        {
            get
            {
                return (m_destToSourceLinks != null) && (m_destToSourceLinks.Count > 0);
            }
        }

        /// <summary>
        /// Copies guidance lines for each link from sourcePath\sourceKey to destPath\destKey, using
        /// whatever paths the text boxes hold at call time. Returns true if at least one link was
        /// processed. The links are then set to null, so a second call does nothing and returns
        /// false.
        /// </summary>
        private bool ApplyUpdates()
        {
            bool eReturn = false;

            string sourcePath = txtBoxSrcPath.Text;
            string destPath = txtBoxDestPath.Text;
            if (IsDirty)
            {
                foreach (KeyValuePair<string, string> pair in m_destToSourceLinks)
                {
                    m_eicReader.CopyGuidanceLines(Path.Combine(sourcePath, pair.Value), Path.Combine(destPath, pair.Key));
                    eReturn = true;
                }
                m_destToSourceLinks = null;
            }

            return eReturn;
        }

        /// <summary>
        /// Blanks the farm and field columns on every destination row and drops the pending links,
        /// leaving the domain tree in place. Rows are touched only when links existed to be shown.
        /// </summary>
        private void ClearLinks()
        {
            if (m_destToSourceLinks != null)
            {
                if (m_destToSourceLinks.Count > 0)
                {
                    foreach (Row aRow in gridDest.Rows)
                    {
                        aRow[1] = string.Empty;
                        aRow[2] = string.Empty;
                    }
                }
                m_destToSourceLinks = null;
            }
        }

        #endregion
    }

}
