/*
 * Shows a playback dialog for recorded simulation frames and replays them by moving assembly
 * occurrences. The button opens the dialog only when the motion session holds at least one frame;
 * otherwise it warns. A timer handler steps through the frames in order, with m_currentFrameNo as
 * the cursor. Each frame is applied by loading the stored 4x4 transform of each movable top-level
 * occurrence, scaling its translation to centimetres and redrawing the view. The handler needs the
 * session, the timer and m_OTG to be set before its first tick.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Inventor;
using System.Timers;

namespace INMotion2010Project
{
    /// <summary>
    /// ShowPlaybackDeckButton
    /// </summary>
    public class ShowPlaybackDeckButton : InventorButton
    {
        /// <summary>
        /// A new dialog is created on every execute, so this field holds only the most recent one.
        /// </summary>
        private PlaybackDeckCmdDlg m_cmdDlg;

        System.Timers.Timer m_playbackTimer;

        /// <summary>
        /// Index of the next frame to show. It is valid from 0 to the frame count minus one, and
        /// reaching the count stops playback.
        /// </summary>
        int m_currentFrameNo;

        /// <summary>
        /// Used only to create the scratch matrix that each frame's transforms are loaded into.
        /// </summary>
        private TransientGeometry m_OTG;

        public ShowPlaybackDeckButton
        (
            string displayName,
            string internalName,
            CommandTypesEnum commandType,
            string clientId,
            string description,
            string tooltip,
            Icon standardIcon,
            Icon largeIcon,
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

        public ShowPlaybackDeckButton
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

        public ShowPlaybackDeckButton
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


        /// <summary>
        /// The frame count is checked before the dialog is built, so playback never opens on an
        /// empty frame list.
        /// </summary>
        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            try
            {
                // initalise
                m_motionSessionClass = InventorButton.GetMotionSessionClass();

                // if there are simulation frames

                if (m_motionSessionClass.SimulationFrameClassList.Count > 0)
                {
                    m_cmdDlg = new PlaybackDeckCmdDlg();
                    ShowCommandDialog(m_cmdDlg);
                }
                else
                {
                    MessageBox.Show("No Simulation Data. Please Use Simulator", "IN-Motion", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception exp)
            {
// Any failure, including a missing session, is shown as full exception text and not rethrown.
System.Windows.Forms.MessageBox.Show(exp.ToString());
            }

        }

        #region timer methods

        /// <summary>
        /// timer elapsed: display the next frame
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_playbackTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // display next frame
            if (m_currentFrameNo < m_motionSessionClass.SimulationFrameClassList.Count)
            {
                // The frame is displayed before the cursor advances. With 3 frames, ticks show
                // frames 0, 1 and 2, and the fourth tick stops the timer.
                DisplayCurrentFrame(m_currentFrameNo);
                m_currentFrameNo++;
            }
            // stop after the last frame
            else
            {
                // The cursor stays at the count, so later ticks keep reaching this branch until
                // the timer is restarted with a reset cursor.
                m_playbackTimer.Stop();
            }
        }

        /// <summary>
        /// Display Current Frame
        /// </summary>
        /// <param name="currentFrameNo"></param>
        private void DisplayCurrentFrame(int currentFrameNo)
        {
            // Occurrence list and per-frame occurrence list are read with the same index i, so
            // they must stay in the same order.
            int occurrenceCount = m_motionSessionClass.OccurrenceClassList.Count;
            // The caller's bounds check keeps this index inside the frame list.
            SimulationFrameClass simulationFrameClass = m_motionSessionClass.SimulationFrameClassList[currentFrameNo];
            
            ComponentOccurrence componentOccurrence;
            
            OccurrenceClass occurrenceClass;
            
            double[] dblTransformArray = new double[16];

            // One matrix is loaded and assigned for each occurrence in turn, instead of a new
            // matrix per occurrence.
            Matrix tempMatrix = m_OTG.CreateMatrix();

            for (short i = 0; i < occurrenceCount; i++)
            {
                occurrenceClass = m_motionSessionClass.OccurrenceClassList[i];

                // Grounded top-level occurrences never move, so they are skipped; only top-level
                // occurrences, which have no parent, are repositioned.
                if (!occurrenceClass.Grounded || occurrenceClass.Level != 0)
                {
                    componentOccurrence = occurrenceClass.Occurrence;

                    // Both lists are read with the same index i, so the frame holds one transform
                    // per session occurrence.
                    dblTransformArray = simulationFrameClass.SimulationOccurrenceClassList[i].PositionTransformArray;

                    ComponentOccurrence parentOccurrence = componentOccurrence.ParentOccurrence;

                    if (parentOccurrence == null)
                    {
                        // Transform project results units (m) to inventors units (cm)
                        tempMatrix.PutMatrixData(ref dblTransformArray);

                        // Translation is read after PutMatrixData, so it reflects this frame's
                        // values.
                        double x = tempMatrix.Translation.X;
                        double y = tempMatrix.Translation.Y;
                        double z = tempMatrix.Translation.Z;

                        // Results are in metres and Inventor works in centimetres. Example: 0.25 m
                        // becomes 25 cm.
                        x = x * 100.0;
                        y = y * 100.0;
                        z = z * 100.0;

                        // Cell indices are 1-based. Rows 1 to 3 of column 4 hold the translation,
                        // and the rotation cells keep the frame's values.
                        tempMatrix.set_Cell(1, 4, x);
                        tempMatrix.set_Cell(2, 4, y);
                        tempMatrix.set_Cell(3, 4, z);

                        componentOccurrence.Transformation = tempMatrix;
                    }
                }
            }

            // Redraws the view so the new transforms appear on each tick.
            m_inventorApplication.ActiveView.Update();
        }

        #endregion

    }
}
