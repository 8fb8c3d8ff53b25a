using System;
using System.Drawing;
using System.Windows.Forms;

namespace INMotion2010Project
{
	/// <summary>
	/// Switches a joint force on or off and edits its value. The constraint is changed only in
	/// cmdOK_Click; Cancel leaves it as it was.
	/// </summary>
	public class ForcePropertyCmdDlg : System.Windows.Forms.Form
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
		/// Loads the joint's force, if it has one, into the fields.
		/// </summary>
		public ForcePropertyCmdDlg(ConstraintClass _constraintClass)
		{
			InitializeComponent();
			m_motionSessionClass = InventorButton.GetMotionSessionClass();
			m_constraintClass = _constraintClass;

			ForcePropertyClass force = m_constraintClass.ForcePropertyClass;
			cmbValueUnit.SelectedIndex = 0;
			if (force != null)
			{
				txtValue.Text = force.Value.ToString();
				cmbValueUnit.SelectedIndex = force.ValueUnitIndex;
			}
			chkEnable.Checked = (force != null);
			chkEnable_CheckedChanged(null, EventArgs.Empty);
		}

		#region event handlers

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			if (chkEnable.Checked == false)
			{
				// The browser node is removed before the reference is cleared.
				if (m_constraintClass.ForcePropertyClass != null)
				{
					m_motionSessionClass.DeleteBrowserNode(m_constraintClass.ForcePropertyClass.BrowserNode);
				}
				m_constraintClass.ForcePropertyClass = null;
			}
			else
			{
				if (m_constraintClass.ForcePropertyClass == null)
				{
					m_constraintClass.ForcePropertyClass = new ForcePropertyClass(m_constraintClass);
					m_motionSessionClass.AddDynamicPropertyBrowserNode(m_constraintClass, m_constraintClass.ForcePropertyClass);
				}
				m_constraintClass.ForcePropertyClass.Value = System.Convert.ToDouble(txtValue.Text);
				m_constraintClass.ForcePropertyClass.ValueUnitIndex = cmbValueUnit.SelectedIndex;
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
		/// Any number is accepted; a negative force pushes the other way.
		/// </summary>
		private void txtValue_TextChanged(object sender, System.EventArgs e)
		{
			txtValue.ForeColor = InventorButton.ValidateFloatInput(txtValue.Text.Trim()) ? Color.Black : Color.Red;
			cmdOK.Enabled = AllParametersAreValid();
		}

		/// <summary>
		/// True when the force is switched off or its value parses.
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
			this.chkEnable.Text = "Enable Joint Force";
			this.toolTip1.SetToolTip(this.chkEnable, "Check to Apply a Force Along the Joint Axis");
			this.chkEnable.CheckedChanged += new System.EventHandler(this.chkEnable_CheckedChanged);
			// label1
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 45);
			this.label1.Name = "label1";
			this.label1.Text = "Force:";
			// txtValue
			this.txtValue.Location = new System.Drawing.Point(100, 42);
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(80, 20);
			this.toolTip1.SetToolTip(this.txtValue, "Enter Value of Force");
			this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
			// cmbValueUnit
			this.cmbValueUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbValueUnit.Items.AddRange(new object[] { "N", "lbf", "dyne" });
			this.cmbValueUnit.Location = new System.Drawing.Point(190, 42);
			this.cmbValueUnit.Name = "cmbValueUnit";
			this.cmbValueUnit.Size = new System.Drawing.Size(90, 21);
			this.toolTip1.SetToolTip(this.cmbValueUnit, "Select Unit of Force");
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
			// ForcePropertyCmdDlg
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(292, 113);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.chkEnable, this.label1, this.txtValue, this.cmbValueUnit, this.cmdOK, this.cmdCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "ForcePropertyCmdDlg";
			this.Text = " IN-Motion : Joint Force";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
