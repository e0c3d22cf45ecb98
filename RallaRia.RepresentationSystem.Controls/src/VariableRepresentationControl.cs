/*
 * A Windows Forms user control for editing one VariableRepresentation. Populate stores the
 * representation, fills the text boxes through PopulateTextBoxes, and binds two freshly built
 * DataTables to read-only grids: one for the default unit list and one for the preference list.
 * Save runs SaveTextBoxes, turns conversion and argument errors into message boxes, and on success
 * calls Populate again. Reload only refills the text boxes. Remove Min/Max clears the range
 * directly on the representation. Every handler works on the stored representation, so Populate
 * must run before any button is used.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using RallaRia.UnitSystem;

namespace RallaRia.RepresentationSystem
{
	/// <summary>
	/// Edits one VariableRepresentation. Text-box changes reach it only through Save, and two
	/// read-only grids list its default and preferred unit settings.
	/// </summary>
	public class VariableRepresentationControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		/// <summary>
		/// Each grid is bound to a DataTable that Populate builds fresh on every call.
		/// </summary>
		private System.Windows.Forms.DataGrid defaultGrid;
		private System.Windows.Forms.DataGrid preferenceGrid;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox vrName;
		private System.Windows.Forms.TextBox vrDescription;
		private System.Windows.Forms.TextBox vrPrefix;
		private System.Windows.Forms.TextBox vrPostfix;
		/// <summary>
		/// SaveTextBoxes parses these two boxes as Int16, so a value outside -32768 to 32767 raises
		/// OverflowException.
		/// </summary>
		private System.Windows.Forms.TextBox vrUOMSpecDigits;
		private System.Windows.Forms.TextBox vrUOMSpecDecimals;
		/// <summary>
		/// If either the minimum or the maximum box is empty, SaveTextBoxes treats the range as
		/// absent.
		/// </summary>
		private System.Windows.Forms.TextBox vrUOMSpecMinValue;
		private System.Windows.Forms.TextBox vrUOMSpecMaxValue;
		private System.Windows.Forms.Button defaultEdit;
		private System.Windows.Forms.Button preferenceEdit;
		private System.Windows.Forms.Button vrSave;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The designer gives this button the caption "Reload", and its click only calls
		/// PopulateTextBoxes.
		/// </summary>
		private System.Windows.Forms.Button vrExit;
		private System.Windows.Forms.ComboBox vrThousandSeparator;
		/// <summary>
		/// PopulateTextBoxes refills this list with the unit DomainIDs of the representation's unit
		/// type. SaveTextBoxes looks up the selected text in
		/// UnitSystemManager.Instance.UnitOfMeasures.
		/// </summary>
		private System.Windows.Forms.ComboBox vrUOMSpec;
		private System.Windows.Forms.Button vrRemoveMinMax;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
    /// <summary>
    /// This box is disabled and shows DomainTag. SaveTextBoxes never reads it back.
    /// </summary>
    private System.Windows.Forms.TextBox vrTag;
    /// <summary>
    /// Set by Populate. SaveTextBoxes, PopulateTextBoxes and every click handler dereference it, so
    /// it must be assigned first.
    /// </summary>
    private VariableRepresentation _representation;

		/// <summary>
		/// Builds the controls only; no data appears until Populate is called.
		/// </summary>
		public VariableRepresentationControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Dispose(true) releases the components container. The other path, taken during
			// finalization, leaves managed members alone.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base call runs on both paths, so the control's own handle and child controls are
			// released either way.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.vrThousandSeparator = new System.Windows.Forms.ComboBox();
      this.vrRemoveMinMax = new System.Windows.Forms.Button();
      this.vrUOMSpec = new System.Windows.Forms.ComboBox();
      this.vrUOMSpecMaxValue = new System.Windows.Forms.TextBox();
      this.vrUOMSpecMinValue = new System.Windows.Forms.TextBox();
      this.vrUOMSpecDecimals = new System.Windows.Forms.TextBox();
      this.vrUOMSpecDigits = new System.Windows.Forms.TextBox();
      this.label13 = new System.Windows.Forms.Label();
      this.label12 = new System.Windows.Forms.Label();
      this.label11 = new System.Windows.Forms.Label();
      this.label10 = new System.Windows.Forms.Label();
      this.label9 = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.vrPostfix = new System.Windows.Forms.TextBox();
      this.label6 = new System.Windows.Forms.Label();
      this.vrPrefix = new System.Windows.Forms.TextBox();
      this.label5 = new System.Windows.Forms.Label();
      this.vrDescription = new System.Windows.Forms.TextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.vrName = new System.Windows.Forms.TextBox();
      this.defaultEdit = new System.Windows.Forms.Button();
      this.preferenceEdit = new System.Windows.Forms.Button();
      this.preferenceGrid = new System.Windows.Forms.DataGrid();
      this.defaultGrid = new System.Windows.Forms.DataGrid();
      this.vrSave = new System.Windows.Forms.Button();
      this.vrExit = new System.Windows.Forms.Button();
      this.label14 = new System.Windows.Forms.Label();
      this.vrTag = new System.Windows.Forms.TextBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      ((System.ComponentModel.ISupportInitialize)(this.preferenceGrid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.defaultGrid)).BeginInit();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.SuspendLayout();
      // 
      // vrThousandSeparator
      // 
      this.vrThousandSeparator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.vrThousandSeparator.Items.AddRange(new object[] {
                                                             "True",
                                                             "False"});
      this.vrThousandSeparator.Location = new System.Drawing.Point(303, 117);
      this.vrThousandSeparator.Name = "vrThousandSeparator";
      this.vrThousandSeparator.Size = new System.Drawing.Size(122, 21);
      this.vrThousandSeparator.TabIndex = 5;
      // 
      // vrRemoveMinMax
      // 
      this.vrRemoveMinMax.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.vrRemoveMinMax.Location = new System.Drawing.Point(253, 213);
      this.vrRemoveMinMax.Name = "vrRemoveMinMax";
      this.vrRemoveMinMax.Size = new System.Drawing.Size(142, 23);
      this.vrRemoveMinMax.TabIndex = 11;
      this.vrRemoveMinMax.Text = "Remove Min\\Max values";
      this.vrRemoveMinMax.Visible = false;
      this.vrRemoveMinMax.Click += new System.EventHandler(this.vrRemoveMinMax_Click);
      // 
      // vrUOMSpec
      // 
      this.vrUOMSpec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.vrUOMSpec.Location = new System.Drawing.Point(12, 165);
      this.vrUOMSpec.Name = "vrUOMSpec";
      this.vrUOMSpec.Size = new System.Drawing.Size(175, 21);
      this.vrUOMSpec.TabIndex = 6;
      // 
      // vrUOMSpecMaxValue
      // 
      this.vrUOMSpecMaxValue.Location = new System.Drawing.Point(134, 214);
      this.vrUOMSpecMaxValue.Name = "vrUOMSpecMaxValue";
      this.vrUOMSpecMaxValue.TabIndex = 10;
      this.vrUOMSpecMaxValue.Text = "";
      // 
      // vrUOMSpecMinValue
      // 
      this.vrUOMSpecMinValue.Location = new System.Drawing.Point(12, 214);
      this.vrUOMSpecMinValue.Name = "vrUOMSpecMinValue";
      this.vrUOMSpecMinValue.TabIndex = 9;
      this.vrUOMSpecMinValue.Text = "";
      // 
      // vrUOMSpecDecimals
      // 
      this.vrUOMSpecDecimals.Location = new System.Drawing.Point(283, 165);
      this.vrUOMSpecDecimals.Name = "vrUOMSpecDecimals";
      this.vrUOMSpecDecimals.Size = new System.Drawing.Size(69, 20);
      this.vrUOMSpecDecimals.TabIndex = 8;
      this.vrUOMSpecDecimals.Text = "";
      // 
      // vrUOMSpecDigits
      // 
      this.vrUOMSpecDigits.Location = new System.Drawing.Point(199, 165);
      this.vrUOMSpecDigits.Name = "vrUOMSpecDigits";
      this.vrUOMSpecDigits.Size = new System.Drawing.Size(69, 20);
      this.vrUOMSpecDigits.TabIndex = 7;
      this.vrUOMSpecDigits.Text = "";
      // 
      // label13
      // 
      this.label13.Location = new System.Drawing.Point(134, 197);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(96, 16);
      this.label13.TabIndex = 6;
      this.label13.Text = "Maximum value";
      this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label12
      // 
      this.label12.Location = new System.Drawing.Point(13, 197);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(96, 16);
      this.label12.TabIndex = 5;
      this.label12.Text = "Minimum value";
      this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label11
      // 
      this.label11.Location = new System.Drawing.Point(283, 149);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(80, 16);
      this.label11.TabIndex = 4;
      this.label11.Text = "# of decimals";
      this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label10
      // 
      this.label10.Location = new System.Drawing.Point(201, 149);
      this.label10.Name = "label10";
      this.label10.Size = new System.Drawing.Size(69, 16);
      this.label10.TabIndex = 3;
      this.label10.Text = "# of digits";
      this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label9
      // 
      this.label9.Location = new System.Drawing.Point(13, 149);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(96, 16);
      this.label9.TabIndex = 1;
      this.label9.Text = "Unit of measure";
      this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label7
      // 
      this.label7.Location = new System.Drawing.Point(305, 101);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(148, 13);
      this.label7.TabIndex = 8;
      this.label7.Text = "Use thousand separator";
      this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // vrPostfix
      // 
      this.vrPostfix.Location = new System.Drawing.Point(158, 117);
      this.vrPostfix.Name = "vrPostfix";
      this.vrPostfix.Size = new System.Drawing.Size(131, 20);
      this.vrPostfix.TabIndex = 4;
      this.vrPostfix.Text = "";
      // 
      // label6
      // 
      this.label6.Location = new System.Drawing.Point(159, 101);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(88, 13);
      this.label6.TabIndex = 6;
      this.label6.Text = "Suffix";
      // 
      // vrPrefix
      // 
      this.vrPrefix.Location = new System.Drawing.Point(12, 117);
      this.vrPrefix.Name = "vrPrefix";
      this.vrPrefix.Size = new System.Drawing.Size(131, 20);
      this.vrPrefix.TabIndex = 3;
      this.vrPrefix.Text = "";
      // 
      // label5
      // 
      this.label5.Location = new System.Drawing.Point(13, 101);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(88, 13);
      this.label5.TabIndex = 4;
      this.label5.Text = "Prefix";
      this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // vrDescription
      // 
      this.vrDescription.Location = new System.Drawing.Point(12, 70);
      this.vrDescription.Multiline = true;
      this.vrDescription.Name = "vrDescription";
      this.vrDescription.Size = new System.Drawing.Size(413, 20);
      this.vrDescription.TabIndex = 2;
      this.vrDescription.Text = "";
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(13, 54);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(96, 16);
      this.label4.TabIndex = 2;
      this.label4.Text = "Description";
      this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(13, 8);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(60, 13);
      this.label3.TabIndex = 0;
      this.label3.Text = "Name";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // vrName
      // 
      this.vrName.Location = new System.Drawing.Point(12, 24);
      this.vrName.Name = "vrName";
      this.vrName.Size = new System.Drawing.Size(192, 20);
      this.vrName.TabIndex = 0;
      this.vrName.Text = "vrName";
      // 
      // defaultEdit
      // 
      this.defaultEdit.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.defaultEdit.Location = new System.Drawing.Point(531, 46);
      this.defaultEdit.Name = "defaultEdit";
      this.defaultEdit.Size = new System.Drawing.Size(64, 23);
      this.defaultEdit.TabIndex = 1;
      this.defaultEdit.Text = "Edit";
      this.defaultEdit.Visible = false;
      this.defaultEdit.Click += new System.EventHandler(this.defaultEdit_Click);
      // 
      // preferenceEdit
      // 
      this.preferenceEdit.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.preferenceEdit.Location = new System.Drawing.Point(531, 46);
      this.preferenceEdit.Name = "preferenceEdit";
      this.preferenceEdit.Size = new System.Drawing.Size(64, 23);
      this.preferenceEdit.TabIndex = 1;
      this.preferenceEdit.Text = "Edit";
      this.preferenceEdit.Visible = false;
      this.preferenceEdit.Click += new System.EventHandler(this.preferenceEdit_Click);
      // 
      // preferenceGrid
      // 
      this.preferenceGrid.DataMember = "";
      this.preferenceGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.preferenceGrid.Location = new System.Drawing.Point(12, 24);
      this.preferenceGrid.Name = "preferenceGrid";
      this.preferenceGrid.Size = new System.Drawing.Size(512, 112);
      this.preferenceGrid.TabIndex = 0;
      // 
      // defaultGrid
      // 
      this.defaultGrid.DataMember = "";
      this.defaultGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.defaultGrid.Location = new System.Drawing.Point(12, 23);
      this.defaultGrid.Name = "defaultGrid";
      this.defaultGrid.Size = new System.Drawing.Size(512, 112);
      this.defaultGrid.TabIndex = 0;
      // 
      // vrSave
      // 
      this.vrSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.vrSave.Location = new System.Drawing.Point(448, 53);
      this.vrSave.Name = "vrSave";
      this.vrSave.Size = new System.Drawing.Size(72, 23);
      this.vrSave.TabIndex = 13;
      this.vrSave.Text = "Save";
      this.vrSave.Visible = false;
      this.vrSave.Click += new System.EventHandler(this.vrSave_Click);
      // 
      // vrExit
      // 
      this.vrExit.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.vrExit.Location = new System.Drawing.Point(448, 22);
      this.vrExit.Name = "vrExit";
      this.vrExit.Size = new System.Drawing.Size(72, 23);
      this.vrExit.TabIndex = 12;
      this.vrExit.Text = "Reload";
      this.vrExit.Visible = false;
      this.vrExit.Click += new System.EventHandler(this.vrExit_Click);
      // 
      // label14
      // 
      this.label14.Location = new System.Drawing.Point(230, 8);
      this.label14.Name = "label14";
      this.label14.Size = new System.Drawing.Size(100, 13);
      this.label14.TabIndex = 5;
      this.label14.Text = "Tag";
      this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // vrTag
      // 
      this.vrTag.Enabled = false;
      this.vrTag.Location = new System.Drawing.Point(233, 24);
      this.vrTag.Name = "vrTag";
      this.vrTag.Size = new System.Drawing.Size(192, 20);
      this.vrTag.TabIndex = 1;
      this.vrTag.Text = "textBox1";
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.defaultGrid);
      this.groupBox1.Controls.Add(this.defaultEdit);
      this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.groupBox1.Location = new System.Drawing.Point(12, 248);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(607, 148);
      this.groupBox1.TabIndex = 13;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Unit of measure (Default list)";
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.preferenceGrid);
      this.groupBox2.Controls.Add(this.preferenceEdit);
      this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.groupBox2.Location = new System.Drawing.Point(12, 407);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(607, 148);
      this.groupBox2.TabIndex = 14;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Unit of measure (Preference list)";
      // 
      // VariableRepresentationControl
      // 
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.vrTag);
      this.Controls.Add(this.label14);
      this.Controls.Add(this.vrExit);
      this.Controls.Add(this.vrSave);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.vrName);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.vrDescription);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.vrPrefix);
      this.Controls.Add(this.label6);
      this.Controls.Add(this.vrPostfix);
      this.Controls.Add(this.vrThousandSeparator);
      this.Controls.Add(this.label7);
      this.Controls.Add(this.label11);
      this.Controls.Add(this.label12);
      this.Controls.Add(this.label13);
      this.Controls.Add(this.vrUOMSpecDigits);
      this.Controls.Add(this.vrUOMSpecDecimals);
      this.Controls.Add(this.vrUOMSpecMinValue);
      this.Controls.Add(this.vrUOMSpecMaxValue);
      this.Controls.Add(this.vrUOMSpec);
      this.Controls.Add(this.vrRemoveMinMax);
      this.Controls.Add(this.label9);
      this.Controls.Add(this.label10);
      this.Controls.Add(this.groupBox1);
      this.Name = "VariableRepresentationControl";
      this.Size = new System.Drawing.Size(631, 568);
      ((System.ComponentModel.ISupportInitialize)(this.preferenceGrid)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.defaultGrid)).EndInit();
      this.groupBox1.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      this.ResumeLayout(false);
    }
		#endregion

		/// <summary>
		/// Keeps vr for all later handlers, fills the text boxes, then rebuilds both grids from new
		/// tables. Each call replaces the previous tables.
		/// </summary>
		public void Populate(VariableRepresentation vr)
		{
			_representation = vr;
			PopulateTextBoxes();

			DataTable dt = new DataTable();
			// Int16 columns match the short digit and decimal values the preferences hold.
			DataColumn colUOMDomainID = dt.Columns.Add("UOMDomainID", typeof(System.String));
			DataColumn colDigits = dt.Columns.Add("Digits", typeof(System.Int16));
			DataColumn colDecimals = dt.Columns.Add("Decimals", typeof(System.Int16));
			DataColumn colUOMSystem = dt.Columns.Add("UOMSystem", typeof(System.String));
			DataColumn colMinValue = dt.Columns.Add("MinValue", typeof(System.Double));
			DataColumn colMaxValue = dt.Columns.Add("MaxValue", typeof(System.Double));
			// Each default becomes one row: unit id, digits, decimals, unit system id and an
			// optional range.
			foreach(UnitOfMeasurePreference p in vr.UnitOfMeasureDefaults)
			{
				// NewRow gives a row with this table's schema, but the row joins the table only at
				// Rows.Add below.
				DataRow dr = dt.NewRow();
				dr[colUOMDomainID] = p.UnitOfMeasure.DomainID;
				dr[colDigits] = p.DecimalDigits;
				dr[colDecimals] = p.FractionalDigits;
				dr[colUOMSystem] = p.UnitOfMeasureSystem.DomainID;

				double min = 0;
				double max = 0;
				// When no range is set, MinValue and MaxValue stay DBNull and show as empty cells,
				// not as the zeros min and max start with.
				if (p.GetMinMaxRange(out min, out max))
				{
					dr[colMinValue] = min;
					dr[colMaxValue] = max;
				}

				dt.Rows.Add(dr);
			}
			defaultGrid.DataSource = dt;
			defaultGrid.ReadOnly = true;

			// A new table is built rather than clearing the old one, because defaultGrid is still
			// bound to it.
			dt = new DataTable();
			colUOMDomainID = dt.Columns.Add("UOMDomainID", typeof(System.String));
			colDigits = dt.Columns.Add("Digits", typeof(System.Int16));
			colDecimals = dt.Columns.Add("Decimals", typeof(System.Int16));
			colUOMSystem = dt.Columns.Add("UOMSystem", typeof(System.String));
			colMinValue = dt.Columns.Add("MinValue", typeof(System.Double));
			colMaxValue = dt.Columns.Add("MaxValue", typeof(System.Double));
			// Same layout as the default grid, built from the preference list.
			foreach(UnitOfMeasurePreference p in vr.UnitOfMeasurePreferences)
			{
				DataRow dr = dt.NewRow();
				dr[colUOMDomainID] = p.UnitOfMeasure.DomainID;
				dr[colDigits] = p.DecimalDigits;
				dr[colDecimals] = p.FractionalDigits;
				dr[colUOMSystem] = p.UnitOfMeasureSystem.DomainID;

				double min = 0;
				double max = 0;
				if (p.GetMinMaxRange(out min, out max))
				{
					dr[colMinValue] = min;
					dr[colMaxValue] = max;
				}

				dt.Rows.Add(dr);
			}
			// The default grid sets DataSource before ReadOnly and this grid does the reverse;
			// both end up read-only.
			preferenceGrid.ReadOnly = true;
			preferenceGrid.DataSource = dt;
		}

		private void SaveTextBoxes()
		{
			// Every number is converted before anything is written, so text that does not convert
			// throws FormatException or OverflowException and leaves the representation as it was.
			short digits = Convert.ToInt16(this.vrUOMSpecDigits.Text);
			short decimals = Convert.ToInt16(this.vrUOMSpecDecimals.Text);
			// Example: min "5" and max "" make noRange true, so minValue stays 0 and the typed 5
			// is dropped.
			bool noRange = this.vrUOMSpecMinValue.Text.Equals(string.Empty) || this.vrUOMSpecMaxValue.Text.Equals(string.Empty);
			double minValue = noRange ? 0 : Convert.ToDouble(this.vrUOMSpecMinValue.Text);
			double maxValue = noRange ? 0 : Convert.ToDouble(this.vrUOMSpecMaxValue.Text);
			_representation.Name = this.vrName.Text;
			_representation.Description = this.vrDescription.Text;
			_representation.Prefix = this.vrPrefix.Text;
			_representation.Postfix = this.vrPostfix.Text;
			// The combo box only offers "True" and "False". Convert.ToBoolean parses both, and
			// PopulateTextBoxes writes the same text back through bool.ToString.
			_representation.ThousandSeparator = Convert.ToBoolean(this.vrThousandSeparator.Text);
			// Unlike the parses above, anything thrown from this call on comes after Name,
			// Description, Prefix, Postfix and ThousandSeparator have already been assigned.
			_representation.SetUnitOfMeasureSpec(RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures[this.vrUOMSpec.Text], digits, decimals);
			// A range is stored only when both boxes hold text. If either one is empty, the whole
			// range is removed, so clearing just the minimum also drops the maximum.
			if (noRange)
			{
				_representation.RemoveMinMaxRange();
			}
			else
			{
				// No ordering check between minValue and maxValue is made here; any such check is
				// left to SetMinMaxRange.
				_representation.SetMinMaxRange(minValue, maxValue);
			}
		}

		private void PopulateTextBoxes()
		{
			this.vrName.Text = _representation.Name;
      // Shown only for reference, since the box is disabled and the value is never saved.
      this.vrTag.Text = _representation.DomainTag.ToString();
			this.vrDescription.Text = _representation.Description;
			this.vrPrefix.Text = _representation.Prefix;
			this.vrPostfix.Text = _representation.Postfix;
			this.vrThousandSeparator.Text = _representation.ThousandSeparator.ToString();

			UnitType unitType = _representation.UnitType;
			// The list is cleared first so that repeated loads don't pile up duplicate entries. It
			// is refilled with only the units of the representation's unit type.
			vrUOMSpec.Items.Clear();
			foreach(UnitOfMeasure uom in unitType.UnitOfMeasures)
			{
				vrUOMSpec.Items.Add(uom.DomainID);
			}
			UnitOfMeasure unit = null;
			short digits = 0;
			short decimals = 0;
			// The spec is read through out parameters; unit.DomainID is then used to select the
			// matching entry in the freshly filled list.
			_representation.GetUnitOfMeasureSpec(out unit, out digits, out decimals);
			// vrUOMSpec is a DropDownList, so setting Text selects the item with matching text.
			vrUOMSpec.Text = unit.DomainID;
			vrUOMSpecDigits.Text = digits.ToString();
			vrUOMSpecDecimals.Text = decimals.ToString();

			double doubleMin = 0;
			double doubleMax = 0;
			// When there is no range, both boxes are blanked, which SaveTextBoxes reads as
			// noRange. A load followed by a save therefore keeps the range absent.
			if(_representation.GetMinMaxRange(out doubleMin, out doubleMax))
			{
				this.vrUOMSpecMinValue.Text = doubleMin.ToString();
				this.vrUOMSpecMaxValue.Text = doubleMax.ToString();
			}
			else
			{
				this.vrUOMSpecMinValue.Text = string.Empty;
				this.vrUOMSpecMaxValue.Text = string.Empty;
			}
		}

		#region Event Handling

		private void defaultEdit_Click(object sender, System.EventArgs e)
		{
			// The edit window is shown modeless. It is handed this control as Caller, and
			// DefaultList picks which of the two lists it works on.
			EditPreference ep = new EditPreference();
			ep.DefaultList = true;
			ep.VariableRepresentation = _representation;
			ep.Caller = this;
			ep.Show();
		}

		private void preferenceEdit_Click(object sender, System.EventArgs e)
		{
			// Same setup as defaultEdit_Click except that DefaultList is false, so the window
			// works on the preference list.
			EditPreference ep = new EditPreference();
			ep.DefaultList = false;
			ep.VariableRepresentation = _representation;
			ep.Caller = this;
			ep.Show();
		}

		/// <summary>
		/// ArgumentException here also covers its subclasses, such as ArgumentNullException and
		/// ArgumentOutOfRangeException, and shows their own message.
		/// </summary>
		private void vrSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				SaveTextBoxes();
			}
			catch(FormatException)
			{
				MessageBox.Show("Digits, decimals, minimum value and maximum value must be numbers, make change then try again");
				// Returning before Populate leaves the user's typed text in place so it can be
				// corrected.
				return;
			}
			catch(OverflowException)
			{
				MessageBox.Show("Digits, decimals, minimum value and maximum value must be in range, make change then try again");
				return;
			}
			catch(ArgumentException ex)
			{
				MessageBox.Show(ex.Message);
				return;
			}
			// After saving, everything is reloaded from the representation so the text boxes and
			// both grids show what was actually stored.
			Populate(_representation);
		}

		private void vrExit_Click(object sender, System.EventArgs e)
		{
			// Reload refreshes only the text boxes from the representation, throwing away unsaved
			// edits. The grids are left as they were.
			PopulateTextBoxes();
		}

		private void vrRemoveMinMax_Click(object sender, System.EventArgs e)
		{
			// The range is removed from the representation right away, without waiting for Save.
			_representation.RemoveMinMaxRange();
			// The boxes are cleared too, so a later Save also sees noRange and does not put the
			// range back.
			this.vrUOMSpecMinValue.Text = string.Empty;
			this.vrUOMSpecMaxValue.Text = string.Empty;
		}

		#endregion
	}
}
