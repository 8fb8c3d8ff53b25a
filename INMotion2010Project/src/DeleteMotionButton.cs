using System;
using System.Windows.Forms;
using Inventor;

namespace INMotion2010Project
{
    /// <summary>
    /// Context-menu button that deletes the imposed rotation or translation of the selected motion node.
    /// </summary>
    public class DeleteMotionButton : InventorButton
    {
        #region constructors

        /// <summary>Creates the button with a small and a large icon.</summary>
        public DeleteMotionButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId,
            string description, string tooltip, System.Drawing.Icon standardIcon, System.Drawing.Icon largeIcon, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType)
        {
        }

        /// <summary>Creates the button without icons.</summary>
        public DeleteMotionButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId,
            string description, string tooltip, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType)
        {
        }

        #endregion

        /// <summary>
        /// Removes the motion's browser node and clears the motion from its joint; other nodes are left alone.
        /// </summary>
        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            try
            {
                m_motionSessionClass = GetMotionSessionClass();
                BrowserNodeDefinition bnd = m_motionSessionClass.GetSelectedNodeDefinition();
                if (bnd.ToolTipText == "Rotation")
                {
                    ConstraintClass constraintClass = m_motionSessionClass.GetConstraintClassFromRotationNodeDefinition(bnd);
                    m_motionSessionClass.DeleteBrowserNode(constraintClass.RotationClass.BrowserNode);
                    constraintClass.RotationClass = null;
                }
                else if (bnd.ToolTipText == "Translation")
                {
                    ConstraintClass constraintClass = m_motionSessionClass.GetConstraintClassFromTranslationNodeDefinition(bnd);
                    m_motionSessionClass.DeleteBrowserNode(constraintClass.TranslationClass.BrowserNode);
                    constraintClass.TranslationClass = null;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
