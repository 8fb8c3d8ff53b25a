/*
 * Shows a small centred tool window with the product name and version while the motion browser is
 * built, then closes itself: the form's Load handler starts a 2000 ms WinForms timer, and its
 * first Tick stops the timer and closes the form, so no other call is needed to dismiss it.
 */
using System;
using System.Windows.Forms;

namespace INMotion2010Project
{
    /// <summary>
    /// Splash shown while the motion browser is built (InventorButton.SplashFormStart). It closes
    /// itself with its own timer; nothing calls InventorButton.SplashFormClose.
    /// </summary>
    public class SplashScreenCmdDlg : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblProduct;
        private System.Windows.Forms.Timer tmrClose;

        /// <summary>
        /// Shows the product name and version; the timer starts when the form loads.
        /// </summary>
        public SplashScreenCmdDlg()
        {
            InitializeComponent();
            lblProduct.Text = "IN-Motion " + InventorButton.GetINMotionVersion() + "\nBuilding the motion browser...";
        }

        private void SplashScreenCmdDlg_Load(object sender, EventArgs e)
        {
            tmrClose.Start();
        }

        private void tmrClose_Tick(object sender, EventArgs e)
        {
            // Stopped before Close so a second tick cannot call Close again while the form is
            // closing.
            tmrClose.Stop();
            Close();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblProduct = new System.Windows.Forms.Label();
            this.tmrClose = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lblProduct
            // 
            this.lblProduct.Location = new System.Drawing.Point(12, 12);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(260, 40);
            // 
            // tmrClose
            // 
            this.tmrClose.Interval = 2000;
            this.tmrClose.Tick += new System.EventHandler(this.tmrClose_Tick);
            // 
            // SplashScreenCmdDlg
            // 
            this.ClientSize = new System.Drawing.Size(284, 64);
            this.Controls.Add(this.lblProduct);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SplashScreenCmdDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " IN-Motion : Loading";
            this.Load += new System.EventHandler(this.SplashScreenCmdDlg_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
