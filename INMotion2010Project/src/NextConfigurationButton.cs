using System;

using Inventor;

namespace INMotion2010Project
{
    /// <summary>
    /// Toolbar command that moves the motion session forward to the next saved input state, never
    /// past the last one.
    /// </summary>
    public class NextConfigurationButton : InventorButton
    {
        #region Constructors
        public NextConfigurationButton(String displayName, string internalName, CommandTypesEnum commandType, string clientId, string description, string tooltip,
                                System.Drawing.Icon standardIcon, System.Drawing.Icon largeIcon, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType){}

        public NextConfigurationButton(String displayName, string internalName, CommandTypesEnum commandType, string clientId, string description, string tooltip,
                                 System.Drawing.Bitmap standardIcon, System.Drawing.Bitmap largeIcon, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType){}

        public NextConfigurationButton(String displayName, string internalName, CommandTypesEnum commandType, string clientId, string description, string tooltip,
                                 ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType){ }
		#endregion

		#region Button Events
        /// <summary>
        /// Event for when the next configuration button is pressed.  If there are more configurations in the list
        /// to display, the next configuration is displayed.  Otherwise, the processing is aborted and a message
        /// box is displayed indicating the input state is at the maximum configuration.
        /// </summary>
        /// <param name="context"></param>
        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            try
            {
                // Any failure, including a missing session, is caught below and shown to the user
                // rather than passed back to Inventor.
                MotionSessionClass mainMotionSession = GetMotionSessionClass();

                //Get the current configuration index so that it can be incremented if more configurations are available
                int currentInputAssemblyConfigurationIndex = mainMotionSession.InputAssemblyConfigurationIndex;

                //The count is reduced by one to get the index number
                if (currentInputAssemblyConfigurationIndex >= (mainMotionSession.InputAssemblyConfigurationsList.Count - 1))
                {
                    // Also reached with an empty list, where Count - 1 is -1, so the index is
                    // never moved past the end.
                    System.Windows.Forms.MessageBox.Show("You are at the Last Motion Input State  ", "IN-Motion",
                                                          System.Windows.Forms.MessageBoxButtons.OK,
                                                          System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    // The index is written before DisplayInputAssemblyConfiguration runs, so the
                    // display call can use the new value.
                    mainMotionSession.InputAssemblyConfigurationIndex = (currentInputAssemblyConfigurationIndex + 1);
                    mainMotionSession.DisplayInputAssemblyConfiguration();
                }
            }
            catch (Exception ex)
            {
                // Only the message text is shown, with no caption or icon, and the index keeps
                // whatever value it had when the error occurred.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
		#endregion
    }
}
