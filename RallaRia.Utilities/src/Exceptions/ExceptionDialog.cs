/*
 * Shows an exception in a resizable dialog. The constructor puts the message in one text box and
 * builds a technical text from the exception type, its stack trace and every inner exception's
 * type, message and stack trace. On load the form records its designed size and collapses to the
 * height of the StaticLine divider plus the caption height, hiding the technical tab. The
 * More/Less button toggles between that collapsed height and the recorded full height. A flag set
 * before each programmatic resize lets the SizeChanged handler keep the button visible, while a
 * resize made by the user hides it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using RallaRia.Utilities;

namespace RallaRia.Exceptions
{
	/// <summary>
	/// Summary description for ExceptionDialog.
	/// </summary>
    internal class ExceptionDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components;
        private System.Windows.Forms.Button OK_Button;
        private System.Windows.Forms.Button SendLogFile_Button;
        private System.Windows.Forms.Button Support_Button;
        private System.Windows.Forms.TabControl Tab_Control;
        private System.Windows.Forms.PictureBox Status_Icon;
        private System.Windows.Forms.TabPage Technical_Tab;
        private System.Windows.Forms.RichTextBox TechInfo_Text;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RichTextBox Message_Text;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox StaticLine;
        /// <summary>
        /// Full designed size captured in ExceptionDialogLoad; its height is what the Less state
        /// restores.
        /// </summary>
        private System.Drawing.Size maxSize;
        private System.Windows.Forms.Button MoreLess_Button;

        /// <summary>
        /// Starts false, matching the collapsed state the form takes on load.
        /// </summary>
        private bool _tabInformationVisible;
        /// <summary>
        /// Set just before each programmatic resize so ExceptionDialogSizeChanged can tell it apart
        /// from a resize by the user, and cleared there.
        /// </summary>
        private bool _moreLessButtonSelected;

        public ExceptionDialog(Exception exception)
        {
            if (exception == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("exception"));
            }

            InitializeComponent();
            Message_Text.Text = exception.Message;

            // The text starts with a blank line and then the type name, e.g. a newline,
            // "System.IO.IOException:" and another newline.
            TechInfo_Text.Text = 
               Environment.NewLine + exception.GetType() + ":" + Environment.NewLine;

            if (exception.StackTrace != null) 
            {
                TechInfo_Text.Text += 
                  exception.StackTrace.ToString() + Environment.NewLine + Environment.NewLine;

            }

            if (exception.InnerException != null) 
            {
                // Walks the whole InnerException chain, outermost first, appending each level's
                // type, message and stack trace; the top-level message is not repeated because it
                // is already in Message_Text.
                for(Exception inner = exception.InnerException; inner != null; 
                  inner = inner.InnerException) 
                {
                    TechInfo_Text.Text += 
                      inner.GetType() + ": " + inner.Message + Environment.NewLine;

                    if (inner.StackTrace != null) 
                    {
                        TechInfo_Text.Text += 
                            inner.StackTrace.ToString() + Environment.NewLine + Environment.NewLine;

                    }
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
            GC.SuppressFinalize(this);
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionDialog));
            this.OK_Button = new System.Windows.Forms.Button();
            this.SendLogFile_Button = new System.Windows.Forms.Button();
            this.Support_Button = new System.Windows.Forms.Button();
            this.Tab_Control = new System.Windows.Forms.TabControl();
            this.Technical_Tab = new System.Windows.Forms.TabPage();
            this.TechInfo_Text = new System.Windows.Forms.RichTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Status_Icon = new System.Windows.Forms.PictureBox();
            this.MoreLess_Button = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.Message_Text = new System.Windows.Forms.RichTextBox();
            this.StaticLine = new System.Windows.Forms.GroupBox();
            this.Tab_Control.SuspendLayout();
            this.Technical_Tab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Status_Icon)).BeginInit();
            this.SuspendLayout();
            // 
            // OK_Button
            // 
            resources.ApplyResources(this.OK_Button, "OK_Button");
            this.OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OK_Button.Name = "OK_Button";
            // 
            // SendLogFile_Button
            // 
            resources.ApplyResources(this.SendLogFile_Button, "SendLogFile_Button");
            this.SendLogFile_Button.Name = "SendLogFile_Button";
            this.SendLogFile_Button.Click += new System.EventHandler(this.SendLogFileButtonClick);
            // 
            // Support_Button
            // 
            resources.ApplyResources(this.Support_Button, "Support_Button");
            this.Support_Button.Name = "Support_Button";
            this.Support_Button.Click += new System.EventHandler(this.SupportButtonClick);
            // 
            // Tab_Control
            // 
            resources.ApplyResources(this.Tab_Control, "Tab_Control");
            this.Tab_Control.Controls.Add(this.Technical_Tab);
            this.Tab_Control.Name = "Tab_Control";
            this.Tab_Control.SelectedIndex = 0;
            // 
            // Technical_Tab
            // 
            this.Technical_Tab.Controls.Add(this.TechInfo_Text);
            resources.ApplyResources(this.Technical_Tab, "Technical_Tab");
            this.Technical_Tab.Name = "Technical_Tab";
            // 
            // TechInfo_Text
            // 
            resources.ApplyResources(this.TechInfo_Text, "TechInfo_Text");
            this.TechInfo_Text.BackColor = System.Drawing.SystemColors.Window;
            this.TechInfo_Text.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TechInfo_Text.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.TechInfo_Text.Name = "TechInfo_Text";
            this.TechInfo_Text.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Name = "label1";

            // 
            // Status_Icon
            // 
            resources.ApplyResources(this.Status_Icon, "Status_Icon");
            this.Status_Icon.Name = "Status_Icon";
            this.Status_Icon.TabStop = false;
            // 
            // MoreLess_Button
            // 
            resources.ApplyResources(this.MoreLess_Button, "MoreLess_Button");
            this.MoreLess_Button.BackColor = System.Drawing.SystemColors.Control;
            this.MoreLess_Button.Name = "MoreLess_Button";
            this.MoreLess_Button.UseVisualStyleBackColor = false;
            this.MoreLess_Button.Click += new System.EventHandler(this.MoreLessButtonClick);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.groupBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.GroupBox1Paint);
            // 
            // Message_Text
            // 
            resources.ApplyResources(this.Message_Text, "Message_Text");
            this.Message_Text.BackColor = System.Drawing.SystemColors.Control;
            this.Message_Text.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Message_Text.Cursor = System.Windows.Forms.Cursors.Default;
            this.Message_Text.Name = "Message_Text";
            this.Message_Text.ReadOnly = true;
            this.Message_Text.TabStop = false;
            // 
            // StaticLine
            // 
            resources.ApplyResources(this.StaticLine, "StaticLine");
            this.StaticLine.Name = "StaticLine";
            this.StaticLine.TabStop = false;
            // 
            // ExceptionDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.MoreLess_Button);
            this.Controls.Add(this.StaticLine);
            this.Controls.Add(this.Tab_Control);
            this.Controls.Add(this.Message_Text);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.Status_Icon);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Support_Button);
            this.Controls.Add(this.SendLogFile_Button);
            this.Controls.Add(this.OK_Button);
            this.Name = "ExceptionDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.SizeChanged += new System.EventHandler(this.ExceptionDialogSizeChanged);
            this.Load += new System.EventHandler(this.ExceptionDialogLoad);
            this.Tab_Control.ResumeLayout(false);
            this.Technical_Tab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Status_Icon)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void MoreLessButtonClick(object sender, System.EventArgs e)
        {
            _moreLessButtonSelected = true;
            _tabInformationVisible = !_tabInformationVisible;

            if (_tabInformationVisible)
            {
                MoreLess_Button.Text = Strings.Less;
                // Only the height changes, so the width stays as the user left it.
                this.Size = new Size(this.Size.Width, maxSize.Height);
            }
            else
            {
                MoreLess_Button.Text = Strings.More;
                Point staticLineLocation = StaticLine.Location;
                int captionHeight = SystemInformation.CaptionHeight;

                // The height is the divider's Y plus the caption height, which cuts off everything
                // below the divider; e.g. a divider at Y 120 with a 23-pixel caption gives 143.
                this.Size = new Size(this.Size.Width,
                    staticLineLocation.Y + captionHeight);
            }

            // Invalidate followed by Update forces an immediate repaint at the new size.
            this.Invalidate();
            this.Update();
        }

        private void ExceptionDialogLoad(object sender, System.EventArgs e)
        {
            // Must be read before the form is shrunk, since this is the only record of the full
            // height.
            maxSize = this.Size;

            Point staticLineLocation = StaticLine.Location;
            int captionHeight = SystemInformation.CaptionHeight;

            // Marks the collapse below as programmatic so the SizeChanged handler leaves the
            // More/Less button visible.
            _moreLessButtonSelected = true;
            this.Size = new Size(this.Size.Width,
                staticLineLocation.Y + captionHeight);

            this.Invalidate();
            this.Update();
        }

        private void SendLogFileButtonClick(object sender, System.EventArgs e)
        {
        }

        private void SupportButtonClick(object sender, System.EventArgs e)
        {

        }

        private void ExceptionDialogSizeChanged(object sender, System.EventArgs e)
        {
            if (_moreLessButtonSelected)
            {
                _moreLessButtonSelected = false;
                MoreLess_Button.Visible = true;
            }
            else
            {
                MoreLess_Button.Visible = false;
            }
        }

        private void GroupBox1Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            Rectangle boundingRectangle = groupBox1.ClientRectangle;

            // A 45-degree diagonal gradient from dark blue to red fills the group box's client
            // area.
            Brush backgroundBrush =new  System.Drawing.Drawing2D.LinearGradientBrush
                (boundingRectangle, Color.DarkBlue, Color.Red, 45);
            graphics.FillRectangle(backgroundBrush, boundingRectangle);
        }
    }
}
