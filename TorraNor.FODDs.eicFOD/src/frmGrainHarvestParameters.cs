/*
 * Shows the grain import settings in a fixed dialog and writes edits back into the collection it
 * was given. The constructor copies each string setting into a text box or checkbox. OK copies the
 * values back and closes with DialogResult.OK. Cancel closes through its designer-set DialogResult
 * and leaves the collection untouched. Saving the collection anywhere else is left to the caller.
 */
namespace TorraNor.FODDs.eicFOD
{
  using System;
  using System.Windows.Forms;
  using System.ComponentModel;
  using System.Collections.Specialized;

  public class frmGrainHarvestParameters : System.Windows.Forms.Form
  {
    /// <summary>
    /// The caller's collection itself, not a copy; cmdOK_Click updates it in place.
    /// </summary>
    private NameValueCollection _parameters;

    private System.Windows.Forms.Button cmdOK;
    private System.Windows.Forms.Button cmdCancel;
    private System.Windows.Forms.GroupBox fraTransition;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.CheckBox chkTransition;
    private System.Windows.Forms.TextBox txtStatusOffDelay;
    private System.Windows.Forms.TextBox txtStatusOnDelay;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.GroupBox fraFlowDelays;
    private System.Windows.Forms.TextBox txtMoistureDelay;
    private System.Windows.Forms.TextBox txtYieldDelay;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.CheckBox chkMerge;
    private System.Windows.Forms.Label lblMerge;
    private System.Windows.Forms.Label lblIgnore;
    private System.Windows.Forms.CheckBox chkIgnore;

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// parameters must hold all seven keys, as CreateParameters provides; a missing checkbox key
    /// makes Get return null and Equals throw. Setting chkTransition.Checked to true fires
    /// chkTransition_CheckedChanged, which enables the two delay boxes that the designer starts
    /// disabled. A false value raises no event, so those boxes stay disabled.
    /// </summary>
    public frmGrainHarvestParameters(NameValueCollection parameters)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      _parameters = parameters;
      txtStatusOffDelay.Text = parameters.Get("StatusOffTransitionDelay");
      txtStatusOnDelay.Text = parameters.Get("StatusOnTransitionDelay");
      txtYieldDelay.Text = parameters.Get("OverrideYieldDelay");
      txtMoistureDelay.Text = parameters.Get("OverrideMoistureDelay");
      // Any casing of true counts, so both the "true" defaults and the "True" written by
      // cmdOK_Click read as checked.
      chkTransition.Checked = parameters.Get("UseStatusTransitionFilter").Equals("true", StringComparison.OrdinalIgnoreCase);
      chkMerge.Checked = parameters.Get("MergeRegions").Equals("true", StringComparison.OrdinalIgnoreCase);
      chkIgnore.Checked = parameters.Get("IgnoreLoads").Equals("true", StringComparison.OrdinalIgnoreCase);
      // These texts replace the shorter warnings set in InitializeComponent.
      lblMerge.Text = "Warning:  Selecting this option may cause the duplication of existing data that was saved without merging regions.  If you have saved data without merged regions, you may want to remove that data before importing the same data again.";
      lblIgnore.Text = "Warning:  Selecting this option may cause the duplication of existing data that was saved without ignoring loads.  If you have saved data without without ignoring loads, you may want to remove that data before importing the same data again.";
    }

    /// <summary>
    /// Delay boxes are stored exactly as typed, with no number check, and checkbox states are
    /// stored as "True" or "False". Setting DialogResult closes the modal dialog.
    /// </summary>
    private void cmdOK_Click(object sender, System.EventArgs e)
    {
      _parameters.Set("StatusOffTransitionDelay", txtStatusOffDelay.Text);
      _parameters.Set("StatusOnTransitionDelay", txtStatusOnDelay.Text);
      _parameters.Set("OverrideYieldDelay", txtYieldDelay.Text);
      _parameters.Set("OverrideMoistureDelay", txtMoistureDelay.Text);
      _parameters.Set("UseStatusTransitionFilter", chkTransition.Checked.ToString());
      _parameters.Set("MergeRegions", chkMerge.Checked.ToString());
      _parameters.Set("IgnoreLoads", chkIgnore.Checked.ToString());
      DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Only writes a debug line; the button's Cancel DialogResult, set in InitializeComponent, is
    /// what closes the dialog.
    /// </summary>
    private void cmdCancel_Click(object sender, System.EventArgs e)
    {
      System.Diagnostics.Debug.WriteLine("cmdCancel");
    }

    /// <summary>
    /// The two status delay boxes can be edited only while the filter is on, but OK still saves
    /// their text when they are disabled.
    /// </summary>
    private void chkTransition_CheckedChanged(object sender, System.EventArgs e)
    {
      if (chkTransition.Checked)
      {
        txtStatusOffDelay.Enabled = true;
        txtStatusOnDelay.Enabled = true;
      }
      else
      {
        txtStatusOffDelay.Enabled = false;
        txtStatusOnDelay.Enabled = false;
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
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
      cmdOK = new System.Windows.Forms.Button();
      cmdCancel = new System.Windows.Forms.Button();
      fraTransition = new System.Windows.Forms.GroupBox();
      txtStatusOffDelay = new System.Windows.Forms.TextBox();
      txtStatusOnDelay = new System.Windows.Forms.TextBox();
      label2 = new System.Windows.Forms.Label();
      label1 = new System.Windows.Forms.Label();
      chkTransition = new System.Windows.Forms.CheckBox();
      fraFlowDelays = new System.Windows.Forms.GroupBox();
      txtMoistureDelay = new System.Windows.Forms.TextBox();
      txtYieldDelay = new System.Windows.Forms.TextBox();
      label3 = new System.Windows.Forms.Label();
      label4 = new System.Windows.Forms.Label();
      chkMerge = new System.Windows.Forms.CheckBox();
      lblMerge = new System.Windows.Forms.Label();
      lblIgnore = new System.Windows.Forms.Label();
      chkIgnore = new System.Windows.Forms.CheckBox();
      fraTransition.SuspendLayout();
      fraFlowDelays.SuspendLayout();
      this.SuspendLayout();
      // 
      // cmdOK
      // 
      cmdOK.Location = new System.Drawing.Point(236, 269);
      cmdOK.Name = "cmdOK";
      cmdOK.Size = new System.Drawing.Size(96, 27);
      cmdOK.TabIndex = 1;
      cmdOK.Text = "Ok";
      cmdOK.UseVisualStyleBackColor = true;
      cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
      // 
      // cmdCancel
      // 
      cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      cmdCancel.Location = new System.Drawing.Point(337, 269);
      cmdCancel.Name = "cmdCancel";
      cmdCancel.Size = new System.Drawing.Size(96, 27);
      cmdCancel.TabIndex = 2;
      cmdCancel.Text = "Cancel";
      cmdCancel.UseVisualStyleBackColor = true;
      cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
      // 
      // fraTransition
      // 
      fraTransition.Controls.Add(txtStatusOffDelay);
      fraTransition.Controls.Add(txtStatusOnDelay);
      fraTransition.Controls.Add(label2);
      fraTransition.Controls.Add(label1);
      fraTransition.Controls.Add(chkTransition);
      fraTransition.Location = new System.Drawing.Point(15, 17);
      fraTransition.Name = "fraTransition";
      fraTransition.Size = new System.Drawing.Size(198, 75);
      fraTransition.TabIndex = 3;
      fraTransition.TabStop = false;
      // 
      // txtStatusOffDelay
      // 
      txtStatusOffDelay.Enabled = false;
      txtStatusOffDelay.Location = new System.Drawing.Point(162, 43);
      txtStatusOffDelay.Name = "txtStatusOffDelay";
      txtStatusOffDelay.Size = new System.Drawing.Size(28, 20);
      txtStatusOffDelay.TabIndex = 4;
      // 
      // txtStatusOnDelay
      // 
      txtStatusOnDelay.Enabled = false;
      txtStatusOnDelay.Location = new System.Drawing.Point(162, 21);
      txtStatusOnDelay.Name = "txtStatusOnDelay";
      txtStatusOnDelay.Size = new System.Drawing.Size(28, 20);
      txtStatusOnDelay.TabIndex = 3;
      // 
      // label2
      // 
      label2.Location = new System.Drawing.Point(8, 44);
      label2.Name = "label2";
      label2.Size = new System.Drawing.Size(148, 19);
      label2.TabIndex = 2;
      label2.Text = "StatusOffTransitionDelay:";
      label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // label1
      // 
      label1.Location = new System.Drawing.Point(8, 22);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(148, 19);
      label1.TabIndex = 1;
      label1.Text = "StatusOnTransitionDelay:";
      label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // chkTransition
      // 
      chkTransition.AutoSize = true;
      chkTransition.Location = new System.Drawing.Point(11, 0);
      chkTransition.Name = "chkTransition";
      chkTransition.Size = new System.Drawing.Size(143, 17);
      chkTransition.TabIndex = 0;
      chkTransition.Text = "UseStatusTransitionFilter";
      chkTransition.UseVisualStyleBackColor = true;
      chkTransition.CheckedChanged += new System.EventHandler(this.chkTransition_CheckedChanged);
      // 
      // fraFlowDelays
      // 
      fraFlowDelays.Controls.Add(txtMoistureDelay);
      fraFlowDelays.Controls.Add(txtYieldDelay);
      fraFlowDelays.Controls.Add(label3);
      fraFlowDelays.Controls.Add(label4);
      fraFlowDelays.Location = new System.Drawing.Point(236, 19);
      fraFlowDelays.Name = "fraFlowDelays";
      fraFlowDelays.Size = new System.Drawing.Size(198, 73);
      fraFlowDelays.TabIndex = 4;
      fraFlowDelays.TabStop = false;
      fraFlowDelays.Text = "Flow Delays";
      // 
      // txtMoistureDelay
      // 
      txtMoistureDelay.Location = new System.Drawing.Point(161, 40);
      txtMoistureDelay.Name = "txtMoistureDelay";
      txtMoistureDelay.Size = new System.Drawing.Size(28, 20);
      txtMoistureDelay.TabIndex = 8;
      // 
      // txtYieldDelay
      // 
      txtYieldDelay.Location = new System.Drawing.Point(161, 18);
      txtYieldDelay.Name = "txtYieldDelay";
      txtYieldDelay.Size = new System.Drawing.Size(28, 20);
      txtYieldDelay.TabIndex = 7;
      // 
      // label3
      // 
      label3.Location = new System.Drawing.Point(7, 41);
      label3.Name = "label3";
      label3.Size = new System.Drawing.Size(148, 19);
      label3.TabIndex = 6;
      label3.Text = "OverrideMoistureDelay:";
      label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // label4
      // 
      label4.Location = new System.Drawing.Point(7, 19);
      label4.Name = "label4";
      label4.Size = new System.Drawing.Size(148, 19);
      label4.TabIndex = 5;
      label4.Text = "OverrideYieldDelay:";
      label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // chkMerge
      // 
      chkMerge.AutoSize = true;
      chkMerge.Location = new System.Drawing.Point(17, 111);
      chkMerge.Name = "chkMerge";
      chkMerge.Size = new System.Drawing.Size(188, 17);
      chkMerge.TabIndex = 5;
      chkMerge.Text = "Merge operation regions by variety";
      chkMerge.UseVisualStyleBackColor = true;
      // 
      // lblMerge
      // 
      lblMerge.Location = new System.Drawing.Point(36, 133);
      lblMerge.Name = "lblMerge";
      lblMerge.Size = new System.Drawing.Size(397, 40);
      lblMerge.TabIndex = 6;
      lblMerge.Text = "Warning:  Selecting this option may cause the duplication of existing data that was saved without merging regions.";
      // 
      // lblIgnore
      // 
      lblIgnore.Location = new System.Drawing.Point(36, 208);
      lblIgnore.Name = "lblIgnore";
      lblIgnore.Size = new System.Drawing.Size(397, 40);
      lblIgnore.TabIndex = 8;
      lblIgnore.Text = "Warning:  Selecting this option may cause the duplication of existing data that was saved without ignoring loads.";
      // 
      // chkIgnore
      // 
      chkIgnore.AutoSize = true;
      chkIgnore.Location = new System.Drawing.Point(17, 188);
      chkIgnore.Name = "chkIgnore";
      chkIgnore.Size = new System.Drawing.Size(201, 17);
      chkIgnore.TabIndex = 7;
      chkIgnore.Text = "Ignore automaticallly generated loads";
      chkIgnore.UseVisualStyleBackColor = true;
      // 
      // frmGrainHarvestParameters
      // 
      this.AcceptButton = cmdOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = cmdCancel;
      this.ClientSize = new System.Drawing.Size(446, 307);
      this.ControlBox = false;
      this.Controls.Add(lblIgnore);
      this.Controls.Add(chkIgnore);
      this.Controls.Add(lblMerge);
      this.Controls.Add(chkMerge);
      this.Controls.Add(fraFlowDelays);
      this.Controls.Add(fraTransition);
      this.Controls.Add(cmdCancel);
      this.Controls.Add(cmdOK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "frmGrainHarvestParameters";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Grain Harvest Parameters";
      fraTransition.ResumeLayout(false);
      fraTransition.PerformLayout();
      fraFlowDelays.ResumeLayout(false);
      fraFlowDelays.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
