/*
 * Shows one grid row for each shapefile to convert and turns every row that has a template into a
 * prescription. Adding a file reads its dBase column names into the row's Rx column list. A
 * template reaches a row in one of two ways: through EditForm, which leaves it in
 * Program.TemplateRow, or by picking a name in the template cell, which re-reads the template list
 * file. SetTemplate copies the template into the visible cells and keeps the DataRow in the row's
 * Tag. ConvertRows reads only that Tag, and Program.TemplateRow and Program.TemplateName are state
 * shared with the edit form.
 */
namespace RallaRia.PridaLio
{
	using System;
	using System.Data;
	using System.IO;
	using System.Windows.Forms;
	using RallaRia.EIC.Models.RCD;
	using RallaRia.EIC.Models.RCD.Enums;
	using RallaRia.EIC.ModelsImpl.Factories;
	using RallaRia.EIC.SpatialTools.GIS;

	/// <summary>
	/// Lists the shapefiles to convert with their template settings, and converts them into
	/// prescriptions on a card.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGridView _grid;
		private System.Windows.Forms.DataGridViewTextBoxColumn chShapeFile;
		private System.Windows.Forms.DataGridViewComboBoxColumn chTemplateName;
		/// <summary>
		/// This combo offers the field names of the shapefile's dBase file.
		/// </summary>
		private System.Windows.Forms.DataGridViewComboBoxColumn chRxColumnList;
		/// <summary>
		/// This hidden column holds the template's RxColumn next to the visible list.
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn chRxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn chPrescriptionType;
		private System.Windows.Forms.DataGridViewTextBoxColumn chUnits;
		private System.Windows.Forms.DataGridViewTextBoxColumn chDefaultRate;
		private System.Windows.Forms.DataGridViewTextBoxColumn chLossOfGPSRate;
		private System.Windows.Forms.FlowLayoutPanel _buttonPanel;
		private System.Windows.Forms.Button _addButton;
		private System.Windows.Forms.Button _editButton;
		private System.Windows.Forms.Button _convertButton;
		private System.Windows.Forms.Button _aboutButton;
		private System.Windows.Forms.OpenFileDialog _openFileDialog;
		private System.Windows.Forms.FolderBrowserDialog _folderBrowserDialog;

		/// <summary>
		/// Initializes a new instance of the MainForm class.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Adds a row for the shapefile, with the columns of its dBase file in the Rx column list.
		/// </summary>
		public void AddShapeFile(string fileName)
		{
			// The dBase file is looked for beside the shapefile under the same name, so field.shp
			// is read through field.dbf.
			DbaseFile dbaseFile = new DbaseFile(Path.ChangeExtension(fileName, ".dbf"));
			// Rows.Add() returns the index of the new row, which is used here to fetch that row.
			DataGridViewRow row = _grid.Rows[_grid.Rows.Add()];
			foreach (DbaseFieldDescriptor column in dbaseFile.DbaseFieldColumns)
			{
				((DataGridViewComboBoxCell)row.Cells["chRxColumnList"]).Items.Add(column.FieldName);
			}
			// The file is closed once the field names have been copied into the cell.
			dbaseFile.Close();

			// The edit form reads every cell with ToString, so none may stay null.
			row.Cells["chShapeFile"].Value = fileName;
			row.Cells["chTemplateName"].Value = row.Cells["chRxColumn"].Value = row.Cells["chPrescriptionType"].Value = string.Empty;
			row.Cells["chUnits"].Value = row.Cells["chDefaultRate"].Value = row.Cells["chLossOfGPSRate"].Value = string.Empty;
		}

		/// <summary>
		/// Shows the template row built by the edit form in the grid row, and keeps it for the
		/// conversion.
		/// </summary>
		public void SetTemplate(DataGridViewRow row, DataRow template)
		{
			// A template cell may show only a name it offers; opening it offers the whole list anew.
			DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)row.Cells["chTemplateName"];
			// Adding the name only when it is missing keeps the cell's item list free of
			// duplicates.
			if (!cell.Items.Contains(Program.TemplateName))
			{
				cell.Items.Add(Program.TemplateName);
			}
			row.Cells["chTemplateName"].Value = Program.TemplateName;
			// Chained assignment puts RxColumn in both the hidden cell and the visible list cell.
			// A template without one of these columns makes the DataRow indexer throw
			// ArgumentException.
			row.Cells["chRxColumn"].Value = row.Cells["chRxColumnList"].Value = template["RxColumn"];
			row.Cells["chPrescriptionType"].Value = template["PrescriptionType"];
			row.Cells["chUnits"].Value = template["Units"];
			row.Cells["chDefaultRate"].Value = template["DefaultRate"];
			row.Cells["chLossOfGPSRate"].Value = template["LossOfGPSRate"];
			// The Tag is the only thing ConvertRows reads, so a row converts only after this
			// method has run for it.
			row.Tag = template;
		}

		/// <summary>
		/// Offers in the row's template cell the names in the template list as the file holds them
		/// now, and returns the list.
		/// </summary>
		private DataTable ListTemplates(DataGridViewRow row)
		{
			DataSet templateList = new DataSet("TemplateList");
			// The file is read again on every call, with its inline schema, so the cell always
			// offers the names the file holds at that moment.
			templateList.ReadXml(Program.TemplateListPath, XmlReadMode.ReadSchema);
			DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)row.Cells["chTemplateName"];
			cell.Items.Clear();
			foreach (DataRow template in templateList.Tables["Template"].Rows)
			{
				// The column is named Templatename, with a lower-case n, both here and in the
				// filter of _grid_CellEndEdit.
				cell.Items.Add(template["Templatename"]);
			}
			return templateList.Tables["Template"];
		}

		/// <summary>
		/// Converts the shapefile of every row with a template into a prescription on the card.
		/// </summary>
		public void ConvertRows(string cardPath)
		{
			// One converter serves every row. It writes into the RCD folder under the chosen path
			// and gets a new Guid on each conversion.
			IRxConverter converter = GS2ModelFactory.Create(Path.Combine(cardPath, "RCD"), Guid.NewGuid()).CreateRxConverter();
			foreach (DataGridViewRow row in _grid.Rows)
			{
				// Rows that never had a template have no DataRow in Tag and are skipped.
				DataRow template = row.Tag as DataRow;
				if (template != null)
				{
					string fileName = (string)row.Cells["chShapeFile"].Value;
					// Conversion uses the template's Category and UOM, not the type and units
					// shown in the grid. The rates are parsed with double.Parse in the current
					// culture, so a text that is not a number throws, and rows after it are not
					// converted.
					converter.Convert(Path.GetDirectoryName(fileName), Path.GetFileName(fileName), GetPrescriptionType((string)template["Category"]),
						(string)template["RxColumn"], double.Parse((string)template["LossOfGPSRate"]), double.Parse((string)template["DefaultRate"]), (string)template["UOM"]);
				}
			}
		}

		/// <summary>
		/// The prescription type of a product category (Program.CurrentCategory).
		/// </summary>
		private static PrescriptionType GetPrescriptionType(string category)
		{
			// The two volume categories share one type, and any other category, including an
			// unknown one, falls to ApplicationByMass.
			switch (category)
			{
				case "ChemicalVolume":
				case "FertilizerVolume":
					return PrescriptionType.ApplicationByVolume;
				case "SeedingMass":
					return PrescriptionType.SeedingByMass;
				case "SeedingCount":
					return PrescriptionType.SeedingByRate;
				default:
					return PrescriptionType.ApplicationByMass;
			}
		}

		#region Event Handlers

		private void _addButton_Click(object sender, EventArgs e)
		{
			if (_openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				// The dialog allows multiple selection, so each chosen file gets its own row.
				foreach (string fileName in _openFileDialog.FileNames)
				{
					AddShapeFile(fileName);
				}
			}
		}

		private void _editButton_Click(object sender, EventArgs e)
		{
			// CurrentRow is null when the grid has no rows.
			if (_grid.CurrentRow != null)
			{
				using (EditForm editForm = new EditForm(this, _grid.CurrentRow))
				{
					if (editForm.ShowDialog(this) == DialogResult.OK)
					{
						// The edit form leaves its result in Program.TemplateRow, and that result
						// is used only when the user confirms with OK.
						SetTemplate(_grid.CurrentRow, Program.TemplateRow);
					}
				}
			}
		}

		private void _grid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			// Only the template cell is edited.
			e.Cancel = e.ColumnIndex != chTemplateName.Index;
			// Reloading the list before the combo opens means it offers the names currently in the
			// file.
			if (!e.Cancel)
			{
				ListTemplates(_grid.Rows[e.RowIndex]);
			}
		}

		private void _grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			// The picked template is handed over as Done in the edit form hands over its row.
			DataGridViewRow row = _grid.Rows[e.RowIndex];
			// Single quotes are doubled for the Select filter, so O'Neil becomes 'O''Neil'.
			// Convert.ToString turns a null cell value into an empty string.
			DataRow[] templates = ListTemplates(row).Select("Templatename='" + Convert.ToString(row.Cells["chTemplateName"].Value).Replace("'", "''") + "'");
			// When no template matches, the row and the shared Program state stay unchanged.
			if (templates.Length > 0)
			{
				// The picked template is set into Program exactly as the edit form leaves it, so
				// both ways of choosing one end in the same state.
				Program.TemplateRow = templates[0];
				Program.TemplateName = (string)templates[0]["Templatename"];
				SetTemplate(row, Program.TemplateRow);
			}
		}

		private void _convertButton_Click(object sender, EventArgs e)
		{
			if (_folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
			{
				try
				{
					// Any exception from any row ends up in the message box. Rows before the
					// failing row have already been converted by then.
					ConvertRows(_folderBrowserDialog.SelectedPath);
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message, Strings.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void _aboutButton_Click(object sender, EventArgs e)
		{
			using (AboutForm aboutForm = new AboutForm())
			{
				aboutForm.ShowDialog(this);
			}
		}

		#endregion

		/// <summary>
		/// Form design code.
		/// </summary>
		private void InitializeComponent()
		{
			this._grid = new System.Windows.Forms.DataGridView();
			this.chShapeFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.chTemplateName = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.chRxColumnList = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.chRxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.chPrescriptionType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.chUnits = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.chDefaultRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.chLossOfGPSRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._buttonPanel = new System.Windows.Forms.FlowLayoutPanel();
			this._addButton = new System.Windows.Forms.Button();
			this._editButton = new System.Windows.Forms.Button();
			this._convertButton = new System.Windows.Forms.Button();
			this._aboutButton = new System.Windows.Forms.Button();
			this._openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this._folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
			this._buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _grid
			// 
			this._grid.AllowUserToAddRows = false;
			this._grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.chShapeFile, this.chTemplateName, this.chRxColumnList, this.chRxColumn,
				this.chPrescriptionType, this.chUnits, this.chDefaultRate, this.chLossOfGPSRate});
			this._grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._grid.MultiSelect = false;
			this._grid.Name = "_grid";
			this._grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._grid.TabIndex = 1;
			this._grid.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this._grid_CellBeginEdit);
			this._grid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this._grid_CellEndEdit);
			this.chShapeFile.HeaderText = "Shapefile";
			this.chShapeFile.Name = "chShapeFile";
			this.chShapeFile.Width = 200;
			this.chTemplateName.HeaderText = "Template";
			this.chTemplateName.Name = "chTemplateName";
			this.chRxColumnList.HeaderText = "Rx Column";
			this.chRxColumnList.Name = "chRxColumnList";
			this.chRxColumn.Name = "chRxColumn";
			this.chRxColumn.Visible = false;
			this.chPrescriptionType.HeaderText = "Prescription Type";
			this.chPrescriptionType.Name = "chPrescriptionType";
			this.chPrescriptionType.Width = 130;
			this.chUnits.HeaderText = "Units";
			this.chUnits.Name = "chUnits";
			this.chDefaultRate.HeaderText = "Out of field rate";
			this.chDefaultRate.Name = "chDefaultRate";
			this.chLossOfGPSRate.HeaderText = "Loss of GPS rate";
			this.chLossOfGPSRate.Name = "chLossOfGPSRate";
			// 
			// _buttonPanel
			// 
			this._buttonPanel.AutoSize = true;
			this._buttonPanel.Controls.Add(this._addButton);
			this._buttonPanel.Controls.Add(this._editButton);
			this._buttonPanel.Controls.Add(this._convertButton);
			this._buttonPanel.Controls.Add(this._aboutButton);
			this._buttonPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._buttonPanel.Name = "_buttonPanel";
			this._buttonPanel.TabIndex = 0;
			this._addButton.Name = "_addButton";
			this._addButton.Text = "&Add...";
			this._addButton.Click += new System.EventHandler(this._addButton_Click);
			this._editButton.Name = "_editButton";
			this._editButton.Text = "&Edit...";
			this._editButton.Click += new System.EventHandler(this._editButton_Click);
			this._convertButton.Name = "_convertButton";
			this._convertButton.Text = "&Convert...";
			this._convertButton.Click += new System.EventHandler(this._convertButton_Click);
			this._aboutButton.Name = "_aboutButton";
			this._aboutButton.Text = "A&bout";
			this._aboutButton.Click += new System.EventHandler(this._aboutButton_Click);
			// 
			// _openFileDialog
			// 
			this._openFileDialog.Filter = "Shapefiles (*.shp)|*.shp";
			this._openFileDialog.Multiselect = true;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(900, 300);
			this.Controls.Add(this._grid);
			this.Controls.Add(this._buttonPanel);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "TELVOVIO Rx Converter";
			((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
			this._buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
} // namespace RallaRia.PridaLio
