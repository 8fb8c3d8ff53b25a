using System;
using System.Windows.Forms;
using Inventor;

namespace INMotion2010Project
{
    /// <summary>
    /// Context-menu button that opens the force dialog for the selected joint node or force node.
    /// </summary>
    public class AddJointForceButton : InventorButton
    {
        private ForcePropertyCmdDlg m_cmdDlg;

        #region constructors

        /// <summary>Creates the button with a small and a large icon.</summary>
        public AddJointForceButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId,
            string description, string tooltip, System.Drawing.Icon standardIcon, System.Drawing.Icon largeIcon, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType)
        {
        }

        /// <summary>Creates the button without icons.</summary>
        public AddJointForceButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId,
            string description, string tooltip, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType)
        {
        }

        #endregion

        /// <summary>
        /// A "Force" node is resolved through its own lookup; any other node is taken to be a joint node.
        /// </summary>
        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            try
            {
                m_motionSessionClass = GetMotionSessionClass();
                BrowserNodeDefinition bnd = m_motionSessionClass.GetSelectedNodeDefinition();
                ConstraintClass constraintClass;
                if (bnd.ToolTipText == "Force")
                {
                    constraintClass = m_motionSessionClass.GetConstraintClassFromForceNodeDefinition(bnd);
                }
                else
                {
                    constraintClass = m_motionSessionClass.GetConstraintClassFromNodeDefinition(bnd);
                }
                m_cmdDlg = new ForcePropertyCmdDlg(constraintClass);
                ShowCommandDialog(m_cmdDlg);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
