/*
 * Asks the user to activate with a licence key, in one of two modes chosen by the constructor's
 * expired flag. Activate returns DialogResult.OK in both modes; the second button's text and
 * result are set per mode, and because it is the CancelButton, Esc gives its result too.
 */
using System;
using System.Windows.Forms;

namespace INMotion2010Project
{
    /// <summary>
    /// Activation form shown by dreamKey.runDreamKey. Trial form: No (Continue Trial) goes on with
    /// the trial, OK (Activate) asks for a key. Expired form: Cancel ends without use, OK
    /// (Activate) asks for a key.
    /// </summary>
    public class VeldatixActivationCmdDlg : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button cmdActivate;
        private System.Windows.Forms.Button cmdLater;

        /// <summary>
        /// Shows the trial runs and days left, or that the trial has ended.
        /// </summary>
        public VeldatixActivationCmdDlg(short _trialsLeft, short _daysLeft, bool _expired)
        {
            InitializeComponent();
            if (_expired)
            {
                lblMessage.Text = "The IN-Motion trial has ended. Activate IN-Motion with a licence key to go on using it.";
                cmdLater.Text = "Cancel";
                // With DialogResult set on the button, a click closes the modal form with that
                // value, so no click handler is needed.
                cmdLater.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            else
            {
                lblMessage.Text = "IN-Motion trial: " + _trialsLeft + " runs and " + _daysLeft + " days left. Activate IN-Motion with a licence key now?";
                cmdLater.Text = "Continue Trial";
                cmdLater.DialogResult = System.Windows.Forms.DialogResult.No;
            }
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.cmdActivate = new System.Windows.Forms.Button();
            this.cmdLater = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(300, 44);
            // 
            // cmdActivate
            // 
            this.cmdActivate.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdActivate.Location = new System.Drawing.Point(126, 64);
            this.cmdActivate.Name = "cmdActivate";
            this.cmdActivate.Size = new System.Drawing.Size(90, 23);
            this.cmdActivate.TabIndex = 0;
            this.cmdActivate.Text = "Activate";
            this.cmdActivate.UseVisualStyleBackColor = true;
            // 
            // cmdLater
            // 
            this.cmdLater.Location = new System.Drawing.Point(222, 64);
            this.cmdLater.Name = "cmdLater";
            this.cmdLater.Size = new System.Drawing.Size(90, 23);
            this.cmdLater.TabIndex = 1;
            this.cmdLater.UseVisualStyleBackColor = true;
            // 
            // VeldatixActivationCmdDlg
            // 
            this.AcceptButton = this.cmdActivate;
            this.CancelButton = this.cmdLater;
            this.ClientSize = new System.Drawing.Size(324, 96);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.cmdActivate);
            this.Controls.Add(this.cmdLater);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "VeldatixActivationCmdDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " IN-Motion : Activation";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
