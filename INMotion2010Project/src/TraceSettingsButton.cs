using System;

using Inventor;
using System.Windows.Forms;

namespace INMotion2010Project
{
    /// <summary>
    /// The purpose of this class is to set parameters that will control the trace options of the
    /// selected marker.
    /// </summary>
    public class TraceSettingsButton : InventorButton
    {
        private TraceSettingsCmdDlg m_cmdDlg;

        /// <summary>
        /// The constructor for the TraceSettingsButton class, sets the button display name, button internal name, 
        /// button command type, the client ID, button description, button tooltip, standard icon, large icon,
        /// button display type.
        /// </summary>
        public TraceSettingsButton(string displayName, string internalName
            , CommandTypesEnum commandType, string clientId
            , string description, string tooltip, System.Drawing.Icon standardIcon
            , System.Drawing.Icon largeIcon, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType)
        {
        }

        /// <summary>
        /// The constructor for the TraceSettingsButton class, sets the button display name, button internal name, 
        /// button command type, the client ID, button description, button tooltip, button display type.
        /// </summary>
        public TraceSettingsButton(string displayName, string internalName
            , CommandTypesEnum commandType, string clientId
            , string description, string tooltip
            , ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType)
        {
        }

        /// <summary>
        /// This method starts the command dialog, which will allow the user to set the trace options
        /// of the selected marker.
        /// </summary>
        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            try {
                m_motionSessionClass = GetMotionSessionClass();
                // A null session from GetMotionSessionClass or an empty selection throws, and the
                // catch below shows the message to the user.
                BrowserNodeDefinition bnd = m_motionSessionClass.GetSelectedNodeDefinition();
                MarkerClass markerClass = m_motionSessionClass.GetMarkerClassFromBrowserNodeDefinition(bnd);
                m_cmdDlg = new TraceSettingsCmdDlg(markerClass);
                ShowCommandDialogModal(m_cmdDlg);
            }
            catch(System.Exception e) {
                System.Windows.Forms.MessageBox.Show(e.Message, "Exception", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// This gets the OccurrenceClass of the node selected in the browser.
        /// </summary>
        /// <returns>OccurrenceClass of the node selected in the browser</returns>
        private OccurrenceClass GetCurrentOccurrenceClassOfSelectedNode()
        {
            AssemblyDocument invAssyDoc = (AssemblyDocument)InventorApplication.ActiveDocument;
            OccurrenceClass currentOccurrenceClass = null;

            SelectSet selectSet = invAssyDoc.SelectSet;
            BrowserNodeDefinition bnd = (BrowserNodeDefinition)selectSet[1];
            // Uses the session held on this button, so SetMotionSessionClass or an execute must
            // have run first or this throws.
            foreach (OccurrenceClass oc in m_motionSessionClass.OccurrenceClassList)
            {
                if (oc.BrowserNode.BrowserNodeDefinition.Label == bnd.Label)
                {
                    currentOccurrenceClass = oc;
                }
            }
            return currentOccurrenceClass;
        }
    }
}
