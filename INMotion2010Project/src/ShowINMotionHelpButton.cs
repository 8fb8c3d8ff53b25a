using System;
using System.Windows.Forms;
using Inventor;

namespace INMotion2010Project
{
    /// <summary>
    /// Bar and ribbon button that opens the help file shipped with the add-in.
    /// </summary>
    public class ShowINMotionHelpButton : InventorButton
    {
        private const string HelpFileName = "INMotionHelp.html";

        #region constructors

        /// <summary>Creates the button with a small and a large icon.</summary>
        public ShowINMotionHelpButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId,
            string description, string tooltip, System.Drawing.Bitmap standardIcon, System.Drawing.Bitmap largeIcon, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType)
        {
        }

        /// <summary>Creates the button without icons.</summary>
        public ShowINMotionHelpButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId,
            string description, string tooltip, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType)
        {
        }

        #endregion

        /// <summary>
        /// Shows the help file's text in a modal window. (Opening it with the program the system
        /// associates with .html fails under Mono where no such program is registered.)
        /// </summary>
        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            try
            {
                string helpFile = GetHelpFilePath();
                if (helpFile == "")
                {
                    MessageBox.Show(InventorButton.WindowsWrapperForForm, "The IN-Motion help file " + HelpFileName + " was not found.", "IN-Motion", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    using (Form helpForm = new Form { Text = " IN-Motion : Help", ClientSize = new System.Drawing.Size(600, 400), StartPosition = FormStartPosition.CenterScreen })
                    {
                        string text = System.Text.RegularExpressions.Regex.Replace(System.IO.File.ReadAllText(helpFile), "<[^>]*>", "");
                        helpForm.Controls.Add(new TextBox { Name = "txtHelp", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Lines = text.Trim().Split('\n') });
                        ShowCommandDialogModal(helpForm);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The help file in the install folder (registry), else beside the add-in's assemblies;
        /// empty when neither has it.
        /// </summary>
        public static string GetHelpFilePath()
        {
            string[] folders = { GetInstallDir(), System.IO.Path.GetDirectoryName(typeof(ShowINMotionHelpButton).Assembly.Location) };
            foreach (string folder in folders)
            {
                if (folder != "" && System.IO.File.Exists(System.IO.Path.Combine(folder, HelpFileName)))
                {
                    return System.IO.Path.Combine(folder, HelpFileName);
                }
            }
            return "";
        }
    }
}
