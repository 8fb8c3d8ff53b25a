/*
 * Clears the motion traces of all markers in the session. For each occurrence, each marker that
 * has a trace object has DeleteCoordinateSetAndNode called on it, the trace is taken out of the
 * occurrence's trace list, and the marker's reference is cleared. The active view is then updated
 * once. Any exception is shown in an error message box.
 */
using System;
using System.Windows.Forms;
using Inventor;

namespace INMotion2010Project
{
    /// <summary>
    /// Bar and ribbon button that deletes the traces of all markers.
    /// </summary>
    public class DeleteTracesButton : InventorButton
    {
        #region constructors

        /// <summary>Creates the button with a small and a large icon.</summary>
        public DeleteTracesButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId,
            string description, string tooltip, System.Drawing.Bitmap standardIcon, System.Drawing.Bitmap largeIcon, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType)
        {
        }

        /// <summary>Creates the button without icons.</summary>
        public DeleteTracesButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId,
            string description, string tooltip, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType)
        {
        }

        #endregion

        /// <summary>
        /// Deletes every marker's trace graphics, drops its trace object and updates the view.
        /// </summary>
        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            try
            {
                m_motionSessionClass = GetMotionSessionClass();
                foreach (OccurrenceClass occurrenceClass in m_motionSessionClass.OccurrenceClassList)
                {
                    foreach (MarkerClass markerClass in occurrenceClass.MarkerClassList)
                    {
                        // Markers without a trace are skipped, so a second click only updates the
                        // view.
                        if (markerClass.TraceObjectClass != null)
                        {
                            markerClass.TraceObjectClass.DeleteCoordinateSetAndNode();
                            // This must run before the reference is nulled on the next line, since
                            // Remove reaches the trace through that reference. Swapped, it would
                            // remove null and leave the trace in the list.
                            occurrenceClass.TraceObjectClassList.Remove(markerClass.TraceObjectClass);
                            markerClass.TraceObjectClass = null;
                        }
                    }
                }
                // The redraw happens once, after both loops, rather than once per deleted trace.
                m_inventorApplication.ActiveView.Update();
            }
            catch (Exception e)
            {
                // A failure partway through leaves the traces already cleared as they are.
                MessageBox.Show(e.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
