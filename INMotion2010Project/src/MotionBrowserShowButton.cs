using INMotion2010;
using Inventor;

namespace INMotion2010Project
{
    /// <summary>
    /// Toolbar button that rebuilds the occurrence and constraint nodes of the motion browser from
    /// the current session.
    /// </summary>
    public class MotionBrowserShowButton : InventorButton
    {
        #region Class Constructors
        /// <summary>
        /// This overload takes Icon objects; the next takes Bitmaps and the last none, all passing
        /// straight to the base button.
        /// </summary>
        public MotionBrowserShowButton(string displayName, string internalName,
            CommandTypesEnum commandType, string clientId, string description, string tooltip,
            System.Drawing.Icon standardIcon, System.Drawing.Icon largeIcon,
            ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId,
            description, tooltip, standardIcon, largeIcon, buttonDisplayType)
        { }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="displayName">Text to display on the button.</param>
        /// <param name="internalName">Name used internally to display help and status prompts.</param>
        /// <param name="commandType">Specifies the command category used to control the display of the button.</param>
        /// <param name="clientId">Unique identifier used to display custom icons.  All buttons belonging to the same 
        /// panel, or UI area, should share the same identifier.  The string can contain only alphanumeric characters
        ///  and underscores.</param>
        /// <param name="description">Describes the button's functionality and use. Displayed when the command is in the 
        /// Customize dialog box.</param>
        /// <param name="tooltip">Specifies the tooltip text associated with the button.</param>
        /// <param name="standardIcon">Bitmap that represents the button when it is in the small size state.</param>
        /// <param name="largeIcon">Bitmap that represents the button when it is in the large size state.</param>
        /// <param name="buttonDisplayType">Specifies the display style controlling the appearance of the button.</param>
        public MotionBrowserShowButton(string displayName, string internalName,
            CommandTypesEnum commandType, string clientId, string description, string tooltip, 
            System.Drawing.Bitmap standardIcon, System.Drawing.Bitmap largeIcon, 
            ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId,
            description, tooltip, standardIcon, largeIcon, buttonDisplayType)
        { }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="displayName">Text to display on the button.</param>
        /// <param name="internalName">Name used internally to display help and status prompts.</param>
        /// <param name="commandType">Specifies the command category used to control the display of the button.</param>
        /// <param name="clientId">Unique identifier used to display custom icons.  All buttons belonging to the same 
        /// panel, or UI area, should share the same identifier.  The string can contain only alphanumeric characters and underscores.</param>
        /// <param name="description">Describes the button's functionality and use. Displayed when the command is in the 
        /// Customize dialog box.</param>
        /// <param name="tooltip">Specifies the tooltip text associated with the button.</param>
        /// <param name="buttonDisplayType">Specifies the display style controlling the appearance of the button.</param>
        public MotionBrowserShowButton(string displayName, string internalName,
            CommandTypesEnum commandType, string clientId, string description, string tooltip, 
            ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId,
            description, tooltip, buttonDisplayType) 
        { }
        #endregion

        #region Button Definition Methods
        /// <summary>
        /// Motion browser show button's OnExecute event handler.  
        /// </summary>
        /// <param name="context">NameValue map containing event arguments.</param>
        protected override void ButtonDefinition_OnExecute(Inventor.NameValueMap context)
        {
            // The session is looked up on each click rather than held, so the refresh always acts
            // on the session current at that moment.
            InventorButton.GetMotionSessionClass().RefreshOccurrencesAndConstraintsNodes();
        }
        #endregion
    }
}
