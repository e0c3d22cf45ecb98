/*
 * Shows an about dialog with an image, fixed text, the running product version and a link label
 * that starts the default handler for a web address. The constructor builds the controls and then
 * replaces the designer's title, and the version label is filled when the form loads; the OK
 * button, the Enter key and the Escape key all close it.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace RallaRia.PridaLio
{
    public class AboutForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Nothing in the shown code assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label _heading1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label _heading2;
        private System.Windows.Forms.LinkLabel _developedBy;
        private System.Windows.Forms.Label _version;
        private System.Windows.Forms.Button _okButton;

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._heading1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._heading2 = new System.Windows.Forms.Label();
            this._developedBy = new System.Windows.Forms.LinkLabel();
            this._version = new System.Windows.Forms.Label();
            this._okButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _heading1
            // 
            this._heading1.AutoSize = true;
            this._heading1.Location = new System.Drawing.Point(76, 12);
            this._heading1.Name = "_heading1";
            this._heading1.Size = new System.Drawing.Size(126, 13);
            this._heading1.TabIndex = 0;
            this._heading1.Text = "TELVOVIO Rx Converter Version:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::RallaRia.PridaLio.Properties.Resources.Prescription;
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(58, 59);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // _heading2
            // 
            this._heading2.AutoSize = true;
            this._heading2.Location = new System.Drawing.Point(76, 36);
            this._heading2.Name = "_heading2";
            this._heading2.Size = new System.Drawing.Size(212, 13);
            this._heading2.TabIndex = 2;
            this._heading2.Text = "Copyright © 2007 - 2009 All rights reserved.";
            // 
            // _developedBy
            // 
            this._developedBy.AutoSize = true;
            this._developedBy.Location = new System.Drawing.Point(76, 58);
            this._developedBy.Name = "_developedBy";
            this._developedBy.Size = new System.Drawing.Size(264, 13);
            this._developedBy.TabIndex = 3;
            this._developedBy.TabStop = true;
            this._developedBy.Text = "Developed by RallaRia, Ag Management Solutions.";
            this._developedBy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._developedBy_LinkClicked);
            // 
            // _version
            // 
            this._version.AutoSize = true;
            this._version.Location = new System.Drawing.Point(208, 12);
            this._version.Name = "_version";
            this._version.Size = new System.Drawing.Size(41, 13);
            this._version.TabIndex = 4;
            this._version.Text = "version";
            // 
            // _okButton
            // 
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._okButton.Image = global::RallaRia.PridaLio.Properties.Resources.check2;
            this._okButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._okButton.Location = new System.Drawing.Point(265, 88);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(69, 23);
            this._okButton.TabIndex = 5;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // AboutForm
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._okButton;
            this.ClientSize = new System.Drawing.Size(346, 123);
            this.ControlBox = false;
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._version);
            this.Controls.Add(this._developedBy);
            this.Controls.Add(this._heading2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._heading1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About TELVOVIO Rx Converter";
            this.Load += new System.EventHandler(this.AboutForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        #region Constructor
        /// <summary>
        /// Constructor Method
        /// </summary>
        public AboutForm()
        {
            InitializeComponent();

            // This runs after InitializeComponent, so it overrides the designer's title text.
            this.Text = Strings.AboutFormText;
        }
        #endregion

        #region Private events
        private void AboutForm_Load(object sender, System.EventArgs e)
        {
            // This is read at load time, so the label shows the running application's version.
            _version.Text = string.Format("{0}", Application.ProductVersion);
        }

        private void _developedBy_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Any exception from the launch is swallowed, so the dialog stays open without a
            // message.
            try
            {
                Process.Start("http://www.welvelia.com/en_US/ag/servicesupport/ams/index.html");
            }
            catch { }
        }

        private void _okButton_Click(object sender, System.EventArgs e)
        {
            // This also closes the form when it was shown without ShowDialog, where the button's
            // DialogResult alone would not close it.
            this.Close();
        }
        #endregion
    }
}
