using System;
using System.Drawing;
using System.Windows.Forms;

namespace INMotion2010Project
{
	/// <summary>
	/// Switches a linear spring on or off and edits its stiffness and the joint travel at which it is
	/// relaxed. The constraint is changed only in
	/// cmdOK_Click; Cancel leaves it as it was.
	/// </summary>
	public class LinearSpringCmdDlg : System.Windows.Forms.Form
	{
		MotionSessionClass m_motionSessionClass;
		ConstraintClass m_constraintClass;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox chkEnable;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtValue;
		private System.Windows.Forms.ComboBox cmbValueUnit;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtFreeLength;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.ToolTip toolTip1;

		/// <summary>
		/// Loads the joint's linear spring, if it has one, into the fields.
		/// </summary>
		public LinearSpringCmdDlg(ConstraintClass _constraintClass)
		{
			InitializeComponent();
			m_motionSessionClass = InventorButton.GetMotionSessionClass();
			m_constraintClass = _constraintClass;

			LinearSpringPropertyClass spring = m_constraintClass.LinearSpringPropertyClass;
			cmbValueUnit.SelectedIndex = 0;
			if (spring != null)
			{
				txtValue.Text = spring.Value.ToString();
				cmbValueUnit.SelectedIndex = spring.ValueUnitIndex;
				txtFreeLength.Text = spring.FreeLength.ToString();
			}
			chkEnable.Checked = (spring != null);
			chkEnable_CheckedChanged(null, EventArgs.Empty);
		}

		#region event handlers

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			if (chkEnable.Checked == false)
			{
				// The browser node is removed before the reference is cleared.
				if (m_constraintClass.LinearSpringPropertyClass != null)
				{
					m_motionSessionClass.DeleteBrowserNode(m_constraintClass.LinearSpringPropertyClass.BrowserNode);
				}
				m_constraintClass.LinearSpringPropertyClass = null;
			}
			else
			{
				if (m_constraintClass.LinearSpringPropertyClass == null)
				{
					m_constraintClass.LinearSpringPropertyClass = new LinearSpringPropertyClass(m_constraintClass);
					m_motionSessionClass.AddDynamicPropertyBrowserNode(m_constraintClass, m_constraintClass.LinearSpringPropertyClass);
				}
				m_constraintClass.LinearSpringPropertyClass.Value = System.Convert.ToDouble(txtValue.Text);
				m_constraintClass.LinearSpringPropertyClass.ValueUnitIndex = cmbValueUnit.SelectedIndex;
				m_constraintClass.LinearSpringPropertyClass.FreeLength = System.Convert.ToDouble(txtFreeLength.Text);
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
			txtFreeLength.Enabled = chkEnable.Checked;
			cmdOK.Enabled = AllParametersAreValid();
		}

		/// <summary>
		/// The stiffness must be greater than zero.
		/// </summary>
		private void txtValue_TextChanged(object sender, System.EventArgs e)
		{
			txtValue.ForeColor = InventorButton.ValidatePositiveFloatInput(txtValue.Text.Trim()) ? Color.Black : Color.Red;
			cmdOK.Enabled = AllParametersAreValid();
		}

		/// <summary>
		/// Any length is accepted.
		/// </summary>
		private void txtFreeLength_TextChanged(object sender, System.EventArgs e)
		{
			txtFreeLength.ForeColor = InventorButton.ValidateFloatInput(txtFreeLength.Text.Trim()) ? Color.Black : Color.Red;
			cmdOK.Enabled = AllParametersAreValid();
		}

		/// <summary>
		/// True when the spring is switched off, or its stiffness is positive and its free length
		/// parses.
		/// </summary>
		private bool AllParametersAreValid()
		{
			return !chkEnable.Checked || (InventorButton.ValidatePositiveFloatInput(txtValue.Text.Trim())
				&& InventorButton.ValidateFloatInput(txtFreeLength.Text.Trim()));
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
			this.label2 = new System.Windows.Forms.Label();
			this.txtFreeLength = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// chkEnable
			this.chkEnable.AutoSize = true;
			this.chkEnable.Location = new System.Drawing.Point(12, 12);
			this.chkEnable.Name = "chkEnable";
			this.chkEnable.Text = "Enable Linear Spring";
			this.toolTip1.SetToolTip(this.chkEnable, "Check to Apply a Linear Spring to the Joint");
			this.chkEnable.CheckedChanged += new System.EventHandler(this.chkEnable_CheckedChanged);
			// label1
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 45);
			this.label1.Name = "label1";
			this.label1.Text = "Stiffness:";
			// txtValue
			this.txtValue.Location = new System.Drawing.Point(100, 42);
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(80, 20);
			this.toolTip1.SetToolTip(this.txtValue, "Enter Stiffness");
			this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
			// cmbValueUnit
			this.cmbValueUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbValueUnit.Items.AddRange(new object[] { "N/m", "lbf/in", "N/mm" });
			this.cmbValueUnit.Location = new System.Drawing.Point(190, 42);
			this.cmbValueUnit.Name = "cmbValueUnit";
			this.cmbValueUnit.Size = new System.Drawing.Size(90, 21);
			this.toolTip1.SetToolTip(this.cmbValueUnit, "Select Unit of Stiffness");
			// label2
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 75);
			this.label2.Name = "label2";
			this.label2.Text = "Free Length:";
			// txtFreeLength
			this.txtFreeLength.Location = new System.Drawing.Point(100, 72);
			this.txtFreeLength.Name = "txtFreeLength";
			this.txtFreeLength.Size = new System.Drawing.Size(80, 20);
			this.txtFreeLength.Text = "0";
			this.toolTip1.SetToolTip(this.txtFreeLength, "Enter the Joint Travel at Which the Spring Is Relaxed");
			this.txtFreeLength.TextChanged += new System.EventHandler(this.txtFreeLength_TextChanged);
			// label3
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(190, 75);
			this.label3.Name = "label3";
			this.label3.Text = "mm";
			// cmdOK
			this.cmdOK.Location = new System.Drawing.Point(124, 110);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(75, 23);
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// cmdCancel
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(205, 110);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// LinearSpringCmdDlg
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(292, 143);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.chkEnable, this.label1, this.txtValue, this.cmbValueUnit, this.label2, this.txtFreeLength, this.label3, this.cmdOK, this.cmdCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "LinearSpringCmdDlg";
			this.Text = " IN-Motion : Linear Spring";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
