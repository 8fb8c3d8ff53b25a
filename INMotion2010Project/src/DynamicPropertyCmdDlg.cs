using System;
using System.Drawing;
using System.Windows.Forms;

namespace INMotion2010Project
{
	/// <summary>
	/// Shared form of the joint load dialogs (force, torque, linear and rotary springs and dampers):
	/// switches the load on or off and edits its value, its unit and, for springs, one more value.
	/// The constraint is changed only in cmdOK_Click; Cancel leaves it as it was.
	/// </summary>
	public abstract class DynamicPropertyCmdDlg : System.Windows.Forms.Form
	{
		protected MotionSessionClass m_motionSessionClass;
		protected ConstraintClass m_constraintClass;
		private bool m_positiveValue;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox chkEnable;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtValue;
		private System.Windows.Forms.ComboBox cmbValueUnit;
		private System.Windows.Forms.Label label2;
		protected System.Windows.Forms.TextBox txtExtra;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.ToolTip toolTip1;

		/// <summary>
		/// Builds the form and loads the joint's load, if it has one, into the fields. _extraName names
		/// the field of the second value (null when the load has none).
		/// </summary>
		protected DynamicPropertyCmdDlg(ConstraintClass _constraintClass, string _title, string _valueLabel,
			object[] _units, bool _positiveValue, string _extraName, string _extraLabel, string _extraUnit)
		{
			InitializeComponent(_title, _valueLabel, _units, _extraName, _extraLabel, _extraUnit);
			m_motionSessionClass = InventorButton.GetMotionSessionClass();
			m_constraintClass = _constraintClass;
			m_positiveValue = _positiveValue;

			DynamicPropertyClass property = Property;
			cmbValueUnit.SelectedIndex = 0;
			if (property != null)
			{
				txtValue.Text = property.Value.ToString();
				cmbValueUnit.SelectedIndex = property.ValueUnitIndex;
				LoadExtra(property);
			}
			chkEnable.Checked = (property != null);
			chkEnable_CheckedChanged(null, EventArgs.Empty);
		}

		#region Load access
		/// <summary>The joint's load of this dialog's kind, null when it has none.</summary>
		protected abstract DynamicPropertyClass Property { get; set; }

		/// <summary>A new load of this dialog's kind on the joint.</summary>
		protected abstract DynamicPropertyClass CreateProperty();

		/// <summary>Shows the second value of the load in txtExtra.</summary>
		protected virtual void LoadExtra(DynamicPropertyClass _property) { }

		/// <summary>Stores txtExtra into the second value of the load.</summary>
		protected virtual void StoreExtra(DynamicPropertyClass _property) { }
		#endregion

		#region event handlers

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			if (chkEnable.Checked == false)
			{
				// The browser node is removed before the reference is cleared.
				if (Property != null)
				{
					m_motionSessionClass.DeleteBrowserNode(Property.BrowserNode);
				}
				Property = null;
			}
			else
			{
				if (Property == null)
				{
					Property = CreateProperty();
					m_motionSessionClass.AddDynamicPropertyBrowserNode(m_constraintClass, Property);
				}
				Property.Value = System.Convert.ToDouble(txtValue.Text);
				Property.ValueUnitIndex = cmbValueUnit.SelectedIndex;
				StoreExtra(Property);
			}
			Close();
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void chkEnable_CheckedChanged(object sender, System.EventArgs e)
		{
			txtValue.Enabled = chkEnable.Checked;
			cmbValueUnit.Enabled = chkEnable.Checked;
			if (txtExtra != null)
			{
				txtExtra.Enabled = chkEnable.Checked;
			}
			cmdOK.Enabled = AllParametersAreValid();
		}

		/// <summary>
		/// Springs and dampers need a value greater than zero; a force or torque may be negative.
		/// </summary>
		private bool ValueIsValid()
		{
			string value = txtValue.Text.Trim();
			return m_positiveValue ? InventorButton.ValidatePositiveFloatInput(value) : InventorButton.ValidateFloatInput(value);
		}

		private void txtValue_TextChanged(object sender, System.EventArgs e)
		{
			txtValue.ForeColor = ValueIsValid() ? Color.Black : Color.Red;
			cmdOK.Enabled = AllParametersAreValid();
		}

		/// <summary>
		/// Any second value (angle or length) is accepted.
		/// </summary>
		private void txtExtra_TextChanged(object sender, System.EventArgs e)
		{
			txtExtra.ForeColor = InventorButton.ValidateFloatInput(txtExtra.Text.Trim()) ? Color.Black : Color.Red;
			cmdOK.Enabled = AllParametersAreValid();
		}

		/// <summary>
		/// True when the load is switched off, or its value and its second value are valid.
		/// </summary>
		private bool AllParametersAreValid()
		{
			return !chkEnable.Checked || (ValueIsValid()
				&& (txtExtra == null || InventorButton.ValidateFloatInput(txtExtra.Text.Trim())));
		}
		#endregion

		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent(string _title, string _valueLabel, object[] _units,
			string _extraName, string _extraLabel, string _extraUnit)
		{
			this.components = new System.ComponentModel.Container();
			this.chkEnable = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtValue = new System.Windows.Forms.TextBox();
			this.cmbValueUnit = new System.Windows.Forms.ComboBox();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			int extraHeight = (_extraName == null) ? 0 : 30;
			// chkEnable
			this.chkEnable.AutoSize = true;
			this.chkEnable.Location = new System.Drawing.Point(12, 12);
			this.chkEnable.Name = "chkEnable";
			this.chkEnable.Text = "Enable " + _title;
			this.toolTip1.SetToolTip(this.chkEnable, "Check to Apply a " + _title + " to the Joint");
			this.chkEnable.CheckedChanged += new System.EventHandler(this.chkEnable_CheckedChanged);
			// label1
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 45);
			this.label1.Name = "label1";
			this.label1.Text = _valueLabel + ":";
			// txtValue
			this.txtValue.Location = new System.Drawing.Point(100, 42);
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(80, 20);
			this.toolTip1.SetToolTip(this.txtValue, "Enter " + _valueLabel);
			this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
			// cmbValueUnit
			this.cmbValueUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbValueUnit.Items.AddRange(_units);
			this.cmbValueUnit.Location = new System.Drawing.Point(190, 42);
			this.cmbValueUnit.Name = "cmbValueUnit";
			this.cmbValueUnit.Size = new System.Drawing.Size(90, 21);
			this.toolTip1.SetToolTip(this.cmbValueUnit, "Select Unit of " + _valueLabel);
			if (_extraName != null)
			{
				this.label2 = new System.Windows.Forms.Label();
				this.txtExtra = new System.Windows.Forms.TextBox();
				this.label3 = new System.Windows.Forms.Label();
				// label2
				this.label2.AutoSize = true;
				this.label2.Location = new System.Drawing.Point(12, 75);
				this.label2.Name = "label2";
				this.label2.Text = _extraLabel + ":";
				// txtExtra
				this.txtExtra.Location = new System.Drawing.Point(100, 72);
				this.txtExtra.Name = _extraName;
				this.txtExtra.Size = new System.Drawing.Size(80, 20);
				this.txtExtra.Text = "0";
				this.toolTip1.SetToolTip(this.txtExtra, "Enter the " + _extraLabel + " at Which the Spring Is Relaxed");
				this.txtExtra.TextChanged += new System.EventHandler(this.txtExtra_TextChanged);
				// label3
				this.label3.AutoSize = true;
				this.label3.Location = new System.Drawing.Point(190, 75);
				this.label3.Name = "label3";
				this.label3.Text = _extraUnit;
				this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label2, this.txtExtra, this.label3 });
			}
			// cmdOK
			this.cmdOK.Location = new System.Drawing.Point(124, 80 + extraHeight);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(75, 23);
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// cmdCancel
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(205, 80 + extraHeight);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// DynamicPropertyCmdDlg
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(292, 113 + extraHeight);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.chkEnable, this.label1, this.txtValue, this.cmbValueUnit, this.cmdOK, this.cmdCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = GetType().Name;
			this.Text = " IN-Motion : " + _title;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
