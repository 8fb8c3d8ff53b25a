/*
 * Moves the shared motion session back one input assembly configuration and redraws it, as a
 * toolbar command. The constructors only pass their arguments to the base button. On each click
 * the override reads the session's current index and either shows a notice or steps the index down
 * and asks the session to display that configuration. Any failure ends in a message box instead of
 * leaving the handler.
 */
using System;
using Inventor;
using System.Windows.Forms;
using System.Drawing;

namespace INMotion2010Project
{
   public class PreviousConfigurationButton:InventorButton
    {
       /// <summary>
       /// The three constructors differ only in the icons they pass to the base: Icon images,
       /// Bitmap images or none.
       /// </summary>
       public PreviousConfigurationButton(string displayName, string internalName, Inventor.CommandTypesEnum commandType, string clientId, string description, string tooltip, System.Drawing.Icon standardIcon, System.Drawing.Icon largeIcon, Inventor.ButtonDisplayEnum buttonDisplayType) :
            base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType) { }

       public PreviousConfigurationButton(string displayName, string internalName, Inventor.CommandTypesEnum commandType, string clientId, string description, string tooltip, System.Drawing.Bitmap standardIcon, System.Drawing.Bitmap largeIcon, Inventor.ButtonDisplayEnum buttonDisplayType) :
           base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType) { }

         public PreviousConfigurationButton(string displayName, string internalName, Inventor.CommandTypesEnum commandType, string clientId, string description, string tooltip, Inventor.ButtonDisplayEnum buttonDisplayType) :
               base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType) { }

        /// <summary>
        /// Steps back one input configuration and redraws it. At index 0 it only shows a notice, so
        /// the index never goes below zero.
        /// </summary>
        protected override void ButtonDefinition_OnExecute(Inventor.NameValueMap context)
        {
            try
            {
                MotionSessionClass motionSessionClass = GetMotionSessionClass();

                // The check below uses this local copy of the index, while the decrement works on
                // the session property itself.
                int inputAssemblyConfigurationIndex = motionSessionClass.InputAssemblyConfigurationIndex;
                if (inputAssemblyConfigurationIndex == 0)
                {
                    MessageBox.Show("You are at the First Motion Input State  ", "IN-Motion", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // Decrement before display, because DisplayInputAssemblyConfiguration reads
                    // the index from the session.
                    motionSessionClass.InputAssemblyConfigurationIndex--;
                    motionSessionClass.DisplayInputAssemblyConfiguration();
                }
            }
            catch (Exception ex)
            {
                // Any exception from the session calls, including one from a null session, is
                // shown as its message text and not rethrown.
                MessageBox.Show(ex.Message);
            }
        }

    }
}
