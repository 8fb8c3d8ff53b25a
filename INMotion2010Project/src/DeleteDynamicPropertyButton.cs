/*
 * Removes the force, torque, spring or damper selected in the browser when the command runs. The
 * handler reads the selected node definition and picks a branch by comparing its tooltip text with
 * six fixed labels. It then asks the motion session for the constraint that owns that property,
 * deletes the property's browser node and clears the property reference on the constraint. A
 * tooltip that matches none of the labels leaves everything unchanged.
 */
using System.Drawing;
using System.Windows.Forms;
using Inventor;

namespace INMotion2010Project
{
    /// <summary>
    /// Context-menu button that removes the selected force, torque, spring or damper from the browser
    /// and detaches it from its constraint.
    /// </summary>
    public class DeleteDynamicPropertyButton : InventorButton
    {
        public DeleteDynamicPropertyButton
        (
            string displayName,
            string internalName,
            CommandTypesEnum commandType,
            string clientId,
            string description,
            string tooltip,
            Icon standardIcon,
            Icon largeIcon,
            ButtonDisplayEnum buttonDisplayType)
            : base(
                displayName,
                internalName,
                commandType,
                clientId,
                description,
                tooltip,
                standardIcon,
                largeIcon,
                buttonDisplayType)
        {
        }

        public DeleteDynamicPropertyButton
        (
            string displayName,
            string internalName,
            CommandTypesEnum commandType,
            string clientId,
            string description,
            string tooltip,
            ButtonDisplayEnum buttonDisplayType)
            : base(
                displayName,
                internalName,
                commandType,
                clientId,
                description,
                tooltip,
                buttonDisplayType)
        {
        }

        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            // Fetched on every execution, not at construction, so the field holds whatever
            // GetMotionSessionClass returns at the moment of the click.
            m_motionSessionClass = GetMotionSessionClass();
            BrowserNodeDefinition browserNodeDefinition = m_motionSessionClass.GetSelectedNodeDefinition();
            ConstraintClass constraintClass = null;
            // Each label must match the node's tooltip exactly, including case and spacing; if a
            // label changes on either side, the click does nothing for that property type. There
            // is no try/catch here, so a failing lookup propagates out of the handler, unlike the
            // marker show and hide buttons.
            if (browserNodeDefinition.ToolTipText == "Force")
            {
                constraintClass = m_motionSessionClass.GetConstraintClassFromForceNodeDefinition(browserNodeDefinition);
                // The browser node is reached through the property object, so it has to be deleted
                // before the next line clears that reference; swapping the two lines would throw a
                // NullReferenceException.
                m_motionSessionClass.DeleteBrowserNode(constraintClass.ForcePropertyClass.BrowserNode);
                // Clearing the reference detaches the property from its constraint.
                constraintClass.ForcePropertyClass = null;
            }
            else if (browserNodeDefinition.ToolTipText == "Torque")
            {
                // Uses the same delete-then-clear order as the force branch; the remaining
                // branches repeat it for their own property.
                constraintClass = m_motionSessionClass.GetConstraintClassFromTorqueNodeDefinition(browserNodeDefinition);
                m_motionSessionClass.DeleteBrowserNode(constraintClass.TorquePropertyClass.BrowserNode);
                constraintClass.TorquePropertyClass = null;
            }
            else if (browserNodeDefinition.ToolTipText == "Linear Spring")
            {
                constraintClass = m_motionSessionClass.GetConstraintClassFromLinearSpringNodeDefinition(browserNodeDefinition);
                m_motionSessionClass.DeleteBrowserNode(constraintClass.LinearSpringPropertyClass.BrowserNode);
                constraintClass.LinearSpringPropertyClass = null;
            }
            else if (browserNodeDefinition.ToolTipText == "Linear Damper")
            {
                constraintClass = m_motionSessionClass.GetConstraintClassFromLinearDamperNodeDefinition(browserNodeDefinition);
                m_motionSessionClass.DeleteBrowserNode(constraintClass.LinearDamperPropertyClass.BrowserNode);
                constraintClass.LinearDamperPropertyClass = null;
            }
            else if (browserNodeDefinition.ToolTipText == "Rotary Spring")
            {
                constraintClass = m_motionSessionClass.GetConstraintClassFromRotarySpringNodeDefinition(browserNodeDefinition);
                m_motionSessionClass.DeleteBrowserNode(constraintClass.RotarySpringPropertyClass.BrowserNode);
                constraintClass.RotarySpringPropertyClass = null;
            }
            else if (browserNodeDefinition.ToolTipText == "Rotary Damper")
            {
                constraintClass = m_motionSessionClass.GetConstraintClassFromRotaryDamperNodeDefinition(browserNodeDefinition);
                m_motionSessionClass.DeleteBrowserNode(constraintClass.RotaryDamperPropertyClass.BrowserNode);
                constraintClass.RotaryDamperPropertyClass = null;
            }

        }
    }
}
