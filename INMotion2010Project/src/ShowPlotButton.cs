/*
 * Opens a plot dialog for the marker selected in the browser. It first checks that the session
 * holds simulation frames. If there are none, it shows an information box parented to
 * InventorButton.WindowsWrapperForForm. Otherwise it finds the marker's MarkerClass, takes its
 * GraphPlotDetailsClass and passes that object to a new ShowPlotCmdDlg.
 */
using System.Drawing;
using System.Windows.Forms;
using Inventor;

namespace INMotion2010Project
{
    public class ShowPlotButton : InventorButton
    {
        /// <summary>
        /// Keeps only the latest dialog; each run creates a new one.
        /// </summary>
        private ShowPlotCmdDlg m_cmdDlg;

        public ShowPlotButton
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

        public ShowPlotButton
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
            // initalise
            m_motionSessionClass = InventorButton.GetMotionSessionClass();

            // Plotting needs at least one stored frame; an empty list stops here, before any
            // selection lookup.
            if (m_motionSessionClass.SimulationFrameClassList.Count == 0)
            {
                MessageBox.Show(InventorButton.WindowsWrapperForForm, "No Simulation Data to Plot", "IN-Motion", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                BrowserNodeDefinition browserNodeDefinition = m_motionSessionClass.GetSelectedNodeDefinition();

                MarkerClass markerClass = m_motionSessionClass.GetMarkerClassFromBrowserNodeDefinition(browserNodeDefinition);

                GraphPlotDetailsClass plotDetails = markerClass.GetGraphPlotDetailsClass();

                // The dialog receives the plot details object that the marker returned, so any
                // settings it writes land on that object. This handler has no try/catch, unlike
                // the marker show and hide buttons.
                m_cmdDlg = new ShowPlotCmdDlg(plotDetails);
                ShowCommandDialog(m_cmdDlg);

            }
        }


    }
}
