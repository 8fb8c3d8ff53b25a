using System.Drawing;

using Inventor;

namespace INMotion2010Project
{
    /// <summary>
    /// Constructors of InventorButton: each creates the button's ButtonDefinition through the
    /// host's control definitions and hooks its OnExecute to ButtonDefinition_OnExecute.
    /// InventorApplication must be set before any button is built.
    /// </summary>
    public abstract partial class InventorButton
    {
        #region constructors

        /// <summary>
        /// Button with a small and a large icon given as Icons.
        /// </summary>
        protected InventorButton(string displayName, string internalName, CommandTypesEnum commandType,
            string clientId, string description, string tooltip, Icon standardIcon, Icon largeIcon,
            ButtonDisplayEnum buttonDisplayType)
        {
            CreateButtonDefinition(displayName, internalName, commandType, clientId, description, tooltip,
                ConvertImageToIPictureDisp(standardIcon.ToBitmap()), ConvertImageToIPictureDisp(largeIcon.ToBitmap()),
                buttonDisplayType);
        }

        /// <summary>
        /// Button with a small and a large icon given as Bitmaps.
        /// </summary>
        protected InventorButton(string displayName, string internalName, CommandTypesEnum commandType,
            string clientId, string description, string tooltip, Bitmap standardIcon, Bitmap largeIcon,
            ButtonDisplayEnum buttonDisplayType)
        {
            CreateButtonDefinition(displayName, internalName, commandType, clientId, description, tooltip,
                ConvertImageToIPictureDisp(standardIcon), ConvertImageToIPictureDisp(largeIcon), buttonDisplayType);
        }

        /// <summary>
        /// Button without icons.
        /// </summary>
        protected InventorButton(string displayName, string internalName, CommandTypesEnum commandType,
            string clientId, string description, string tooltip, ButtonDisplayEnum buttonDisplayType)
        {
            CreateButtonDefinition(displayName, internalName, commandType, clientId, description, tooltip,
                null, null, buttonDisplayType);
        }

        #endregion

        /// <summary>
        /// Converts an image to the picture type the host takes for button and environment icons.
        /// </summary>
        public static IPictureDisp ConvertImageToIPictureDisp(Image _image)
        {
            return new PictureDisp(_image);
        }

        /// <summary>
        /// Adds the button definition (the host throws on a duplicate internal name), enables it
        /// and hooks its OnExecute event.
        /// </summary>
        private void CreateButtonDefinition(string _displayName, string _internalName, CommandTypesEnum _commandType,
            string _clientId, string _description, string _tooltip, object _standardIcon, object _largeIcon,
            ButtonDisplayEnum _buttonDisplayType)
        {
            m_buttonDefinition = m_inventorApplication.CommandManager.ControlDefinitions.AddButtonDefinition(
                _displayName, _internalName, _commandType, _clientId, _description, _tooltip,
                _standardIcon, _largeIcon, _buttonDisplayType);
            m_buttonDefinition.Enabled = true;

            ButtonDefinition_OnExecuteEventDelegate = new ButtonDefinitionSink_OnExecuteEventHandler(ButtonDefinition_OnExecute);
            m_buttonDefinition.OnExecute += ButtonDefinition_OnExecuteEventDelegate;
        }
    }
}
