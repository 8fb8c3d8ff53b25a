/*
 * Runs one dialog with two decks over a shared motion session: a simulator deck that runs the
 * solver and collects frames, and a playback deck that replays those frames onto the assembly. A
 * simulation starts in cmdSimulate_Click and runs in a BackgroundWorker. Its DoWork polls the
 * solver and appends frames to the session's frame list, while progress and completion are handled
 * back on the UI thread. Playback is driven by a Windows Forms timer: each tick steps
 * m_playbackFrameIndex and calls DisplayCurrentFrame, which moves the occurrences, refreshes
 * traces and, while recording, saves one bitmap per frame for the AVI written when recording
 * stops. The constructor opens an Inventor transaction and suppresses constraints, and FormClosing
 * restores the constraints, ends the transaction and writes the frame list back to the session.
 */
using System;
using System.IO;
using Inventor;

namespace INMotion2010Project
{
    public partial class ShowSimulationAndPlaybackDeckCmdDlg : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs the solver off the UI thread. It is created and wired in
        /// InitializeSimulationBackgroundWorker, started by cmdSimulate_Click, and asked to stop by
        /// cmdStopSimulation_Click and FormClosing.
        /// </summary>
        private System.ComponentModel.BackgroundWorker m_simulationBackgroundWorker;
        /// <summary>
        /// Wired only by InitializePlaybackBackgroundWorker; the play buttons in this dialog drive
        /// playback through m_playbackTimer instead.
        /// </summary>
        private System.ComponentModel.BackgroundWorker m_playbackBackgroundWorker;
        /// <summary>
        /// Shared session holding the occurrences, settings, input configurations and frame list.
        /// Values written to it here, such as the playback speed and the frame list, are what the
        /// constructor reads when the dialog is built.
        /// </summary>
        private MotionSessionClass m_motionSessionClass;
        /// <summary>
        /// Transient geometry object taken from the session; DisplayCurrentFrame uses it to create
        /// the matrix and axis vectors it applies to occurrences.
        /// </summary>
        private TransientGeometry m_OTG;

        //Form Global Variables

        private INMotion2010.INMotion2010Class aCADSMClass;
        /// <summary>
        /// aAssembly and aCADSMClass above are assigned only in cmdSimulate_Click, so DoWork,
        /// RunWorkerCompleted and FormClosing can use them directly. Both stay null until a run has
        /// been prepared.
        /// </summary>
        private INMotion2010.CSMAssembly aAssembly;

        /// <summary>
        /// Frame count shared by both decks. DoWork sets it from the settings, but ShowPlaybackDeck
        /// overwrites it with the number of stored frames, and every playback bound (last index =
        /// aNoOfFrames - 1) uses that value. As a short it holds at most 32767.
        /// </summary>
        private short aNoOfFrames;

        /// <summary>
        /// Taken once in the constructor. DisplayCurrentFrame walks occurrences by index up to this
        /// count, which requires each frame to hold one entry per occurrence in the same order.
        /// </summary>
        private int m_occurrencesNo;

        /// <summary>
        /// Same list object the session holds, re-read after each clear. DoWork appends to it from
        /// the worker thread and playback indexes into it, so index k holds solver frame k+1.
        /// </summary>
        private System.Collections.Generic.List<SimulationFrameClass> m_simulationFrameClassList;

        /// <summary>
        /// Inventor view captured at construction. DisplayCurrentFrame redraws it and, while
        /// recording, saves it as bitmaps at its current width and height.
        /// </summary>
        private Inventor.View m_activeView;

        /// <summary>
        /// Whether the transcript area is shown. It starts true so the simulator deck opens wide,
        /// and ScrollDownTranscript only scrolls while it is true.
        /// </summary>
        private bool m_showTranscript = true;
        /// <summary>
        /// Whether the playback speed group is shown; toggled by cmdPlaybackSettings_Click and
        /// reapplied when the playback deck is shown.
        /// </summary>
        private bool m_showPlaybackSettings = false;

        /// <summary>
        /// Set only in the constructor, from the stored frame count; it chooses which deck opens
        /// first.
        /// </summary>
        private bool m_hasSimulationData = false;

        // simulation data

        private TransactionManager m_transactionManager;
        /// <summary>
        /// Transaction opened in the constructor and spanning the dialog's life. It is null once
        /// ended, which lets EndSimulationTransaction be called more than once.
        /// </summary>
        private Transaction m_transaction;

        // playback data

        private int m_playbackFrameIndex;
        /// <summary>
        /// While true, each displayed frame is saved as a bitmap; StopRecording clears it before
        /// opening the save dialog.
        /// </summary>
        private bool m_isRecording = false;
        /// <summary>
        /// Direction used by each timer tick; set by the play buttons and by StartRecording.
        /// </summary>
        private bool m_playForward = true;
        /// <summary>
        /// When true, reaching either end wraps to the other end instead of stopping the timer.
        /// </summary>
        private bool m_playLoop = false;

        /// <summary>
        /// Time of the last displayed frame, rounded to 4 decimals. UpdateUI shows it, so before
        /// any frame is displayed it still holds its previous value (0 at first).
        /// </summary>
        private double m_presentTime;
        /// <summary>
        /// Drives timed playback and recording on the UI thread. Its Interval is set in
        /// UpdatePlaybackSpeedTrackbar, and Enabled is read throughout as "playback is running".
        /// </summary>
        private System.Windows.Forms.Timer m_playbackTimer;
        private double m_timeEnd;

        /// <summary>
        /// Base folder returned by InventorButton.GetAVIDir; each recording gets its own subfolder
        /// under it.
        /// </summary>
        private string m_bmpSaveDirectory;

        /// <summary>
        /// Folder for the current recording, named from DateTime.Now.Ticks so that separate
        /// recordings do not share a folder.
        /// </summary>
        private string m_recordingDirectory;

        /// <summary>
        /// Bitmap paths in save order. Their count also names the next file, so list order is the
        /// frame order of the AVI.
        /// </summary>
        private System.Collections.Generic.List<string> m_bmpFileNamesList;

        /// <summary>
        /// Path chosen in the save dialog; the AVI is written to it.
        /// </summary>
        private string m_aviFileName;
        
        // Constructor
        public ShowSimulationAndPlaybackDeckCmdDlg()
        {
            // Controls must exist before anything below sets their values or images.
            InitializeComponent();

            // Everything the dialog works on comes from this one session object.
            m_motionSessionClass = InventorButton.GetMotionSessionClass();
            
            m_OTG = m_motionSessionClass.OTG;

            // Counted once here; DisplayCurrentFrame uses this number, not the list's live count.
            m_occurrencesNo = m_motionSessionClass.OccurrenceClassList.Count;

            // Holds the session's list itself, so frames already in the session are available for
            // playback right away.
            m_simulationFrameClassList = m_motionSessionClass.SimulationFrameClassList;

            // View captured once; redraws and recordings use this view for the dialog's whole
            // life.
            m_activeView = InventorButton.InventorApplication.ActiveView;

            // A single stored frame is enough to open on the playback deck.
            if (m_simulationFrameClassList.Count > 0)
            {
                m_hasSimulationData = true;
            }

            // background worker

            InitializeSimulationBackgroundWorker();

            // playback timer

            m_playbackTimer = new System.Windows.Forms.Timer();
            // The timer is created before the speed trackbar and deck setup below, because both
            // call into it (Interval, Stop).
            m_playbackTimer.Tick += new System.EventHandler(this.m_playbackTimer_Tick);

            // The stored speed must lie within the trackbar's 0 to 4 range, or this setter throws.
            // Setting Value in code does not raise Scroll, so the timer interval is applied by the
            // explicit call on the next line.
            trackBarPlaybackSpeed.Value = m_motionSessionClass.PlaybackSpeed;
            UpdatePlaybackSpeedTrackbar();

            // Update UI

            EnableSimulateCheckButton(true);
            // Both deck toggles start enabled; the deck shown next then disables its own toggle.
            EnablePlaybackCheckButton(true);
            
            // With frames, the dialog opens on the playback deck; without them, it opens on the
            // simulator deck and playback stays off.
            if (m_hasSimulationData)
            {
                // sim and playback
                ShowPlaybackDeck();
            }
            else
            {
                // only sim
                ShowSimulationDeck();
                // ShowSimulationDeck re-enables chkPlayback, so it is turned off again here when
                // there are no frames to play.
                EnablePlaybackCheckButton(false);
            }

            // !!! start simulation transaction
            m_transactionManager = InventorButton.InventorApplication.TransactionManager;

             // Opened after the UI is set up and kept open until FormClosing ends it, so changes
             // made while the dialog is open fall inside this one transaction.
             StartSimulationTransaction();

            // suppress

            m_motionSessionClass.SuppressInventorConstraints();
        }

        // Simulation Deck

        private void ShowSimulationDeck()
        {
            // The current deck's own toggle is disabled and the other one enabled, so the user can
            // switch back.
            chkSimulation.Enabled = false;
            chkPlayback.Enabled = true;

            // playback stuff
            m_playbackTimer.Stop();
            // Unchecking lets the playback toggle raise CheckedChanged again when it is next
            // pressed; its handler ignores the unchecked state.
            chkPlayback.Checked = false;

            // panels

            panelPlayback.Visible = false;
            panelSimulation.Visible = true;

            // Transcript width follows m_showTranscript, so a transcript the user hid stays hidden
            // across deck switches.
            if (m_showTranscript)
            {
                ShowTranscript();
                PressShowTranscriptButton();
            }

            // The speed group belongs to the playback deck, so the form is cut back to the shorter
            // height.
            HidePlaybackSettings();

            this.Text = " IN-Motion Simulation Deck";

            // UI updates
            txtSimulationStartTime.Text = m_motionSessionClass.SimulationSettings.TimeStart.ToString();
            // Setting each Text raises that box's TextChanged handler, which validates the text
            // and writes the parsed value back into the session settings.
            txtSimulationEndTime.Text = m_motionSessionClass.SimulationSettings.TimeEnd.ToString();
            txtFrameInterval.Text = m_motionSessionClass.SimulationSettings.FrameInterval.ToString();
            txtErrorTolerance.Text = m_motionSessionClass.SimulationSettings.ErrorTolerance.ToString();

            EnableSimulateButton();
            // Stop Simulation has nothing to stop until cmdSimulate_Click starts the worker.
            DisableStopSimulationButton();

            // Previous and Next follow the session's current input configuration index.
            UpdateInputStateButtons();
        }

        //========= Simulation BackgroundWorker ========

        private void InitializeSimulationBackgroundWorker()
        {
            // Created on the UI thread, so ProgressChanged and RunWorkerCompleted are raised back
            // on that thread and may touch controls.
            m_simulationBackgroundWorker = new System.ComponentModel.BackgroundWorker();

            // Required for the ReportProgress calls in DoWork; without it ReportProgress throws
            // InvalidOperationException.
            m_simulationBackgroundWorker.WorkerReportsProgress = true;
            // Required for the CancelAsync calls from the Stop button and from FormClosing;
            // without it CancelAsync throws InvalidOperationException.
            m_simulationBackgroundWorker.WorkerSupportsCancellation = true;
            m_simulationBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(simulationBackgroundWorker_DoWork);
            m_simulationBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(simulationBackgroundWorker_RunWorkerCompleted);
            m_simulationBackgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(simulationBackgroundWorker_ProgressChanged);
        }


        // Simulate

        private void cmdSimulate_Click(object sender, System.EventArgs e)
        {
            // Disabling Buttons during simulation

            DisableSimulateButton();
            // With Simulate already disabled, a second click cannot call RunWorkerAsync on a busy
            // worker, which would throw InvalidOperationException. Playback is locked out while
            // the frame list is rebuilt.
            EnableStopSimulationButton();
            EnablePlaybackCheckButton(false);

            // Adding Motion.

            try
            {
                // A failure while preparing the solver is shown and no run starts, so no earlier
                // or half-built solver is run.
                m_motionSessionClass.AddCurrentInputAssemblyConfiguration();
                m_motionSessionClass.InitializeCADSMClass();
            }
            catch (Exception aErr)
            {
                // The catch returns the three buttons to their idle state before leaving.
                System.Windows.Forms.MessageBox.Show(aErr.Message, "IN-Motion", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                EnableSimulateButton();
                DisableStopSimulationButton();
                EnablePlaybackCheckButton(true);
                return;
            }

            // Copied into fields because DoWork, RunWorkerCompleted and FormClosing use them
            // without going back through the session.
            aCADSMClass = m_motionSessionClass.CADSMClass;
            aAssembly = m_motionSessionClass.CADSMAssembly;

            // Old frames are discarded before the run, so playback only ever sees frames from one
            // run.
            m_motionSessionClass.ClearSimulationFrameClassList();

            // Re-read after clearing, so the worker appends to the list the session now holds.
            m_simulationFrameClassList = m_motionSessionClass.SimulationFrameClassList;

            richTextTranscript.Text = "";

            // will call simulationBackgroundWorker_DoWork
            
            m_simulationBackgroundWorker.RunWorkerAsync();
        }

        // Simulate (simulationBackgroundWorker_DoWork)

        private void simulationBackgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs on a pool thread. Any exception is caught and shown here, so RunWorkerCompleted
            // then sees no Error and no cancel and takes its normal branch.
            try
            {

                // Start Dynamics
                aCADSMClass.StartDynamic();

                double aTimeStart = m_motionSessionClass.SimulationSettings.TimeStart;
                double aTimeEnd = m_motionSessionClass.SimulationSettings.TimeEnd;
                double aTimeStep = m_motionSessionClass.SimulationSettings.FrameInterval;

                // Calculating number of Frames
                double aDuration = aTimeEnd - aTimeStart;
                // Example: start 0, end 1, interval 0.25 gives 1 / 0.25 + 1 = 5 frames, counting
                // both ends. The loop below does not stop at this count but at the solver's last
                // frame, and ShowPlaybackDeck later replaces the value with the stored count.
                aNoOfFrames = (short)(aDuration / aTimeStep + 1);

                string aMssg = aCADSMClass.Messages();

                // Progress 0 carries the solver's opening messages; ProgressChanged reads only
                // UserState.
                m_simulationBackgroundWorker.ReportProgress(0, aMssg.Trim());

                bool aFrameCheck = true;
                // Solver frames are numbered from 1, so list index k ends up holding frame k+1.
                short aFrameNumber = 1;
                double aTime;

                // Wait in milliseconds between polls while the solver is running but the next
                // frame is not ready yet.
                int aDelay = 100;

                // Each pass has three outcomes: the next frame is ready and is stored, the solver
                // is still working and the thread sleeps, or the solver has stopped without that
                // frame and the loop ends.
                while (aFrameCheck && !m_simulationBackgroundWorker.CancellationPending)
                {
                    if (aCADSMClass.CheckFrame(aFrameNumber) == true)
                    {
                        // Frame 1 falls on the start time. For example, with start 0 and interval
                        // 0.25, frame 3 gives 0 + 0.25 * 2 = 0.5.
                        aTime = aTimeStart + aTimeStep * (aFrameNumber - 1);

                        // define frame

                        SimulationFrameClass aSimulationFrameClass = new SimulationFrameClass(aFrameNumber, aTime);

                        // define occurrences

                        //  Calculate occurrence position and velocity by frame
                        double[] aPos4by4VelAccData;

                        // Occurrences are added in session list order; DisplayCurrentFrame depends
                        // on that when it pairs occurrence j with entry j.
                        foreach (OccurrenceClass anOccurrenceClass in m_motionSessionClass.OccurrenceClassList)
                        {
                            // The part's data for this frame comes back as one array, which the
                            // SimulationOccurrenceClass stores together with the occurrence index.
                            aPos4by4VelAccData = anOccurrenceClass.CADSMPart.Pos4by4VelAccData(aFrameNumber);

                            SimulationOccurrenceClass aSimulationOccurrenceClass = new SimulationOccurrenceClass(aPos4by4VelAccData, anOccurrenceClass.Index);
                            aSimulationFrameClass.AddOccurrenceToFrame(aSimulationOccurrenceClass);
                        }

                        // Appended from this worker thread to the list that playback later reads
                        // on the UI thread.
                        m_simulationFrameClassList.Add(aSimulationFrameClass);

                        // Advanced only when a frame was stored, so a frame that is not ready is
                        // polled again on the next pass.
                        aFrameNumber = (short)(aFrameNumber + 1);
                    }
                    else if (aCADSMClass.IsSimulating())
                    {
                        System.Threading.Thread.Sleep(aDelay);
                    }
                    else
                    {
                        aFrameCheck = false;
                    }

                    aMssg = aCADSMClass.Messages();
                    // Sent after every pass, sleeps included, so solver messages reach the
                    // transcript as they appear. The frame number goes in the percentage slot and
                    // is never read.
                    m_simulationBackgroundWorker.ReportProgress(aFrameNumber, aMssg);
                }

                // A stop request keeps the frames gathered so far in the list, and they remain
                // available to playback.
                if (m_simulationBackgroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    e.Result = "Done";
                }
            }
            catch (Exception aErr)
            {
                // Show Error

                System.Windows.Forms.MessageBox.Show(aErr.ToString());
            }
        }

        // Simulate (simulationBackgroundWorker_ProgressChanged)

        private void simulationBackgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Runs on the UI thread. Exceptions are swallowed, so a transcript problem cannot end
            // the run.
            try
            {
                string aMssg;

                // Once Stop has been pressed, messages still arriving are no longer appended.
                if (false == m_simulationBackgroundWorker.CancellationPending)
                {
                    aMssg = e.UserState.ToString();

                    // Empty messages are skipped, so passes that only waited add nothing to the
                    // transcript.
                    if (aMssg != "")
                    {
                        richTextTranscript.AppendText(aMssg);

                        // Scroll to last line.
                        ScrollDownTranscript();
                    }
                }
            }
            catch
            {
            }
        }

        // Simulate (simulationBackgroundWorker_RunWorkerCompleted)

        private void simulationBackgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after DoWork returns, whatever the outcome, and puts the
            // simulator deck back into its idle state.
            try
            {
                string aMssg = System.Environment.NewLine;

                // DoWork catches its own exceptions, so this branch is reached only if that catch
                // itself throws.
                if (e.Error != null)
                {
                    System.Windows.Forms.MessageBox.Show(e.Error.Message);
                }
                else if (e.Cancelled)
                {
                    richTextTranscript.AppendText(aMssg + "*****************************************" + aMssg + "Simulation Cancelled"  + aMssg);
                    ScrollDownTranscript();
                }
                else
                {
                    richTextTranscript.AppendText(aMssg);
                    // Scroll to last line.
                    ScrollDownTranscript();
                }

                DisableStopSimulationButton();

                // DebugASM has its own try, so a failure there does not skip suspending the solver
                // or re-enabling the buttons.
                try
                {
                    aAssembly.DebugASM();
                }
                catch
                {
                }

                // FormClosing also makes this call when it closes without a cancel already
                // pending.
                aCADSMClass.SuspendSimulation();

                EnableSimulateButton();
                // cmdSimulate_Click adds the current input configuration before each run, so the
                // Previous and Next buttons are refreshed here.
                UpdateInputStateButtons();
                // Playback is allowed again; chkPlayback_CheckedChanged still refuses if no frame
                // was stored.
                EnablePlaybackCheckButton(true);
            }
            catch
            {
            }
        }

        //=============================

        // Playback Deck

        private void ShowPlaybackDeck()
        {
            // Mirror of ShowSimulationDeck: this deck's toggle is disabled and the simulator's
            // toggle enabled.
            chkPlayback.Enabled = false;
            chkSimulation.Enabled = true;
            // Unchecked, so the simulator toggle raises CheckedChanged again on its next press.
            chkSimulation.Checked = false;
            // Both panels have the same location and size, so exactly one of them is visible at a
            // time.
            panelSimulation.Visible = false;

            // Show Panel

            panelPlayback.Visible = true;

            // Hide Transcript

            HideTranscript();

            // The speed group reappears only if the user had left it open.
            if (m_showPlaybackSettings)
            {
                ShowPlaybackSettings();
            }

            this.Text = " IN-Motion Playback Deck";

            // Frames

            aNoOfFrames = (short)(m_simulationFrameClassList.Count);

            // aNoOfFrames has just been set to the stored frame count, replacing the value DoWork
            // computed. Callers come here only with at least one frame, so for example 5 frames
            // give a bar from 0 to 4.
            trackBar1.Minimum = 0;
            trackBar1.Maximum = aNoOfFrames - 1;

            // Playback restarts at the first frame whenever this deck is shown, but the assembly
            // does not move until a frame is displayed.
            m_playbackFrameIndex = 0;

            UpdateUI();

            UnPressLoopButton();
            UnPressPlaybackSettingsButton();

            EnableStopButton();
        }

        // Playback


        //=== Timer ============

        // Timer Tick

        private void m_playbackTimer_Tick(System.Object sender, System.EventArgs e)
        {
            // If playback is via timer
            DoPlaybackWork();
        }

        // Do playback work

        private void DoPlaybackWork()
        {
            // Each tick moves one frame in the direction set by the last play or record command.
            if (m_playForward == true)
            {
                PlayForward();
            }
            else
            {
                PlayBackward();
            }
        }

        // Update UI

        private void UpdateUI()
        {
            // Status and Time

            lblStatus.Text = Convert.ToString(m_playbackFrameIndex + 1) + "/" + Convert.ToString(aNoOfFrames);

            // The frame label is 1-based, so index 0 of 5 frames reads "1/5". The time label pairs
            // the last displayed time with the current end-time setting.
            lblTime.Text = Convert.ToString(m_presentTime) + "/" + Convert.ToString(m_motionSessionClass.SimulationSettings.TimeEnd);
            
            // TrackBar

            trackBar1.Value = m_playbackFrameIndex;

            UpdatePlaybackButtons();
        }

        // Update playback buttons

        private void UpdatePlaybackButtons()
        {
            // While the timer runs, the buttons keep the states set when play started, so stepping
            // and seeking stay locked until playback stops.
            if (false == m_playbackTimer.Enabled)
            {
                EnablePlaybackButtonsAccordingToFrameIndex();
            }
        }

        // Play Forward

        private void PlayForward()
        {
            // Example with 5 frames: index 3 moves to 4 and is shown. At index 4, the loop setting
            // decides between wrapping to 0 and stopping.
            if (m_playbackFrameIndex < aNoOfFrames - 1)
            {
                m_playbackFrameIndex++;
                
                DisplayCurrentFrame();
            }
            else if (m_playbackFrameIndex == aNoOfFrames - 1)
            {
                if (m_playLoop)
                {
                    m_playbackFrameIndex = 0;
                    
                    DisplayCurrentFrame();
                }
                else
                {
                    // Stopping the timer first lets UpdatePlaybackButtons below actually recompute
                    // the buttons. Recording ends here, after the last frame has been saved, which
                    // opens the save dialog.
                    m_playbackTimer.Stop();
                    if (m_isRecording)
                    {
                        StopRecording();
                    }
                    UpdatePlaybackButtons();
                }
            }
        }

        // Play Backward

        private void PlayBackward()
        {
            // Mirror of PlayForward: at index 0, playback either wraps to aNoOfFrames - 1 or stops
            // the timer.
            if (m_playbackFrameIndex > 0)
            {
                m_playbackFrameIndex--;
               
                DisplayCurrentFrame();
            }
            else if (m_playbackFrameIndex == 0)
            {
                if (m_playLoop)
                {
                    m_playbackFrameIndex = aNoOfFrames - 1;
                    
                    DisplayCurrentFrame();
                }
                else
                {
                    // Same order as in PlayForward: timer off, recording closed, buttons
                    // recomputed.
                    m_playbackTimer.Stop();
                    if (m_isRecording)
                    {
                        StopRecording();
                    }
                    UpdatePlaybackButtons();
                }
            }
        }


        // Playback (BackgroundWorker)

        private void InitializePlaybackBackgroundWorker()
        {
            // Same wiring as the simulation worker, pointed at the playback DoWork,
            // ProgressChanged and RunWorkerCompleted handlers below.
            m_playbackBackgroundWorker = new System.ComponentModel.BackgroundWorker();

            m_playbackBackgroundWorker.WorkerReportsProgress = true;
            m_playbackBackgroundWorker.WorkerSupportsCancellation = true;
            m_playbackBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(m_playbackBackgroundWorker_DoWork);
            m_playbackBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(m_playbackBackgroundWorker_RunWorkerCompleted);
            m_playbackBackgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(m_playbackBackgroundWorker_ProgressChanged);
        }

        // Playback DoWork

        private void m_playbackBackgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            bool playTheMovie = true;

            aNoOfFrames = (short)(m_simulationFrameClassList.Count);

            while (playTheMovie && !m_simulationBackgroundWorker.CancellationPending)
            {
                if (m_playForward)
                {
                    // play forward
                    if (m_playbackFrameIndex < aNoOfFrames - 1)
                    {
                        m_playbackFrameIndex++;
                    }
                    else if (m_playbackFrameIndex == aNoOfFrames)
                    {
                        if (m_playLoop)
                        {
                            m_playbackFrameIndex = 0;
                        }
                        else
                        {
                            playTheMovie = false;
                        }
                    }
                }
                else if (false == m_playForward && m_playbackFrameIndex > 0)
                {
                    // play backward
                    if (m_playbackFrameIndex > 0)
                    {
                        m_playbackFrameIndex--;
                    }
                    else if (m_playbackFrameIndex == 0)
                    {
                        if (m_playLoop)
                        {
                            m_playbackFrameIndex = aNoOfFrames - 1;
                        }
                        else
                        {
                            playTheMovie = false;
                        }
                    }
                }

                if (playTheMovie)
                {
                    DisplayCurrentFrame();

                    // playback progress changed
                    m_playbackBackgroundWorker.ReportProgress(m_playbackFrameIndex);
                }
            }
            if (m_playbackBackgroundWorker.CancellationPending)
            {
                e.Cancel = true;
            }
            else
            {
                e.Result = "Done";
            }
        }

        // Playback Progress Changed

        private void m_playbackBackgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            lblStatus.Text = Convert.ToString(m_playbackFrameIndex) + "/" + Convert.ToString(aNoOfFrames);

            lblTime.Text = Convert.ToString(m_presentTime) + "/" + Convert.ToString(m_motionSessionClass.SimulationSettings.TimeEnd);
            
            trackBar1.Value = m_playbackFrameIndex;
        }

        // Playback Completed

        private void m_playbackBackgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("Playback Complete");
        }


        // Display Current Frame

        private void DisplayCurrentFrame()
        {
            // Applies frame m_playbackFrameIndex to the assembly. An index outside 0 to
            // aNoOfFrames - 1 does nothing, and any exception ends playback through
            // StopPlaybackDueToError.
            try
            {
                // Global Play Variables
                // m_playbackFrameIndex
                // m_playLoop
                // m_playForward

                if (m_playbackFrameIndex >= 0 && m_playbackFrameIndex < aNoOfFrames)
                {
                    SimulationFrameClass aSimulationFrameClass = m_simulationFrameClassList[m_playbackFrameIndex];

                    double[] aPos = new double[16];
                    OccurrenceClass anOccurrenceClass;

                    Inventor.ComponentOccurrence anOccurrence;
                    // One matrix is reused for every occurrence moved in this frame; each one
                    // refills it through PutMatrixData.
                    Inventor.Matrix aTransform = m_OTG.CreateMatrix();

                    for (short j = 0; j < m_occurrencesNo; j++)
                    {
                        anOccurrenceClass = m_motionSessionClass.OccurrenceClassList[j];
                        // Grounded occurrences are skipped unless they sit below the top level.
                        if (false == anOccurrenceClass.Grounded || anOccurrenceClass.Level != 0)
                        {
                            anOccurrence = anOccurrenceClass.Occurrence;

                            // Entry j belongs to occurrence j because DoWork stored the entries in
                            // session list order.
                            aPos = aSimulationFrameClass.SimulationOccurrenceClassList[j].PositionTransformArray;

                            Inventor.ComponentOccurrence aParentOccurrence = anOccurrence.ParentOccurrence;

                            // Only occurrences with no parent occurrence are given a
                            // transformation; ones inside a subassembly pass the test above but
                            // are not moved here.
                            if (aParentOccurrence == null)
                            {
                                // The 16 stored values fill the 4x4 matrix. Only the translation
                                // column is scaled next, and the rotation part is used as stored.
                                aTransform.PutMatrixData(ref aPos);
                                double aX = aTransform.Translation.X;
                                double aY = aTransform.Translation.Y;
                                double aZ = aTransform.Translation.Z;

                                // Example: a stored translation of (0.05, 0, 0.2) becomes (5, 0,
                                // 20).
                                aX *= 100;
                                aY *= 100;
                                aZ *= 100;

                                // Cells are addressed 1-based as (row, column), and rows 1 to 3 of
                                // column 4 hold the translation.
                                aTransform.set_Cell(1, 4, aX);
                                aTransform.set_Cell(2, 4, aY);
                                aTransform.set_Cell(3, 4, aZ);

                                try
                                {
                                    // Inventor can reject the matrix. The catch below then
                                    // rebuilds the rotation part and tries once more.
                                    anOccurrence.Transformation = aTransform;
                                }
                                catch (Exception)
                                {
                                    Inventor.Vector aXAxis, aYAxis, aZAxis;

                                    // Only the first two columns, the X and Y axes, are taken; Z
                                    // is rebuilt from them.
                                    aXAxis = m_OTG.CreateVector(aTransform.get_Cell(1, 1), aTransform.get_Cell(2, 1), aTransform.get_Cell(3, 1));
                                    aYAxis = m_OTG.CreateVector(aTransform.get_Cell(1, 2), aTransform.get_Cell(2, 2), aTransform.get_Cell(3, 2));

                                    aXAxis.Normalize();
                                    
                                    // X is normalized, Z = X × Y, then Y = Z × X, leaving three
                                    // unit axes at right angles while X keeps its direction.
                                    // Example: X (2,0,0) and Y (0.1,1,0) give X (1,0,0), Z (0,0,1)
                                    // and Y (0,1,0).
                                    aZAxis = aXAxis.CrossProduct(aYAxis);
                                    aZAxis.Normalize();

                                    aYAxis = aZAxis.CrossProduct(aXAxis);
                                    aYAxis.Normalize();

                                    // The rebuilt axes replace columns 1 to 3, and the scaled
                                    // translation in column 4 is kept.
                                    aTransform.set_Cell(1, 1, aXAxis.X);
                                    aTransform.set_Cell(2, 1, aXAxis.Y);
                                    aTransform.set_Cell(3, 1, aXAxis.Z);

                                    aTransform.set_Cell(1, 2, aYAxis.X);
                                    aTransform.set_Cell(2, 2, aYAxis.Y);
                                    aTransform.set_Cell(3, 2, aYAxis.Z);

                                    aTransform.set_Cell(1, 3, aZAxis.X);
                                    aTransform.set_Cell(2, 3, aZAxis.Y);
                                    aTransform.set_Cell(3, 3, aZAxis.Z);

                                    try
                                    {
                                        // A second rejection is ignored, and that occurrence keeps
                                        // its previous placement for this frame.
                                        anOccurrence.Transformation = aTransform;
                                        
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }

                    }
                    // Current Time 
                    m_presentTime = System.Math.Round(aSimulationFrameClass.PresentTime, 4);

                    // Line Strip Graphics

                    foreach (OccurrenceClass aTracedOccurrenceClass in m_motionSessionClass.OccurrenceClassList)
                    {
                        // Traces are updated after every occurrence has been placed, for each
                        // non-grounded occurrence whose marker has a trace object.
                        if (false == aTracedOccurrenceClass.Grounded)
                        {
                            foreach (MarkerClass aMarkerClass in aTracedOccurrenceClass.MarkerClassList)
                            {
                                if (aMarkerClass.TraceObjectClass != null)
                                {
                                    aMarkerClass.TraceObjectClass.UpdateLineStripGraphics(aNoOfFrames);
                                }
                            }
                        }
                    }

                    // Saving as Bitmap & Update

                    if (m_isRecording)
                    {
                        // Names run 0.bmp, 1.bmp, and so on from the list count, so file order
                        // matches save order.
                        string aFileName = m_recordingDirectory + "\\" + Convert.ToString(m_bmpFileNamesList.Count) + ".bmp";
                        // Saved at the view's current width and height; the AVI stream later takes
                        // its format from the first of these bitmaps.
                        m_activeView.SaveAsBitmap(aFileName, m_activeView.Width, m_activeView.Height);
                        m_bmpFileNamesList.Add(aFileName);
                    }

                    // Sleep(0) gives up the rest of this time slice to any other ready thread.
                    System.Threading.Thread.Sleep(0);

                    // Redraws the view so the new placements and traces appear before the labels
                    // change.
                    m_activeView.Update();

                    UpdateUI();
                }
            }
            catch (Exception)
            {
                StopPlaybackDueToError();
            }
        }

        // stop because of an error

        private void StopPlaybackDueToError()
        {
            // The timer stops first, so no tick can call DisplayCurrentFrame again while the
            // message box below is open.
            m_playbackTimer.Stop();

            int aCurrentInputStateIndex = m_motionSessionClass.InputAssemblyConfigurationIndex;

            // Steps the session back one input configuration and displays it, returning the
            // assembly to a stored input state; for example, index 2 becomes 1.
            m_motionSessionClass.InputAssemblyConfigurationIndex = aCurrentInputStateIndex - 1;

            m_motionSessionClass.DisplayInputAssemblyConfiguration();
            UpdateInputStateButtons();

            // The timer is already off, so the buttons follow the current frame index.
            EnablePlaybackButtonsAccordingToFrameIndex();

            System.Windows.Forms.MessageBox.Show(InventorButton.WindowsWrapperForForm, "Please check your Assembly. IN-Motion is not able to playback", "IN-Motion", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

            // Any recording in progress is closed, which opens the AVI save dialog.
            if (m_isRecording)
            {
                StopRecording();
            }
        }

        // Top Right Buttons Settings

        private void cmdShowTranscript_Click(object sender, System.EventArgs e)
        {
            // Flips the flag; the form width and the button's pressed image follow it.
            m_showTranscript = (m_showTranscript == true ? false : true);

            if (m_showTranscript)
            {
                ShowTranscript();
                PressShowTranscriptButton();
            }
            else
            {
                HideTranscript();
                UnPressShowTranscriptButton();
            }
        }
        
        // Playback Settings

        private void cmdPlaybackSettings_Click(object sender, System.EventArgs e)
        {
            // Flips the flag; only the form height changes, and the button image is left as it is.
            m_showPlaybackSettings = (m_showPlaybackSettings == true) ? false : true;
            
            if (m_showPlaybackSettings)
            {
                ShowPlaybackSettings();
            }
            else
            {
                HidePlaybackSettings();
            }
        }

        // Panels

        // Transcript

        private void ShowTranscript()
        {
            // The transcript starts at x = 200, so a width of 550 shows it and a width of 200 cuts
            // it off.
            this.Width = 550;
        }

        private void HideTranscript()
        {
            this.Width = 200;
        }

        // Playback Settings

        private void ShowPlaybackSettings()
        {
            // The speed group sits at y = 240 and is 74 high, so a height of 350 shows it and 265
            // leaves it out.
            this.Height = 350;
        }

        private void HidePlaybackSettings()
        {
            this.Height = 265;
        }

        //==========================
        // !!! Button Enable/Disable

        // Simulator Buttons

        private void EnableSimulateButton()
        {
            // Each enable and disable helper sets a matching icon together with Enabled, so the
            // button's look follows its state.
            cmdSimulate.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.simulation24.bmp");
            cmdSimulate.Enabled = true;
        }

        private void DisableSimulateButton()
        {
            cmdSimulate.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.simulation24disabled.bmp");
            cmdSimulate.Enabled = false;
        }

        /// <summary>
        /// Same result as the two helpers above, chosen by the flag; the TextChanged handlers use
        /// this form.
        /// </summary>
        private void EnableSimulateButton(bool _enable)
        {
            System.Drawing.Image anImage;
            if (_enable == true)
            {
                anImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.simulation24.bmp");
            }
            else
            {
                anImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.simulation24disabled.bmp");
            }

            cmdSimulate.BackgroundImage = anImage;
            cmdSimulate.Enabled = _enable;
        }


        private void EnableStopSimulationButton()
        {
            cmdStopSimulation.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.stop.bmp");
            cmdStopSimulation.Enabled = true;
        }

        private void DisableStopSimulationButton()
        {
            cmdStopSimulation.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.stopdisabled.bmp");
            cmdStopSimulation.Enabled = false;
        }

        private void UnPressShowTranscriptButton()
        {
            cmdShowTranscript.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.transcript.bmp");
        }

        private void PressShowTranscriptButton()
        {
            cmdShowTranscript.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.transcriptPressed.bmp");
        }

        // Simulation checkbutton

        private void EnableSimulateCheckButton(bool _enable)
        {
            // The deck toggles are check buttons that show their icon through Image rather than
            // BackgroundImage.
            System.Drawing.Image anImage;
            if (_enable == true)
            {
                anImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.simulation32.bmp");
            }
            else
            {
                anImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.simulation32disabled.bmp");
            }

            chkSimulation.Image = anImage;
            chkSimulation.Enabled = _enable;
        }

        private void EnablePlaybackCheckButton(bool _enable)
        {
            System.Drawing.Image anImage;
            if (_enable == true)
            {
                anImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.playF32.bmp");
            }
            else
            {
                anImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.playF32disabled.bmp");
            }

            chkPlayback.Image = anImage;
            chkPlayback.Enabled = _enable;
        }

        private void EnablePreviousInputStateButton()
        {
            cmdPreviousInputState.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.previousConfig24.bmp");
            cmdPreviousInputState.Enabled = true;
        }

        private void DisablePreviousInputStateButton()
        {
            cmdPreviousInputState.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.previousConfig24disabled.bmp");
            cmdPreviousInputState.Enabled = false;
        }

        private void EnableNextInputStateButton()
        {
            cmdNextInputState.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.nextConfig24.bmp");
            cmdNextInputState.Enabled = true;
        }

        private void DisableNextInputStateButton()
        {
            cmdNextInputState.BackgroundImage = INMotionIconsLibrary.Icons.GetBMPByResourceName("INMotionIconsLibrary.nextConfig24disabled.bmp");
            cmdNextInputState.Enabled = false;
        }


        // === utilities ====

        private void ScrollDownTranscript()
        {
            // Only scrolls while the transcript is shown; text is appended whether or not it is
            // visible.
            if (m_showTranscript)
            {
                richTextTranscript.ScrollToCaret();
            }
        }

        // simulation transaction

        private void StartSimulationTransaction()
        {
             // Named transaction on the active document; the dialog holds only this one, in
             // m_transaction.
             m_transaction = m_transactionManager.StartTransaction(InventorButton.InventorApplication.ActiveDocument, "IN-Motion Simulation");
        }

        private void EndSimulationTransaction()
        {
            // The null check and reset make a second call do nothing, and FormClosing can call
            // this twice.
            if (m_transaction != null)
            {
                m_transaction.End();
                m_transaction = null;
            }
        }

        private bool AllParametersAreValid()
        {
            bool allParametersAreValid = true;

            // Red text is the invalid marker set by the TextChanged handlers, and empty text also
            // counts as invalid, so all four boxes must be filled and must pass.
            if (txtSimulationStartTime.ForeColor == System.Drawing.Color.Red ||
                txtSimulationStartTime.Text == "" ||
                txtSimulationEndTime.ForeColor == System.Drawing.Color.Red ||
                txtSimulationEndTime.Text == "" ||
                txtFrameInterval.ForeColor == System.Drawing.Color.Red ||
                txtFrameInterval.Text == "" ||
                txtErrorTolerance.ForeColor == System.Drawing.Color.Red ||
                txtErrorTolerance.Text == "")
            {
                allParametersAreValid = false;
            }

            return allParametersAreValid;
        }

        // == Event handling ===

        private void chkSimulation_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only the checked state acts; the unchecking done by ShowPlaybackDeck also raises
            // this event and is ignored.
            if (chkSimulation.Checked)
            {
                ShowSimulationDeck();
            }
        }

        private void chkPlayback_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chkPlayback.Checked)
            {
                // With no stored frames there is nothing to play, so a message is shown and the
                // deck does not switch.
                if (m_simulationFrameClassList.Count > 0)
                {
                    ShowPlaybackDeck();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("No Simulation Data ", "IN-Motion", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
        }



        // Simulation Deck

        private void cmdStopSimulation_Click(object sender, System.EventArgs e)
        {
            DisableStopSimulationButton();

            // This only requests a stop. The worker sees it at the top of its next pass, which can
            // be after a 100 ms wait. Simulate and Playback come back in RunWorkerCompleted, once
            // the worker no longer runs or adds frames.
            m_simulationBackgroundWorker.CancelAsync();
        }

        private void txtSimulationStartTime_TextChanged(object sender, System.EventArgs e)
        {
            // Start time may be zero because of the non-negative check; the other three fields
            // must be positive. Valid text goes straight into the session settings, and Simulate
            // is enabled only when all four fields pass.
            if (false == InventorButton.ValidateNonNegativeFloatInput(txtSimulationStartTime.Text.Trim()))
            {
                txtSimulationStartTime.ForeColor = System.Drawing.Color.Red;
                EnableSimulateButton(false);
            }
            else
            {
                txtSimulationStartTime.ForeColor = System.Drawing.Color.Black;
                m_motionSessionClass.SimulationSettings.TimeStart = Convert.ToDouble(txtSimulationStartTime.Text.Trim());
                EnableSimulateButton(AllParametersAreValid());
            }
        }

        private void txtFrameInterval_TextChanged(object sender, System.EventArgs e)
        {
            if (false == InventorButton.ValidatePositiveFloatInput(txtFrameInterval.Text.Trim()))
            {
                txtFrameInterval.ForeColor = System.Drawing.Color.Red;
                EnableSimulateButton(false);
            }
            else
            {
                txtFrameInterval.ForeColor = System.Drawing.Color.Black;
                m_motionSessionClass.SimulationSettings.FrameInterval = Convert.ToDouble(txtFrameInterval.Text.Trim());
                EnableSimulateButton(AllParametersAreValid());
            }
        }

        private void txtSimulationEndTime_TextChanged(object sender, System.EventArgs e)
        {

            // End time uses the positive check, so 0 is rejected here.
            if (false == InventorButton.ValidatePositiveFloatInput(txtSimulationEndTime.Text.Trim()))
            {
                txtSimulationEndTime.ForeColor = System.Drawing.Color.Red;
                EnableSimulateButton(false);
            }
            else
            {
                txtSimulationEndTime.ForeColor = System.Drawing.Color.Black;
                m_motionSessionClass.SimulationSettings.TimeEnd = Convert.ToDouble(txtSimulationEndTime.Text.Trim());
                EnableSimulateButton(AllParametersAreValid());
            }
        }

        private void txtErrorTolerance_TextChanged(object sender, System.EventArgs e)
        {
            if (false == InventorButton.ValidatePositiveFloatInput(txtErrorTolerance.Text.Trim()))
            {
                txtErrorTolerance.ForeColor = System.Drawing.Color.Red;
                EnableSimulateButton(false);
            }
            else
            {
                txtErrorTolerance.ForeColor = System.Drawing.Color.Black;
                m_motionSessionClass.SimulationSettings.ErrorTolerance = Convert.ToDouble(txtErrorTolerance.Text.Trim());
                EnableSimulateButton(AllParametersAreValid());
            }
        }

        // Playback Deck

        // Playback Form handlers

        private void ShowSimulationAndPlaybackDeckCmdDlg_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
        {

            // Cleared first, so the session sees the deck as closed even if the cleanup below
            // fails.
            m_motionSessionClass.SimulatorDeckIsShown = false;

            try
            {
                // Without a cancel already pending, this asks the worker to stop and suspends the
                // solver. If no run was ever prepared, aAssembly is still null, the call throws,
                // and the outer catch does the constraint and transaction cleanup instead.
                if (false == m_simulationBackgroundWorker.CancellationPending)
                {
                    m_simulationBackgroundWorker.CancelAsync();

                    aAssembly.DebugASM();

                    aCADSMClass.SuspendSimulation();
                }
                // Constraints are restored and the transaction ended; a failure here is swallowed
                // so that closing goes on.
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
            {
                m_motionSessionClass.DeSuppressInventorConstraints();
                EndSimulationTransaction();
            }

            try
            {
                // Stops playback. EndSimulationTransaction does nothing if the transaction already
                // ended above.
                m_playbackTimer.Stop();
                // end the transaction (suspend transaction)
                EndSimulationTransaction();
                // Writes the list back, so the next dialog built on this session finds these
                // frames and opens on the playback deck.
                m_motionSessionClass.SimulationFrameClassList = m_simulationFrameClassList;

            }
            catch
            {
            }

        }

        // Playback Deck
        // !!! playback button click

        private void cmdPlay_Click(object sender, System.EventArgs e)
        {
            // Ignored while playing. Starting clears the traces so they rebuild from the frames
            // played, and constraints are suppressed again before the first tick.
            if (false == m_playbackTimer.Enabled)
            {
                m_playForward = true;
                // The backward group, step-forward, last-frame and record are disabled while
                // playing; Stop stays usable.
                DisableBackwardButtons();
                DisableStepFButton();
                DisablePlayFFButton();
                DisableRecordButton();

                m_motionSessionClass.DeleteTraceObjects();
                m_motionSessionClass.SuppressInventorConstraints();

                m_playbackTimer.Start();
            }
        }

        private void cmdPlayB_Click(object sender, System.EventArgs e)
        {
            // Mirror of cmdPlay_Click for backward play.
            if (false == m_playbackTimer.Enabled)
            {
                m_playForward = false;
                DisableForwardButtons();
                DisableStepBButton();
                DisablePlayBBButton();
                DisableRecordButton();

                m_motionSessionClass.DeleteTraceObjects();
                m_motionSessionClass.SuppressInventorConstraints();

                m_playbackTimer.Start();
            }
        }



        /// <summary>
        /// Stops the timer, then sets the buttons from the frame index; a recording in progress is
        /// finished, which opens the AVI save dialog.
        /// </summary>
        private void cmdStop_Click(object sender, System.EventArgs e)
        {
            m_playbackTimer.Stop();
            EnablePlaybackButtonsAccordingToFrameIndex();
            if (m_isRecording)
            {
                StopRecording();
            }
        }

        private void EnablePlaybackButtonsAccordingToFrameIndex()
        {
            // All groups are enabled first, then one is turned off at an end. With a single frame,
            // index 0 is also the last index, so because of the else only the forward group is
            // disabled.
            EnableBackwardButtons();
            EnableForwardButtons();
            EnableRecordButton();

            if (m_playbackFrameIndex == aNoOfFrames - 1)
            {
                DisableForwardButtons();
            }
            else if (m_playbackFrameIndex == 0)
            {
                DisableBackwardButtons();
            }
        }

        private void cmdStepF_Click(object sender, System.EventArgs e)
        {
            // The button states keep the index inside 0 to aNoOfFrames - 1; DisplayCurrentFrame
            // does nothing for an index outside it.
            m_playbackFrameIndex += 1;
            m_motionSessionClass.DeleteTraceObjects();
            DisplayCurrentFrame();
        }

        private void cmdStepB_Click(object sender, System.EventArgs e)
        {
            m_playbackFrameIndex -= 1;
            m_motionSessionClass.DeleteTraceObjects();
            DisplayCurrentFrame();
        }

        private void cmdPlayFF_Click(object sender, System.EventArgs e)
        {
            // Jumps to the last stored frame; with 5 frames, that is index 4.
            m_playbackFrameIndex = aNoOfFrames - 1;
            m_motionSessionClass.DeleteTraceObjects();

            DisplayCurrentFrame();
        }
        
        private void cmdPlayBB_Click(object sender, System.EventArgs e)
        {
            m_playbackFrameIndex = 0;
            m_motionSessionClass.DeleteTraceObjects();

            DisplayCurrentFrame();    
        }

        private void cmdLoop_Click(object sender, System.EventArgs e)
        {
            // Only the flag and the icon change; a running timer picks up the new value at its
            // next end-of-range check.
            m_playLoop = (m_playLoop == true) ? false : true;

            if (m_playLoop)
            {
                PressLoopButton();
            }
            else
            {
                UnPressLoopButton();
            }
        }

        private void cmdRecord_Click(object sender, System.EventArgs e)
        {
            // Ignored while a recording is already in progress.
            if (false == m_isRecording)
            {
                StartRecording();
            }
        }

        // Record Video

        private void StartRecording()
        {
            // At the first frame recording plays forward, and at the last frame it plays backward;
            // anywhere else it keeps the last direction.
            if (m_playbackFrameIndex == 0)
            {
                m_playForward = true;
            }
            else if (m_playbackFrameIndex == aNoOfFrames - 1)
            {
                m_playForward = false;
            }

            // Set before the timer starts, so the frame shown on the first tick is already saved.
            m_isRecording = true;

            DisableRecordButton();

            m_motionSessionClass.DeleteTraceObjects();

            m_bmpSaveDirectory = InventorButton.GetAVIDir();

            // Base folder plus the current tick count gives a fresh subfolder for each recording.
            m_recordingDirectory = m_bmpSaveDirectory + "\\" + System.DateTime.Now.Ticks.ToString();

            Directory.CreateDirectory(m_recordingDirectory);

            // A new list, so only this recording's bitmaps go into the AVI.
            m_bmpFileNamesList = new System.Collections.Generic.List<string>();

            // Every move button stays off while recording; Stop, Ctrl+Q, or reaching an end with
            // loop off ends the recording.
            DisableBackwardButtons();
            DisableForwardButtons();

            m_playbackTimer.Start();
        }

        private void StopRecording()
        {
            // Cleared first, so no further frame is saved while the save dialog is open.
            m_isRecording = false;

            ShowAVISaveDialog();
            
            // Record becomes usable again after the dialog, whether or not a file was written.
            EnableRecordButton();
        }

        //==========================
        // Buttons Enable/Disable

        private void EnableForwardButtons()
        {
            EnablePlayButton();
            EnableStepFButton();
            EnablePlayFFButton();
        }

        private void EnableBackwardButtons()
        {
            EnablePlayBButton();
            EnableStepBButton();
            EnablePlayBBButton();
        }

        private void DisableForwardButtons()
        {
            DisablePlayButton();
            DisableStepFButton();
            DisablePlayFFButton();
        }

        private void DisableBackwardButtons()
        {
            DisablePlayBButton();
            DisableStepBButton();
            DisablePlayBBButton();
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

        // Show File Save Dialog

        private void ShowAVISaveDialog()
        {
            saveFileDialog1.Filter = "AVI files (*.avi)|*.avi";

            // Nothing is written if the dialog is cancelled or no bitmap was saved; the bitmaps
            // stay in the recording folder either way.
            if (saveFileDialog1.ShowDialog(InventorButton.WindowsWrapperForForm) == System.Windows.Forms.DialogResult.OK && m_bmpFileNamesList.Count > 0)
            {
                m_aviFileName = saveFileDialog1.FileName;
                System.Drawing.Bitmap aBitmap = null;
                AviFile.AviManager manager = null;
                
                // Saving avi with all "bmp" files in m_bmpFileNamesList (MSVC codec)

                try
                {
                    // The first attempt uses the MSVC codec, and the catch retries with CVID.
                    AviFile.Avi.AVICOMPRESSOPTIONS_CLASS aAVICOMPRESSOPTIONS = new AviFile.Avi.AVICOMPRESSOPTIONS_CLASS();
                    aAVICOMPRESSOPTIONS.fccType = (uint)AviFile.Avi.mmioStringToFOURCC("vids", 0);
                    aAVICOMPRESSOPTIONS.fccHandler = (uint)AviFile.Avi.mmioStringToFOURCC("MSVC", 0);
                    aAVICOMPRESSOPTIONS.dwKeyFrameEvery = 0;
                    aAVICOMPRESSOPTIONS.dwQuality = 10000;
                    aAVICOMPRESSOPTIONS.dwFlags = 0;
                    aAVICOMPRESSOPTIONS.dwBytesPerSecond = 0;
                    aAVICOMPRESSOPTIONS.lpFormat = new IntPtr(0);
                    aAVICOMPRESSOPTIONS.cbFormat = 0;
                    aAVICOMPRESSOPTIONS.lpParms = new IntPtr(0);
                    aAVICOMPRESSOPTIONS.cbParms = 0;
                    aAVICOMPRESSOPTIONS.dwInterleaveEvery = 0;
                    AviFile.Avi.AVICOMPRESSOPTIONS aAVICOMPRESSOPTIONSstruct = aAVICOMPRESSOPTIONS.ToStruct();
                    // The first bitmap sets up the stream; the rest are added in list order
                    // starting at index 1.
                    aBitmap = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(m_bmpFileNamesList[0]);
                    manager = new AviFile.AviManager(m_aviFileName, false);

                    // 25 is passed as the stream rate, so for example 50 saved frames make a
                    // two-second video regardless of the playback speed used while recording.
                    AviFile.VideoStream aVideoStream = manager.AddVideoStream(aAVICOMPRESSOPTIONSstruct, 25, aBitmap);
                    // Each bitmap is disposed right after use, releasing its file and memory
                    // before the next one is loaded.
                    aBitmap.Dispose();


                    for (int counter = 1; counter < m_bmpFileNamesList.Count; counter++)
                    {
                        aBitmap = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(m_bmpFileNamesList[counter]);
                        aVideoStream.AddFrame(aBitmap);
                        aBitmap.Dispose();
                    }
                    // Close finishes the file; the success message below appears only after it.
                    manager.Close();
                }
                catch
                {
                    // Saving with out MSVC Codec available. The failed attempt's bitmap and file
                    // are released first, so the same file can be written again.
                    if (aBitmap != null) aBitmap.Dispose();
                    if (manager != null) manager.Close();
                    manager = null;

                    try
                    {
                        // Same settings as the first attempt, but with the CVID handler.
                        AviFile.Avi.AVICOMPRESSOPTIONS_CLASS aAVICOMPRESSOPTIONS = new AviFile.Avi.AVICOMPRESSOPTIONS_CLASS();
                        aAVICOMPRESSOPTIONS.fccType = (uint)AviFile.Avi.mmioStringToFOURCC("vids", 0);
                        aAVICOMPRESSOPTIONS.fccHandler = (uint)AviFile.Avi.mmioStringToFOURCC("CVID", 0);
                        aAVICOMPRESSOPTIONS.dwKeyFrameEvery = 0;
                        aAVICOMPRESSOPTIONS.dwQuality = 10000;
                        aAVICOMPRESSOPTIONS.dwFlags = 0;
                        aAVICOMPRESSOPTIONS.dwBytesPerSecond = 0;
                        aAVICOMPRESSOPTIONS.lpFormat = new IntPtr(0);
                        aAVICOMPRESSOPTIONS.cbFormat = 0;
                        aAVICOMPRESSOPTIONS.lpParms = new IntPtr(0);
                        aAVICOMPRESSOPTIONS.cbParms = 0;
                        aAVICOMPRESSOPTIONS.dwInterleaveEvery = 0;
                        AviFile.Avi.AVICOMPRESSOPTIONS aAVICOMPRESSOPTIONSstruct = aAVICOMPRESSOPTIONS.ToStruct();
                        aBitmap = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(m_bmpFileNamesList[0]);
                        manager = new AviFile.AviManager(m_aviFileName, false);

                        AviFile.VideoStream aVideoStream = manager.AddVideoStream(aAVICOMPRESSOPTIONSstruct, 25, aBitmap);
                        aBitmap.Dispose();


                        for (int counter = 1; counter < m_bmpFileNamesList.Count; counter++)
                        {
                            aBitmap = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(m_bmpFileNamesList[counter]);
                            aVideoStream.AddFrame(aBitmap);
                            aBitmap.Dispose();
                        }
                        manager.Close();
                    }
                    catch
                    {
                        // Both codecs failed: resources are released, and the error message
                        // replaces the success message.
                        if (aBitmap != null) aBitmap.Dispose();
                        if (manager != null) manager.Close();
                        System.Windows.Forms.MessageBox.Show(InventorButton.WindowsWrapperForForm, "Recording Error!! Please install Microsoft Video 1 (MSVC) or Cinepak (CVID) Codec \n for successfull Recording", "IN-Motion", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }     
                }

                System.Windows.Forms.MessageBox.Show(InventorButton.WindowsWrapperForForm, "Recording Complete", "IN-Motion", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }

        }

        // show slider in msec

        private void trackBarPlaybackSpeed_Scroll(object sender, System.EventArgs e)
        {
            UpdatePlaybackSpeedTrackbar();
        }

        private void UpdatePlaybackSpeedTrackbar()
        {
            // Stored in the session, so the next dialog restores the same position.
            m_motionSessionClass.PlaybackSpeed = trackBarPlaybackSpeed.Value;

            // Trackbar values 0 to 4 map to 500 down to 100 ms per frame; for example, 3 gives (5
            // - 3) * 100 = 200 ms. The interval never reaches 0, which the timer would reject.
            int aSpeedDifference = 5 - trackBarPlaybackSpeed.Value;
            m_playbackTimer.Interval = aSpeedDifference * 100;
        }

        // stop playback

        private void ShowSimulationAndPlaybackDeckCmdDlg_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Ctrl+Q does what the Stop button does and marks the key as handled.
            if (e.Control & e.KeyCode == System.Windows.Forms.Keys.Q)
            {
                m_playbackTimer.Stop();
                EnablePlaybackButtonsAccordingToFrameIndex();
                if (m_isRecording)
                {
                    StopRecording();
                }
                e.Handled = true;
            }
        }

        // input states

        private void UpdateInputStateButtons()
        {

            // Both buttons are enabled, then turned off at the ends; with only one configuration,
            // both end up disabled.
            EnablePreviousInputStateButton();
            EnableNextInputStateButton();
            
            int aCurrentInputStateIndex = m_motionSessionClass.InputAssemblyConfigurationIndex;

            if (aCurrentInputStateIndex == 0)
            {
                DisablePreviousInputStateButton();
            }

            if (aCurrentInputStateIndex >= m_motionSessionClass.InputAssemblyConfigurationsList.Count - 1)
            {
                DisableNextInputStateButton();
            }
        }

        private void cmdPreviousInputState_Click(object sender, System.EventArgs e)
        {
            int aCurrentInputStateIndex = m_motionSessionClass.InputAssemblyConfigurationIndex;

            // At index 0 only a message is shown; otherwise the index moves back one and that
            // configuration is displayed.
            if (aCurrentInputStateIndex == 0)
            {
                System.Windows.Forms.MessageBox.Show("You are at the First Motion Input State  ", "IN-Motion", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            else
            {
                m_motionSessionClass.InputAssemblyConfigurationIndex = aCurrentInputStateIndex - 1;
                m_motionSessionClass.DisplayInputAssemblyConfiguration();
                UpdateInputStateButtons();
            }
        }

        private void cmdNextInputState_Click(object sender, System.EventArgs e)
        {
            int aCurrentInputStateIndex = m_motionSessionClass.InputAssemblyConfigurationIndex;

            // Index Count - 1 or beyond counts as the last configuration and only shows a message;
            // otherwise the index moves forward one.
            if (aCurrentInputStateIndex >= m_motionSessionClass.InputAssemblyConfigurationsList.Count - 1)
            {
                System.Windows.Forms.MessageBox.Show("You are at the Last Motion Input State  ", "IN-Motion", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            else
            {
                m_motionSessionClass.InputAssemblyConfigurationIndex = aCurrentInputStateIndex + 1;
                m_motionSessionClass.DisplayInputAssemblyConfiguration();
                UpdateInputStateButtons();
            }
        }
    }
}
