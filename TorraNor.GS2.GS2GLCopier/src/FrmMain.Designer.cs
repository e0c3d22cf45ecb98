namespace TorraNor.GS2.GS2GLCopier
{
    partial class FrmMain
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.grpBoxSrc = new System.Windows.Forms.GroupBox();
            this.gridSrc = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpBoxDestination = new System.Windows.Forms.GroupBox();
            this.gridDest = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnSrcPath = new System.Windows.Forms.Button();
            this.lblHeader = new System.Windows.Forms.Label();
            this.txtBoxSrcPath = new System.Windows.Forms.TextBox();
            this.btnDestPath = new System.Windows.Forms.Button();
            this.txtBoxDestPath = new System.Windows.Forms.TextBox();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panelFooter = new System.Windows.Forms.Panel();
            this.lblFooter = new System.Windows.Forms.Label();
            this.btnApply = new System.Windows.Forms.Button();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.grpBoxFolders = new System.Windows.Forms.GroupBox();
            this.lblDestination = new System.Windows.Forms.Label();
            this.lblSource = new System.Windows.Forms.Label();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.grpBoxSrc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSrc)).BeginInit();
            this.grpBoxDestination.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDest)).BeginInit();
            this.panelFooter.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.grpBoxFolders.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.Location = new System.Drawing.Point(0, 121);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.grpBoxSrc);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.grpBoxDestination);
            this.splitContainer.Size = new System.Drawing.Size(632, 267);
            this.splitContainer.SplitterDistance = 200;
            this.splitContainer.TabIndex = 0;
            // 
            // grpBoxSrc
            // 
            this.grpBoxSrc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBoxSrc.Controls.Add(this.gridSrc);
            this.grpBoxSrc.Location = new System.Drawing.Point(3, 3);
            this.grpBoxSrc.Name = "grpBoxSrc";
            this.grpBoxSrc.Size = new System.Drawing.Size(194, 261);
            this.grpBoxSrc.TabIndex = 4;
            this.grpBoxSrc.TabStop = false;
            this.grpBoxSrc.Text = "Source";
            // 
            // gridSrc
            // 
            this.gridSrc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridSrc.ColumnInfo = "10,1,0,0,0,85,Columns:";
            this.gridSrc.Location = new System.Drawing.Point(6, 19);
            this.gridSrc.Name = "gridSrc";
            this.gridSrc.Rows.DefaultSize = 17;
            this.gridSrc.Size = new System.Drawing.Size(182, 236);
            this.gridSrc.StyleInfo = resources.GetString("gridSrc.StyleInfo");
            this.gridSrc.TabIndex = 3;
            this.gridSrc.BeforeMouseDown += new C1.Win.C1FlexGrid.BeforeMouseDownEventHandler(this.gridSrc_BeforeMouseDown);
            // 
            // grpBoxDestination
            // 
            this.grpBoxDestination.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBoxDestination.Controls.Add(this.gridDest);
            this.grpBoxDestination.Location = new System.Drawing.Point(6, 3);
            this.grpBoxDestination.Name = "grpBoxDestination";
            this.grpBoxDestination.Size = new System.Drawing.Size(419, 261);
            this.grpBoxDestination.TabIndex = 8;
            this.grpBoxDestination.TabStop = false;
            this.grpBoxDestination.Text = "Destination";
            // 
            // gridDest
            // 
            this.gridDest.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridDest.ColumnInfo = "10,1,0,0,0,85,Columns:";
            this.gridDest.Location = new System.Drawing.Point(6, 19);
            this.gridDest.Name = "gridDest";
            this.gridDest.Rows.DefaultSize = 17;
            this.gridDest.Size = new System.Drawing.Size(407, 236);
            this.gridDest.StyleInfo = resources.GetString("gridDest.StyleInfo");
            this.gridDest.TabIndex = 7;
            this.gridDest.DragOver += new System.Windows.Forms.DragEventHandler(this.gridDest_DragOver);
            this.gridDest.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridDest_DragDrop);
            // 
            // btnSrcPath
            // 
            this.btnSrcPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSrcPath.Location = new System.Drawing.Point(596, 59);
            this.btnSrcPath.Name = "btnSrcPath";
            this.btnSrcPath.Size = new System.Drawing.Size(24, 23);
            this.btnSrcPath.TabIndex = 2;
            this.btnSrcPath.Text = "...";
            this.btnSrcPath.UseVisualStyleBackColor = true;
            this.btnSrcPath.Click += new System.EventHandler(this.btnSrcPath_Click);
            // 
            // lblHeader
            // 
            this.lblHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeader.Location = new System.Drawing.Point(6, 21);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(614, 35);
            this.lblHeader.TabIndex = 1;
            this.lblHeader.Text = "Select the RCD\\Setup.fds file of a card image to read the source and destination " +
                "cards.";
            // 
            // txtBoxSrcPath
            // 
            this.txtBoxSrcPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBoxSrcPath.Location = new System.Drawing.Point(100, 61);
            this.txtBoxSrcPath.Name = "txtBoxSrcPath";
            this.txtBoxSrcPath.ReadOnly = true;
            this.txtBoxSrcPath.Size = new System.Drawing.Size(490, 20);
            this.txtBoxSrcPath.TabIndex = 0;
            this.txtBoxSrcPath.TabStop = false;
            // 
            // btnDestPath
            // 
            this.btnDestPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDestPath.Location = new System.Drawing.Point(596, 85);
            this.btnDestPath.Name = "btnDestPath";
            this.btnDestPath.Size = new System.Drawing.Size(24, 23);
            this.btnDestPath.TabIndex = 6;
            this.btnDestPath.Text = "...";
            this.btnDestPath.UseVisualStyleBackColor = true;
            this.btnDestPath.Click += new System.EventHandler(this.btnDestPath_Click);
            // 
            // txtBoxDestPath
            // 
            this.txtBoxDestPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBoxDestPath.Location = new System.Drawing.Point(100, 87);
            this.txtBoxDestPath.Name = "txtBoxDestPath";
            this.txtBoxDestPath.ReadOnly = true;
            this.txtBoxDestPath.Size = new System.Drawing.Size(490, 20);
            this.txtBoxDestPath.TabIndex = 4;
            this.txtBoxDestPath.TabStop = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Business.ico");
            this.imageList.Images.SetKeyName(1, "Farm.ico");
            this.imageList.Images.SetKeyName(2, "Field.ico");
            this.imageList.Images.SetKeyName(3, "FieldNoMap.ico");
            // 
            // panelFooter
            // 
            this.panelFooter.Controls.Add(this.lblFooter);
            this.panelFooter.Controls.Add(this.btnApply);
            this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFooter.Location = new System.Drawing.Point(0, 388);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(632, 58);
            this.panelFooter.TabIndex = 1;
            // 
            // lblFooter
            // 
            this.lblFooter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFooter.Location = new System.Drawing.Point(9, 6);
            this.lblFooter.Name = "lblFooter";
            this.lblFooter.Size = new System.Drawing.Size(530, 49);
            this.lblFooter.TabIndex = 1;
            this.lblFooter.Text = "Click and drag fields from the source card and drop them onto the matching field" +
                "(s) of  the destination card. Click the \"Apply\" button to perform the actual co" +
                "py.";
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.Location = new System.Drawing.Point(545, 6);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 0;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.grpBoxFolders);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(632, 121);
            this.panelHeader.TabIndex = 2;
            // 
            // grpBoxFolders
            // 
            this.grpBoxFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBoxFolders.Controls.Add(this.lblHeader);
            this.grpBoxFolders.Controls.Add(this.lblDestination);
            this.grpBoxFolders.Controls.Add(this.lblSource);
            this.grpBoxFolders.Controls.Add(this.txtBoxDestPath);
            this.grpBoxFolders.Controls.Add(this.btnDestPath);
            this.grpBoxFolders.Controls.Add(this.txtBoxSrcPath);
            this.grpBoxFolders.Controls.Add(this.btnSrcPath);
            this.grpBoxFolders.Location = new System.Drawing.Point(3, 3);
            this.grpBoxFolders.Name = "grpBoxFolders";
            this.grpBoxFolders.Size = new System.Drawing.Size(626, 115);
            this.grpBoxFolders.TabIndex = 7;
            this.grpBoxFolders.TabStop = false;
            this.grpBoxFolders.Text = "Select Card Images";
            // 
            // lblDestination
            // 
            this.lblDestination.Location = new System.Drawing.Point(6, 90);
            this.lblDestination.Name = "lblDestination";
            this.lblDestination.Size = new System.Drawing.Size(94, 14);
            this.lblDestination.TabIndex = 3;
            this.lblDestination.Text = "Destination Card:";
            this.lblDestination.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSource
            // 
            this.lblSource.Location = new System.Drawing.Point(6, 64);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(94, 16);
            this.lblSource.TabIndex = 2;
            this.lblSource.Text = "Source Card:";
            this.lblSource.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 446);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.panelFooter);
            this.Controls.Add(this.panelHeader);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(400, 200);
            this.Name = "FrmMain";
            this.Text = "GS2 Guidance Line Copier";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.grpBoxSrc.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSrc)).EndInit();
            this.grpBoxDestination.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridDest)).EndInit();
            this.panelFooter.ResumeLayout(false);
            this.panelHeader.ResumeLayout(false);
            this.grpBoxFolders.ResumeLayout(false);
            this.grpBoxFolders.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer;
        private C1.Win.C1FlexGrid.C1FlexGrid gridSrc;
        private System.Windows.Forms.Button btnSrcPath;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.TextBox txtBoxSrcPath;
        private C1.Win.C1FlexGrid.C1FlexGrid gridDest;
        private System.Windows.Forms.Button btnDestPath;
        private System.Windows.Forms.TextBox txtBoxDestPath;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.GroupBox grpBoxSrc;
        private System.Windows.Forms.GroupBox grpBoxDestination;
        private System.Windows.Forms.Panel panelFooter;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Label lblDestination;
        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.GroupBox grpBoxFolders;
        private System.Windows.Forms.Label lblFooter;
    }
}
