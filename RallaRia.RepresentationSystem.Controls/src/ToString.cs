/*
 * Lets a user enter a number in one unit of a VariableRepresentation's unit type, pick one of its
 * preferences as the target, edit that preference's digits, decimals and min/max range, and see
 * the converted text. The VariableRepresentation and Caller properties must be set before the form
 * loads and closes. Load fills the source unit list and a target list of "unit,system" strings.
 * Changing the target selection maps the string back to a preference object kept in _preference.
 * Save writes the edit boxes into that shared object and then runs the same conversion as the
 * ToString button. Closing repopulates the caller control from the representation.
 */
namespace RallaRia.RepresentationSystem
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
	using RallaRia.UnitSystem;

	/// <summary>
	/// Summary description for ToString.
	/// </summary>
	public class ToString : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox vrTargetUOM;
		private System.Windows.Forms.TextBox vrTargetDigits;
		private System.Windows.Forms.TextBox vrTargetDecimals;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox vrTargetNumber;
		private System.Windows.Forms.TextBox vrTargetString;
		private System.Windows.Forms.TextBox vrTargetUOMSystem;
		private System.Windows.Forms.Button vrToString;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button vrSave;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox vrSourceUOM;
		/// <summary>
		/// Read once by Load. The other handlers use it without a null check, so it must be
		/// assigned before the form is shown.
		/// </summary>
		private VariableRepresentation _representation = null;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox vrTargetMinValue;
		private System.Windows.Forms.TextBox vrTargetMaxValue;
		private System.Windows.Forms.Button vrRemoveMinMax;
		/// <summary>
		/// The preference for the target entry currently selected. Save changes this object in
		/// place, and GetString passes it to the conversion as the target. It stays null until Load
		/// runs with a representation.
		/// </summary>
		private UnitOfMeasurePreference _preference;
		/// <summary>
		/// Read only by ToString_Closed, which casts it to VariableRepresentationControl.
		/// </summary>
		private System.Windows.Forms.UserControl _caller;

		public ToString()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are disposed only on an explicit Dispose, not during finalization.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
            this.vrTargetUOM = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.vrTargetDigits = new System.Windows.Forms.TextBox();
            this.vrTargetDecimals = new System.Windows.Forms.TextBox();
            this.vrToString = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.vrTargetNumber = new System.Windows.Forms.TextBox();
            this.vrTargetString = new System.Windows.Forms.TextBox();
            this.vrTargetUOMSystem = new System.Windows.Forms.TextBox();
            this.vrSave = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.vrSourceUOM = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.vrTargetMinValue = new System.Windows.Forms.TextBox();
            this.vrTargetMaxValue = new System.Windows.Forms.TextBox();
            this.vrRemoveMinMax = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // vrTargetUOM
            // 
            this.vrTargetUOM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.vrTargetUOM.Location = new System.Drawing.Point(8, 104);
            this.vrTargetUOM.Name = "vrTargetUOM";
            this.vrTargetUOM.Size = new System.Drawing.Size(121, 21);
            this.vrTargetUOM.TabIndex = 0;
            this.vrTargetUOM.SelectionChangeCommitted += new System.EventHandler(this.vrTargetUOM_SelectionChangeCommitted);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 136);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Digits";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 168);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Decimals";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 192);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 16);
            this.label3.TabIndex = 3;
            this.label3.Text = "UOM System";
            // 
            // vrTargetDigits
            // 
            this.vrTargetDigits.Location = new System.Drawing.Point(88, 136);
            this.vrTargetDigits.Name = "vrTargetDigits";
            this.vrTargetDigits.TabIndex = 4;
            this.vrTargetDigits.Text = "textBox1";
            // 
            // vrTargetDecimals
            // 
            this.vrTargetDecimals.Location = new System.Drawing.Point(88, 160);
            this.vrTargetDecimals.Name = "vrTargetDecimals";
            this.vrTargetDecimals.TabIndex = 5;
            this.vrTargetDecimals.Text = "textBox2";
            // 
            // vrToString
            // 
            this.vrToString.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.vrToString.Location = new System.Drawing.Point(152, 232);
            this.vrToString.Name = "vrToString";
            this.vrToString.TabIndex = 7;
            this.vrToString.Text = "ToString";
            this.vrToString.Click += new System.EventHandler(this.vrToString_Click);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 16);
            this.label4.TabIndex = 8;
            this.label4.Text = "Enter Number:";
            // 
            // vrTargetNumber
            // 
            this.vrTargetNumber.Location = new System.Drawing.Point(136, 8);
            this.vrTargetNumber.Name = "vrTargetNumber";
            this.vrTargetNumber.TabIndex = 9;
            this.vrTargetNumber.Text = "";
            // 
            // vrTargetString
            // 
            this.vrTargetString.Enabled = false;
            this.vrTargetString.Location = new System.Drawing.Point(16, 263);
            this.vrTargetString.Name = "vrTargetString";
            this.vrTargetString.Size = new System.Drawing.Size(272, 20);
            this.vrTargetString.TabIndex = 10;
            this.vrTargetString.Text = "";
            // 
            // vrTargetUOMSystem
            // 
            this.vrTargetUOMSystem.Enabled = false;
            this.vrTargetUOMSystem.Location = new System.Drawing.Point(88, 184);
            this.vrTargetUOMSystem.Name = "vrTargetUOMSystem";
            this.vrTargetUOMSystem.TabIndex = 11;
            this.vrTargetUOMSystem.Text = "textBox1";
            // 
            // vrSave
            // 
            this.vrSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.vrSave.Location = new System.Drawing.Point(32, 232);
            this.vrSave.Name = "vrSave";
            this.vrSave.TabIndex = 12;
            this.vrSave.Text = "Save";
            this.vrSave.Click += new System.EventHandler(this.vrSave_Click);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 40);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 16);
            this.label5.TabIndex = 13;
            this.label5.Text = "Select Source UOM";
            // 
            // vrSourceUOM
            // 
            this.vrSourceUOM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.vrSourceUOM.Location = new System.Drawing.Point(136, 32);
            this.vrSourceUOM.Name = "vrSourceUOM";
            this.vrSourceUOM.Size = new System.Drawing.Size(128, 21);
            this.vrSourceUOM.TabIndex = 14;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 80);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(144, 16);
            this.label6.TabIndex = 15;
            this.label6.Text = "Select Target Preference";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(200, 140);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(56, 16);
            this.label7.TabIndex = 16;
            this.label7.Text = "MinValue";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(200, 164);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 16);
            this.label8.TabIndex = 17;
            this.label8.Text = "MaxValue";
            // 
            // vrTargetMinValue
            // 
            this.vrTargetMinValue.Location = new System.Drawing.Point(264, 136);
            this.vrTargetMinValue.Name = "vrTargetMinValue";
            this.vrTargetMinValue.Size = new System.Drawing.Size(104, 20);
            this.vrTargetMinValue.TabIndex = 18;
            this.vrTargetMinValue.Text = "";
            // 
            // vrTargetMaxValue
            // 
            this.vrTargetMaxValue.Location = new System.Drawing.Point(264, 160);
            this.vrTargetMaxValue.Name = "vrTargetMaxValue";
            this.vrTargetMaxValue.Size = new System.Drawing.Size(104, 20);
            this.vrTargetMaxValue.TabIndex = 19;
            this.vrTargetMaxValue.Text = "";
            // 
            // vrRemoveMinMax
            // 
            this.vrRemoveMinMax.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.vrRemoveMinMax.Location = new System.Drawing.Point(200, 184);
            this.vrRemoveMinMax.Name = "vrRemoveMinMax";
            this.vrRemoveMinMax.Size = new System.Drawing.Size(168, 23);
            this.vrRemoveMinMax.TabIndex = 20;
            this.vrRemoveMinMax.Text = "RemoveMinMaxValue";
            this.vrRemoveMinMax.Click += new System.EventHandler(this.vrRemoveMinMax_Click);
            // 
            // ToString
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(384, 293);
            this.Controls.Add(this.vrRemoveMinMax);
            this.Controls.Add(this.vrTargetMaxValue);
            this.Controls.Add(this.vrTargetMinValue);
            this.Controls.Add(this.vrTargetUOMSystem);
            this.Controls.Add(this.vrTargetString);
            this.Controls.Add(this.vrTargetNumber);
            this.Controls.Add(this.vrTargetDecimals);
            this.Controls.Add(this.vrTargetDigits);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.vrSourceUOM);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.vrSave);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.vrToString);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.vrTargetUOM);
            this.Name = "ToString";
            this.Text = "toString";
            this.Load += new System.EventHandler(this.ToString_Load);
            this.Closed += new System.EventHandler(this.ToString_Closed);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Both combo boxes are filled only when VariableRepresentation is set before the form
		/// loads. The representation needs at least one unit of measure and one preference, because
		/// item 0 is selected in each list.
		/// </summary>
		private void ToString_Load(object sender, System.EventArgs e)
		{
			if(_representation != null)
			{
				UnitType unitType = _representation.UnitType;

				foreach(UnitOfMeasure uom in unitType.UnitOfMeasures)
				{
					// The list holds DomainID strings. GetString later reads the selected text
					// back and looks the unit up by that ID.
					this.vrSourceUOM.Items.Add(uom.DomainID);
				}

				this.vrSourceUOM.SelectedItem = this.vrSourceUOM.Items[0];

				UnitOfMeasurePreference[] preferenceList = _representation.GetPreferenceCollection(true);
				
				for(int i=0; i < preferenceList.Length; i++)
				{
					// Each item is written as "unit,system". GetPreference splits on the comma, so
					// neither ID may contain one.
					this.vrTargetUOM.Items.Add(string.Format("{0},{1}",preferenceList[i].UnitOfMeasure.DomainID,preferenceList[i].UnitOfMeasureSystem.DomainID));
				}
				// The first preference matches item 0, so the edit boxes start in step with the
				// selected entry.
				_preference = preferenceList[0];
				// Setting SelectedItem in code does not raise SelectionChangeCommitted, so the
				// edit boxes below are filled here rather than by that handler.
				this.vrTargetUOM.SelectedItem = this.vrTargetUOM.Items[0];
				this.vrTargetDigits.Text = _preference.DecimalDigits.ToString();
				this.vrTargetDecimals.Text = _preference.FractionalDigits.ToString();
				this.vrTargetUOMSystem.Text = _preference.UnitOfMeasureSystem.DomainID;

				double minValue = 0;
				double maxValue = 0;
				// With no range set, the min and max boxes keep their empty designer text.
				if(_preference.GetMinMaxRange(out minValue, out maxValue))
				{
					this.vrTargetMinValue.Text = minValue.ToString();
					this.vrTargetMaxValue.Text = maxValue.ToString();
				}  
			}
		}

		private void vrTargetUOM_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// The item is the "unit,system" string built in Load, which GetPreference parses.
			string selectedString = this.vrTargetUOM.SelectedItem as string;
			_preference = GetPreference(selectedString);
			this.vrTargetDigits.Text = _preference.DecimalDigits.ToString();
			this.vrTargetDecimals.Text = _preference.FractionalDigits.ToString();
			this.vrTargetUOMSystem.Text = _preference.UnitOfMeasureSystem.DomainID;

			double minValue = 0;
			double maxValue = 0;
			// Clearing both boxes keeps the range of the previously selected preference from
			// showing.
			if(!_preference.GetMinMaxRange(out minValue, out maxValue))
			{
				this.vrTargetMinValue.Text = string.Empty;
				this.vrTargetMaxValue.Text = string.Empty;
			}
			else
			{
				this.vrTargetMinValue.Text = minValue.ToString();
				this.vrTargetMaxValue.Text = maxValue.ToString();
			}  
		}

		/// <summary>
		/// This writes straight into the selected preference object and then redraws the result
		/// with the new settings.
		/// </summary>
		private void vrSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Convert.ToInt16 throws on text that is not a whole number, such as an empty box
				// or "2.5", and on values outside the short range.
				_preference.DecimalDigits = Convert.ToInt16(this.vrTargetDigits.Text);
				_preference.FractionalDigits = Convert.ToInt16(this.vrTargetDecimals.Text);
			}
			catch
			{
				// Both are reset, even when only one box was bad. For example, digits "5" and
				// decimals "x" first store 5, then the decimals conversion fails and both become
				// -1.
				this._preference.DecimalDigits = -1;
				this._preference.FractionalDigits = -1;
			}

			// A range is stored only when both boxes hold text. If either box is empty, any stored
			// range is removed.
			if(this.vrTargetMinValue.Text.Equals(string.Empty) || this.vrTargetMaxValue.Text.Equals(string.Empty))
			{
				_preference.RemoveMinMaxRange();
			}
			else
			{
				try
				{
					// If this fails, the digit settings above stay stored, but the range is left
					// as it was and no result is redrawn.
					_preference.SetMinMaxRange(Convert.ToDouble(this.vrTargetMinValue.Text), Convert.ToDouble(this.vrTargetMaxValue.Text));
				}
				catch(FormatException)
				{
					MessageBox.Show("MinValue and MaxValue must be numbers, make change then try again");
					return;
				}
			}

			// Redraws the result so the saved settings take effect at once.
			GetString();
		}

		/// <summary>
		/// This method is a help function which reads the selected string of unitOfMeasure,UOMsystem and returns the 
		/// UnitOfMeasurePreference object needed to make conversion.
		/// returns a UnitOfMeasurePreference object
		/// </summary>
		/// <param name="selectedString">string selected from the combobox UOM</param>
		/// <returns>UnitOfMeasurePreference</returns>
		private UnitOfMeasurePreference GetPreference(string selectedString)
		{
			// Part 0 is the unit ID and part 1 is the system ID, in the order used when the list
			// was filled.
			string uomID = selectedString.Split(new char[]{','})[0];
			// Element 1 is the system ID.
			string uomsystemId = selectedString.Split(new char[]{','})[1];
			// Both IDs are resolved through the shared UnitSystemManager instance, by the same
			// DomainID values used to fill the list.
			UnitOfMeasure uom = UnitSystemManager.Instance.UnitOfMeasures[uomID];
			UnitOfMeasureSystem uomsystem = UnitSystemManager.Instance.UnitOfMeasureSystems[uomsystemId];
			UnitOfMeasurePreference preference = null;
			// A default preference is looked up by its system alone. Any other preference is
			// looked up by a unit-and-system key.
			if(_representation.UnitOfMeasureDefaults.Contains(new UnitOfMeasurePreference(_representation, uom, uomsystem)))
			{
				preference = _representation.UnitOfMeasureDefaults[uomsystem];
			}
			else
			{
				// A new preference built from the unit and system serves as the lookup key into
				// the representation's preference collection.
				preference = _representation.UnitOfMeasurePreferences[new UnitOfMeasurePreference(_representation, uom, uomsystem)];
			}
			return preference;
		}

		private void vrToString_Click(object sender, System.EventArgs e)
		{
			GetString();
		}

		
		/// <summary>
		/// Shared by the ToString button and Save. It converts the entered number from the selected
		/// source unit to the _preference target and shows the text in vrTargetString.
		/// </summary>
		private void GetString()
		{
			// Nothing is converted until a number is entered and a source unit is selected.
			if(this.vrTargetNumber.Text != string.Empty && this.vrSourceUOM.Text != string.Empty)
			{
				double number;
				try
				{
					number = Convert.ToDouble(this.vrTargetNumber.Text);
				}
				catch(FormatException)
				{
					MessageBox.Show("Number is not valid, make change then try again");
					return;
				}
				// The combo text is the DomainID that Load added for the unit.
				UnitOfMeasure uom = UnitSystemManager.Instance.UnitOfMeasures[this.vrSourceUOM.Text];
				// The cast exposes the representation's DomainID, which identifies the variable
				// for this number.
				VariableNumber vn = new VariableNumber(((Representation)_representation).DomainID, uom, number);
				
				// The target has to be set before the range check and ToString, since both work
				// from it.
				vn.SetTarget(this._preference);
				// A result inside the range is shown at once. A result outside it is shown only if
				// the user agrees.
				if(vn.ValidatePresentationRange())
				{				
					try
					{
						// An ArgumentOutOfRangeException here is reported as a decimals value
						// outside 0 to 15.
						vrTargetString.Text = vn.ToString();
					}
					catch(ArgumentOutOfRangeException)
					{							
						MessageBox.Show("Decimal is out of range of 0 to 15, make change then try again");
					}
				}
				else
				{
					// The prompt's default button is Yes.
					string message = "The result is not in the range, do you still want to display it?";
					string caption = "Number Out Of Range";
					MessageBoxButtons buttons = MessageBoxButtons.YesNo;
					DialogResult result;
        
					// Displays the MessageBox.
					result = MessageBox.Show(this, message, caption, buttons,
						MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, 
						MessageBoxOptions.RightAlign);
					// Answering No leaves the previous result in the box.
					if(result == DialogResult.No)
						return;
					else
					{
						try
						{
							// Reached only after the user answers Yes. The same decimals error is
							// handled as in the in-range branch.
							vrTargetString.Text = vn.ToString();
						}
						catch(ArgumentOutOfRangeException)
						{							
							MessageBox.Show("Decimal is out of range of 0 to 15, make change then try again");
						}
					}

				}
			}
		}

		/// <summary>
		/// This only clears the boxes. The range is removed from the preference on Save.
		/// </summary>
		private void vrRemoveMinMax_Click(object sender, System.EventArgs e)
		{
			this.vrTargetMinValue.Text = string.Empty;
			this.vrTargetMaxValue.Text = string.Empty;
		}

		/// <summary>
		/// Caller must be a VariableRepresentationControl. It is repopulated when this form closes.
		/// </summary>
		private void ToString_Closed(object sender, System.EventArgs e)
		{
			((VariableRepresentationControl) _caller).Populate(_representation);
		}

        /// <summary>
        /// The value must be set before Show, because Load reads the representation only once.
        /// </summary>
        public VariableRepresentation VariableRepresentation
		{
			get{ return _representation;}
			set{ _representation = value;}
		}

		/// <summary>
		/// Any UserControl is accepted here, but closing the form casts it to
		/// VariableRepresentationControl.
		/// </summary>
		public UserControl Caller
		{
			get{ return _caller;}
			set{ _caller = value;}
		}
	}
}
