/*
 * Ribbon button that opens a marker-size dialog modally when run, using the base class helper. The
 * two constructors differ only in whether icons are passed on to the base. Any exception raised
 * while building or showing the dialog is caught and shown in a message box, so it does not leave
 * the handler.
 */
using System;
using Inventor;
using System.Drawing;
using System.Windows.Forms;

namespace INMotion2010Project
{
    public class EditMarkerSizeButton:InventorButton
   {
       
        MarkerSizeCmdDlg m_cmdDlg;


        public EditMarkerSizeButton(string displayName, string internalName, Inventor.CommandTypesEnum commandType, string clientId, string description, string tooltip, System.Drawing.Bitmap standardIcon, System.Drawing.Bitmap largeIcon, Inventor.ButtonDisplayEnum buttonDisplayType) :
            base (displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType) { }

         public EditMarkerSizeButton(string displayName, string internalName, Inventor.CommandTypesEnum commandType, string clientId, string description, string tooltip, Inventor.ButtonDisplayEnum buttonDisplayType) :
               base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType) { }
        protected override void ButtonDefinition_OnExecute(Inventor.NameValueMap context)
        {
            try
            {
                // A new dialog object is built on every run and replaces the previous reference,
                // so each run works with a dialog instance of its own.
                m_cmdDlg = new MarkerSizeCmdDlg();
                ShowCommandDialogModal(m_cmdDlg);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
