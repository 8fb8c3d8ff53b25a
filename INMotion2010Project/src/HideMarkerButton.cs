/*
 * Hides the marker selected in the browser and records that on its MarkerClass. The handler
 * fetches the session, reads the selected node definition and asks the session to hide that
 * marker. It then looks up the marker object and sets IsShowMarker to false, so the stored flag
 * matches the display. ShowMarkerButton performs the reverse steps.
 */
using System;
using Inventor;

namespace INMotion2010Project
{
    public class HideMarkerButton : InventorButton
    {
        public HideMarkerButton
        (
            string displayName,
            string internalName,
            CommandTypesEnum commandType,
            string clientId,
            string description,
            string tooltip,
            System.Drawing.Icon standardIcon,
            System.Drawing.Icon largeIcon,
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

        public HideMarkerButton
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
            // Hiding runs before the flag is set, so if hiding throws, IsShowMarker keeps its
            // previous value.
            try
            {
                // initalise
                m_motionSessionClass = InventorButton.GetMotionSessionClass();

                BrowserNodeDefinition browserNodeDefinition = m_motionSessionClass.GetSelectedNodeDefinition();

                // hide marker
                m_motionSessionClass.HideSelectedMarker(browserNodeDefinition);

                // get marker class
                MarkerClass markerClass = m_motionSessionClass.GetMarkerClassFromBrowserNodeDefinition(browserNodeDefinition);

                // tick marker as hidden
                markerClass.IsShowMarker = false;
            }
            catch (Exception exp)
            {
// Any exception from the steps above, including a failed marker lookup, ends here as a message box
// with the full exception text instead of leaving the handler.
System.Windows.Forms.MessageBox.Show(exp.ToString());
            }

        }
    }
}
