/*
 * Edits one marker's trace through a modal form. The constructor copies the marker's trace into
 * the controls, or black and the first trail entry when there is none, and checks the box only
 * when a trace exists. The checkbox enables or disables the colour button and trail list. On OK,
 * unchecked deletes the trace graphics and drops the trace; checked creates a trace when needed
 * and writes the colour and trail index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace INMotion2010Project
{
	/// <summary>
	/// Switches the trace of one marker on or off and sets its colour and trail length. The marker
	/// is changed only in cmdOK_Click, which returns DialogResult.OK; Cancel returns
	/// DialogResult.Cancel and leaves it as it was.
	/// </summary>
	public class TraceSettingsCmdDlg : System.Windows.Forms.Form
	{
		MarkerClass m_markerClass;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox chkEnable;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button cmdColor;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cmbTrailDuration;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.ToolTip toolTip1;

		/// <summary>
		/// Loads the marker's trace, if it has one; a new trace defaults to black over all frames.
		/// </summary>
		public TraceSettingsCmdDlg(MarkerClass _markerClass)
		{
			InitializeComponent();
			m_markerClass = _markerClass;

			TraceObjectClass trace = m_markerClass.TraceObjectClass;
			cmdColor.BackColor = Color.Black;
			cmbTrailDuration.SelectedIndex = 0;
			if (trace != null)
			{
				cmdColor.BackColor = trace.TraceColor;
				// The list holds five items from InitializeComponent, so an index outside 0 to 4
				// makes SelectedIndex throw.
				cmbTrailDuration.SelectedIndex = trace.TrailDurationIndex;
			}
			chkEnable.Checked = (trace != null);
			// Called by hand because a fresh checkbox is already unchecked, so setting Checked to
			// false raises no CheckedChanged; without this call the colour and trail controls
			// would stay enabled for a marker without a trace.
			chkEnable_CheckedChanged(null, EventArgs.Empty);
		}

		#region event handlers

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			if (chkEnable.Checked == false)
			{
				// The trace graphics are deleted before the reference is cleared.
				if (m_markerClass.TraceObjectClass != null)
				{
					m_markerClass.TraceObjectClass.DeleteCoordinateSetAndNode();
				}
				m_markerClass.TraceObjectClass = null;
			}
			else
			{
				if (m_markerClass.TraceObjectClass == null)
				{
					m_markerClass.TraceObjectClass = new TraceObjectClass(m_markerClass);
				}
				m_markerClass.TraceObjectClass.TraceColor = cmdColor.BackColor;
				// Set on every OK, so a new trace always has its trail percentage.
				m_markerClass.TraceObjectClass.TrailDurationIndex = cmbTrailDuration.SelectedIndex;
			}
			// Redraws the view so a deleted, new or recoloured trace shows at once.
			InventorButton.InventorApplication.ActiveView.Update();
			DialogResult = DialogResult.OK;
			Close();
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void cmdColor_Click(object sender, System.EventArgs e)
		{
			colorDialog1.Color = cmdColor.BackColor;
			if (colorDialog1.ShowDialog(this) == DialogResult.OK)
			{
				cmdColor.BackColor = colorDialog1.Color;
			}
		}

		private void chkEnable_CheckedChanged(object sender, System.EventArgs e)
		{
			cmdColor.Enabled = chkEnable.Checked;
			cmbTrailDuration.Enabled = chkEnable.Checked;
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
			this.cmdColor = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.cmbTrailDuration = new System.Windows.Forms.ComboBox();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// chkEnable
			this.chkEnable.AutoSize = true;
			this.chkEnable.Location = new System.Drawing.Point(12, 12);
			this.chkEnable.Name = "chkEnable";
			this.chkEnable.Text = "Trace Marker";
			this.toolTip1.SetToolTip(this.chkEnable, "Check to Draw the Path of the Marker During Playback");
			this.chkEnable.CheckedChanged += new System.EventHandler(this.chkEnable_CheckedChanged);
			// label1
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 45);
			this.label1.Name = "label1";
			this.label1.Text = "Color:";
			// cmdColor
			this.cmdColor.Location = new System.Drawing.Point(100, 40);
			this.cmdColor.Name = "cmdColor";
			this.cmdColor.Size = new System.Drawing.Size(26, 23);
			this.cmdColor.UseVisualStyleBackColor = false;
			this.toolTip1.SetToolTip(this.cmdColor, "Select Color of Trace");
			this.cmdColor.Click += new System.EventHandler(this.cmdColor_Click);
			// label2
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 75);
			this.label2.Name = "label2";
			this.label2.Text = "Trail Length:";
			// cmbTrailDuration
			this.cmbTrailDuration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTrailDuration.Items.AddRange(new object[] { "100 % of frames", "75 % of frames", "50 % of frames", "25 % of frames", "10 % of frames" });
			this.cmbTrailDuration.Location = new System.Drawing.Point(100, 72);
			this.cmbTrailDuration.Name = "cmbTrailDuration";
			this.cmbTrailDuration.Size = new System.Drawing.Size(120, 21);
			this.toolTip1.SetToolTip(this.cmbTrailDuration, "Select How Many of the Last Frames the Trace Shows");
			// cmdOK
			this.cmdOK.Location = new System.Drawing.Point(64, 110);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(75, 23);
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// cmdCancel
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(145, 110);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// TraceSettingsCmdDlg
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(232, 143);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.chkEnable, this.label1, this.cmdColor, this.label2, this.cmbTrailDuration, this.cmdOK, this.cmdCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "TraceSettingsCmdDlg";
			this.Text = " IN-Motion : Trace Settings";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
