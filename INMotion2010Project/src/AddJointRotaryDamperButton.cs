using System;
using System.Windows.Forms;
using Inventor;

namespace INMotion2010Project
{
    /// <summary>
    /// Context-menu button that opens the rotary-damper dialog for the selected joint node or rotary damper node.
    /// </summary>
    public class AddJointRotaryDamperButton : InventorButton
    {
        private RotaryDamperCmdDlg m_cmdDlg;

        #region constructors

        /// <summary>Creates the button with a small and a large icon.</summary>
        public AddJointRotaryDamperButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId,
            string description, string tooltip, System.Drawing.Icon standardIcon, System.Drawing.Icon largeIcon, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType)
        {
        }

        /// <summary>Creates the button without icons.</summary>
        public AddJointRotaryDamperButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId,
            string description, string tooltip, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType)
        {
        }

        #endregion

        /// <summary>
        /// A "Rotary Damper" node is resolved through its own lookup; any other node is taken to be a joint node.
        /// </summary>
        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            try
            {
                m_motionSessionClass = GetMotionSessionClass();
                BrowserNodeDefinition bnd = m_motionSessionClass.GetSelectedNodeDefinition();
                ConstraintClass constraintClass;
                if (bnd.ToolTipText == "Rotary Damper")
                {
                    constraintClass = m_motionSessionClass.GetConstraintClassFromRotaryDamperNodeDefinition(bnd);
                }
                else
                {
                    constraintClass = m_motionSessionClass.GetConstraintClassFromNodeDefinition(bnd);
                }
                m_cmdDlg = new RotaryDamperCmdDlg(constraintClass);
                ShowCommandDialog(m_cmdDlg);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
