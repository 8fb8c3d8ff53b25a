/*
 * Shows the product text and a version line, which is read once, when the form is built, from
 * InventorButton.GetINMotionVersion.
 */
using System;
using System.Windows.Forms;

namespace INMotion2010Project
{
    /// <summary>
    /// About box of IN-Motion: product name and version.
    /// </summary>
    public class AboutINMotionCmdDlg : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblProduct;
        private System.Windows.Forms.Label lblVersion;
        /// <summary>
        /// This one button is both AcceptButton and CancelButton, so Enter and Escape both close
        /// the form with DialogResult.OK.
        /// </summary>
        private System.Windows.Forms.Button cmdOK;

        /// <summary>
        /// Shows the version given by InventorButton.GetINMotionVersion.
        /// </summary>
        public AboutINMotionCmdDlg()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates lblVersion.
            lblVersion.Text = "Version " + InventorButton.GetINMotionVersion();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.cmdOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblProduct
            // 
            this.lblProduct.Location = new System.Drawing.Point(12, 12);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(260, 32);
            this.lblProduct.Text = "IN-Motion\nMotion and dynamic simulation of assemblies";
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(12, 50);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(260, 16);
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(197, 76);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 0;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            // 
            // AboutINMotionCmdDlg
            // 
            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdOK;
            this.ClientSize = new System.Drawing.Size(284, 108);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AboutINMotionCmdDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " IN-Motion : About";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
