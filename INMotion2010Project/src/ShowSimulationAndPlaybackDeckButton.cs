using System;
using System.Windows.Forms;
using Inventor;

namespace INMotion2010Project
{
    /// <summary>
    /// Bar and ribbon button that opens the simulation and playback deck.
    /// </summary>
    public class ShowSimulationAndPlaybackDeckButton : InventorButton
    {
        private ShowSimulationAndPlaybackDeckCmdDlg m_cmdDlg;

        #region constructors

        /// <summary>Creates the button with a small and a large icon.</summary>
        public ShowSimulationAndPlaybackDeckButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId,
            string description, string tooltip, System.Drawing.Bitmap standardIcon, System.Drawing.Bitmap largeIcon, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType)
        {
        }

        /// <summary>Creates the button without icons.</summary>
        public ShowSimulationAndPlaybackDeckButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId,
            string description, string tooltip, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType)
        {
        }

        #endregion

        /// <summary>
        /// Opens the deck non-modal, also without frames (it then shows the simulator); only one deck at a time, the deck clears SimulatorDeckIsShown when it closes.
        /// </summary>
        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            try
            {
                m_motionSessionClass = GetMotionSessionClass();
                if (m_motionSessionClass.SimulatorDeckIsShown == false)
                {
                    m_cmdDlg = new ShowSimulationAndPlaybackDeckCmdDlg();
                    m_motionSessionClass.SimulatorDeckIsShown = true;
                    ShowCommandDialog(m_cmdDlg);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
