namespace TorraNor.GS2.GS2SetupReader
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.cmdReadSetup = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.cmdReadLogs = new System.Windows.Forms.Button();
            this.cmdUOM = new System.Windows.Forms.Button();
            this.cmdReadCatalog = new System.Windows.Forms.Button();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.cmdReadBrowser = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.prgProgress = new System.Windows.Forms.ProgressBar();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cmdReadSetup
            // 
            this.cmdReadSetup.Location = new System.Drawing.Point(16, 12);
            this.cmdReadSetup.Name = "cmdReadSetup";
            this.cmdReadSetup.Size = new System.Drawing.Size(100, 28);
            this.cmdReadSetup.TabIndex = 0;
            this.cmdReadSetup.Text = "Read Setup...";
            this.cmdReadSetup.UseVisualStyleBackColor = true;
            this.cmdReadSetup.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(8, 304);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(584, 20);
            this.textBox1.TabIndex = 1;
            this.textBox1.Text = "E:\\GS2Cards\\Sample Grower\\Farm 3\\RCD\\Setup.fds";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(8, 352);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(584, 20);
            this.textBox2.TabIndex = 3;
            this.textBox2.Text = "E:\\Databases\\Sample Grower\\GS2 Planting 1";
            // 
            // cmdReadLogs
            // 
            this.cmdReadLogs.Location = new System.Drawing.Point(8, 380);
            this.cmdReadLogs.Name = "cmdReadLogs";
            this.cmdReadLogs.Size = new System.Drawing.Size(100, 28);
            this.cmdReadLogs.TabIndex = 2;
            this.cmdReadLogs.Text = "Read Logs";
            this.cmdReadLogs.UseVisualStyleBackColor = true;
            // 
            // cmdUOM
            // 
            this.cmdUOM.Location = new System.Drawing.Point(116, 380);
            this.cmdUOM.Name = "cmdUOM";
            this.cmdUOM.Size = new System.Drawing.Size(100, 28);
            this.cmdUOM.TabIndex = 4;
            this.cmdUOM.Text = "UOM";
            this.cmdUOM.UseVisualStyleBackColor = true;
            // 
            // cmdReadCatalog
            // 
            this.cmdReadCatalog.Location = new System.Drawing.Point(224, 376);
            this.cmdReadCatalog.Name = "cmdReadCatalog";
            this.cmdReadCatalog.Size = new System.Drawing.Size(100, 28);
            this.cmdReadCatalog.TabIndex = 7;
            this.cmdReadCatalog.Text = "Read Catalog";
            this.cmdReadCatalog.UseVisualStyleBackColor = true;
            // 
            // textBox4
            // 
            this.textBox4.Location = new System.Drawing.Point(8, 328);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(584, 20);
            this.textBox4.TabIndex = 8;
            this.textBox4.Text = "E:\\Databases\\Sample Grower\\Problem Rx Card\\GSD2DBG00001\\RCD\\16bb228f-a25f-40da-8d4f-8219" +
                "74799660";
            // 
            // cmdReadBrowser
            // 
            this.cmdReadBrowser.Location = new System.Drawing.Point(16, 56);
            this.cmdReadBrowser.Name = "cmdReadBrowser";
            this.cmdReadBrowser.Size = new System.Drawing.Size(100, 28);
            this.cmdReadBrowser.TabIndex = 9;
            this.cmdReadBrowser.Text = "Read Catalog...";
            this.cmdReadBrowser.UseVisualStyleBackColor = true;
            this.cmdReadBrowser.Click += new System.EventHandler(this.cmdReadBrowser_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // prgProgress
            // 
            this.prgProgress.Location = new System.Drawing.Point(16, 104);
            this.prgProgress.Name = "prgProgress";
            this.prgProgress.Size = new System.Drawing.Size(428, 24);
            this.prgProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.prgProgress.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(124, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(320, 32);
            this.label1.TabIndex = 11;
            this.label1.Text = "Select the root of a card image to read the setup.fds file into a FODM summary an" +
                "d convert all prescriptions to shapefiles.";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(124, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(320, 32);
            this.label2.TabIndex = 12;
            this.label2.Text = "Select a field folder and convert all prescriptions in the export catalog to shap" +
                "efiles.";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(458, 140);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.prgProgress);
            this.Controls.Add(this.cmdReadBrowser);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.cmdReadCatalog);
            this.Controls.Add(this.cmdUOM);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.cmdReadLogs);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.cmdReadSetup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GS2 Setup Reader";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.Windows.Forms.Button cmdReadSetup;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button cmdReadLogs;
        private System.Windows.Forms.Button cmdUOM;
        private System.Windows.Forms.Button cmdReadCatalog;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Button cmdReadBrowser;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ProgressBar prgProgress;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        #endregion
    }
}
