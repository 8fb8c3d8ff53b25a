/*
 * Opens the gravity settings dialog through the base class's ShowCommandDialogModal each time the
 * button runs. Unlike the marker buttons, this class has a constructor that takes Bitmap icons.
 */
using System.Drawing;
using Inventor;

namespace INMotion2010Project
{
    public class ShowGravitySettingsButton : InventorButton
    {
        /// <summary>
        /// Holds only the most recently opened dialog; each click replaces it.
        /// </summary>
        private GravitySettingsCmdDlg m_gravitySettingsCmdDlg;

        public ShowGravitySettingsButton
        (
            string displayName,
            string internalName,
            CommandTypesEnum commandType,
            string clientId,
            string description,
            string tooltip,
            Bitmap standardIcon,
            Bitmap largeIcon,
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

        public ShowGravitySettingsButton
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
            // A new dialog is built on every execution, so no dialog instance is reused between
            // clicks.
            m_gravitySettingsCmdDlg = new GravitySettingsCmdDlg();
            ShowCommandDialogModal(m_gravitySettingsCmdDlg);
        }
    }
}
