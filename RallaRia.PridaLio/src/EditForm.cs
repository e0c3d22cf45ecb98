/*
 * Edits one template taken from a grid row. The constructor sets up the Rx column control
 * according to whether the caller is a MainForm, reads the template list from
 * Program.TemplateListPath with its schema, and clears Program.TemplateRow and
 * Program.TemplateName. It then fills the prescription types and copies the row's cells into the
 * controls. Choosing a prescription type sets Program.CurrentCategory and rebuilds the units list,
 * and choosing a unit sets Program.CurrentUnitOfMeasure and enables the rate boxes. Done runs
 * ValidateRow, builds a DataRow from the controls and those Program values, and hands it to the
 * caller through Program.TemplateRow, saving it to the list only for a MainForm caller.
 */
namespace RallaRia.PridaLio
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using RallaRia.PridaLio.Properties;
	using RallaRia.UnitSystem;
	using RallaRia.RepresentationSystem;
	
	/// <summary>
	/// Provides edit functionality for these template entries.
	/// </summary>
	public class EditForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox _templateNameTextBox;
		private System.Windows.Forms.Button _cancelButton;
		private System.Windows.Forms.Button _okButton;
		private System.Windows.Forms.GroupBox _ratesGroupBox;
		private System.Windows.Forms.Label _lossOfGPSRateLabel;
		private System.Windows.Forms.TextBox _lossOfGPSRateTextBox;
		private System.Windows.Forms.Label _defaultRateLabel;
		private System.Windows.Forms.ComboBox _unitsComboBox;
		private System.Windows.Forms.Label _unitsLabel;
		private System.Windows.Forms.TextBox _defaultRateTextBox;
		private System.Windows.Forms.GroupBox _productGroupBox;
		private System.Windows.Forms.ComboBox _rxColumnNameComboBox;
		private System.Windows.Forms.Label _rxColumnLabel;
		private System.Windows.Forms.ComboBox _prescriptionTypeComboBox;
		private System.Windows.Forms.Label _prescriptionTypeLabel;
		private System.Windows.Forms.Label _symbol2;
		private System.Windows.Forms.Label _symbol1;
		private System.Windows.Forms.Label _requireFieldLabel;
		private System.Windows.Forms.TextBox _rxColumnTextbox;
		private System.Windows.Forms.Label _disclaimerLabel;
		private System.Windows.Forms.RadioButton _englishUnitsRadioButtton;
		private System.Windows.Forms.RadioButton _metricUnitsRadioButton;
		private System.Windows.Forms.GroupBox _unitsGroupBox;
		private System.Windows.Forms.GroupBox _templateNameGroupBox;
		
		/// <summary>
		/// The template data.
		/// </summary>
		private readonly DataSet _templateDataSet = new DataSet("TemplateList");

		/// <summary>
		/// The object that invoked this form.
		/// </summary>
		private readonly object _sender;

		/// <summary>
		/// The TemplateRow that you wish to edit.
		/// </summary>
		private readonly DataGridViewRow _templateRow;

		/// <summary>
		/// Initializes a new instance of the EditForm class.
		/// </summary>
		public EditForm(object sender, DataGridViewRow templateRow)
		{
			// The InitializeComponent() call is required for Windows Forms designer support.
			InitializeComponent();
			// Set after InitializeComponent so the resource text replaces the designer's "Edit"
			// title.
			this.Text = Strings.EditFormText;
			
			// Store the sender.
			_sender = sender;
			
			// PopulateGridViewData reads this row's cells by name (chTemplateName,
			// chPrescriptionType, chRxColumn, chUnits, chDefaultRate, chLossOfGPSRate), so the row
			// must have those columns with non-null values.
			_templateRow = templateRow;
			
			// Set the Disclaimer Label Text
			_disclaimerLabel.Text = Strings.EditingDisclaimer;

			// Modifications for MainForm editing.
			if (_sender is MainForm)
			{
				// Load the Rx Column List.
				this._rxColumnNameComboBox.Items.Add("(Select)");
				// The cast requires chRxColumnList to be a DataGridViewComboBoxCell whose items
				// are strings; anything else throws here.
				foreach (string item in ((DataGridViewComboBoxCell)templateRow.Cells["chRxColumnList"]).Items)
				{
					this._rxColumnNameComboBox.Items.Add(item);
				}
				// Index 0 is the "(Select)" placeholder, which ValidateRow refuses, so the user
				// must pick a real column unless PopulateGridViewData selects one.
				this._rxColumnNameComboBox.SelectedIndex = 0;
				
				// Only enable Rx Columns.
				this._rxColumnNameComboBox.Visible = true;
				this._rxColumnTextbox.Visible = false;
				// The leading "*" marks the field as required, matching the "* Required Fields"
				// legend; the read-only variant below drops it.
				this._rxColumnLabel.Text = "* Rx Column";
				
				// Enable Template Name and change text.
				this._templateNameTextBox.ReadOnly = false;
			}
			else
			{
				// Disable the Rx Column.
				this._rxColumnNameComboBox.Visible = false;
				
				// Enable the ReadOnlyRx Column.
				this._rxColumnTextbox.Visible = true;
				// The read-only text box takes the hidden combo box's position so the layout does
				// not show a gap.
				this._rxColumnTextbox.Location = this._rxColumnNameComboBox.Location;
				this._rxColumnLabel.Text = "Rx Column";
				
				// Change Template Name label and disable.
				this._templateNameTextBox.ReadOnly = true;
			}
			
			// Populate old data.
			this._templateDataSet.ReadXml(Program.TemplateListPath, XmlReadMode.ReadSchema);
			
			// null out the template row.
			Program.TemplateRow = null;
			// Clearing these means a cancelled dialog leaves the caller with no row and no name;
			// only _okButton_Click sets them again.
			Program.TemplateName = string.Empty;
			
			// Populate gridview data.
			PopulatePrescriptionTypes();
			// Order matters: the prescription list must exist before PopulateGridViewData can
			// select the stored type, and that selection fires the handler that fills the units
			// list the stored unit is then chosen from.
			PopulateGridViewData();
		}
	
		#region Event Handlers
		
		/// <summary>
		/// Event handler for CancelButton click event changes the DialogResult to Cancel.
		/// </summary>
		/// <param name="sender">The object that invokes this event.</param>
		/// <param name="e">The arguments for Cancel Button's click event.</param>
		private void _cancelButton_Click(object sender, System.EventArgs e)
		{
			// Set Dialog result to cancel.
			this.DialogResult = DialogResult.Cancel;
		}
		
		/// <summary>
		/// Event handler for OKButton click event changes the DialogResult to OK and save the data to TemplateRow.
		/// </summary>
		/// <param name="sender">The object that invokes this event.</param>
		/// <param name="e">The arguments for OK Button's click event.</param>
		private void _okButton_Click(object sender, System.EventArgs e)
		{
			// Validate the settings.
			if (ValidateRow())
			{
				// Create new Row.
				DataRow dataRow = this._templateDataSet.Tables["Template"].NewRow();
			
				// Column names must match the schema read from the XML file; "Templatename" is
				// also the column ValidateRow filters on.
				dataRow["Templatename"] = this._templateNameTextBox.Text;
				// The Rx column comes from whichever control the constructor made visible for this
				// caller.
				if (_sender is MainForm)
				{
					dataRow["RxColumn"] = this._rxColumnNameComboBox.Text;
				}
				else
				{
					dataRow["RxColumn"] = this._rxColumnTextbox.Text;
				}

				dataRow["PrescriptionType"] = this._prescriptionTypeComboBox.Text;
				// Units stores the combo box's displayed text for the selected unit, while UOM and
				// UOMLabel below store its ID and label.
				dataRow["Units"] = this._unitsComboBox.Text;
				dataRow["DefaultRate"] = this._defaultRateTextBox.Text;
				dataRow["LossOfGPSRate"] = this._lossOfGPSRateTextBox.Text;
				// Category and unit come from Program state set by the selection handlers, not
				// from the controls; ValidateRow's units check ensures a unit was selected.
				dataRow["Category"] = Program.CurrentCategory;
				dataRow["UOM"] = Program.CurrentUnitOfMeasure.DomainID;
				dataRow["UOMLabel"] = Program.CurrentUnitOfMeasure.Label;
			
				// Store the DataRow to the global vairaible.
				Program.TemplateRow = dataRow;
			
				// Save the template to the list when editing from the main form.
				if (_sender is MainForm && this._templateNameTextBox.Text != string.Empty)
				{
					// Only here does the row join the table; for other callers it stays detached
					// and reaches them only through Program.TemplateRow. If the user confirmed an
					// overwrite, ValidateRow already removed the old row with this name.
					this._templateDataSet.Tables["Template"].Rows.Add(dataRow);
					// Rewrites the whole file with its schema, so the next ReadXml in a new
					// EditForm sees this row.
					this._templateDataSet.WriteXml(Program.TemplateListPath, XmlWriteMode.WriteSchema);
					// TemplateName is set only when the template was saved to the list; otherwise
					// it stays empty.
					Program.TemplateName = this._templateNameTextBox.Text;
				}
				
				// Set the DialogResult
				this.DialogResult = DialogResult.OK;
			}
		}
		
		/// <summary>
		/// Event handler for prescription type combobox index changed event.
		/// </summary>
		/// <param name="sender">The object that invokes this event.</param>
		/// <param name="e">The arguments for prescription type comboox index changed event.</param>
		private void _prescriptionTypeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Reset everything.
			Program.CurrentCategory = string.Empty;
			
			// Choosing "(Select)" leaves the category empty and does not rebuild the units list.
			if (this._prescriptionTypeComboBox.Text != "(Select)")
			{
				// Get the selected product.
				if (this._prescriptionTypeComboBox.Text == "Chemical by weight")
				{
					// Each display string maps to one category key; a string not in this chain
					// leaves the category empty but still rebuilds the units.
					Program.CurrentCategory = "ChemicalMass";
				}
				else if (this._prescriptionTypeComboBox.Text == "Chemical by volume")
				{
					Program.CurrentCategory = "ChemicalVolume";
				}
				else if (this._prescriptionTypeComboBox.Text == "Fertilizer by weight")
				{
					Program.CurrentCategory = "FertilizerMass";
				}
				else if (this._prescriptionTypeComboBox.Text == "Fertilizer by volume")
				{
					Program.CurrentCategory = "FertilizerVolume";
				}
				else if (this._prescriptionTypeComboBox.Text == "Seeding by weight")
				{
					Program.CurrentCategory = "SeedingMass";
				}
				else if (this._prescriptionTypeComboBox.Text == "Seeding by seed count")
				{
					Program.CurrentCategory = "SeedingCount";
				}
				
				// PopulateUnits resets units to "(Select)", which fires the units handler and
				// clears both rate boxes, so any change of prescription type discards entered
				// rates.
				PopulateUnits();
			}
		}
		
		/// <summary>
		/// Event handler for units combobox slectedchanged event.
		/// </summary>
		/// <param name="sender">The object that invokes this event.</param>
		/// <param name="e">The arguments for units comboox selectedchanged event.</param>
		private void _unitsComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 right after the list is cleared; both that and the placeholder
			// go to the reset branch.
			if (this._unitsComboBox.Text != "(Select)" && this._unitsComboBox.SelectedIndex != -1)
			{
				// Every item after "(Select)" is a UnitOfMeasure added by PopulateUnits.
				Program.CurrentUnitOfMeasure = this._unitsComboBox.SelectedItem as RallaRia.UnitSystem.UnitOfMeasure;
				_symbol1.Text = _symbol2.Text = Program.CurrentUnitOfMeasure.Label;
				_defaultRateTextBox.Enabled = _lossOfGPSRateTextBox.Enabled = true;

				// "0.0" is filled in only when a box is empty, so rates loaded from the row or
				// typed earlier are kept.
				if (_defaultRateTextBox.Text == string.Empty)
				{
					_defaultRateTextBox.Text = "0.0";
				}

				if (_lossOfGPSRateTextBox.Text == string.Empty)
				{
					_lossOfGPSRateTextBox.Text = "0.0";
				}
			}
			else
			{
				// Going back to "(Select)" clears the unit, disables the rate boxes and erases
				// their text.
				Program.CurrentUnitOfMeasure = null;
				_defaultRateTextBox.Enabled = _lossOfGPSRateTextBox.Enabled = false;
				_defaultRateTextBox.Text = _lossOfGPSRateTextBox.Text = string.Empty;
				_symbol1.Text = _symbol2.Text = string.Empty;
			}
		}
		
		/// <summary>
		/// Event handler for units radio buttons checked changed event.
		/// </summary>
		/// <param name="sender">The object that invokes this event.</param>
		/// <param name="e">The arguments for units radio buttons checkedchanged event.</param>
		private void UnitsRadioButtton_CheckedChanged(object sender, System.EventArgs e)
		{
			// Switching systems fires this for both radio buttons, so the list is rebuilt twice;
			// each rebuild resets the unit to "(Select)" and clears the rates.
			PopulateUnits();
		}
		
		#endregion
		
		/// <summary>
		/// Populate the controls on the form with data from the selected row.
		/// </summary>
		private void PopulateGridViewData()
		{
			_templateNameTextBox.Text = _templateRow.Cells["chTemplateName"].Value.ToString();
			// Select the prescription type in the combo box.
			this._prescriptionTypeComboBox.SelectedIndex = _prescriptionTypeComboBox.FindString(this._templateRow.Cells["chPrescriptionType"].Value.ToString());
			
			// Populate the Rx Column
			if (_sender is MainForm)
			{
				// FindString matches the first item that starts with the text, ignoring case; with
				// no match it returns -1, leaving no selection, which ValidateRow reports.
				this._rxColumnNameComboBox.SelectedIndex = _rxColumnNameComboBox.FindString(this._templateRow.Cells["chRxColumn"].Value.ToString());
			}
			else 
			{
				this._rxColumnTextbox.Text = this._templateRow.Cells["chRxColumn"].Value.ToString();
			}

			// Select the radio button if English or metric.
			string unitLabel = this._templateRow.Cells["chUnits"].Value.ToString();
			
			// With no stored unit, the English default stays checked, units stay at "(Select)" and
			// the rate boxes stay disabled.
			if (unitLabel != string.Empty)
			{
				UnitOfMeasureSystem uom;
				UnitOfMeasure unit = Program.GetUnitOfMeasure(unitLabel, out uom);
				// Checking a radio button fires CheckedChanged, which rebuilds the units list for
				// that system before the unit is searched; if English is already checked nothing
				// fires and the existing list is used.
				if (uom.Name == "English")
				{
					this._englishUnitsRadioButtton.Checked = true;
				}
				else if (uom.Name == "Metric")
				{
					this._metricUnitsRadioButton.Checked = true;
				}
				
				// Select the units.
				this._unitsComboBox.SelectedIndex = this._unitsComboBox.FindString(unit.Name);
			}
			
			// Select the Default and the LossOfGPS rates.
			this._defaultRateTextBox.Text = _templateRow.Cells["chDefaultRate"].Value.ToString();
			// Rates are written last because selecting the prescription type and the unit runs
			// handlers that clear or default these boxes.
			this._lossOfGPSRateTextBox.Text = _templateRow.Cells["chLossOfGPSRate"].Value.ToString();
		}
		
		/// <summary>
		/// Validate prescription, Rx Column, units, rates, and template name before saving the data.
		/// </summary>
		/// <returns>True if everything goes well. False otherwise.</returns>
		private bool ValidateRow()
		{
			// Each later check runs only while returnValue is still true, so the user sees at most
			// one error and focus goes to the first invalid control.
			bool returnValue = true;

			if (this._prescriptionTypeComboBox.Text == "(Select)")
			{
				System.Windows.Forms.MessageBox.Show(this, Strings.PrescriptionTypeNotSelected, Strings.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				returnValue = false;
				this._prescriptionTypeComboBox.Focus();
			}
			
			// In the non-MainForm layout the hidden combo box has no items, so neither condition
			// can hold and the Rx column is never checked there.
			if (returnValue && (this._rxColumnNameComboBox.Text == "(Select)" || (_sender is MainForm && this._rxColumnNameComboBox.SelectedIndex == -1)))
			{
				System.Windows.Forms.MessageBox.Show(this, Strings.RxColumnNotSelected, Strings.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				returnValue = false;
				this._rxColumnNameComboBox.Focus();
			}
			
			if (returnValue && (this._unitsComboBox.Text == "(Select)" || this._unitsComboBox.SelectedIndex == -1))
			{
				System.Windows.Forms.MessageBox.Show(this, Strings.UnitsNotSelected, Strings.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				returnValue = false;
				this._unitsComboBox.Focus();
			}
			
			if (returnValue && this._lossOfGPSRateTextBox.Text == string.Empty)
			{
				System.Windows.Forms.MessageBox.Show(this, Strings.GPSLossRateEmpty, Strings.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				returnValue = false;
				this._lossOfGPSRateTextBox.Focus();
			}
				
			float lossOfGPSRate;
			// Only the success of the parse matters; the parsed value is not used.
			if (returnValue && !float.TryParse(this._lossOfGPSRateTextBox.Text, out lossOfGPSRate))
			{
				System.Windows.Forms.MessageBox.Show(this, Strings.GPSLossRateNotNumeric, Strings.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				returnValue = false;
				this._lossOfGPSRateTextBox.Focus();
			}
			
			// double.Parse cannot fail after the float parse above succeeded on the same text.
			// Zero passes; "-1.5" is rejected.
			if (returnValue && double.Parse(this._lossOfGPSRateTextBox.Text) < 0)
			{
				System.Windows.Forms.MessageBox.Show(this, String.Format(Strings.NotPositiveNumber, "Loss of GPS rate"), Strings.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				returnValue = false;
				this._lossOfGPSRateTextBox.Focus();
			}
			
			if (returnValue && this._defaultRateTextBox.Text == string.Empty)
			{
				System.Windows.Forms.MessageBox.Show(this, Strings.DefaultRateEmpty, Strings.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				returnValue = false;
				this._defaultRateTextBox.Focus();
			}
				
			float defaultRate;
			if (returnValue && !float.TryParse(this._defaultRateTextBox.Text, out defaultRate))
			{
				System.Windows.Forms.MessageBox.Show(this, Strings.DefaultRateNotNumeric, Strings.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				returnValue = false;
				this._defaultRateTextBox.Focus();
			}

			if (returnValue && double.Parse(this._defaultRateTextBox.Text) < 0)
			{
				// The default rate box is labelled "Out of field rate" on the form, so the message
				// uses that name.
				System.Windows.Forms.MessageBox.Show(this, String.Format(Strings.NotPositiveNumber, "Out of Field rate"), Strings.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				returnValue = false;
				this._defaultRateTextBox.Focus();
			}

			// Check for an existing template of the same name only when editing from the main form.
			if (returnValue && _sender is MainForm)
			{
				// Single quotes are doubled for the DataTable filter syntax, e.g. Bob's mix
				// becomes Templatename='Bob''s mix'.
				string templateNameFilter = "Templatename='" + this._templateNameTextBox.Text.Replace("'", "''") + "'";
				if (this._templateDataSet.Tables["Template"].Select(templateNameFilter).Length == 0)
				{
					returnValue = true;	
				}
				else
				{
					// Yes removes the existing row from the in-memory table only; the file is
					// rewritten when _okButton_Click adds the new row.
					DialogResult result = MessageBox.Show(this, Strings.ConfirmOverWrite, Strings.MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				
					if (result == DialogResult.Yes)
					{
						DataRow[] dataRow = this._templateDataSet.Tables["Template"].Select(templateNameFilter);
						// Only the first matching row is removed; any other row with the same name
						// stays.
						this._templateDataSet.Tables["Template"].Rows.Remove(dataRow[0]);
											
						returnValue = true;
					}
					else if (result == DialogResult.No)
					{
						// No keeps the form open with focus on the name so the user can rename.
						returnValue = false;
						this._templateNameTextBox.Focus();
					}
				}
			}

			return returnValue;
		}
		
		/// <summary>
		/// Populate prescription types.
		/// </summary>
		private void PopulatePrescriptionTypes()
		{
			// Clearing sets the index to -1, so selecting "(Select)" raises SelectedIndexChanged,
			// which empties the category without building units.
			this._prescriptionTypeComboBox.Items.Clear();
			this._prescriptionTypeComboBox.Items.Add("(Select)");
			this._prescriptionTypeComboBox.SelectedIndex = 0;

			// These strings must match those compared in
			// _prescriptionTypeComboBox_SelectedIndexChanged, and stored PrescriptionType values
			// are looked up against them with FindString.
			this._prescriptionTypeComboBox.Items.Add("Chemical by weight");
			this._prescriptionTypeComboBox.Items.Add("Chemical by volume");
			this._prescriptionTypeComboBox.Items.Add("Fertilizer by weight");
			this._prescriptionTypeComboBox.Items.Add("Fertilizer by volume");
			this._prescriptionTypeComboBox.Items.Add("Seeding by weight");
			this._prescriptionTypeComboBox.Items.Add("Seeding by seed count");
		}
		
		/// <summary>
		/// Populate the units based on the category selected.
		/// </summary>
		private void PopulateUnits()
		{
			// Populate units
			this._unitsComboBox.Items.Clear();
			this._unitsComboBox.Items.Add("(Select)");
			// Selecting the placeholder fires the units handler, which clears
			// Program.CurrentUnitOfMeasure and the rate boxes.
			this._unitsComboBox.SelectedIndex = 0;
			
			// Get the UOM system.
			string uomSystem;
			// Only the two radio buttons decide the system: Metric when checked, otherwise
			// English, the designer's default.
			if (this._metricUnitsRadioButton.Checked)
			{
				uomSystem = "umsMetric";
			}
			else
			{
				uomSystem = "umsEnglish";
			}
						
			// The list depends on this system and Program.CurrentRepresentation;
			// Program.CurrentCategory is not read here.
			UnitOfMeasureSystem uoms =
				UnitSystemManager.Instance.UnitOfMeasureSystems[uomSystem];

			// Add the default Units
			if (Program.CurrentRepresentation != null)
			{

				// The representation's default unit for the system is listed first. When
				// Program.CurrentRepresentation is null, only "(Select)" is listed, so ValidateRow
				// refuses every save.
				UnitOfMeasurePreference uomDefaults = 
					Program.CurrentRepresentation.UnitOfMeasureDefaults[uoms];
				this._unitsComboBox.Items.Add(uomDefaults.UnitOfMeasure);

				// Add the current preferences
				Hashtable table = Program.CurrentRepresentation.UnitOfMeasurePreferences[uoms];
				// A null or empty preferences table adds nothing after the default unit.
				if (table != null && table.Count > 0)
				{
					foreach (DictionaryEntry entry in table)
					{
						// Entries whose value is not a UnitOfMeasurePreference are skipped.
						UnitOfMeasurePreference pref = entry.Value as UnitOfMeasurePreference;
						if (pref != null)
						{
							this._unitsComboBox.Items.Add(pref.UnitOfMeasure);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on explicit disposal, when disposing is true.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Form design generated code.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditForm));
			this._templateNameTextBox = new System.Windows.Forms.TextBox();
			this._ratesGroupBox = new System.Windows.Forms.GroupBox();
			this._symbol2 = new System.Windows.Forms.Label();
			this._symbol1 = new System.Windows.Forms.Label();
			this._lossOfGPSRateLabel = new System.Windows.Forms.Label();
			this._lossOfGPSRateTextBox = new System.Windows.Forms.TextBox();
			this._defaultRateLabel = new System.Windows.Forms.Label();
			this._defaultRateTextBox = new System.Windows.Forms.TextBox();
			this._unitsComboBox = new System.Windows.Forms.ComboBox();
			this._unitsLabel = new System.Windows.Forms.Label();
			this._productGroupBox = new System.Windows.Forms.GroupBox();
			this._rxColumnTextbox = new System.Windows.Forms.TextBox();
			this._rxColumnNameComboBox = new System.Windows.Forms.ComboBox();
			this._rxColumnLabel = new System.Windows.Forms.Label();
			this._prescriptionTypeComboBox = new System.Windows.Forms.ComboBox();
			this._prescriptionTypeLabel = new System.Windows.Forms.Label();
			this._requireFieldLabel = new System.Windows.Forms.Label();
			this._disclaimerLabel = new System.Windows.Forms.Label();
			this._cancelButton = new System.Windows.Forms.Button();
			this._okButton = new System.Windows.Forms.Button();
			this._englishUnitsRadioButtton = new System.Windows.Forms.RadioButton();
			this._metricUnitsRadioButton = new System.Windows.Forms.RadioButton();
			this._unitsGroupBox = new System.Windows.Forms.GroupBox();
			this._templateNameGroupBox = new System.Windows.Forms.GroupBox();
			this._ratesGroupBox.SuspendLayout();
			this._productGroupBox.SuspendLayout();
			this._unitsGroupBox.SuspendLayout();
			this._templateNameGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// _templateNameTextBox
			// 
			this._templateNameTextBox.Location = new System.Drawing.Point(6, 19);
			this._templateNameTextBox.Name = "_templateNameTextBox";
			this._templateNameTextBox.Size = new System.Drawing.Size(310, 20);
			this._templateNameTextBox.TabIndex = 2;
			// 
			// _ratesGroupBox
			// 
			this._ratesGroupBox.Controls.Add(this._symbol2);
			this._ratesGroupBox.Controls.Add(this._symbol1);
			this._ratesGroupBox.Controls.Add(this._lossOfGPSRateLabel);
			this._ratesGroupBox.Controls.Add(this._lossOfGPSRateTextBox);
			this._ratesGroupBox.Controls.Add(this._defaultRateLabel);
			this._ratesGroupBox.Controls.Add(this._defaultRateTextBox);
			this._ratesGroupBox.Location = new System.Drawing.Point(339, 7);
			this._ratesGroupBox.Name = "_ratesGroupBox";
			this._ratesGroupBox.Size = new System.Drawing.Size(322, 76);
			this._ratesGroupBox.TabIndex = 1;
			this._ratesGroupBox.TabStop = false;
			this._ratesGroupBox.Text = "Rates";
			// 
			// _symbol2
			// 
			this._symbol2.AutoSize = true;
			this._symbol2.Location = new System.Drawing.Point(213, 27);
			this._symbol2.Name = "_symbol2";
			this._symbol2.Size = new System.Drawing.Size(0, 13);
			this._symbol2.TabIndex = 15;
			// 
			// _symbol1
			// 
			this._symbol1.AutoSize = true;
			this._symbol1.Location = new System.Drawing.Point(213, 50);
			this._symbol1.Name = "_symbol1";
			this._symbol1.Size = new System.Drawing.Size(0, 13);
			this._symbol1.TabIndex = 14;
			// 
			// _lossOfGPSRateLabel
			// 
			this._lossOfGPSRateLabel.Location = new System.Drawing.Point(26, 18);
			this._lossOfGPSRateLabel.Name = "_lossOfGPSRateLabel";
			this._lossOfGPSRateLabel.Size = new System.Drawing.Size(115, 23);
			this._lossOfGPSRateLabel.TabIndex = 13;
			this._lossOfGPSRateLabel.Text = "* Loss of GPS rate";
			this._lossOfGPSRateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _lossOfGPSRateTextBox
			// 
			this._lossOfGPSRateTextBox.Enabled = false;
			this._lossOfGPSRateTextBox.Location = new System.Drawing.Point(147, 21);
			this._lossOfGPSRateTextBox.Name = "_lossOfGPSRateTextBox";
			this._lossOfGPSRateTextBox.Size = new System.Drawing.Size(60, 20);
			this._lossOfGPSRateTextBox.TabIndex = 1;
			this._lossOfGPSRateTextBox.Text = "0.0";
			this._lossOfGPSRateTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _defaultRateLabel
			// 
			this._defaultRateLabel.Location = new System.Drawing.Point(12, 42);
			this._defaultRateLabel.Name = "_defaultRateLabel";
			this._defaultRateLabel.Size = new System.Drawing.Size(129, 23);
			this._defaultRateLabel.TabIndex = 11;
			this._defaultRateLabel.Text = "* Out of field rate";
			this._defaultRateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _defaultRateTextBox
			// 
			this._defaultRateTextBox.Enabled = false;
			this._defaultRateTextBox.Location = new System.Drawing.Point(147, 45);
			this._defaultRateTextBox.Name = "_defaultRateTextBox";
			this._defaultRateTextBox.Size = new System.Drawing.Size(60, 20);
			this._defaultRateTextBox.TabIndex = 2;
			this._defaultRateTextBox.Text = "0.0";
			this._defaultRateTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _unitsComboBox
			// 
			this._unitsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._unitsComboBox.FormattingEnabled = true;
			this._unitsComboBox.Location = new System.Drawing.Point(102, 20);
			this._unitsComboBox.Name = "_unitsComboBox";
			this._unitsComboBox.Size = new System.Drawing.Size(208, 21);
			this._unitsComboBox.TabIndex = 0;
			this._unitsComboBox.SelectedIndexChanged += new System.EventHandler(this._unitsComboBox_SelectedIndexChanged);
			// 
			// _unitsLabel
			// 
			this._unitsLabel.Location = new System.Drawing.Point(6, 19);
			this._unitsLabel.Name = "_unitsLabel";
			this._unitsLabel.Size = new System.Drawing.Size(81, 23);
			this._unitsLabel.TabIndex = 9;
			this._unitsLabel.Text = "* Units";
			this._unitsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _productGroupBox
			// 
			this._productGroupBox.Controls.Add(this._rxColumnTextbox);
			this._productGroupBox.Controls.Add(this._rxColumnNameComboBox);
			this._productGroupBox.Controls.Add(this._rxColumnLabel);
			this._productGroupBox.Controls.Add(this._prescriptionTypeComboBox);
			this._productGroupBox.Controls.Add(this._prescriptionTypeLabel);
			this._productGroupBox.Location = new System.Drawing.Point(11, 7);
			this._productGroupBox.Name = "_productGroupBox";
			this._productGroupBox.Size = new System.Drawing.Size(322, 76);
			this._productGroupBox.TabIndex = 0;
			this._productGroupBox.TabStop = false;
			this._productGroupBox.Text = "Product";
			// 
			// _rxColumnTextbox
			// 
			this._rxColumnTextbox.Enabled = false;
			this._rxColumnTextbox.Location = new System.Drawing.Point(102, 65);
			this._rxColumnTextbox.Name = "_rxColumnTextbox";
			this._rxColumnTextbox.Size = new System.Drawing.Size(208, 20);
			this._rxColumnTextbox.TabIndex = 23;
			// 
			// _rxColumnNameComboBox
			// 
			this._rxColumnNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._rxColumnNameComboBox.FormattingEnabled = true;
			this._rxColumnNameComboBox.Location = new System.Drawing.Point(102, 44);
			this._rxColumnNameComboBox.Name = "_rxColumnNameComboBox";
			this._rxColumnNameComboBox.Size = new System.Drawing.Size(208, 21);
			this._rxColumnNameComboBox.TabIndex = 1;
			// 
			// _rxColumnLabel
			// 
			this._rxColumnLabel.Location = new System.Drawing.Point(6, 42);
			this._rxColumnLabel.Name = "_rxColumnLabel";
			this._rxColumnLabel.Size = new System.Drawing.Size(81, 23);
			this._rxColumnLabel.TabIndex = 5;
			this._rxColumnLabel.Text = "* Rx Column";
			this._rxColumnLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _prescriptionTypeComboBox
			// 
			this._prescriptionTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._prescriptionTypeComboBox.FormattingEnabled = true;
			this._prescriptionTypeComboBox.Location = new System.Drawing.Point(102, 17);
			this._prescriptionTypeComboBox.Name = "_prescriptionTypeComboBox";
			this._prescriptionTypeComboBox.Size = new System.Drawing.Size(208, 21);
			this._prescriptionTypeComboBox.TabIndex = 0;
			this._prescriptionTypeComboBox.SelectedIndexChanged += new System.EventHandler(this._prescriptionTypeComboBox_SelectedIndexChanged);
			// 
			// _prescriptionTypeLabel
			// 
			this._prescriptionTypeLabel.Location = new System.Drawing.Point(6, 17);
			this._prescriptionTypeLabel.Name = "_prescriptionTypeLabel";
			this._prescriptionTypeLabel.Size = new System.Drawing.Size(81, 23);
			this._prescriptionTypeLabel.TabIndex = 0;
			this._prescriptionTypeLabel.Text = "* Prescription Type";
			this._prescriptionTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _requireFieldLabel
			// 
			this._requireFieldLabel.ForeColor = System.Drawing.Color.Red;
			this._requireFieldLabel.Location = new System.Drawing.Point(8, 139);
			this._requireFieldLabel.Name = "_requireFieldLabel";
			this._requireFieldLabel.Size = new System.Drawing.Size(115, 18);
			this._requireFieldLabel.TabIndex = 22;
			this._requireFieldLabel.Text = "* Required Fields";
			this._requireFieldLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _disclaimerLabel
			// 
			this._disclaimerLabel.AutoSize = true;
			this._disclaimerLabel.Location = new System.Drawing.Point(8, 162);
			this._disclaimerLabel.Name = "_disclaimerLabel";
			this._disclaimerLabel.Size = new System.Drawing.Size(0, 13);
			this._disclaimerLabel.TabIndex = 23;
			// 
			// _cancelButton
			// 
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.Image = global::RallaRia.PridaLio.Properties.Resources.Cancel;
			this._cancelButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._cancelButton.Location = new System.Drawing.Point(571, 157);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Size = new System.Drawing.Size(90, 23);
			this._cancelButton.TabIndex = 4;
			this._cancelButton.Text = "&Cancel";
			this._cancelButton.UseVisualStyleBackColor = true;
			this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
			// 
			// _okButton
			// 
			this._okButton.Image = global::RallaRia.PridaLio.Properties.Resources.check2;
			this._okButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._okButton.Location = new System.Drawing.Point(475, 157);
			this._okButton.Name = "_okButton";
			this._okButton.Size = new System.Drawing.Size(90, 23);
			this._okButton.TabIndex = 3;
			this._okButton.Text = "&Done";
			this._okButton.UseVisualStyleBackColor = true;
			this._okButton.Click += new System.EventHandler(this._okButton_Click);
			// 
			// _englishUnitsRadioButtton
			// 
			this._englishUnitsRadioButtton.AutoSize = true;
			this._englishUnitsRadioButtton.Checked = true;
			this._englishUnitsRadioButtton.Location = new System.Drawing.Point(6, -2);
			this._englishUnitsRadioButtton.Name = "_englishUnitsRadioButtton";
			this._englishUnitsRadioButtton.Size = new System.Drawing.Size(59, 17);
			this._englishUnitsRadioButtton.TabIndex = 16;
			this._englishUnitsRadioButtton.TabStop = true;
			this._englishUnitsRadioButtton.Text = "English";
			this._englishUnitsRadioButtton.UseVisualStyleBackColor = true;
			this._englishUnitsRadioButtton.CheckedChanged += new System.EventHandler(this.UnitsRadioButtton_CheckedChanged);
			// 
			// _metricUnitsRadioButton
			// 
			this._metricUnitsRadioButton.AutoSize = true;
			this._metricUnitsRadioButton.Location = new System.Drawing.Point(66, -2);
			this._metricUnitsRadioButton.Name = "_metricUnitsRadioButton";
			this._metricUnitsRadioButton.Size = new System.Drawing.Size(54, 17);
			this._metricUnitsRadioButton.TabIndex = 17;
			this._metricUnitsRadioButton.Text = "Metric";
			this._metricUnitsRadioButton.UseVisualStyleBackColor = true;
			this._metricUnitsRadioButton.CheckedChanged += new System.EventHandler(this.UnitsRadioButtton_CheckedChanged);
			// 
			// _unitsGroupBox
			// 
			this._unitsGroupBox.Controls.Add(this._metricUnitsRadioButton);
			this._unitsGroupBox.Controls.Add(this._unitsComboBox);
			this._unitsGroupBox.Controls.Add(this._englishUnitsRadioButtton);
			this._unitsGroupBox.Controls.Add(this._unitsLabel);
			this._unitsGroupBox.Location = new System.Drawing.Point(11, 89);
			this._unitsGroupBox.Name = "_unitsGroupBox";
			this._unitsGroupBox.Size = new System.Drawing.Size(322, 47);
			this._unitsGroupBox.TabIndex = 24;
			this._unitsGroupBox.TabStop = false;
			// 
			// _templateNameGroupBox
			// 
			this._templateNameGroupBox.Controls.Add(this._templateNameTextBox);
			this._templateNameGroupBox.Location = new System.Drawing.Point(339, 89);
			this._templateNameGroupBox.Name = "_templateNameGroupBox";
			this._templateNameGroupBox.Size = new System.Drawing.Size(322, 47);
			this._templateNameGroupBox.TabIndex = 25;
			this._templateNameGroupBox.TabStop = false;
			this._templateNameGroupBox.Text = "Template Name";
			// 
			// EditForm
			// 
			this.AcceptButton = this._okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._cancelButton;
			this.ClientSize = new System.Drawing.Size(673, 188);
			this.Controls.Add(this._templateNameGroupBox);
			this.Controls.Add(this._unitsGroupBox);
			this.Controls.Add(this._disclaimerLabel);
			this.Controls.Add(this._requireFieldLabel);
			this.Controls.Add(this._cancelButton);
			this.Controls.Add(this._okButton);
			this.Controls.Add(this._ratesGroupBox);
			this.Controls.Add(this._productGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit";
			this._ratesGroupBox.ResumeLayout(false);
			this._ratesGroupBox.PerformLayout();
			this._productGroupBox.ResumeLayout(false);
			this._productGroupBox.PerformLayout();
			this._unitsGroupBox.ResumeLayout(false);
			this._unitsGroupBox.PerformLayout();
			this._templateNameGroupBox.ResumeLayout(false);
			this._templateNameGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
} // namespace RallaRia.PridaLio
