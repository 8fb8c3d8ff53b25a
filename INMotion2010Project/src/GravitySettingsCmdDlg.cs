/*
 * Edits the session's gravity vector as three text fields, one per axis, each parsed as a double.
 * The constructor loads the current X, Y and Z components, and the shared TextChanged handler
 * checks every edit. OK stays enabled only while all three fields hold numbers. OK writes all
 * three components back to the session, and Cancel closes without writing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace INMotion2010Project
{
	/// <summary>
	/// Edits the session's gravity vector (m/s^2, assembly axes), which the next simulation uses.
	/// </summary>
	public class GravitySettingsCmdDlg : System.Windows.Forms.Form
	{
		MotionSessionClass m_motionSessionClass;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtGravityX;
		private System.Windows.Forms.TextBox txtGravityY;
		private System.Windows.Forms.TextBox txtGravityZ;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.ToolTip toolTip1;

		/// <summary>
		/// Loads the session's current gravity.
		/// </summary>
		public GravitySettingsCmdDlg()
		{
			// The text boxes exist and their TextChanged handlers are hooked only after
			// InitializeComponent, so the loading below must come after it.
			InitializeComponent();
			m_motionSessionClass = InventorButton.GetMotionSessionClass();
			// Setting Text fires txtGravity_TextChanged, which colours the field and sets OK's
			// state from the loaded values.
			txtGravityX.Text = m_motionSessionClass.GravityX.ToString();
			txtGravityY.Text = m_motionSessionClass.GravityY.ToString();
			txtGravityZ.Text = m_motionSessionClass.GravityZ.ToString();
		}

		#region event handlers

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			// The session changes only here, so Cancel or closing the form leaves gravity as it
			// was.
			m_motionSessionClass.GravityX = System.Convert.ToDouble(txtGravityX.Text);
			m_motionSessionClass.GravityY = System.Convert.ToDouble(txtGravityY.Text);
			m_motionSessionClass.GravityZ = System.Convert.ToDouble(txtGravityZ.Text);
			// Lets a caller of ShowDialog tell an applied change from a cancel.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Shared by the three fields: any number is accepted; OK needs all three.
		/// </summary>
		private void txtGravity_TextChanged(object sender, System.EventArgs e)
		{
			// Only the three gravity boxes are wired to this handler, so the cast holds.
			TextBox textBox = (TextBox)sender;
			textBox.ForeColor = InventorButton.ValidateFloatInput(textBox.Text.Trim()) ? Color.Black : Color.Red;
			// OK is checked against all three fields, not just the edited one, so fixing one field
			// does not enable OK while another is still invalid.
			cmdOK.Enabled = InventorButton.ValidateFloatInput(txtGravityX.Text.Trim())
				&& InventorButton.ValidateFloatInput(txtGravityY.Text.Trim())
				&& InventorButton.ValidateFloatInput(txtGravityZ.Text.Trim());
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.txtGravityX = new System.Windows.Forms.TextBox();
			this.txtGravityY = new System.Windows.Forms.TextBox();
			this.txtGravityZ = new System.Windows.Forms.TextBox();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// label1..label3, txtGravityX..Z: one row per axis
			Label[] labels = { this.label1, this.label2, this.label3 };
			TextBox[] boxes = { this.txtGravityX, this.txtGravityY, this.txtGravityZ };
			string[] axes = { "X", "Y", "Z" };
			for (int i = 0; i < 3; i++)
			{
				labels[i].AutoSize = true;
				labels[i].Location = new System.Drawing.Point(12, 15 + 30 * i);
				labels[i].Name = "label" + (i + 1);
				labels[i].Text = "Gravity " + axes[i] + ":";
				boxes[i].Location = new System.Drawing.Point(100, 12 + 30 * i);
				boxes[i].Name = "txtGravity" + axes[i];
				boxes[i].Size = new System.Drawing.Size(80, 20);
				this.toolTip1.SetToolTip(boxes[i], "Enter " + axes[i] + " Component of Gravity in Assembly Axes");
				boxes[i].TextChanged += new System.EventHandler(this.txtGravity_TextChanged);
			}
			// label4
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(190, 45);
			this.label4.Name = "label4";
			this.label4.Text = "m/s^2";
			// cmdOK
			this.cmdOK.Location = new System.Drawing.Point(64, 105);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(75, 23);
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// cmdCancel
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(145, 105);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// GravitySettingsCmdDlg
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(240, 138);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.label2, this.label3, this.label4, this.txtGravityX, this.txtGravityY, this.txtGravityZ, this.cmdOK, this.cmdCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "GravitySettingsCmdDlg";
			this.Text = " IN-Motion : Gravity Settings";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
