/*
 * Opens a plot for the joint behind the selected browser node, but only once a simulation has
 * produced frames. The node's tooltip text decides what is plotted: an imposed rotation or
 * translation, a force, torque, spring or damper property, or, for any other tooltip, the joint
 * itself. Each case finds the joint through a lookup made for that node kind, then asks the chosen
 * object for its plot details. Those details go to a new plot dialog. Any exception is shown in an
 * error box instead of being passed on to Inventor.
 */
using System;
using System.Windows.Forms;
using Inventor;

namespace INMotion2010Project
{
    /// <summary>
    /// Context-menu button that plots the force and torque of the selected joint, motion or load node.
    /// </summary>
    public class ShowForceTorqueGraphButton : InventorButton
    {
        /// <summary>
        /// Holds the most recently opened plot dialog; each click replaces it with a new one.
        /// </summary>
        private ShowPlotCmdDlg m_cmdDlg;

        #region constructors

        /// <summary>Creates the button with a small and a large icon.</summary>
        public ShowForceTorqueGraphButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId,
            string description, string tooltip, System.Drawing.Icon standardIcon, System.Drawing.Icon largeIcon, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType)
        {
        }

        /// <summary>Creates the button without icons.</summary>
        public ShowForceTorqueGraphButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId,
            string description, string tooltip, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType)
        {
        }

        #endregion

        /// <summary>
        /// Needs simulation frames; the node's tooltip picks the motion or load whose plot is shown, any other node plots the joint.
        /// </summary>
        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            try
            {
                m_motionSessionClass = GetMotionSessionClass();
                // Plots are drawn from the simulation frames, so an empty frame list means there
                // is nothing to show; the user is told, and no node lookup runs.
                if (m_motionSessionClass.SimulationFrameClassList.Count == 0)
                {
                    MessageBox.Show(InventorButton.WindowsWrapperForForm, "No Simulation Data to Plot", "IN-Motion", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                BrowserNodeDefinition bnd = m_motionSessionClass.GetSelectedNodeDefinition();
                GraphPlotDetailsClass plotDetails;
                // The tooltip text is the only test of node kind here, and the match is exact; a
                // new node kind needs its own case, or it falls to the default and is looked up as
                // a joint node.
                switch (bnd.ToolTipText)
                {
                    // For example, a node whose tooltip is "Rotation" is resolved by the rotation
                    // lookup, and only the joint's RotationClass is plotted, not the whole joint.
                    case "Rotation":
                        plotDetails = m_motionSessionClass.GetConstraintClassFromRotationNodeDefinition(bnd).RotationClass.GetGraphPlotDetailsClass();
                        break;
                    case "Translation":
                        plotDetails = m_motionSessionClass.GetConstraintClassFromTranslationNodeDefinition(bnd).TranslationClass.GetGraphPlotDetailsClass();
                        break;
                    case "Force":
                        plotDetails = m_motionSessionClass.GetConstraintClassFromForceNodeDefinition(bnd).ForcePropertyClass.GetGraphPlotDetailsClass();
                        break;
                    case "Torque":
                        plotDetails = m_motionSessionClass.GetConstraintClassFromTorqueNodeDefinition(bnd).TorquePropertyClass.GetGraphPlotDetailsClass();
                        break;
                    case "Linear Spring":
                        plotDetails = m_motionSessionClass.GetConstraintClassFromLinearSpringNodeDefinition(bnd).LinearSpringPropertyClass.GetGraphPlotDetailsClass();
                        break;
                    case "Linear Damper":
                        plotDetails = m_motionSessionClass.GetConstraintClassFromLinearDamperNodeDefinition(bnd).LinearDamperPropertyClass.GetGraphPlotDetailsClass();
                        break;
                    case "Rotary Spring":
                        plotDetails = m_motionSessionClass.GetConstraintClassFromRotarySpringNodeDefinition(bnd).RotarySpringPropertyClass.GetGraphPlotDetailsClass();
                        break;
                    case "Rotary Damper":
                        plotDetails = m_motionSessionClass.GetConstraintClassFromRotaryDamperNodeDefinition(bnd).RotaryDamperPropertyClass.GetGraphPlotDetailsClass();
                        break;
                    default:
                        // Covers joint nodes themselves, whose plot details come from the joint
                        // object.
                        plotDetails = m_motionSessionClass.GetConstraintClassFromNodeDefinition(bnd).GetGraphPlotDetailsClass();
                        break;
                }
                // A fresh dialog is built on each click from the details picked above.
                m_cmdDlg = new ShowPlotCmdDlg(plotDetails);
                ShowCommandDialog(m_cmdDlg);
            }
            catch (Exception e)
            {
                // Any failure in a lookup or a plot-detail call lands here and is shown with its
                // full text.
                MessageBox.Show(e.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
