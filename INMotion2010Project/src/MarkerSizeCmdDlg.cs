/*
 * Edits the session's marker axis length and line thickness. The constructor loads both values
 * from the session. A length that is not a positive number turns red and disables OK. OK stores
 * both values and then redraws the markers that are shown, so they take the new size at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace INMotion2010Project
{
	/// <summary>
	/// Edits the session's marker length and line thickness; OK redraws the markers that are shown.
	/// </summary>
	public class MarkerSizeCmdDlg : System.Windows.Forms.Form
	{
		MotionSessionClass m_motionSessionClass;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtMarkerLength;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown nudMarkerThickness;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.ToolTip toolTip1;

		/// <summary>
		/// Loads the session's current marker size.
		/// </summary>
		public MarkerSizeCmdDlg()
		{
			InitializeComponent();
			m_motionSessionClass = InventorButton.GetMotionSessionClass();
			// Setting Text fires txtMarkerLength_TextChanged, which sets the colour and OK's state
			// for the loaded length.
			txtMarkerLength.Text = m_motionSessionClass.MarkerLength.ToString();
			// NumericUpDown throws if the value falls outside its 1 to 10 range, so the session's
			// thickness must lie in that range.
			nudMarkerThickness.Value = m_motionSessionClass.MarkerThickness;
		}

		#region event handlers

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			m_motionSessionClass.MarkerLength = System.Convert.ToDouble(txtMarkerLength.Text);
			m_motionSessionClass.MarkerThickness = (int)nudMarkerThickness.Value;
			// Runs after both values are stored, so the redrawn markers use the new length and
			// thickness.
			m_motionSessionClass.RedrawShownMarkers();
			DialogResult = DialogResult.OK;
			Close();
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// The length must be greater than zero.
		/// </summary>
		private void txtMarkerLength_TextChanged(object sender, System.EventArgs e)
		{
			bool valid = InventorButton.ValidatePositiveFloatInput(txtMarkerLength.Text.Trim());
			txtMarkerLength.ForeColor = valid ? Color.Black : Color.Red;
			// Only the length decides OK, because the control itself holds the thickness within 1
			// to 10.
			cmdOK.Enabled = valid;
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
			this.txtMarkerLength = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.nudMarkerThickness = new System.Windows.Forms.NumericUpDown();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.nudMarkerThickness)).BeginInit();
			this.SuspendLayout();
			// label1
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Text = "Marker Length:";
			// txtMarkerLength
			this.txtMarkerLength.Location = new System.Drawing.Point(110, 12);
			this.txtMarkerLength.Name = "txtMarkerLength";
			this.txtMarkerLength.Size = new System.Drawing.Size(70, 20);
			this.toolTip1.SetToolTip(this.txtMarkerLength, "Enter Length of the Marker Axes");
			this.txtMarkerLength.TextChanged += new System.EventHandler(this.txtMarkerLength_TextChanged);
			// label2
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(190, 15);
			this.label2.Name = "label2";
			this.label2.Text = "cm";
			// label3
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 45);
			this.label3.Name = "label3";
			this.label3.Text = "Line Thickness:";
			// nudMarkerThickness
			this.nudMarkerThickness.Location = new System.Drawing.Point(110, 42);
			this.nudMarkerThickness.Minimum = new decimal(1);
			this.nudMarkerThickness.Maximum = new decimal(10);
			this.nudMarkerThickness.Name = "nudMarkerThickness";
			this.nudMarkerThickness.Size = new System.Drawing.Size(70, 20);
			this.toolTip1.SetToolTip(this.nudMarkerThickness, "Select Line Thickness of the Marker Axes");
			// cmdOK
			this.cmdOK.Location = new System.Drawing.Point(64, 80);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(75, 23);
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// cmdCancel
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(145, 80);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// MarkerSizeCmdDlg
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(232, 113);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.txtMarkerLength, this.label2, this.label3, this.nudMarkerThickness, this.cmdOK, this.cmdCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "MarkerSizeCmdDlg";
			this.Text = " IN-Motion : Marker Size";
			((System.ComponentModel.ISupportInitialize)(this.nudMarkerThickness)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
