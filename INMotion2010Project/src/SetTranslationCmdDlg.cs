using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace INMotion2010Project
{
    /// <summary>
    /// Form with user interface to enter values for imposed translation.
    /// </summary>
    public class SetTranslationCmdDlg : System.Windows.Forms.Form
    {
        #region whitebox

        #region member varibles
        // global variables
        // reference to MotionSessionClass
        MotionSessionClass m_motionSessionClass;
        // reference to ConstraintClass
        ConstraintClass m_constraintClass;
        // additional variable to edit TranslationClass
        TranslationClass m_translationClass;
        // indicates oscillation
        bool m_isOscillationBool = false;
        #endregion
        #region Windows
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.CheckBox chkOscillatoryMotion;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkConstantMotion;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox cmbConstantValueUnit;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtConstantValue;
        private System.Windows.Forms.CheckBox chkEnableMotion;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbOffsetUnit;
        private System.Windows.Forms.ComboBox cmbAmplitudeUnit;
        private System.Windows.Forms.TextBox txtAmplitude;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtFrequency;
        private System.Windows.Forms.TextBox txtOffset;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;

        private System.Windows.Forms.ToolTip toolTip1;
        #endregion
        #region constructor
        /// <summary>
        /// Constructor
        /// 0. Initializes the windows controls
        /// 1. saves the passed constraint class to global variable.
        /// 
        ///  - Enables/Disables the controls depending on the values in the 
        ///    passed constraint class.
        /// </summary>
        /// <param name="_constraintClass"> reference to the constraint class </param>
        public SetTranslationCmdDlg(ConstraintClass _constraintClass)
        {
            // 0. Required for Windows Form Designer support
            InitializeComponent();

            // 1. preparation
            m_motionSessionClass = InventorButton.GetMotionSessionClass();
            // save constraint class
            m_constraintClass = _constraintClass;
            // if no motion on the constraint
            if (m_constraintClass.TranslationClass == null)
            {
                // no motion
                chkEnableMotion.Checked = false;
                // disable the motion type buttons
                chkConstantMotion.Enabled = false;
                // Checked was already false, so chkEnableMotion_CheckedChanged does not fire here.
                // The controls are disabled by hand, and OK stays disabled as the designer left
                // it.
                chkOscillatoryMotion.Enabled = false;
                DisableConstantControls();
                DisableOscillatoryControls();  
                // pre-select mm/s units
                cmbConstantValueUnit.SelectedIndex = 0;
                // Index 0 is the first item in each list: mm/s, mm and deg.
                cmbAmplitudeUnit.SelectedIndex = 0;
                cmbOffsetUnit.SelectedIndex = 0;
            }
            else
            {
                // motion so enable
                chkEnableMotion.Checked = true;
                // save motion class
                m_translationClass = m_constraintClass.TranslationClass;
                // save generic oscillation bool for speedy reference
                m_isOscillationBool = m_translationClass.OscillationBool;
                // set appropriate textbox values
                if (!m_isOscillationBool)
                {
                    // constant motion show appropriate values
                    txtConstantValue.Text = m_translationClass.ConstantValue.ToString();
                    cmbConstantValueUnit.SelectedIndex = m_translationClass.ConstantValueIndex;
                    // select appropriate checkbox for editing this dialog box
                    SelectConstantCheckBox();
                    EnableConstantControls();
                }
                else
                {
                    // oscillatory motion show appropriate values;
                    txtFrequency.Text = m_translationClass.Frequency.ToString();
                    txtAmplitude.Text = m_translationClass.Amplitude.ToString();
                    txtOffset.Text = m_translationClass.Offset.ToString();
                    // Applied again after the if/else, together with the constant unit.
                    cmbAmplitudeUnit.SelectedIndex = m_translationClass.AmplitudeUnitIndex;
                    cmbOffsetUnit.SelectedIndex = m_translationClass.OffsetUnitIndex;
                    SelectOscillationCheckBox();
                    EnableOscillatoryControls();
                }
                // All three unit lists are set again after either branch so the inactive mode also
                // shows its stored unit. Each list has two items, so a stored index must be -1, 0
                // or 1; anything else makes SelectedIndex throw.
                cmbConstantValueUnit.SelectedIndex= m_translationClass.ConstantValueIndex ;
                cmbAmplitudeUnit.SelectedIndex = m_translationClass.AmplitudeUnitIndex;
                cmbOffsetUnit.SelectedIndex = m_translationClass.OffsetUnitIndex;

            } // end if else

            // Create Icon script    
            // The buttons are AutoSize with a 6x6 designer size, so the image sets their size.
            this.chkConstantMotion.Image = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.translation.bmp");
                this.chkOscillatoryMotion.Image = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.oscillatoryTranslation.bmp");
        }
        #endregion
        #region methods
        #region buttons
        /// <summary>
        ///  Event handler for clicking on the OK button.
        /// </summary>
        /// <param name="sender"> not used </param>
        /// <param name="e"> not used </param>
        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            // if motion is disabled
            if (!(chkEnableMotion.Checked))
            {
                // Turning motion off when none existed changes nothing. The browser node is
                // deleted before the reference is cleared because the node is reached through it.
                if (m_constraintClass.TranslationClass != null)
                {
                    // delete the node from the browser
                    m_motionSessionClass.DeleteBrowserNode(m_constraintClass.TranslationClass.BrowserNode);
                    // delete the translation class from the constraint class
                    m_constraintClass.TranslationClass = null;
                }
            }
            else
            {
                // create a TranslationClass if none exists
                if (m_constraintClass.TranslationClass == null)
                {
                    // create an TranslationClass and add it to the Browser
                    m_constraintClass.TranslationClass = new TranslationClass(m_constraintClass);
                    // add to the browser
                    m_motionSessionClass.AddMotionBrowserNode(m_constraintClass,
                        m_constraintClass.TranslationClass);
                }
                // if constant motion
                if (chkConstantMotion.Checked)
                {
                    // if exception is caught
                    try
                    {
                        // convert to double
                        double constantValue = Convert.ToDouble(txtConstantValue.Text);
                        // set corresponding variables of the TranslationClass
                        m_constraintClass.TranslationClass.ConstantValue = constantValue;
                        // The unit is stored as the list index, so the order of items in the
                        // designer defines the meaning: 0 is mm/s, 1 is inch/s. Reordering the
                        // items changes what stored values mean.
                        m_constraintClass.TranslationClass.ConstantValueIndex = cmbConstantValueUnit.SelectedIndex;
                        // Only the active mode's values are written. The other mode's values stay
                        // on the object, so switching back later shows them again.
                        m_constraintClass.TranslationClass.OscillationBool = false;                  
                    }
                    catch
                    {
                        System.Windows.Forms.MessageBox.Show("Enter a Proper Numerical Value", "IN-Motion", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        // The dialog stays open with what was typed, so the value can be mended.
                        return;
                    }
                }
                else
                {
                    // if exception is caught
                    try
                    {
                        // convert to double
                        double frequency = Convert.ToDouble(txtFrequency.Text);
                        double amplitude = Convert.ToDouble(txtAmplitude.Text);
                        double offset = Convert.ToDouble(txtOffset.Text);
                        // set corresponding variables of the TranslationClass
                        m_constraintClass.TranslationClass.Frequency = frequency;
                        m_constraintClass.TranslationClass.Amplitude = amplitude;
                        m_constraintClass.TranslationClass.Offset = offset;
                        // Index meanings follow the item order: amplitude 0 is mm, 1 is inch;
                        // offset 0 is deg, 1 is rad.
                        m_constraintClass.TranslationClass.AmplitudeUnitIndex = cmbAmplitudeUnit.SelectedIndex;
                        m_constraintClass.TranslationClass.OffsetUnitIndex = cmbOffsetUnit.SelectedIndex;
                        m_constraintClass.TranslationClass.OscillationBool = true;
                    }
                    catch
                    {
                        System.Windows.Forms.MessageBox.Show("Enter a Proper Numerical Value", "IN-Motion", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        // The dialog stays open with what was typed, so the value can be mended.
                        return;
                    }
                } // end if else
            } // end if else

            Close();
            return;
        }
        /// <summary>
        ///  Event handler for clicking on the Cancel button.
        /// </summary>
        /// <param name="sender"> not used </param>
        /// <param name="e"> not used </param>
        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            // The constructor only reads the constraint class, so closing without OK leaves it
            // unchanged.
            Close();
            return;
        }
        #endregion
        #region propagate control enable and disable
        /// <summary>
        ///  Enables controls for the Constant Motion group
        /// </summary>
        private void EnableConstantControls()
        {
            txtConstantValue.ReadOnly = false;
            // The back color is set by hand so the read-only state shows consistently, even where
            // the designer set an explicit back color, as it does for the frequency box.
            txtConstantValue.BackColor = System.Drawing.SystemColors.Window;

            cmbConstantValueUnit.Enabled = true;
            return;
        }
        /// <summary>
        ///  Disables controls for the Constant Motion group
        /// </summary>
        private void DisableConstantControls()
        {
            // ReadOnly rather than Enabled keeps the text and its validity color in place while
            // the other mode is active.
            txtConstantValue.ReadOnly = true;
            txtConstantValue.BackColor = System.Drawing.SystemColors.Control;

            cmbConstantValueUnit.Enabled = false;
            return;
        }
        /// <summary>
        ///  Enables controls for the Oscillatory Motion group
        /// </summary>
        private void EnableOscillatoryControls()
        {
            txtAmplitude.ReadOnly = false;
            txtAmplitude.BackColor = System.Drawing.SystemColors.Window;

            txtFrequency.ReadOnly = false;
            txtFrequency.BackColor = System.Drawing.SystemColors.Window;

            txtOffset.ReadOnly = false;
            txtOffset.BackColor = System.Drawing.SystemColors.Window;

            cmbAmplitudeUnit.Enabled = true;
            cmbOffsetUnit.Enabled = true;
            return;
        }
        /// <summary>
        ///  Disables controls for the Oscillatory Motion group
        /// </summary>
        private void DisableOscillatoryControls()
        {
            txtAmplitude.ReadOnly = true;
            txtAmplitude.BackColor = System.Drawing.SystemColors.Control;

            txtFrequency.ReadOnly = true;
            txtFrequency.BackColor = System.Drawing.SystemColors.Control;

            txtOffset.ReadOnly = true;
            txtOffset.BackColor = System.Drawing.SystemColors.Control;

            cmbAmplitudeUnit.Enabled = false;
            cmbOffsetUnit.Enabled = false;
            return;
        }
        #endregion
        #region  checkboxes
        /// <summary>
        /// Makes the chkConstantMotion pressed and chkOscillatoryMotion not pressed.
        /// Sets the flatststyles accordingly.
        /// </summary>
        private void SelectConstantCheckBox()
        {
            chkConstantMotion.Checked = true;
            chkOscillatoryMotion.Checked = false;
            // Popup marks the pressed button and Standard the released one. Together the two
            // buttons act as a radio pair.
            chkConstantMotion.FlatStyle = FlatStyle.Popup;
            chkOscillatoryMotion.FlatStyle = FlatStyle.Standard;
            return;
        }
        /// <summary>
        /// Makes the chkOscillatoryMotion pressed and chkConstantMotion not pressed.
        /// Sets the flatststyles accordingly.
        /// </summary>
        private void SelectOscillationCheckBox()
        {
            chkOscillatoryMotion.Checked = true;
            chkConstantMotion.Checked = false;
            chkOscillatoryMotion.FlatStyle = FlatStyle.Popup;
            chkConstantMotion.FlatStyle = FlatStyle.Standard;
            return;
        }
        #endregion
        
        #region  plausibility checks
        /// <summary>
        /// Color codes any errors in the constant value textbox.
        /// Enables/Disables any errors in the constant value textbox.
        /// </summary>
        /// <param name="sender"> not used </param>
        /// <param name="e"> not used </param>
        private void txtConstantValue_TextChanged(object sender, System.EventArgs e)
        {
            // Trimmed before parsing, so text that is only spaces fails as empty and turns red.
            if (ValidateFloatInput(txtConstantValue.Text.Trim()))
            {
                txtConstantValue.ForeColor = Color.Black;
                // One valid field is not enough to enable OK: the other fields of the active mode
                // must also be valid, read from their text colors.
                cmdOK.Enabled = AllParametersAreValid();
            }
            else
            {
                txtConstantValue.ForeColor = Color.Red;
                // Any invalid field disables OK at once, without looking at the other fields.
                cmdOK.Enabled = false;
            }
            return;
        }
        /// <summary>
        /// Color codes any errors in the frequency textbox.
        /// Enables/Disables any errors in the frequncy textbox.
        /// </summary>
        /// <param name="sender"> not used </param>
        /// <param name="e"> not used </param>
        private void txtFrequency_TextChanged(object sender, System.EventArgs e)
        {
            if (ValidatePositiveFloatInput(txtFrequency.Text.Trim()))
            {
                txtFrequency.ForeColor = Color.Black;
                cmdOK.Enabled = AllParametersAreValid();
           }
            else
            {
                txtFrequency.ForeColor = Color.Red;
                cmdOK.Enabled = false;
            }
            return;
        }
        /// <summary>
        /// Color codes any errors in the amplitude textbox.
        /// Enables/Disables any errors in the amplitude textbox.
        /// </summary>
        /// <param name="sender"> not used </param>
        /// <param name="e"> not used </param>
        private void txtAmplitude_TextChanged(object sender, System.EventArgs e)
        {
            if (ValidatePositiveFloatInput(txtAmplitude.Text.Trim()))
            {
                txtAmplitude.ForeColor = Color.Black;
                cmdOK.Enabled = AllParametersAreValid();
            }
            else
            {
                txtAmplitude.ForeColor = Color.Red;
                cmdOK.Enabled = false;
            }
            return;
        }
        /// <summary>
        /// Color codes any errors in the offset textbox.
        /// Enables/Disables any errors in the offset textbox.
        /// </summary>
        /// <param name="sender"> not used </param>
        /// <param name="e"> not used </param>
        private void txtOffset_TextChanged(object sender, System.EventArgs e)
        {
            if (ValidateFloatInput(txtOffset.Text.Trim()))
            {
                txtOffset.ForeColor = Color.Black;
                cmdOK.Enabled = AllParametersAreValid();
            }
            else
            {
                txtOffset.ForeColor = Color.Red;
                cmdOK.Enabled = false;
            }
            return;
        }
        #endregion
        #region all parameters are valid
        /// <summary>
        /// Checks if all editable parameters are error free, and returns 
        /// true if program can proceed.
        /// Used by the ..._TextChanged and ..._CheckedChanged methods.
        /// </summary>
        /// <returns> true if all Parameters are valid </returns>
        public bool AllParametersAreValid()
        {
            // Stays false when motion is enabled but neither mode button is pressed.
            bool allParametersAreValid = false;
            // if parameters are disabled
            if (!chkEnableMotion.Checked)
            {
                // set all parameter valid to true
                allParametersAreValid = true;
            }
            else
            {
                // if constant motion
                if (chkConstantMotion.Checked)
                {
                    // check if valid
                    allParametersAreValid = (txtConstantValue.ForeColor != Color.Red)
                        && (txtConstantValue.Text != "");
                }
                else if (chkOscillatoryMotion.Checked)
                {
                    // check if valid
                    allParametersAreValid = (txtFrequency.ForeColor != Color.Red)
                        && (txtFrequency.Text != "")
                        && (txtAmplitude.ForeColor != Color.Red)
                        && (txtAmplitude.Text != "")
                        && (txtOffset.ForeColor != Color.Red)
                        && (txtOffset.Text != "");
                }
                // no motion defined 
                if (!chkEnableMotion.Checked)
                {
                    allParametersAreValid = true;
                } // end if
            } // end if else

            return allParametersAreValid;
        }
        #endregion
        #region validate positive float input
        /// <summary>
        /// Used by the txt_..._TextChanged :void methods
        /// Checks if in input is a valid positive float. 
        /// Does not notify user that the input is invalid.
        /// Accounts for cases, where input = ".", "", and "." & "-".
        /// Returns true if valid.
        /// </summary>
        /// <param name="input"> user input </param>
        /// <returns> true if float is positive</returns>
        private bool ValidatePositiveFloatInput(string input)
        {
            try
            {
                // float.Parse uses the current culture and throws on "", "." and "-", so these
                // return false. On .NET Framework it also throws for values beyond float range, so
                // "1e39" is rejected even though it would be stored as a double.
                float dummy = float.Parse(input);
                // Zero counts as invalid: "0", "-2.5" and "NaN" (which fails every comparison) are
                // rejected, "0.001" is accepted. Frequency and amplitude use this check, while
                // constant value and offset may be zero or negative.
                if (!(dummy > 0))
                    return false;
            }
            catch
            {
                // not valid
                return false;
            }
            // all output that does not lead to return false is valid
            return true;
        }
        /// <summary>
        /// Checks if in input is a valid float. 
        /// Does not notify user that the input is invalid.
        /// Accounts for cases, where input = ".", "", and "." & "-".
        /// Returns true if valid.
        /// </summary>
        /// <param name="input"> user input </param>
        /// <returns> true if input is a valid float</returns>
        private bool ValidateFloatInput(string input)
        {
            try
            {
                float dummy = float.Parse(input);
            }
            catch
            {
                // not valid
                return false;
            }
            // all output that does not lead to return false is valid
            return true;
        }
        #endregion

        #endregion
        #region event handlers, which control window properties
        /// <summary>
        /// Enables/disables translational settings, if enable motion is checked.
        /// </summary>
        /// <param name="sender"> not used </param>
        /// <param name="e"> not used </param>
        private void chkEnableMotion_CheckedChanged(object sender, EventArgs e)
        {
            // if checked
            if (chkEnableMotion.Checked)
            {
                // enable constant and oscillation arrow buttons
                chkConstantMotion.Enabled = true;
                chkOscillatoryMotion.Enabled = true;
                // if constant and oscillation buttons are not pressed
                // always default to constant motion
                if (!chkConstantMotion.Checked && !chkOscillatoryMotion.Checked)
                {
                    // Disabling motion never clears Checked on the mode buttons, so re-enabling
                    // brings back the mode that was last pressed. Constant is the default only
                    // when neither is pressed.
                    SelectConstantCheckBox();
                    // Oscillation controls are already read-only here, because they were disabled
                    // when motion was switched off or in the constructor.
                    EnableConstantControls();
                }
                // constant motion
                else if (chkConstantMotion.Checked)
                {
                    SelectConstantCheckBox();
                    EnableConstantControls();
                }
                // oscillatory motion
                else if (chkOscillatoryMotion.Checked)
                {
                    SelectOscillationCheckBox();
                    EnableOscillatoryControls();
                } // end button checks
            } // end if
            // if disabled motion
            else
            {
                // disables all input controls
                DisableConstantControls();
                DisableOscillatoryControls();
                // disables the checkboxes
                chkConstantMotion.Enabled = false;
                chkOscillatoryMotion.Enabled = false;
            } // end if else
            // Always recomputed, because when motion is off every input counts as valid.
            cmdOK.Enabled = AllParametersAreValid();
        }
        /// <summary>
        /// Enables/disables constant control and select the buttons correctly,
        /// if chkConstantMotion is checked.
        /// </summary>
        /// <param name="sender"> not used </param>
        /// <param name="e"> not used </param>
        private void chkConstantMotion_CheckedChanged(object sender, System.EventArgs e)
        {
            // The controls change only when the button becomes pressed. SelectOscillationCheckBox
            // unchecks this button, which fires this handler again with Checked false, and it must
            // then leave them alone to avoid a loop. OK is recomputed either way, so it turns off
            // when the pressed button is clicked again and no mode is left.
            if (chkConstantMotion.Checked) // constand motion checkbox is checkec
            {
                SelectConstantCheckBox();
                EnableConstantControls();
                // Oscillation fields keep their text and color but are ignored by
                // AllParametersAreValid in constant mode, so a red offset does not block OK here.
                DisableOscillatoryControls();
            }
            cmdOK.Enabled = AllParametersAreValid();
            return;
        }
        /// <summary>
        /// Enables/disables oscillatory control and select the buttons correctly,
        /// if chkOscillatoryMotion is checked.
        /// </summary>
        /// <param name="sender"> not used </param>
        /// <param name="e"> not used </param>
        private void chkOscillatoryMotion_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chkOscillatoryMotion.Checked) // oscillation motion checkbox is checkec
            {
                SelectOscillationCheckBox();
                EnableOscillatoryControls();
                // Constant fields keep their text and color but are not checked in oscillation
                // mode.
                DisableConstantControls();
            }
            cmdOK.Enabled = AllParametersAreValid();
            return;
        }
        #endregion
        

        #endregion

            
        #region Windows Controls
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released when disposing; the base class handles the
            // rest.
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
            this.components = new System.ComponentModel.Container();
            this.chkOscillatoryMotion = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.chkConstantMotion = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmbConstantValueUnit = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtConstantValue = new System.Windows.Forms.TextBox();
            this.chkEnableMotion = new System.Windows.Forms.CheckBox();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbOffsetUnit = new System.Windows.Forms.ComboBox();
            this.cmbAmplitudeUnit = new System.Windows.Forms.ComboBox();
            this.txtAmplitude = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtFrequency = new System.Windows.Forms.TextBox();
            this.txtOffset = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(components);
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkOscillatoryMotion
            // 
            this.chkOscillatoryMotion.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkOscillatoryMotion.AutoSize = true;
            this.chkOscillatoryMotion.Location = new System.Drawing.Point(170, 48);
            this.chkOscillatoryMotion.Name = "chkOscillatoryMotion";
            this.chkOscillatoryMotion.Size = new System.Drawing.Size(6, 6);
            this.chkOscillatoryMotion.TabIndex = 22;
            this.toolTip1.SetToolTip(this.chkOscillatoryMotion, "Translation with Simple Harmonic Motion");
            this.chkOscillatoryMotion.UseVisualStyleBackColor = true;
            this.chkOscillatoryMotion.CheckedChanged += new System.EventHandler(this.chkOscillatoryMotion_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(200, 55);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(110, 13);
            this.label5.TabIndex = 28;
            this.label5.Text = "Oscillatory Translation";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(200, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(104, 13);
            this.label3.TabIndex = 27;
            this.label3.Text = "Constant Translation";
            // 
            // chkConstantMotion
            // 
            this.chkConstantMotion.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkConstantMotion.AutoSize = true;
            this.chkConstantMotion.Location = new System.Drawing.Point(170, 16);
            this.chkConstantMotion.Name = "chkConstantMotion";
            this.chkConstantMotion.Size = new System.Drawing.Size(6, 6);
            this.chkConstantMotion.TabIndex = 21;
            this.toolTip1.SetToolTip(this.chkConstantMotion, "Translation With a Constant Velocity");
            this.chkConstantMotion.UseVisualStyleBackColor = true;
            this.chkConstantMotion.CheckedChanged += new System.EventHandler(this.chkConstantMotion_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cmbConstantValueUnit);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.txtConstantValue);
            this.groupBox2.Location = new System.Drawing.Point(12, 80);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(288, 51);
            this.groupBox2.TabIndex = 24;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Constant Translation";
            // 
            // cmbConstantValueUnit
            // 
            this.cmbConstantValueUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbConstantValueUnit.FormattingEnabled = true;
            this.cmbConstantValueUnit.Items.AddRange(new object[] {
            "mm/s",
            "inch/s"});
            this.cmbConstantValueUnit.Location = new System.Drawing.Point(195, 19);
            this.cmbConstantValueUnit.Name = "cmbConstantValueUnit";
            this.cmbConstantValueUnit.Size = new System.Drawing.Size(69, 21);
            this.cmbConstantValueUnit.TabIndex = 4;
            this.toolTip1.SetToolTip(this.cmbConstantValueUnit, "Select Unit of Velocity");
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
            // txtConstantValue
            // 
            this.txtConstantValue.Location = new System.Drawing.Point(102, 19);
            this.txtConstantValue.Name = "txtConstantValue";
            this.txtConstantValue.Size = new System.Drawing.Size(75, 20);
            this.txtConstantValue.TabIndex = 3;
            this.toolTip1.SetToolTip(this.txtConstantValue, "Enter Value of Constant Velocity");
            this.txtConstantValue.TextChanged += new System.EventHandler(this.txtConstantValue_TextChanged);
            // 
            // chkEnableMotion
            // 
            this.chkEnableMotion.AutoSize = true;
            this.chkEnableMotion.Location = new System.Drawing.Point(12, 25);
            this.chkEnableMotion.Name = "chkEnableMotion";
            this.chkEnableMotion.Size = new System.Drawing.Size(157, 17);
            this.chkEnableMotion.TabIndex = 20;
            this.chkEnableMotion.Text = "Enable Imposed Translation";
            this.toolTip1.SetToolTip(this.chkEnableMotion, "Check to Enable Imposed Translation");
            this.chkEnableMotion.UseVisualStyleBackColor = true;
            this.chkEnableMotion.CheckedChanged += new System.EventHandler(this.chkEnableMotion_CheckedChanged);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(225, 267);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 26;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Enabled = false;
            this.cmdOK.Location = new System.Drawing.Point(144, 267);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 25;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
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
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Oscillatory Translation";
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
            "mm",
            "inch"});
            this.cmbAmplitudeUnit.Location = new System.Drawing.Point(195, 47);
            this.cmbAmplitudeUnit.Name = "cmbAmplitudeUnit";
            this.cmbAmplitudeUnit.Size = new System.Drawing.Size(69, 21);
            this.cmbAmplitudeUnit.TabIndex = 18;
            this.toolTip1.SetToolTip(this.cmbAmplitudeUnit, "Select Unit of Amplitude of Oscillation");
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
            // txtOffset
            // 
            this.txtOffset.Location = new System.Drawing.Point(102, 77);
            this.txtOffset.Name = "txtOffset";
            this.txtOffset.Size = new System.Drawing.Size(75, 20);
            this.txtOffset.TabIndex = 6;
            this.toolTip1.SetToolTip(this.txtOffset, "Enter Value of Inital Offset of Oscillation");
            this.txtOffset.TextChanged += new System.EventHandler(this.txtOffset_TextChanged);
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
            // SetTranslationCmdDlg
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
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
            this.Name = "SetTranslationCmdDlg";
            this.Text = " IN-Motion : Translatory Motion";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }

}
