/*
 * Edits one unit list of a representation in a WinForms dialog, the per-system defaults or the
 * preferences, chosen by DefaultList. The caller sets VariableRepresentation, DefaultList and
 * Caller before Show. Load then fills the unit and system drop-downs and the list box. Picking a
 * list entry copies that entry's settings into the edit boxes, and Save or Remove write back to
 * the representation and then refill the list. Each list item is the text "unit,system", and
 * GetSelected splits that text to find the stored preference object again.
 */
namespace RallaRia.RepresentationSystem
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using RallaRia.UnitSystem;

	/// <summary>
	/// Edits one of the two unit lists of a representation: the defaults (one unit per unit system)
	/// when DefaultList is true, else the preferences. Set VariableRepresentation and Caller, then
	/// Show. The caller, a VariableRepresentationControl, is repopulated when this form closes.
	/// </summary>
	public class EditPreference : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox vrList;
		private System.Windows.Forms.ComboBox vrUOM;
		private System.Windows.Forms.ComboBox vrUOMSystem;
		private System.Windows.Forms.TextBox vrDigits;
		private System.Windows.Forms.TextBox vrDecimals;
		private System.Windows.Forms.TextBox vrMinValue;
		private System.Windows.Forms.TextBox vrMaxValue;
		private System.Windows.Forms.Button vrSave;
		private System.Windows.Forms.Button vrRemove;
		private System.Windows.Forms.Button vrToString;
		private System.Windows.Forms.Button vrExit;
		/// <summary>
		/// Stays null until the caller sets it. Load then returns at once, leaving the drop-downs
		/// and the list empty.
		/// </summary>
		private VariableRepresentation _representation = null;
		/// <summary>
		/// Passed on to any ToString form this dialog opens. On close it is repopulated only if it
		/// is a VariableRepresentationControl; any other UserControl gets no notice.
		/// </summary>
		private System.Windows.Forms.UserControl _caller;
		private bool _defaultList;

		public EditPreference()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.vrList = new System.Windows.Forms.ListBox();
			this.vrUOM = new System.Windows.Forms.ComboBox();
			this.vrUOMSystem = new System.Windows.Forms.ComboBox();
			this.vrDigits = new System.Windows.Forms.TextBox();
			this.vrDecimals = new System.Windows.Forms.TextBox();
			this.vrMinValue = new System.Windows.Forms.TextBox();
			this.vrMaxValue = new System.Windows.Forms.TextBox();
			this.vrSave = new System.Windows.Forms.Button();
			this.vrRemove = new System.Windows.Forms.Button();
			this.vrToString = new System.Windows.Forms.Button();
			this.vrExit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.vrList.Location = new System.Drawing.Point(8, 8);
			this.vrList.Name = "vrList";
			this.vrList.Size = new System.Drawing.Size(200, 160);
			this.vrList.SelectedIndexChanged += new System.EventHandler(this.vrList_SelectedIndexChanged);
			this.vrUOM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.vrUOM.Location = new System.Drawing.Point(216, 8);
			this.vrUOM.Name = "vrUOM";
			this.vrUOM.Size = new System.Drawing.Size(120, 21);
			this.vrUOMSystem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.vrUOMSystem.Location = new System.Drawing.Point(216, 36);
			this.vrUOMSystem.Name = "vrUOMSystem";
			this.vrUOMSystem.Size = new System.Drawing.Size(120, 21);
			this.vrDigits.Location = new System.Drawing.Point(216, 64);
			this.vrDigits.Name = "vrDigits";
			this.vrDigits.Size = new System.Drawing.Size(56, 20);
			this.vrDecimals.Location = new System.Drawing.Point(280, 64);
			this.vrDecimals.Name = "vrDecimals";
			this.vrDecimals.Size = new System.Drawing.Size(56, 20);
			this.vrMinValue.Location = new System.Drawing.Point(216, 92);
			this.vrMinValue.Name = "vrMinValue";
			this.vrMinValue.Size = new System.Drawing.Size(56, 20);
			this.vrMaxValue.Location = new System.Drawing.Point(280, 92);
			this.vrMaxValue.Name = "vrMaxValue";
			this.vrMaxValue.Size = new System.Drawing.Size(56, 20);
			this.vrSave.Location = new System.Drawing.Point(216, 120);
			this.vrSave.Name = "vrSave";
			this.vrSave.Text = "Save";
			this.vrSave.Click += new System.EventHandler(this.vrSave_Click);
			this.vrRemove.Location = new System.Drawing.Point(296, 120);
			this.vrRemove.Name = "vrRemove";
			this.vrRemove.Text = "Remove";
			this.vrRemove.Click += new System.EventHandler(this.vrRemove_Click);
			this.vrToString.Location = new System.Drawing.Point(216, 148);
			this.vrToString.Name = "vrToString";
			this.vrToString.Text = "ToString";
			this.vrToString.Click += new System.EventHandler(this.vrToString_Click);
			this.vrExit.Location = new System.Drawing.Point(296, 148);
			this.vrExit.Name = "vrExit";
			this.vrExit.Text = "Close";
			this.vrExit.Click += new System.EventHandler(this.vrExit_Click);
			this.ClientSize = new System.Drawing.Size(384, 184);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.vrList, this.vrUOM, this.vrUOMSystem, this.vrDigits, this.vrDecimals,
				this.vrMinValue, this.vrMaxValue, this.vrSave, this.vrRemove, this.vrToString, this.vrExit});
			this.Name = "EditPreference";
			this.Text = "EditPreference";
			this.Load += new System.EventHandler(this.EditPreference_Load);
			this.Closed += new System.EventHandler(this.EditPreference_Closed);
			this.ResumeLayout(false);
		}
		#endregion

		private void EditPreference_Load(object sender, System.EventArgs e)
		{
			// With no representation there is nothing to select. Save then returns at its first
			// check, and Remove finds no selected item.
			if(_representation == null)
				return;
			this.Text = (_defaultList ? "Defaults: " : "Preferences: ") + _representation.DomainID;
			// Defaults have one unit per system and cannot be removed, only replaced.
			this.vrRemove.Enabled = !_defaultList;
			// The unit drop-down offers only units of the representation's own unit type. The
			// system drop-down lists every system the UnitSystemManager knows.
			foreach(UnitOfMeasure uom in _representation.UnitType.UnitOfMeasures)
			{
				this.vrUOM.Items.Add(uom.DomainID);
			}
			foreach(UnitOfMeasureSystem system in UnitSystemManager.Instance.UnitOfMeasureSystems)
			{
				this.vrUOMSystem.Items.Add(system.DomainID);
			}
			FillList();
		}

		// Each item is written as "unit,system", as the ToString form does.
		private void FillList()
		{
			this.vrList.Items.Clear();
			// Clearing first lets Save and Remove call FillList again and again without doubling
			// the entries. Defaults are copied out of their collection, and preferences come from
			// GetPreferenceCollection(false).
			UnitOfMeasurePreference[] list = _defaultList ? GetDefaults() : _representation.GetPreferenceCollection(false);
			foreach(UnitOfMeasurePreference preference in list)
			{
				// GetSelected relies on this exact "unit,system" text. For example, an item
				// "u1,s1" splits into ids[0] "u1" and ids[1] "s1".
				this.vrList.Items.Add(string.Format("{0},{1}", preference.UnitOfMeasure.DomainID, preference.UnitOfMeasureSystem.DomainID));
			}
		}

		private UnitOfMeasurePreference[] GetDefaults()
		{
			// The array is sized from Count and filled from index 0, so an empty defaults
			// collection yields an empty array and an empty list.
			UnitOfMeasurePreference[] list = new UnitOfMeasurePreference[_representation.UnitOfMeasureDefaults.Count];
			_representation.UnitOfMeasureDefaults.CopyTo(list, 0);
			return list;
		}

		private UnitOfMeasurePreference GetSelected()
		{
			string selected = this.vrList.SelectedItem as string;
			if(selected == null)
				return null;
			string[] ids = selected.Split(new char[]{','});
			UnitOfMeasure uom = UnitSystemManager.Instance.UnitOfMeasures[ids[0]];
			UnitOfMeasureSystem system = UnitSystemManager.Instance.UnitOfMeasureSystems[ids[1]];
			// A default is found by its system alone, since each system holds one default. A
			// preference is found by indexing the collection with a new preference built from the
			// same representation, unit and system.
			if(_defaultList)
				return _representation.UnitOfMeasureDefaults[system];
			return _representation.UnitOfMeasurePreferences[new UnitOfMeasurePreference(_representation, uom, system)];
		}

		private void vrList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UnitOfMeasurePreference preference = GetSelected();
			if(preference == null)
				return;
			// Setting SelectedItem to the DomainID string selects the matching drop-down entry,
			// because Load filled the drop-downs with those same strings.
			this.vrUOM.SelectedItem = preference.UnitOfMeasure.DomainID;
			this.vrUOMSystem.SelectedItem = preference.UnitOfMeasureSystem.DomainID;
			this.vrDigits.Text = preference.DecimalDigits.ToString();
			this.vrDecimals.Text = preference.FractionalDigits.ToString();
			double minValue, maxValue;
			// When no range is stored, both boxes are cleared. A Save without retyping them then
			// calls RemoveMinMaxRange and keeps the entry without a range.
			if(preference.GetMinMaxRange(out minValue, out maxValue))
			{
				this.vrMinValue.Text = minValue.ToString();
				this.vrMaxValue.Text = maxValue.ToString();
			}
			else
			{
				this.vrMinValue.Text = string.Empty;
				this.vrMaxValue.Text = string.Empty;
			}
		}

		/// <summary>
		/// Writes the unit, system, digits and range in the boxes into the list: a default
		/// replaces the default of its system, a preference is added or updated.
		/// </summary>
		private void vrSave_Click(object sender, System.EventArgs e)
		{
			// Both a unit and a system must be chosen; otherwise the click does nothing and the
			// list is not refilled.
			if(this.vrUOM.SelectedItem == null || this.vrUOMSystem.SelectedItem == null)
				return;
			UnitOfMeasure uom = UnitSystemManager.Instance.UnitOfMeasures[(string)this.vrUOM.SelectedItem];
			UnitOfMeasureSystem system = UnitSystemManager.Instance.UnitOfMeasureSystems[(string)this.vrUOMSystem.SelectedItem];
			UnitOfMeasurePreference preference = new UnitOfMeasurePreference(_representation, uom, system);
			// For preferences, an existing entry with the same unit and system is edited in place.
			// For defaults, the new object is always handed to SetDefaultUnitOfMeasure, which
			// receives the default for that system.
			if(!_defaultList && _representation.UnitOfMeasurePreferences.Contains(preference))
			{
				preference = _representation.UnitOfMeasurePreferences[preference];
			}
			try
			{
				// Convert.ToInt16 throws on text that is not a number or lies outside
				// -32768..32767. The catch below shows the message, and Changed is not set.
				preference.DecimalDigits = Convert.ToInt16(this.vrDigits.Text);
				preference.FractionalDigits = Convert.ToInt16(this.vrDecimals.Text);
				// If either range box is empty, the range is removed. A range is set only when
				// both boxes hold numbers.
				if(this.vrMinValue.Text.Length == 0 || this.vrMaxValue.Text.Length == 0)
					preference.RemoveMinMaxRange();
				else
					preference.SetMinMaxRange(Convert.ToDouble(this.vrMinValue.Text), Convert.ToDouble(this.vrMaxValue.Text));
				if(_defaultList)
					_representation.SetDefaultUnitOfMeasure(preference);
				else
					_representation.AddUOMToPreferenceCollection(preference);
				// Reached only after the write succeeds, so a failed conversion does not mark the
				// representation as changed. FillList below still runs in both cases.
				RepresentationManager.Changed = true;
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message);
			}
			FillList();
		}

		private void vrRemove_Click(object sender, System.EventArgs e)
		{
			// Remove is disabled in defaults mode, so this only ever deletes from the preference
			// collection. With no selection, nothing happens.
			UnitOfMeasurePreference preference = GetSelected();
			if(preference != null)
			{
				_representation.DeleteUOMFromPreferenceCollection(preference);
				FillList();
			}
		}

		// Opens the ToString form on the same representation to try the settings on a number.
		private void vrToString_Click(object sender, System.EventArgs e)
		{
			// The ToString form works on the same representation object, so edits saved here show
			// up there.
			ToString form = new ToString();
			form.VariableRepresentation = _representation;
			form.Caller = _caller;
			form.Show();
		}

		private void vrExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void EditPreference_Closed(object sender, System.EventArgs e)
		{
			// Populate receives the representation edited here, so the control shows what was
			// saved.
			if(_caller is VariableRepresentationControl)
				((VariableRepresentationControl) _caller).Populate(_representation);
		}

		public bool DefaultList
		{
			get{ return _defaultList;}
			set{ _defaultList = value;}
		}

		public VariableRepresentation VariableRepresentation
		{
			get{ return _representation;}
			set{ _representation = value;}
		}

		public UserControl Caller
		{
			get{ return _caller;}
			set{ _caller = value;}
		}
	}
}
