using System;
using System.Windows.Forms;
using Inventor;

namespace INMotion2010Project
{
    /// <summary>
    /// Context-menu button that opens the imposed rotation dialog for the selected joint node or rotation node.
    /// </summary>
    public class SetRotationButton : InventorButton
    {
        private SetRotationCmdDlg m_cmdDlg;

        #region constructors

        /// <summary>Creates the button with a small and a large icon.</summary>
        public SetRotationButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId,
            string description, string tooltip, System.Drawing.Icon standardIcon, System.Drawing.Icon largeIcon, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType)
        {
        }

        /// <summary>Creates the button without icons.</summary>
        public SetRotationButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId,
            string description, string tooltip, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType)
        {
        }

        #endregion

        /// <summary>
        /// A "Rotation" node is resolved through its own lookup; any other node is taken to be a joint node.
        /// </summary>
        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            try
            {
                m_motionSessionClass = GetMotionSessionClass();
                BrowserNodeDefinition bnd = m_motionSessionClass.GetSelectedNodeDefinition();
                ConstraintClass constraintClass;
                if (bnd.ToolTipText == "Rotation")
                {
                    constraintClass = m_motionSessionClass.GetConstraintClassFromRotationNodeDefinition(bnd);
                }
                else
                {
                    constraintClass = m_motionSessionClass.GetConstraintClassFromNodeDefinition(bnd);
                }
                m_cmdDlg = new SetRotationCmdDlg(constraintClass);
                ShowCommandDialog(m_cmdDlg);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
