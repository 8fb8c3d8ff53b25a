/*
 * Plays back a motion simulation that has already been computed, one frame at a time, inside an
 * Inventor assembly, and can record the playback to an AVI file. The constructor takes the frame
 * list and occurrence list from the motion session, opens one transaction and suppresses the
 * assembly constraints for the life of the dialog. A WinForms timer drives playback: each tick
 * calls PlayForward or PlayBackward, and these move trackBar1 one step and call
 * DisplayCurrentFrame to apply that frame's transforms to the assembly. Each change of trackBar1's
 * value fires trackBar1_ValueChanged, which sets the button states. When recording, it also ends
 * the recording at either end of the range and hands the captured bitmaps to ShowAVISaveDialog for
 * encoding. Closing the form stops the timer, restores the constraints and ends the transaction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using Inventor;
using Microsoft.Win32;
using System.Drawing.Imaging;
using AviFile;
using ZedGraph;




namespace INMotion2010Project
{
    public partial class PlaybackDeckCmdDlg : Form
    {

        #region Globals

             /// <summary>
             /// The motion session that supplies the frames, occurrences, simulation settings and
             /// trace objects used throughout the dialog.
             /// </summary>
             private MotionSessionClass m_motionSessionClass;
        private TransientGeometry m_OTG;
        /// <summary>
        /// Number of simulation frames, set once in the constructor from the frame list count; used
        /// for the slider range, the status text and trace updates.
        /// </summary>
        short aNoOfFrames;
        /// <summary>
        /// Number of occurrences in the session. DisplayCurrentFrame uses it as the bound of its
        /// loop over both the occurrence list and each frame's occurrence list.
        /// </summary>
        private int m_occurrencesNo;
        private List<SimulationFrameClass> m_simulationFrameClassList;
        private Inventor.View m_activeView;
        /// <summary>
        /// True between a Record click and the end of that recording. While set,
        /// DisplayCurrentFrame saves a bitmap for every frame it shows.
        /// </summary>
        private bool m_isRecording;
        /// <summary>
        /// Direction read by timer1_Tick: true steps trackBar1 up, false steps it down.
        /// </summary>
        private bool m_playForward = true;
        private bool m_playbackSettingsPressed;
        /// <summary>
        /// Loop toggle state. When set, playback wraps at the ends and only Stop or Ctrl+Q ends a
        /// recording.
        /// </summary>
        private bool m_loopPressed;
        private TransactionManager m_transactionManager;
        /// <summary>
        /// The transaction opened in the constructor. It is null once EndSimulationTransaction has
        /// ended it, so ending twice does nothing.
        /// </summary>
        private Transaction m_transaction;
        private string m_bmpSaveDirectory;
        /// <summary>
        /// Folder for the current recording's bitmaps. It is a fresh subfolder named by the tick
        /// count at the moment Record is clicked.
        /// </summary>
        private string m_recordingDirectory;
        /// <summary>
        /// Full paths of the bitmaps captured in the current recording, in frame order.
        /// ShowAVISaveDialog encodes them in this order.
        /// </summary>
        private List<string> m_bmpFileNamesList;
        private string m_aviFileName;
        /// <summary>
        /// Simulation end time. It is shown after the current time in lblTime.
        /// </summary>
        private double m_timeEnd;

        #endregion

        /// <summary>
        /// Sets up the dialog. InitializeComponent must run first, because the button helpers set
        /// images on controls it creates.
        /// </summary>
        public PlaybackDeckCmdDlg()
        {

            InitializeComponent();
            // Only Play and Record start enabled; every other button stays off until playback or
            // stepping begins.
            DisableAllButtons();
            EnablePlayButton();
            EnableRecordButton();
           m_motionSessionClass = InventorButton.GetMotionSessionClass();
            m_transactionManager = InventorButton.InventorApplication.TransactionManager;
            // The session must be fetched before its settings, frame list and occurrences are read
            // below.
            m_timeEnd = m_motionSessionClass.SimulationSettings.TimeEnd;
            // The transaction is opened before the constraints are suppressed, so the suppression
            // and the transforms applied during playback all happen inside it.
            StartSimulationTransaction();
            try
            {
            // Failures while suppressing constraints are ignored, and the dialog opens anyway.
            m_motionSessionClass.SuppressInventorConstraints();
            }
            catch
            {
            }
            m_simulationFrameClassList = m_motionSessionClass.SimulationFrameClassList;
            m_OTG = m_motionSessionClass.OTG;
            m_occurrencesNo = m_motionSessionClass.OccurrenceClassList.Count;
            trackBar1.Enabled = false;
            // Speed slider position 2 matches the 300 ms interval set next, by the formula in
            // trackBarPlaybackSpeed_Scroll: (5 - 2) * 100 = 300.
            trackBarPlaybackSpeed.Value = 2;
            timer1.Interval = 300;
            UnPressLoopButton();
            UnPressPlaybackSettingsButton();
            // The count is cast to short. Every later use of the frame count reads this field.
            aNoOfFrames = (short)(m_simulationFrameClassList.Count);

            trackBar1.Minimum = 0;
            // The slider index equals the frame index. For example, 50 frames give a range of 0 to
            // 49.
            trackBar1.Maximum = (aNoOfFrames - 1);
            // Integer division. For example, 50 frames give a large step of 10, and fewer than 5
            // frames give 0.
            trackBar1.LargeChange =  aNoOfFrames/5;            
            m_activeView = InventorButton.InventorApplication.ActiveView;
        }

        #region Control Methods

        /// <summary>
        /// If a recording is running, StopRecording does all the work, including the save prompt.
        /// Otherwise only the timer is stopped and every button is enabled.
        /// </summary>
        private void cmdStop_Click(object sender, EventArgs e)
        {
            if (m_isRecording == true)
            {
                StopRecording();
                return;
            }
            timer1.Enabled = false;
            EnableAllButtons();
        }

        /// <summary>
        /// Does nothing when the session has no frames. Otherwise it clears old traces, sets
        /// forward direction and starts the timer. The Play and Stop buttons stay enabled, and the
        /// other transport buttons are turned off while it plays.
        /// </summary>
        private void cmdPlay_Click(object sender, EventArgs e)
        {
            if (m_simulationFrameClassList.Count > 0)
            {
                EnableStopButton();
                EnablePlayButton();
                trackBar1.Enabled = true;
                m_motionSessionClass.DeleteTraceObjects();
                m_playForward = true;
                // Enabling an already running timer is skipped, so a second Play click only
                // changes the direction and button states.
                if (timer1.Enabled == false)
                {
                    timer1.Enabled = true;
                }

                DisablePlayBButton();
                DisableStepFButton();
                DisableStepBButton();
                DisablePlayFFButton();
                DisablePlayBBButton();
            }
        }

        /// <summary>
        /// Opens one transaction, labelled "IN-Motion Playback", on the active document. It stays
        /// open until the form closes.
        /// </summary>
        private void StartSimulationTransaction()
        {
            m_transaction =
                m_transactionManager.StartTransaction(
                    InventorButton.InventorApplication.ActiveDocument, "IN-Motion Playback");
        }


        private void EndSimulationTransaction()
        {
            if (m_transaction != null)
            {
                m_transaction.End();
                m_transaction = null;
            }
        }

        /// <summary>
        /// Backward counterpart of cmdPlay_Click. It does not check the frame count, and it leaves
        /// Stop and PlayB enabled.
        /// </summary>
        private void cmdPlayB_Click(object sender, EventArgs e)
        {
            m_motionSessionClass.DeleteTraceObjects();
            m_playForward = false;
            DisablePlayButton();
            DisableStepFButton();
            DisableStepBButton();
            DisablePlayFFButton();
            DisablePlayBBButton();
            if (timer1.Enabled == false)
            {
                timer1.Enabled = true;
            }
        }

        /// <summary>
        /// Runs one playback step per tick. Any exception from the step is shown in a message box;
        /// the timer is not stopped here.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                if (m_playForward)
                {
                    PlayForward();
                }
                else
                {
                    PlayBackward();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
            }
        }

        /// <summary>
        /// Shows the frame at the current index, then advances. With 3 frames (Maximum 2) starting
        /// at 0, the ticks go: show 0 and move to 1; then show 1, move to 2 and, in the same tick,
        /// show 2 and stop. If it starts already at Maximum, it only shows that frame again.
        /// </summary>
        private void PlayForward()
        {
            if (trackBar1.Value < trackBar1.Maximum)
            {
                DisplayCurrentFrame();
                // This change fires trackBar1_ValueChanged before the next line runs. When
                // recording with loop off, that handler records the end frame and ends the
                // recording first.
                trackBar1.Value += 1;
            }
            if (trackBar1.Value == trackBar1.Maximum)
            {
                // In loop mode the last frame is shown, then the value jumps to Minimum, and the
                // next tick shows the first frame.
                if (m_loopPressed == true)
                {
                    DisplayCurrentFrame();
                    trackBar1.Value = trackBar1.Minimum;
                }
                else
                {

                    DisplayCurrentFrame();
                    timer1.Enabled = false;
                }
            }
        }


        /// <summary>
        /// Mirror of PlayForward going down toward Minimum. When it stops at Minimum with loop off,
        /// it also re-enables the forward buttons.
        /// </summary>
        private void PlayBackward()
        {
            if (trackBar1.Value > trackBar1.Minimum)
            {
                DisplayCurrentFrame();
                // Reaching Minimum here fires trackBar1_ValueChanged, which ends a non-looping
                // recording before the end check below runs.
                trackBar1.Value -= 1;
            }
            if (trackBar1.Value == trackBar1.Minimum)
            {
                if (m_loopPressed == true)
                {
                    DisplayCurrentFrame();
                    trackBar1.Value = trackBar1.Maximum;
                }
                else
                {
                    DisplayCurrentFrame();
                    timer1.Enabled = false;
                    EnablePlayButton();
                    EnableStepFButton();
                    EnablePlayFFButton();
                }
            }
        }


        /// <summary>
        /// Applies the frame at trackBar1.Value to the assembly, updates the time label and traces,
        /// and captures a bitmap when recording. The slider value must be a valid index into the
        /// frame list.
        /// </summary>
        private void DisplayCurrentFrame()
        {
            SimulationFrameClass aSimulationFrameClass = m_simulationFrameClassList[trackBar1.Value];
            double[] positionArray = new double[16];
            OccurrenceClass aOccurrenceClass;
            ComponentOccurrence aComponentOccurrence;
            Matrix aMatrix = m_OTG.CreateMatrix();

            // The same index i selects both the session occurrence and that frame's occurrence
            // data, so the two lists must be in the same order and of equal length.
            for (short i = 0; i < (short)m_occurrencesNo; i++)
            {
                aOccurrenceClass = m_motionSessionClass.OccurrenceClassList[i];
                // Grounded occurrences at level 0 keep their place and are skipped.
                if (aOccurrenceClass.Grounded && aOccurrenceClass.Level == 0)
                {
                    continue;
                }
                aComponentOccurrence = aOccurrenceClass.Occurrence;
                positionArray = aSimulationFrameClass.SimulationOccurrenceClassList[i].PositionTransformArray;

                ComponentOccurrence aParentOccurrence = aComponentOccurrence.ParentOccurrence;

                // Only occurrences with no parent occurrence get a new transformation; occurrences
                // nested under another occurrence are not set here.
                if (aParentOccurrence == null)
                {
                    // The 16 values of the stored transform fill the matrix. Only its translation
                    // is then changed.
                    aMatrix.PutMatrixData(ref positionArray);
                    double newX = aMatrix.Translation.X;
                    double newY = aMatrix.Translation.Y;
                    double newZ = aMatrix.Translation.Z;

                    // The translation is multiplied by 100 before it is applied. For example, a
                    // stored X of 0.25 becomes 25.
                    newX *= 100;
                    newY *= 100;
                    newZ *= 100;

                    // Cells are 1-based (row, column). Rows 1 to 3 of column 4 hold the X, Y and Z
                    // translation.
                    aMatrix.set_Cell(1, 4, newX);
                    aMatrix.set_Cell(2, 4, newY);
                    aMatrix.set_Cell(3, 4, newZ);

                    aComponentOccurrence.Transformation = aMatrix;
                }

            }

            // The present time is rounded to 4 decimals. For example, 0.123456 with an end time of
            // 2 shows as "0.1235 / 2".
            lblTime.Text = Math.Round(aSimulationFrameClass.PresentTime, 4).ToString() + " / " + m_timeEnd;
            // Every non-grounded occurrence's markers that carry a trace object redraw their line
            // strip, and each is given the total frame count.
            foreach (OccurrenceClass aTracedOccurrenceClass in m_motionSessionClass.OccurrenceClassList)
            {
                if (aTracedOccurrenceClass.Grounded == false)
                {
                    foreach (MarkerClass aMarkerClass in aTracedOccurrenceClass.MarkerClassList)
                    {
                        if (aMarkerClass.TraceObjectClass != null)
                        {
                            aMarkerClass.TraceObjectClass.UpdateLineStripGraphics(this.aNoOfFrames);
                        }
                    }
                }
            }

            if (m_isRecording)
            {
                // The file name is the list count before this frame is added, so bitmaps are
                // numbered 0.bmp, 1.bmp and so on, in capture order.
                string bmpPath = m_recordingDirectory + "\\" + m_bmpFileNamesList.Count.ToString() + ".bmp";
                m_activeView.SaveAsBitmap(bmpPath, m_activeView.Width, m_activeView.Height);
                m_bmpFileNamesList.Add(bmpPath);
            }
            // The view is updated after the bitmap is saved.
            m_activeView.Update();
        }


        /// <summary>
        /// Ends a recording started by Record and sets the buttons the same way
        /// trackBar1_ValueChanged does for the current slider position. It then prompts for the AVI
        /// file name.
        /// </summary>
        private void StopRecording()
        {
            timer1.Enabled = false;
            m_isRecording = false;
            trackBar1.Enabled = true;
            // At an end of the range with loop off, only the buttons that lead away from that end
            // are enabled. Anywhere else, all buttons are enabled.
            if (trackBar1.Value == trackBar1.Minimum && m_loopPressed == false)
            {
                DisablePlayBButton();
                DisableStepBButton();
                DisablePlayBBButton();
                EnablePlayButton();
                EnableStepFButton();
                EnablePlayFFButton();
                EnableRecordButton();
            }
            else if (trackBar1.Value == trackBar1.Maximum && m_loopPressed == false)
            {
                DisablePlayButton();
                DisableStepFButton();
                DisablePlayFFButton();
                EnablePlayBButton();
                EnableStepBButton();
                EnablePlayBBButton();
                EnableRecordButton();
            }
            else
            {
                EnableAllButtons();
            }
            ShowAVISaveDialog();
        }


        /// <summary>
        /// Asks for an AVI path, owned by the Inventor main window, and encodes the captured
        /// bitmaps into it. Nothing is written if the user cancels or no bitmap was captured.
        /// </summary>
        private void ShowAVISaveDialog()
        {
            
            lblStatus.Text = "Frame:" + (trackBar1.Value + 1).ToString() + "/" + aNoOfFrames.ToString();

            saveFileDialog1.Filter = "AVI files (*.avi)|*.avi";
            IWin32Window winWrapper = new WindowsWrapperForForm((IntPtr)InventorButton.InventorApplication.MainFrameHWND);
            if(saveFileDialog1.ShowDialog(winWrapper) == DialogResult.OK && m_bmpFileNamesList.Count>0)
            {
                m_aviFileName = saveFileDialog1.FileName;
                System.Drawing.Bitmap aBitmap = null;
                AviManager manager = null;
                try
                {
                    Avi.AVICOMPRESSOPTIONS_CLASS options = new Avi.AVICOMPRESSOPTIONS_CLASS();
                    options.fccType = (uint)Avi.mmioStringToFOURCC("vids", 0);
                    // First attempt uses the codec named MSVC. If any step throws, the catch below
                    // repeats the whole encode with CVID.
                    options.fccHandler = (uint)Avi.mmioStringToFOURCC("MSVC", 0);
                    options.dwKeyFrameEvery = 0;
                    options.dwQuality = 10000;   //0-10000
                    options.dwFlags = 0;
                    options.dwBytesPerSecond = 0;
                    options.lpFormat = new IntPtr(0);
                    options.cbFormat = 0;
                    options.lpParms = new IntPtr(0);
                    options.cbParms = 0;
                    options.dwInterleaveEvery = 0;
                    Avi.AVICOMPRESSOPTIONS opts = options.ToStruct();


                    // The first bitmap sets the stream's frame format, and the stream is created
                    // at 25 frames per second.
                    aBitmap = (System.Drawing.Bitmap)Image.FromFile(m_bmpFileNamesList[0]);
                    manager = new AviManager(m_aviFileName, false);

                    VideoStream aviStream = manager.AddVideoStream(opts, 25.0, aBitmap);
                    // Each bitmap is disposed as soon as it is added, which releases the file that
                    // Image.FromFile keeps open.
                    aBitmap.Dispose();
                    for (int j = 1; j < m_bmpFileNamesList.Count; j++)
                    {
                        aBitmap = (System.Drawing.Bitmap)Image.FromFile(m_bmpFileNamesList[j]);
                        aviStream.AddFrame(aBitmap);
                        aBitmap.Dispose();
                    }

                    // Closing the manager finishes the AVI file.
                    manager.Close();
                }
                catch
                {
                    // The failed attempt's bitmap and file are released first, so the same file
                    // can be written again.
                    if (aBitmap != null) aBitmap.Dispose();
                    if (manager != null) manager.Close();
                    manager = null;
                    try
                    {
                        Avi.AVICOMPRESSOPTIONS_CLASS options = new Avi.AVICOMPRESSOPTIONS_CLASS();
                        options.fccType = (uint)Avi.mmioStringToFOURCC("vids", 0);
                        // Second attempt: the same settings and frame sequence, with the CVID
                        // codec.
                        options.fccHandler = (uint)Avi.mmioStringToFOURCC("CVID", 0);
                        options.dwKeyFrameEvery = 0;
                        options.dwQuality = 10000;   //0-10000
                        options.dwFlags = 0;
                        options.dwBytesPerSecond = 0;
                        options.lpFormat = new IntPtr(0);
                        options.cbFormat = 0;
                        options.lpParms = new IntPtr(0);
                        options.cbParms = 0;
                        options.dwInterleaveEvery = 0;
                        Avi.AVICOMPRESSOPTIONS opts = options.ToStruct();


                        aBitmap = (System.Drawing.Bitmap)Image.FromFile(m_bmpFileNamesList[0]);
                        manager = new AviManager(m_aviFileName, false);

                        VideoStream aviStream = manager.AddVideoStream(opts, 25.0, aBitmap);
                        aBitmap.Dispose();
                        for (int j = 1; j < m_bmpFileNamesList.Count; j++)
                        {
                            aBitmap = (System.Drawing.Bitmap)Image.FromFile(m_bmpFileNamesList[j]);
                            aviStream.AddFrame(aBitmap);
                            aBitmap.Dispose();
                        }

                        manager.Close();
                    }
                    catch 
                    {
                        if (aBitmap != null) aBitmap.Dispose();
                        if (manager != null) manager.Close();
                        // Both codecs failed. The user is told to install one of them, and the
                        // method returns without the completion message.
                        MessageBox.Show(InventorButton.WindowsWrapperForForm, "Recording Error!! Please install Microsoft Video 1 (MSVC) or Cinepak (CVID) Codec \n for successfull Recording", "IN-Motion", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                // Reached only when one of the two encode attempts completed.
                MessageBox.Show(InventorButton.WindowsWrapperForForm, "Recording Complete", "IN-Motion", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
        }



        /// <summary>
        /// Starts a recording unless one is already running. Frames are captured by
        /// DisplayCurrentFrame as the timer plays.
        /// </summary>
        private void cmdRecord_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_isRecording == false)
                {
                    // At Minimum the recording plays forward and at Maximum it plays backward. At
                    // any other position it keeps the last direction used.
                    if (trackBar1.Value == trackBar1.Minimum)
                    {
                        m_playForward = true;

                    }
                    else if(trackBar1.Value == trackBar1.Maximum)
                    {
                        m_playForward = false;

                    }
                    m_isRecording = true;
                    // The slider is locked so that dragging it cannot add frames out of order.
                    trackBar1.Enabled = false;
                    lblStatus.Text = "  Recording";
                    // Blocks the UI thread for one second before recording begins.
                    Thread.Sleep(1000);

                    m_motionSessionClass.DeleteTraceObjects();
                    m_bmpSaveDirectory = InventorButton.GetAVIDir();
                    // Each recording gets its own folder, named by the current DateTime tick
                    // count, so bitmap names from earlier recordings do not clash.
                    m_recordingDirectory = m_bmpSaveDirectory + "\\" + DateTime.Now.Ticks.ToString();
                    Directory.CreateDirectory(m_recordingDirectory);
                    m_bmpFileNamesList = new List<string>();

                    // Only Stop stays usable while recording.
                    DisableAllButtons();
                    EnableStopButton();
                    if (timer1.Enabled == false)
                    {
                        timer1.Enabled = true;
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
            }
        }


        /// <summary>
        /// Stops playback, restores the suppressed constraints and ends the transaction. Any
        /// failure is swallowed so the form still closes.
        /// </summary>
        private void PlaybackDeckCmdDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
            timer1.Enabled = false;
            try
            {
                m_motionSessionClass.DeSuppressInventorConstraints();
                EndSimulationTransaction();
            }
            catch
            {
            }
            }
            catch
            { }

        }

        /// <summary>
        /// Stops playback and advances one frame. The index changes before the frame is shown,
        /// which is the opposite order to PlayForward. Once off Minimum, the backward buttons
        /// become usable; reaching Maximum turns the forward ones off through
        /// trackBar1_ValueChanged.
        /// </summary>
        private void cmdStepF_Click(object sender, System.EventArgs e)
        {
            if (timer1.Enabled == true)
            {
                timer1.Enabled = false;
            }
            if (trackBar1.Value < trackBar1.Maximum)
            {
                trackBar1.Value += 1;
                DisplayCurrentFrame();
                EnablePlayBButton();
                EnableStepBButton();
                EnablePlayBBButton();
            }

        }

        /// <summary>
        /// Mirror of cmdStepF_Click: steps back one frame and re-enables the forward buttons.
        /// </summary>
        private void cmdStepB_Click(object sender, System.EventArgs e)
        {
            if (timer1.Enabled == true)
            {
                timer1.Enabled = false;
            }
            if (trackBar1.Value > trackBar1.Minimum)
            {
                trackBar1.Value -= 1;
                DisplayCurrentFrame();
                EnablePlayButton();
                EnableStepFButton();
                EnablePlayFFButton();
            }

        }

        /// <summary>
        /// Stops playback and jumps to the last frame. The button states for that end come from
        /// trackBar1_ValueChanged when loop is off.
        /// </summary>
        private void cmdPlayFF_Click(object sender, System.EventArgs e)
        {
            if (timer1.Enabled == true)
            {
                timer1.Enabled = false;
            }
            trackBar1.Value = trackBar1.Maximum;
            DisplayCurrentFrame();


        }

        /// <summary>
        /// Stops playback and jumps to the first frame. Button states follow through
        /// trackBar1_ValueChanged.
        /// </summary>
        private void cmdPlayBB_Click(object sender, System.EventArgs e)
        {
            if (timer1.Enabled == true)
            {
                timer1.Enabled = false;
            }
            trackBar1.Value = trackBar1.Minimum;
            DisplayCurrentFrame();


        }

        /// <summary>
        /// A user drag stops any running playback, enables every button and shows the frame under
        /// the slider.
        /// </summary>
        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            if (timer1.Enabled == true)
            {
                timer1.Enabled = false;
                EnableAllButtons();
            }
            DisplayCurrentFrame();
        }


        #endregion

        #region Button On/Enable & Off/Disable Methods


        /// <summary>
        /// Enable and Disable helpers pair each button's enabled state with a matching icon from
        /// the icon library, so the image always reflects whether the button can be clicked.
        /// </summary>
        private void EnableAllButtons()
        {
            EnablePlayButton();
            EnableStepFButton();
            EnablePlayFFButton();
            EnablePlayBButton();
            EnableStepBButton();
            EnablePlayBBButton();
            EnableStopButton();
            EnableRecordButton();
        }

        private void DisableAllButtons()
        {
            DisablePlayButton();
            DisablePlayBButton();
            DisableStepFButton();
            DisableStepBButton();
            DisablePlayFFButton();
            DisablePlayBBButton();
            DisableRecordButton();
            DisableStopButton();
        }

        private void EnablePlayButton()
        {
            cmdPlay.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.playF.bmp");
            cmdPlay.Enabled = true;
        }

        private void DisablePlayButton()
        {
            cmdPlay.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.playFdisabled.bmp");
            cmdPlay.Enabled = false;
        }

        private void EnablePlayBButton()
        {
            cmdPlayB.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.playB.bmp");
            cmdPlayB.Enabled = true;
        }

        private void DisablePlayBButton()
        {
            cmdPlayB.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.playBdisabled.bmp");
            cmdPlayB.Enabled = false;

        }

        private void EnableStepFButton()
        {
            cmdStepF.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.stepF.bmp");
            cmdStepF.Enabled = true;

        }

        private void DisableStepFButton()
        {
            cmdStepF.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.stepFdisabled.bmp");
            cmdStepF.Enabled = false;

        }

        private void EnableStepBButton()
        {
            cmdStepB.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.stepB.bmp");
            cmdStepB.Enabled = true;
        }

        private void DisableStepBButton()
        {
            cmdStepB.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.stepBdisabled.bmp");
            cmdStepB.Enabled = false;
        }

        private void EnablePlayFFButton()
        {
            cmdPlayFF.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.playFF.bmp");
            cmdPlayFF.Enabled = true;
        }

        private void DisablePlayFFButton()
        {
            cmdPlayFF.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.playFFdisabled.bmp");
            cmdPlayFF.Enabled = false;
        }

        private void EnablePlayBBButton()
        {
            cmdPlayBB.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.playBB.bmp");
            cmdPlayBB.Enabled = true;
        }

        private void DisablePlayBBButton()
        {
            cmdPlayBB.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.playBBdisabled.bmp");
            cmdPlayBB.Enabled = false;
        }

        private void EnableStopButton()
        {
            cmdStop.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.stop.bmp");
            cmdStop.Enabled = true;
        }

        private void DisableStopButton()
        {
            cmdStop.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.stopdisabled.bmp");
            cmdStop.Enabled = false;
        }

        private void EnableRecordButton()
        {
            cmdRecord.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.record.bmp");
            cmdRecord.Enabled = true;
        }

        private void DisableRecordButton()
        {
            cmdRecord.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.recordDisabled.bmp");
            cmdRecord.Enabled = false;
        }

        /// <summary>
        /// Press/UnPress only change the icon; the toggle state is kept in m_playbackSettingsPressed and
        /// m_loopPressed.
        /// </summary>
        private void UnPressPlaybackSettingsButton()
        {
            cmdPlaybackSettings.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.settings2.bmp");
        }

        private void PressPlaybackSettingsButton()
        {
            cmdPlaybackSettings.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.settings2disabled.bmp");
        }

        private void UnPressLoopButton()
        {
            cmdLoop.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.loop.bmp");
        }

        private void PressLoopButton()
        {
            cmdLoop.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.loopPressed.bmp");
        }



        /// <summary>
        /// Runs on every change of the slider value, whether it comes from the timer, the step
        /// buttons or a drag.
        /// </summary>
        private void trackBar1_ValueChanged(object sender, EventArgs e)
        {

            if (m_isRecording == true)
            {
                // While recording with loop off, reaching either end records that end frame, then
                // stops recording and offers to save. With loop on, only Stop ends a recording.
                if (trackBar1.Value == trackBar1.Minimum && m_loopPressed == false)
                {
                    // The end frame is captured before recording is switched off, so it is the
                    // last bitmap in the AVI.
                    DisplayCurrentFrame();
                    m_isRecording = false;
                    trackBar1.Enabled = true;
                    DisablePlayBButton();
                    DisableStepBButton();
                    DisablePlayBBButton();
                    EnablePlayButton();
                    EnableStepFButton();
                    EnablePlayFFButton();
                    EnableRecordButton();
                    ShowAVISaveDialog();
                }
                else if (trackBar1.Value == trackBar1.Maximum && m_loopPressed == false)
                {
                    DisplayCurrentFrame();
                    m_isRecording = false;
                    trackBar1.Enabled = true;
                    DisablePlayButton();
                    DisableStepFButton();
                    DisablePlayFFButton();
                    EnablePlayBButton();
                    EnableStepBButton();
                    EnablePlayBBButton();
                    EnableRecordButton();
                    ShowAVISaveDialog();
                }
            }
            else
            {
                // Record is disabled while the timer is playing and is re-enabled once it has
                // stopped.
                if (timer1.Enabled == true)
                {
                    if (cmdRecord.Enabled == true)
                    {
                        DisableRecordButton();
                    }
                }
                else if (cmdRecord.Enabled == false)
                {
                    EnableRecordButton();
                }

                // With loop off, Minimum allows only forward moves and Maximum allows only
                // backward moves. With loop on, the buttons are left as they are.
                if (trackBar1.Value == trackBar1.Minimum && m_loopPressed == false)
                {
                    DisablePlayBButton();
                    DisableStepBButton();
                    DisablePlayBBButton();
                    EnablePlayButton();
                    EnableStepFButton();
                    EnablePlayFFButton();
                    EnableRecordButton();
                }
                else if (trackBar1.Value == trackBar1.Maximum && m_loopPressed == false)
                {
                    DisablePlayButton();
                    DisableStepFButton();
                    DisablePlayFFButton();
                    EnablePlayBButton();
                    EnableStepBButton();
                    EnablePlayBBButton();
                    EnableRecordButton();
                }

                // One-based frame counter. For example, index 0 of 50 frames shows "1/50".
                lblStatus.Text = (trackBar1.Value + 1).ToString() + "/" + aNoOfFrames.ToString();
            }
        }

        /// <summary>
        /// Returns a new bitmap at half size, with each dimension halved by integer division. For
        /// example, 801 by 600 becomes 400 by 300. The input bitmap is left as it is.
        /// </summary>
        private Bitmap ResizeBitmapByHalf(Bitmap _bitmap)
        {
            int width = _bitmap.Width / 2;
            int height = _bitmap.Height / 2;
            Bitmap newbmp = new Bitmap(width, height);

            using (Graphics graph = Graphics.FromImage(newbmp))
            {
                graph.DrawImage(_bitmap, 0, 0, width, height);
            }
            return newbmp;
        }

        /// <summary>
        /// Toggles the form height. At 170 the Playback Speed group, placed at y 159 of the client
        /// area, falls out of view; at 300 it and the note below it are shown.
        /// </summary>
        private void cmdPlaybackSettings_Click(object sender, EventArgs e)
        {
            if (m_playbackSettingsPressed == false)
            {
                m_playbackSettingsPressed = true;
                PressPlaybackSettingsButton();
                this.Height = 300;
            }
            else
            {
                m_playbackSettingsPressed = false;
                UnPressPlaybackSettingsButton();
                this.Height = 170;
            }
        }

        /// <summary>
        /// Toggles loop mode. Only the flag changes what playback and recording do; the icon shows
        /// its state.
        /// </summary>
        private void cmdLoop_Click(object sender, System.EventArgs e)
        {
            if (m_loopPressed == false)
            {
                m_loopPressed = true;
                PressLoopButton();
            }
            else
            {
                m_loopPressed = false;
                UnPressLoopButton();
            }
        }

        /// <summary>
        /// Maps speed positions 0 to 4 to tick intervals of 500, 400, 300, 200 and 100
        /// milliseconds.
        /// </summary>
        private void trackBarPlaybackSpeed_Scroll(object sender, System.EventArgs e)
        {
            timer1.Interval = (5 - trackBarPlaybackSpeed.Value) * 100;
        }

        #endregion


        /// <summary>
        /// With KeyPreview on, the form gets Ctrl+Q before any focused control. This stops playback
        /// even when fast ticks make the buttons hard to click.
        /// </summary>
        private void PlaybackDeckCmdDlg_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.Control & e.KeyCode == Keys.Q)
            {
                timer1.Enabled = false;
                EnableAllButtons();
                // StopRecording runs after EnableAllButtons, so its end-of-range button states
                // win, and it then shows the save prompt.
                if (m_isRecording == true)
                {
                    StopRecording();
                }
                e.Handled = true;
            }

        }

    }
}
