using System;
using System.Windows.Forms;
using Inventor;

namespace INMotion2010Project
{
    /// <summary>
    /// Context-menu button that switches the Allow Z Rotation element of the selected joint on or off.
    /// </summary>
    public class AllowZRotationButton : InventorButton
    {
        #region constructors

        /// <summary>Creates the button with a small and a large icon.</summary>
        public AllowZRotationButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId,
            string description, string tooltip, System.Drawing.Icon standardIcon, System.Drawing.Icon largeIcon, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType)
        {
        }

        /// <summary>Creates the button without icons.</summary>
        public AllowZRotationButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId,
            string description, string tooltip, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType)
        {
        }

        #endregion

        /// <summary>
        /// Toggles ConstraintClass.AllowZRotation of the joint of the selected node.
        /// </summary>
        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            try
            {
                m_motionSessionClass = GetMotionSessionClass();
                BrowserNodeDefinition bnd = m_motionSessionClass.GetSelectedNodeDefinition();
                ConstraintClass constraintClass = m_motionSessionClass.GetConstraintClassFromNodeDefinition(bnd);
                constraintClass.AllowZRotation = !constraintClass.AllowZRotation;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
