/*
 * Handles a context-menu command: it reads the selected browser node from the current motion
 * session, finds the joint's constraint data from that node and opens a linear-damper dialog for
 * the constraint. The two constructors only pass their arguments on to the base button.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Inventor;


namespace INMotion2010Project
{
    /// <summary>
    /// Context-menu button that opens the linear-damper dialog for the selected joint node or
    /// linear damper node.
    /// </summary>
    public class AddJointLinearDamperButton : InventorButton
    {
        /// <summary>
        /// Holds the most recently opened dialog; each execution replaces it with a new instance.
        /// </summary>
        private LinearDamperCmdDlg m_cmdDlg;

        public AddJointLinearDamperButton(string displayName, string internalName, Inventor.CommandTypesEnum commandType, string clientId, string description, string tooltip, System.Drawing.Icon standardIcon, System.Drawing.Icon largeIcon, Inventor.ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType)
        {
        }

        public AddJointLinearDamperButton(string displayName, string internalName, Inventor.CommandTypesEnum commandType, string clientId, string description, string tooltip, Inventor.ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType)
        {
        }

        protected override void ButtonDefinition_OnExecute(Inventor.NameValueMap context)
        {
            try
            {
                // The session is fetched again on every execution and stored in the inherited
                // field before the selected node is read from it.
                m_motionSessionClass = GetMotionSessionClass();

                Inventor.BrowserNodeDefinition selectedNodeDef = m_motionSessionClass.GetSelectedNodeDefinition();

                ConstraintClass constraintClass = null;

                // The node's tooltip text decides how the constraint is found: a damper node is
                // mapped back to its owning constraint, and any other node is treated as a joint
                // node.
                if (selectedNodeDef.ToolTipText == "Linear Damper")
                {
                    constraintClass = m_motionSessionClass.GetConstraintClassFromLinearDamperNodeDefinition(selectedNodeDef);

                }
                else
                {
                    constraintClass = m_motionSessionClass.GetConstraintClassFromNodeDefinition(selectedNodeDef);
                }

                m_cmdDlg = new LinearDamperCmdDlg(constraintClass);
                ShowCommandDialog(m_cmdDlg);
            }
            catch (Exception e)
            {
                // Any exception during the lookup or dialog creation is shown in full in a message
                // box and is not rethrown, so no dialog opens.
                System.Windows.Forms.MessageBox.Show(e.ToString(), "Exception", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }
    }
}
