using System;
using System.Windows.Forms;

namespace INMotion2010Project
{
    /// <summary>
    /// This class is a button that brings up the dialog box for adding a joint torque to the simulation.
    /// </summary>
    public class AddJointTorqueButton : InventorButton
    {
        #region instance variables

        private TorquePropertyCmdDlg m_cmdDlg;

        #endregion

        #region constructors

        /// <summary>
        /// Creates the button with a small and a large icon.
        /// </summary>
        public AddJointTorqueButton(string displayName, string internalName
            , Inventor.CommandTypesEnum commandType, string clientId
            , string description, string tooltip, System.Drawing.Icon standardIcon
            , System.Drawing.Icon largeIcon, Inventor.ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType)
        {
        }

        /// <summary>
        /// Creates the button without icons.
        /// </summary>
        public AddJointTorqueButton(string displayName, string internalName
            , Inventor.CommandTypesEnum commandType, string clientId
            , string description, string tooltip
            , Inventor.ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType)
        {
        }
        #endregion

        #region command execute method

        /// <summary>
        /// This method starts the command dialog, which will allow the user to create a 
        /// rotary joint torque,
        /// translational joint torque.
        /// </summary>
        protected override void ButtonDefinition_OnExecute(Inventor.NameValueMap context)
        {
            try
            {
                m_motionSessionClass = GetMotionSessionClass();
                Inventor.BrowserNodeDefinition bnd = m_motionSessionClass.GetSelectedNodeDefinition();

                ConstraintClass constraintClass = null;
                // A torque node is resolved through its own lookup; any other node is taken to be
                // a constraint node.
                if (bnd.ToolTipText == "Torque")
                {
                    constraintClass = m_motionSessionClass.GetConstraintClassFromTorqueNodeDefinition(bnd);
                }
                else
                {
                    constraintClass = m_motionSessionClass.GetConstraintClassFromNodeDefinition(bnd);
                }
                m_cmdDlg = new TorquePropertyCmdDlg(constraintClass);
                // This is non-modal, so each execute creates a new dialog while earlier ones may
                // still be open.
                ShowCommandDialog(m_cmdDlg);
            }
            catch (Exception e)
            {
                // Shows the full exception text including the stack trace, unlike the trace
                // settings button, which shows only the message.
                MessageBox.Show(e.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
