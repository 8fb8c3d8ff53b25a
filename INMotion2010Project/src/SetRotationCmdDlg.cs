/*
 * Edits the imposed rotation of one ConstraintClass: whether it has a RotationClass at all and, if
 * so, whether it turns at a constant angular velocity or oscillates with frequency, amplitude and
 * offset. The constructor loads the stored mode's values into the fields and lets the check box
 * handlers pick which fields are editable. TextChanged handlers parse each field as it is typed,
 * color bad text red and recompute OK through AllParametersAreValid, which reads those colors
 * back. cmdOK_Click parses the active fields again, writes them into the constraint and creates or
 * deletes the rotation's browser node through the session object.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace INMotion2010Project
{
	/// <summary>
	/// The constraint is changed only in cmdOK_Click. Cancel leaves it as it was.
	/// </summary>
	public class SetRotationCmdDlg : System.Windows.Forms.Form
	{
		/// <summary>
		/// Session object from the static lookup in the constructor; cmdOK_Click uses it to add or
		/// delete the rotation's browser node.
		/// </summary>
		MotionSessionClass m_motionSessionClass;
		/// <summary>
		/// The constraint whose RotationClass this dialog creates, rewrites or removes when OK is
		/// clicked.
		/// </summary>
		ConstraintClass m_constraintClass;
		/// <summary>
		/// Stays null when the constraint had no rotation. Only the constructor reads it, so no
		/// later method depends on it.
		/// </summary>
		RotationClass m_rotationClass;
		/// <summary>
		/// Mode stored in the constraint when the dialog opened. It picks which set of fields the
		/// constructor fills, and nothing after the constructor reads it.
		/// </summary>
		bool m_isOscillationBool;

		private System.Windows.Forms.TextBox txtConstantValue;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox txtFrequency;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtAmplitude;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtOffset;		
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.CheckBox chkEnableMotion;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.CheckBox chkOscillatoryMotion;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbOffsetUnit;
        private System.Windows.Forms.ComboBox cmbAmplitudeUnit;
        private System.Windows.Forms.ComboBox cmbConstantValueUnit;
        private System.Windows.Forms.CheckBox chkConstantMotion;
        private System.Windows.Forms.ToolTip toolTip1;

		/// <summary>
		/// The constraint must not be null, because its RotationClass is read at once.
		/// </summary>
		public SetRotationCmdDlg(ConstraintClass _constraintClass)  //Constructor
		{
			InitializeComponent();
			m_motionSessionClass = InventorButton.GetMotionSessionClass();
			m_constraintClass = _constraintClass;

			// Setting Checked to false here normally raises no CheckedChanged, because a new check
			// box already starts unchecked, so the mode buttons and fields are disabled by hand.
			if(m_constraintClass.RotationClass==null)
			{
				chkEnableMotion.Checked=false;
                chkConstantMotion.Enabled = false;
                chkOscillatoryMotion.Enabled = false;
				DisableConstantControls();
				DisableOscillatoryControls();
                // Index 0 is the first item in each box: deg/s for the constant value and deg for
                // amplitude and offset. A new rotation therefore starts in degrees unless the user
                // picks otherwise.
                cmbConstantValueUnit.SelectedIndex = 0;
                cmbAmplitudeUnit.SelectedIndex = 0;
                cmbOffsetUnit.SelectedIndex = 0;
			}
			else
			{
				// Changing Checked to true raises chkEnableRotation_CheckedChanged before
				// m_rotationClass is read. With neither mode button checked yet, that handler
				// selects constant mode first.
				chkEnableMotion.Checked=true;
				m_rotationClass = m_constraintClass.RotationClass;
				m_isOscillationBool=m_rotationClass.OscillationBool;

			if (m_isOscillationBool==false)
			{
				// Setting Text runs txtConstantValue_TextChanged. By then constant mode is
				// selected and the field is not empty, so OK becomes enabled when the stored
				// number parses as a float.
				txtConstantValue.Text=m_rotationClass.ConstantValue.ToString();
                cmbConstantValueUnit.SelectedIndex = m_rotationClass.ConstantValueIndex;
                SelectConstantCheckBox();
				EnableConstantControls();
			}
			else
			{
				// The three texts are set before SelectOscillationCheckBox. Its CheckedChanged
				// handler then recomputes cmdOK.Enabled with all three fields filled. Set the
				// other way round, each TextChanged would check them while constant mode is still
				// selected.
				txtFrequency.Text=m_rotationClass.Frequency.ToString();
				txtAmplitude.Text=m_rotationClass.Amplitude.ToString();
				txtOffset.Text=m_rotationClass.Offset.ToString();
                cmbAmplitudeUnit.SelectedIndex = m_rotationClass.AmplitudeUnitIndex;
                cmbOffsetUnit.SelectedIndex = m_rotationClass.OffsetUnitIndex;
                // Inside this call, unchecking the constant button also runs
                // chkConstantRotation_CheckedChanged, which only recomputes OK because that button
                // is now unchecked.
                SelectOscillationCheckBox();
				EnableOscillatoryControls();
			}
            // All three unit boxes are loaded whatever the mode, so the hidden mode shows its
            // stored unit when the user switches. Each index must be -1, 0 or 1, because each box
            // holds two items; any other value throws.
            cmbConstantValueUnit.SelectedIndex = m_rotationClass.ConstantValueIndex;
            cmbAmplitudeUnit.SelectedIndex = m_rotationClass.AmplitudeUnitIndex;
            cmbOffsetUnit.SelectedIndex = m_rotationClass.OffsetUnitIndex;
		}

            // The mode check boxes use the button appearance and have no text of their own, so
            // these bitmaps are their visible face.
            chkConstantMotion.Image = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.constantRotation.bmp");
            chkOscillatoryMotion.Image = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.oscillatoryRotation.bmp");
		}

        /// <summary>
        /// With rotation off, this removes the RotationClass. Otherwise it makes sure one exists
        /// and stores the selected mode's values and unit indices. Close is reached only when no
        /// parse fails.
        /// </summary>
        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            if (chkEnableMotion.Checked == false)
            {
                // When the constraint had no rotation there is no node to delete, and the null
                // assignment below leaves it unchanged.
                if (m_constraintClass.RotationClass != null)
                {
                    // The browser node is removed before the reference is cleared, because after
                    // that it can no longer be reached.
                    m_motionSessionClass.DeleteBrowserNode(m_constraintClass.RotationClass.BrowserNode);
                }
                m_constraintClass.RotationClass = null;
            }
            else
            {
                if (m_constraintClass.RotationClass == null)
                {
                    // A new RotationClass gets its browser node at once. The values below are then
                    // written into this same object.
                    m_constraintClass.RotationClass = new RotationClass(m_constraintClass);
                    m_motionSessionClass.AddMotionBrowserNode(m_constraintClass, m_constraintClass.RotationClass);
                }

                // Only the constant value and its unit are stored in this branch. The frequency,
                // amplitude, offset and their units already on the RotationClass are left as they
                // were.
                if (chkConstantMotion.Checked == true)
                {
                    try
                    {
                        double constantValue;
                        // The text was checked with float.Parse as it was typed, but it is stored
                        // as a double. Both parses use the current culture.
                        constantValue = System.Convert.ToDouble(txtConstantValue.Text);

                        m_constraintClass.RotationClass.ConstantValue = constantValue;
                        // The unit is kept as the combo box index: 0 for deg/s and 1 for rad/s, in
                        // the item order set in InitializeComponent. Reordering those items would
                        // change the meaning of stored values.
                        m_constraintClass.RotationClass.ConstantValueIndex = cmbConstantValueUnit.SelectedIndex;

                        // This flag is what the constructor reads on the next opening to choose
                        // which fields to fill.
                        m_constraintClass.RotationClass.OscillationBool = false;

                    }
                    catch
                    {
                        MessageBox.Show("Enter a Proper Numerical Value", "IN-Motion", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // The dialog stays open with what was typed, so the value can be mended.
                        return;
                    }
                }
                else
                {
                    try
                    {
                        double frequency, amplitude, offset;
                        // All three parses come before any assignment. If one fails, none of the
                        // three values is stored.
                        frequency=System.Convert.ToDouble(txtFrequency.Text);
                        amplitude=System.Convert.ToDouble(txtAmplitude.Text);
                        offset=System.Convert.ToDouble(txtOffset.Text);

                        m_constraintClass.RotationClass.Frequency=frequency;
                        m_constraintClass.RotationClass.Amplitude=amplitude;
                        m_constraintClass.RotationClass.Offset=offset;
                        // Amplitude and offset units are stored the same way: 0 for deg and 1 for
                        // rad.
                        m_constraintClass.RotationClass.AmplitudeUnitIndex = cmbAmplitudeUnit.SelectedIndex;
                        m_constraintClass.RotationClass.OffsetUnitIndex = cmbOffsetUnit.SelectedIndex;


                        m_constraintClass.RotationClass.OscillationBool=true;
                    }
                    catch
                    {
                        MessageBox.Show("Enter a Proper Numerical Value", "IN-Motion", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // The dialog stays open with what was typed, so the value can be mended.
                        return;
                    }

                }
            }
            // No DialogResult is set here. The write above is already complete when the form
            // closes.
            Close();
        }
        
        /// <summary>
        /// Nothing is written back. The button is also the form's CancelButton, so Esc runs this
        /// handler too.
        /// </summary>
        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Each Enable method has a Disable twin that reverses the same properties. The text boxes
        /// switch ReadOnly and background color instead of Enabled, so their values stay visible
        /// while read-only.
        /// </summary>
        private void EnableConstantControls()
        {
            txtConstantValue.ReadOnly = false;
            txtConstantValue.BackColor = SystemColors.Window;
            cmbConstantValueUnit.Enabled = true;
        }
        private void DisableConstantControls()
        {
            txtConstantValue.ReadOnly = true;
            txtConstantValue.BackColor = SystemColors.Control;
            cmbConstantValueUnit.Enabled = false;
        }
        private void EnableOscillatoryControls()
        {
            txtAmplitude.ReadOnly = false;
            txtAmplitude.BackColor = SystemColors.Window;
            txtFrequency.ReadOnly = false;
            txtFrequency.BackColor = SystemColors.Window;
            txtOffset.ReadOnly = false;
            txtOffset.BackColor = SystemColors.Window;
            cmbAmplitudeUnit.Enabled = true;
            cmbOffsetUnit.Enabled = true;
        }
        /// <summary>
        /// Called when constant mode is chosen or rotation is switched off. It leaves the typed
        /// values in place, so they reappear when oscillation mode is chosen again.
        /// </summary>
        private void DisableOscillatoryControls()
        {
            txtAmplitude.ReadOnly = true;
            txtAmplitude.BackColor = SystemColors.Control;
            txtFrequency.ReadOnly = true;
            txtFrequency.BackColor = SystemColors.Control;
            txtOffset.ReadOnly = true;
            txtOffset.BackColor = SystemColors.Control;
            cmbAmplitudeUnit.Enabled = false;
            cmbOffsetUnit.Enabled = false;
        }
        /// <summary>
        /// Popup style marks the selected mode button. Standard marks the other one.
        /// </summary>
        private void SelectConstantCheckBox()
        {
            // Each assignment that changes Checked runs that button's CheckedChanged handler
            // before the next line. When the handler calls this method again, the repeat sets
            // values the buttons already have, so no further events fire and the re-entry stops.
            chkConstantMotion.Checked = true;
            chkOscillatoryMotion.Checked = false;
            chkConstantMotion.FlatStyle = FlatStyle.Popup;
            chkOscillatoryMotion.FlatStyle = FlatStyle.Standard;
        }
        /// <summary>
        /// Mirror of SelectConstantCheckBox, with the roles of the two mode buttons swapped.
        /// </summary>
        private void SelectOscillationCheckBox()
        {
            chkOscillatoryMotion.Checked = true;
            chkConstantMotion.Checked = false;
            chkOscillatoryMotion.FlatStyle = FlatStyle.Popup;
            chkConstantMotion.FlatStyle = FlatStyle.Standard;
        }
        /// <summary>
        /// Runs when the user toggles rotation and once from the constructor when a stored rotation
        /// exists.
        /// </summary>
        private void chkEnableRotation_CheckedChanged(object sender, System.EventArgs e)
        {
            // If neither mode is selected, constant mode is the default.
            if (chkEnableMotion.Checked)
            {
                chkConstantMotion.Enabled = true;
                chkOscillatoryMotion.Enabled = true;

                if (!(chkConstantMotion.Checked) && !(chkOscillatoryMotion.Checked))
                {
                    SelectConstantCheckBox();
                    EnableConstantControls();
                }

                else if (chkConstantMotion.Checked) 
                {
                    // Re-selecting the mode that is already checked restores the button styles. It
                    // also makes that mode's fields editable again after the off branch made them
                    // read-only.
                    SelectConstantCheckBox();
                    EnableConstantControls();
                }
                
                else if (chkOscillatoryMotion.Checked)
                {
                    SelectOscillationCheckBox();
                    EnableOscillatoryControls();
                }
            }
            else
            {
                // The mode buttons are disabled but keep their Checked state, so switching
                // rotation back on returns to the last chosen mode.
                DisableConstantControls();
                DisableOscillatoryControls();
                chkConstantMotion.Enabled = false;
                chkOscillatoryMotion.Enabled = false;
            }
            // This runs on both paths. When rotation is switched off, AllParametersAreValid
            // returns true, so OK becomes usable.
            cmdOK.Enabled = AllParametersAreValid();
        }
        private void chkConstantRotation_CheckedChanged(object sender, System.EventArgs e)
        {
            // The controls change only on checking. Select*CheckBox unchecks the other button, and
            // that button's handler must not undo this one. OK is recomputed either way, so it
            // turns off when the pressed button is clicked again and no mode is left.
            if (chkConstantMotion.Checked)
            {
                SelectConstantCheckBox();
                EnableConstantControls();
                // This call is needed here because unchecking the oscillatory button inside
                // SelectConstantCheckBox only makes that button's handler recompute OK.
                DisableOscillatoryControls();
            }
            cmdOK.Enabled = AllParametersAreValid();
        }
        private void chkOscillatoryRotation_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chkOscillatoryMotion.Checked)
            {
                SelectOscillationCheckBox();
                EnableOscillatoryControls();
                // Same reason as in chkConstantRotation_CheckedChanged: the constant button's own
                // handler does not touch the fields when it is unchecked.
                DisableConstantControls();
            }
            cmdOK.Enabled = AllParametersAreValid();
        }
        private void txtConstantValue_TextChanged(object sender, System.EventArgs e)
        {
            String input = txtConstantValue.Text.Trim();

            // Any parsable float is accepted here, including zero and negative values. A negative
            // value gives the opposite direction of rotation.
            if (!ValidateFloatInput(input))
            {
                // AllParametersAreValid reads red as invalid, so the color alone keeps OK off when
                // any other field changes later. Any other way of marking bad input would have to
                // be mirrored there.
                txtConstantValue.ForeColor = Color.Red;
                cmdOK.Enabled = false;
                return;
            }

            // A valid value does not enable OK on its own. AllParametersAreValid still refuses
            // when the active mode has another red or empty field, or when no mode is checked.
            txtConstantValue.ForeColor = Color.Black;
            cmdOK.Enabled = AllParametersAreValid();
        }
        private void txtFrequency_TextChanged(object sender, System.EventArgs e)
        {
            String input = txtFrequency.Text.Trim();

            // Frequency must be greater than zero. For example, "0" and "-2" turn red and disable
            // OK.
            if (!ValidatePositiveFloatInput(input))
            {
                txtFrequency.ForeColor = Color.Red;
                cmdOK.Enabled = false;
                return;
            }

            txtFrequency.ForeColor = Color.Black;
            cmdOK.Enabled = AllParametersAreValid();
        }
        private void txtAmplitude_TextChanged(object sender, System.EventArgs e)
        {
            String input = txtAmplitude.Text.Trim();

            // Amplitude must also be greater than zero, while Offset may be zero or negative.
            if (!ValidatePositiveFloatInput(input))
            {
                txtAmplitude.ForeColor = Color.Red;
                cmdOK.Enabled = false;
                return;
            }

            txtAmplitude.ForeColor = Color.Black;
            cmdOK.Enabled = AllParametersAreValid();
        }
        private void txtOffset_TextChanged(object sender, System.EventArgs e)
        {
            String input = txtOffset.Text.Trim();

            // Offset gets the same check as the constant value, so "-30" and "0" stay black.
            if (!ValidateFloatInput(input))
            {
                txtOffset.ForeColor = Color.Red;
                cmdOK.Enabled = false;
                return;
            }

            txtOffset.ForeColor = Color.Black;
            cmdOK.Enabled = AllParametersAreValid();
        }
        /// <summary>
        /// This relies on the TextChanged handlers, which color invalid text red. Red serves as the
        /// invalid flag.
        /// </summary>
        public bool AllParametersAreValid()
        {
            //All parameters are valid if OK should be enabled, otherwise they are not
            bool allParametersAreValid = false;
            // With rotation off, no field matters, because cmdOK_Click then only deletes the
            // rotation.
            if (chkEnableMotion.Checked == false)
            {
                allParametersAreValid = true;
            }
            else // (ChkEnableMotion.Checked==true)
            {
                if (chkConstantMotion.Checked == true)
                {
                    // The empty check is needed because a field that was never edited keeps its
                    // default color. An untouched empty field would otherwise pass.
                    allParametersAreValid = ((txtConstantValue.ForeColor != Color.Red) && (txtConstantValue.Text != ""));
                }
                
                else if (chkOscillatoryMotion.Checked == true) 
                {
                    // If rotation is on but neither mode button is checked, allParametersAreValid
                    // stays false and OK stays disabled.
                    allParametersAreValid = ((txtFrequency.ForeColor != Color.Red) && (txtFrequency.Text != "") && (txtAmplitude.ForeColor != Color.Red) && (txtAmplitude.Text != "") &&(txtOffset.ForeColor != Color.Red) && (txtOffset.Text != ""));
               }
                if(chkEnableMotion.Checked==false)
                {
                    allParametersAreValid=true;
                }
            }
            // Example: rotation on, oscillation mode, frequency "2", amplitude "0" (red) and
            // offset "5". The amplitude test fails, so false is returned and OK stays disabled.
            return allParametersAreValid;
        }
        /// <summary>
        /// Whitespace, an empty string and text that cannot be parsed all return false, because
        /// float.Parse throws on them.
        /// </summary>
        private bool ValidatePositiveFloatInput(String input)
        {
            try
            {
                // Exponents and a leading sign are accepted, so "1e2" passes as 100 and "+3" as 3.
                float number = float.Parse(input);
                // Written as "not greater than zero" so that "NaN", which fails every comparison,
                // is refused too.
                if (!(number > 0))
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            // Example: "0.5" parses to 0.5, which is greater than zero, so the field is valid. "0"
            // and "-0.5" return false above.
            return true;
        }
        /// <summary>
        /// Uses the same parsing as ValidatePositiveFloatInput without the sign test. Zero,
        /// negative values and the culture's NaN and infinity symbols all pass, and the parsed
        /// number is discarded.
        /// </summary>
        private bool ValidateFloatInput(String input)
        {
            try
            {
                float number = float.Parse(input);
            }
            catch
            {
                return false;
            }

            return true;
        }


        #region Windows Form Designer generated code
        
        /// <summary>
        /// Disposes the container that owns the ToolTip created in InitializeComponent. The child
        /// controls are disposed by the base Form.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// disposing is false when called from a finalizer, and managed objects such as
			// components must not be touched then.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base call runs on both paths, so the form's own resources are released either
			// way.
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.txtConstantValue = new System.Windows.Forms.TextBox();
            this.txtFrequency = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtAmplitude = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtOffset = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbOffsetUnit = new System.Windows.Forms.ComboBox();
            this.cmbAmplitudeUnit = new System.Windows.Forms.ComboBox();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.chkEnableMotion = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmbConstantValueUnit = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.chkConstantMotion = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.chkOscillatoryMotion = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtConstantValue
            // 
            this.txtConstantValue.Location = new System.Drawing.Point(102, 19);
            this.txtConstantValue.Name = "txtConstantValue";
            this.txtConstantValue.Size = new System.Drawing.Size(75, 20);
            this.txtConstantValue.TabIndex = 3;
            this.toolTip1.SetToolTip(this.txtConstantValue, "Enter Value of Constant Angular Velocity");
            this.txtConstantValue.TextChanged += new System.EventHandler(this.txtConstantValue_TextChanged);
            // 
            // txtFrequency
            // 
            this.txtFrequency.BackColor = System.Drawing.SystemColors.Window;
            this.txtFrequency.Location = new System.Drawing.Point(102, 17);
            this.txtFrequency.Name = "txtFrequency";
            this.txtFrequency.Size = new System.Drawing.Size(75, 20);
            this.txtFrequency.TabIndex = 3;
            this.toolTip1.SetToolTip(this.txtFrequency, "Enter Value of Frequency of Oscillation");
            this.txtFrequency.TextChanged += new System.EventHandler(this.txtFrequency_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Frequency:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 50);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 16;
            this.label4.Text = "Amplitude:";
            // 
            // txtAmplitude
            // 
            this.txtAmplitude.Location = new System.Drawing.Point(102, 47);
            this.txtAmplitude.Name = "txtAmplitude";
            this.txtAmplitude.Size = new System.Drawing.Size(75, 20);
            this.txtAmplitude.TabIndex = 4;
            this.toolTip1.SetToolTip(this.txtAmplitude, "Enter the Value of Amplitude of Oscillation");
            this.txtAmplitude.TextChanged += new System.EventHandler(this.txtAmplitude_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 80);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 13);
            this.label6.TabIndex = 17;
            this.label6.Text = "Initial Offset:";
            // 
            // txtOffset
            // 
            this.txtOffset.Location = new System.Drawing.Point(102, 77);
            this.txtOffset.Name = "txtOffset";
            this.txtOffset.Size = new System.Drawing.Size(75, 20);
            this.txtOffset.TabIndex = 6;
            this.toolTip1.SetToolTip(this.txtOffset, "Enter Value of Inital Offset of Oscillation");
            this.txtOffset.TextChanged += new System.EventHandler(this.txtOffset_TextChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cmbOffsetUnit);
            this.groupBox1.Controls.Add(this.cmbAmplitudeUnit);
            this.groupBox1.Controls.Add(this.txtAmplitude);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.txtFrequency);
            this.groupBox1.Controls.Add(this.txtOffset);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new System.Drawing.Point(12, 147);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(288, 110);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Oscillatory Rotation";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(192, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(20, 13);
            this.label2.TabIndex = 20;
            this.label2.Text = "Hz";
            // 
            // cmbOffsetUnit
            // 
            this.cmbOffsetUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOffsetUnit.FormattingEnabled = true;
            this.cmbOffsetUnit.ItemHeight = 13;
            this.cmbOffsetUnit.Items.AddRange(new object[] {
            "deg",
            "rad"});
            this.cmbOffsetUnit.Location = new System.Drawing.Point(195, 77);
            this.cmbOffsetUnit.Name = "cmbOffsetUnit";
            this.cmbOffsetUnit.Size = new System.Drawing.Size(69, 21);
            this.cmbOffsetUnit.TabIndex = 19;
            this.toolTip1.SetToolTip(this.cmbOffsetUnit, "Select Unit of Initail Offset");
            // 
            // cmbAmplitudeUnit
            // 
            this.cmbAmplitudeUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAmplitudeUnit.FormattingEnabled = true;
            this.cmbAmplitudeUnit.ItemHeight = 13;
            this.cmbAmplitudeUnit.Items.AddRange(new object[] {
            "deg",
            "rad"});
            this.cmbAmplitudeUnit.Location = new System.Drawing.Point(195, 47);
            this.cmbAmplitudeUnit.Name = "cmbAmplitudeUnit";
            this.cmbAmplitudeUnit.Size = new System.Drawing.Size(69, 21);
            this.cmbAmplitudeUnit.TabIndex = 18;
            this.toolTip1.SetToolTip(this.cmbAmplitudeUnit, "Select Unit of Amplitude of Oscillation");
            // 
            // cmdOK
            // 
            this.cmdOK.Enabled = false;
            this.cmdOK.Location = new System.Drawing.Point(144, 267);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 8;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(225, 267);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 9;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // chkEnableMotion
            // 
            this.chkEnableMotion.AutoSize = true;
            this.chkEnableMotion.Location = new System.Drawing.Point(12, 25);
            this.chkEnableMotion.Name = "chkEnableMotion";
            this.chkEnableMotion.Size = new System.Drawing.Size(145, 17);
            this.chkEnableMotion.TabIndex = 0;
            this.chkEnableMotion.Text = "Enable Imposed Rotation";
            this.toolTip1.SetToolTip(this.chkEnableMotion, "Check to Enable Imposed Rotation");
            this.chkEnableMotion.UseVisualStyleBackColor = true;
            this.chkEnableMotion.CheckedChanged += new System.EventHandler(this.chkEnableRotation_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cmbConstantValueUnit);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.txtConstantValue);
            this.groupBox2.Location = new System.Drawing.Point(12, 80);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(288, 51);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Constant Rotation";
            // 
            // cmbConstantValueUnit
            // 
            this.cmbConstantValueUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbConstantValueUnit.FormattingEnabled = true;
            this.cmbConstantValueUnit.Items.AddRange(new object[] {
            "deg/s",
            "rad/s"});
            this.cmbConstantValueUnit.Location = new System.Drawing.Point(195, 18);
            this.cmbConstantValueUnit.Name = "cmbConstantValueUnit";
            this.cmbConstantValueUnit.Size = new System.Drawing.Size(69, 21);
            this.cmbConstantValueUnit.TabIndex = 4;
            this.toolTip1.SetToolTip(this.cmbConstantValueUnit, "Select Unit of Angular Velocity");
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 22);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(37, 13);
            this.label8.TabIndex = 15;
            this.label8.Text = "Value:";
            // 
            // chkConstantMotion
            // 
            this.chkConstantMotion.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkConstantMotion.AutoSize = true;
            this.chkConstantMotion.Location = new System.Drawing.Point(170, 16);
            this.chkConstantMotion.Name = "chkConstantMotion";
            this.chkConstantMotion.Size = new System.Drawing.Size(6, 6);
            this.chkConstantMotion.TabIndex = 1;
            this.toolTip1.SetToolTip(this.chkConstantMotion, "Rotation With a Constant Angular Velocity");
            this.chkConstantMotion.UseVisualStyleBackColor = true;
            this.chkConstantMotion.CheckedChanged += new System.EventHandler(this.chkConstantRotation_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(200, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(92, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "Constant Rotation";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(200, 55);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(98, 13);
            this.label5.TabIndex = 19;
            this.label5.Text = "Oscillatory Rotation";
            // 
            // chkOscillatoryMotion
            // 
            this.chkOscillatoryMotion.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkOscillatoryMotion.AutoSize = true;
            this.chkOscillatoryMotion.Location = new System.Drawing.Point(170, 48);
            this.chkOscillatoryMotion.Name = "chkOscillatoryMotion";
            this.chkOscillatoryMotion.Size = new System.Drawing.Size(6, 6);
            this.chkOscillatoryMotion.TabIndex = 1;
            this.toolTip1.SetToolTip(this.chkOscillatoryMotion, "Rotation with Simple Harmonic Motion");
            this.chkOscillatoryMotion.UseVisualStyleBackColor = true;
            this.chkOscillatoryMotion.CheckedChanged += new System.EventHandler(this.chkOscillatoryRotation_CheckedChanged);
            // 
            // SetRotationCmdDlg
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(314, 299);
            this.Controls.Add(this.chkOscillatoryMotion);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.chkConstantMotion);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.chkEnableMotion);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SetRotationCmdDlg";
            this.Text = " IN-Motion : Rotary Motion";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#endregion

	}
}
