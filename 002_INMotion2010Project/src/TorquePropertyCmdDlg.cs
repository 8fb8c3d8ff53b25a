using System;
using System.Drawing;
using System.Windows.Forms;

namespace INMotion2010Project
{
	/// <summary>
	/// Switches a joint torque on or off and edits its value. The constraint is changed only in
	/// cmdOK_Click; Cancel leaves it as it was.
	/// </summary>
	public class TorquePropertyCmdDlg : System.Windows.Forms.Form
	{
		MotionSessionClass m_motionSessionClass;
		ConstraintClass m_constraintClass;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox chkEnable;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtValue;
		private System.Windows.Forms.ComboBox cmbValueUnit;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.ToolTip toolTip1;

		/// <summary>
		/// Loads the joint's torque, if it has one, into the fields.
		/// </summary>
		public TorquePropertyCmdDlg(ConstraintClass _constraintClass)
		{
			InitializeComponent();
			m_motionSessionClass = InventorButton.GetMotionSessionClass();
			m_constraintClass = _constraintClass;

			TorquePropertyClass torque = m_constraintClass.TorquePropertyClass;
			cmbValueUnit.SelectedIndex = 0;
			if (torque != null)
			{
				txtValue.Text = torque.Value.ToString();
				cmbValueUnit.SelectedIndex = torque.ValueUnitIndex;
			}
			chkEnable.Checked = (torque != null);
			chkEnable_CheckedChanged(null, EventArgs.Empty);
		}

		#region event handlers

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			if (chkEnable.Checked == false)
			{
				// The browser node is removed before the reference is cleared.
				if (m_constraintClass.TorquePropertyClass != null)
				{
					m_motionSessionClass.DeleteBrowserNode(m_constraintClass.TorquePropertyClass.BrowserNode);
				}
				m_constraintClass.TorquePropertyClass = null;
			}
			else
			{
				if (m_constraintClass.TorquePropertyClass == null)
				{
					m_constraintClass.TorquePropertyClass = new TorquePropertyClass(m_constraintClass);
					m_motionSessionClass.AddDynamicPropertyBrowserNode(m_constraintClass, m_constraintClass.TorquePropertyClass);
				}
				m_constraintClass.TorquePropertyClass.Value = System.Convert.ToDouble(txtValue.Text);
				m_constraintClass.TorquePropertyClass.ValueUnitIndex = cmbValueUnit.SelectedIndex;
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
			cmdOK.Enabled = AllParametersAreValid();
		}

		/// <summary>
		/// Any number is accepted; a negative torque turns the other way.
		/// </summary>
		private void txtValue_TextChanged(object sender, System.EventArgs e)
		{
			txtValue.ForeColor = InventorButton.ValidateFloatInput(txtValue.Text.Trim()) ? Color.Black : Color.Red;
			cmdOK.Enabled = AllParametersAreValid();
		}

		/// <summary>
		/// True when the torque is switched off or its value parses.
		/// </summary>
		private bool AllParametersAreValid()
		{
			return !chkEnable.Checked || InventorButton.ValidateFloatInput(txtValue.Text.Trim());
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

		private void InitializeComponent()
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
			// chkEnable
			this.chkEnable.AutoSize = true;
			this.chkEnable.Location = new System.Drawing.Point(12, 12);
			this.chkEnable.Name = "chkEnable";
			this.chkEnable.Text = "Enable Joint Torque";
			this.toolTip1.SetToolTip(this.chkEnable, "Check to Apply a Torque About the Joint Axis");
			this.chkEnable.CheckedChanged += new System.EventHandler(this.chkEnable_CheckedChanged);
			// label1
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 45);
			this.label1.Name = "label1";
			this.label1.Text = "Torque:";
			// txtValue
			this.txtValue.Location = new System.Drawing.Point(100, 42);
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(80, 20);
			this.toolTip1.SetToolTip(this.txtValue, "Enter Value of Torque");
			this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
			// cmbValueUnit
			this.cmbValueUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbValueUnit.Items.AddRange(new object[] { "N m", "in lbf", "dyne cm" });
			this.cmbValueUnit.Location = new System.Drawing.Point(190, 42);
			this.cmbValueUnit.Name = "cmbValueUnit";
			this.cmbValueUnit.Size = new System.Drawing.Size(90, 21);
			this.toolTip1.SetToolTip(this.cmbValueUnit, "Select Unit of Torque");
			// cmdOK
			this.cmdOK.Location = new System.Drawing.Point(124, 80);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(75, 23);
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// cmdCancel
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(205, 80);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// TorquePropertyCmdDlg
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(292, 113);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.chkEnable, this.label1, this.txtValue, this.cmbValueUnit, this.cmdOK, this.cmdCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "TorquePropertyCmdDlg";
			this.Text = " IN-Motion : Joint Torque";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
