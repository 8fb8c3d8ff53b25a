/*
 * Shows the marker selected in the browser and marks its MarkerClass as shown. The handler fetches
 * the session, reads the selected node definition and asks the session to show that marker. It
 * then finds the marker object and sets IsShowMarker to true, so the stored flag follows the
 * display. It mirrors HideMarkerButton step for step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Inventor;

namespace INMotion2010Project
{
    public class ShowMarkerButton : InventorButton
    {
        public ShowMarkerButton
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

        public ShowMarkerButton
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
            // Showing runs before the flag is updated, so a failure in ShowSelectedMarker leaves
            // IsShowMarker unchanged.
            try
            {
                // initalise
                m_motionSessionClass = InventorButton.GetMotionSessionClass();

                BrowserNodeDefinition browserNodeDefinition = m_motionSessionClass.GetSelectedNodeDefinition();

                // show marker
                m_motionSessionClass.ShowSelectedMarker(browserNodeDefinition);

                // get marker class
                MarkerClass markerClass = m_motionSessionClass.GetMarkerClassFromBrowserNodeDefinition(browserNodeDefinition);

                // tick marker as shown
                markerClass.IsShowMarker = true;
            }
            catch(Exception exp)
            {
// Every exception above, including a failed marker lookup, is shown as full exception text in a
// message box and goes no further.
System.Windows.Forms.MessageBox.Show(exp.ToString());
            }

        }
    }
}
