/*
 * Tests that open the simulation and playback deck with its button and work it like a user. They
 * type into text boxes, click buttons with PerformClick, and use AddinHarness.Pump to wait until a
 * button's Enabled state shows that a background run or playback has ended. Results are read from
 * the session's settings and frames and from occurrence transforms, which are compared with the
 * frame poses stored by the simulation. The recording test also parses the AVI file the deck
 * writes. Simulate uses a 0.02 s interval, so a 0.1 s run gives six frames, which the playback
 * tests count on.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using INMotion2010Project;
using Xunit;

namespace INMotion2010.Tests
{
    /// <summary>
    /// The simulation and playback deck, driven through its own controls behind the licence check:
    /// settings, Simulate and Stop, playback, input configurations and AVI recording.
    /// </summary>
    public class DeckTests
    {
        #region Helpers
        /// <summary>Opens the deck with its button and returns it.</summary>
        private static ShowSimulationAndPlaybackDeckCmdDlg OpenDeck(AddinHarness _h)
        {
            _h.Execute(null, "ShowSimulationAndPlaybackDeckButton");
            // Single throws unless exactly one deck is open, so a duplicate deck fails here.
            return System.Windows.Forms.Application.OpenForms.OfType<ShowSimulationAndPlaybackDeckCmdDlg>().Single();
        }

        private static T Get<T>(Form _deck, string _name) where T : Control
        {
            return AddinHarness.Control<T>(_deck, _name);
        }

        private static void Click(Form _deck, string _button)
        {
            // PerformClick runs the button's handler on the test thread.
            Get<Button>(_deck, _button).PerformClick();
        }

        /// <summary>Simulates from 0 to _end at 0.02 s and waits for the run to finish.</summary>
        private static void Simulate(Form _deck, string _end)
        {
            // Only the interval and the end time are typed; the start time stays at its current
            // value.
            Get<TextBox>(_deck, "txtFrameInterval").Text = "0.02";
            Get<TextBox>(_deck, "txtSimulationEndTime").Text = _end;
            Click(_deck, "cmdSimulate");
            // The simulate button stays disabled for the whole run, so the wait ends when the run
            // ends, or fails after 60 s.
            Assert.True(AddinHarness.Pump(() => Get<Button>(_deck, "cmdSimulate").Enabled, 60000));
        }

        /// <summary>Shows the playback deck (frame 1).</summary>
        private static void ShowPlayback(Form _deck)
        {
            Get<CheckBox>(_deck, "chkPlayback").Checked = true;
            // Checking the box must make the playback panel visible at once, or the playback
            // buttons cannot be used.
            Assert.True(Get<Panel>(_deck, "panelPlayback").Visible);
        }

        /// <summary>The pose the add-in gives an occurrence for a frame: the solver's pose with the translation in cm.</summary>
        private static double[] FramePose(MotionSessionClass _session, int _frame, int _occurrence)
        {
            // Cloned so that the scaling below does not change the frame stored in the session.
            double[] pose = (double[])_session.SimulationFrameClassList[_frame].SimulationOccurrenceClassList[_occurrence].PositionTransformArray.Clone();
            // Elements 3, 7 and 11 are the translation column of the row-major 4×4 matrix;
            // multiplying by 100 turns metres into centimetres, for example 0.15 m becomes 15 cm.
            pose[3] *= 100;
            pose[7] *= 100;
            pose[11] *= 100;
            return pose;
        }

        private static double[] Pose(MotionSessionClass _session, int _occurrence)
        {
            double[] data = new double[16];
            // Fills all 16 matrix values of the occurrence's current transform.
            _session.OccurrenceClassList[_occurrence].Occurrence.Transformation.GetMatrixData(ref data);
            return data;
        }

        private static void AssertPose(double[] _expected, double[] _actual)
        {
            for (int i = 0; i < 16; i++)
            {
                // Each element must match to 9 decimal places, which allows rounding but not a
                // neighbouring frame's pose.
                Assert.Equal(_expected[i], _actual[i], 9);
            }
        }
        #endregion

        [Theory]
        [InlineData("txtSimulationStartTime", "-1", "0.5")]
        [InlineData("txtSimulationEndTime", "0", "2")]
        [InlineData("txtFrameInterval", "abc", "0.05")]
        [InlineData("txtErrorTolerance", "-1e-6", "1e-5")]
        public void SettingsRefuseABadValueAndKeepAGoodOne(string _box, string _bad, string _good)
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                Form deck = OpenDeck(h);
                SimulationSettingsClass settings = h.Session.SimulationSettings;
                Func<double[]> values = () => new[] { settings.TimeStart, settings.TimeEnd, settings.FrameInterval, settings.ErrorTolerance };
                double[] before = values();
                TextBox box = Get<TextBox>(deck, _box);

                // A bad value must turn the box red, disable Simulate and leave all four settings
                // unchanged.
                box.Text = _bad;
                Assert.Equal(System.Drawing.Color.Red, box.ForeColor);
                Assert.False(Get<Button>(deck, "cmdSimulate").Enabled);
                Assert.Equal(before, values());

                // A good value must re-enable Simulate and be written into one of the four
                // settings.
                box.Text = _good;
                Assert.True(Get<Button>(deck, "cmdSimulate").Enabled);
                Assert.Contains(double.Parse(_good), values());
            }
        }

        [Theory]
        [InlineData("pendulum.iam")]
        [InlineData("slider.iam")]
        public void SimulateStoresAFramePerIntervalAndStreamsTheTranscript(string _sample)
        {
            using (AddinHarness h = new AddinHarness(_sample))
            {
                Form deck = OpenDeck(h);
                Simulate(deck, "0.1");

                // Rounding to 9 places removes floating-point drift: 0 to 0.1 in 0.02 steps gives
                // six frames, both ends included.
                Assert.Equal(new[] { 0, 0.02, 0.04, 0.06, 0.08, 0.1 }, h.Session.SimulationFrameClassList.Select(f => Math.Round(f.PresentTime, 9)));
                Assert.NotEqual("", Get<RichTextBox>(deck, "richTextTranscript").Text.Trim());
                // Playback is enabled only once there are frames.
                Assert.True(Get<CheckBox>(deck, "chkPlayback").Enabled);
            }
        }

        [Fact]
        public void StopCancelsARunningSimulationWhoseTranscriptStreams()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                Form deck = OpenDeck(h);
                // An end time of 1000 s keeps the run going until Stop is clicked.
                Get<TextBox>(deck, "txtSimulationEndTime").Text = "1000";
                Click(deck, "cmdSimulate");
                // The transcript streams while the run goes on.
                Assert.True(AddinHarness.Pump(() => h.Session.SimulationFrameClassList.Count > 2 && Get<RichTextBox>(deck, "richTextTranscript").Text != "", 30000));
                // Stop is clicked while frames are still being produced.
                Click(deck, "cmdStopSimulation");
                // Simulate and Playback wait until the worker has stopped.
                Assert.False(Get<Button>(deck, "cmdSimulate").Enabled || Get<CheckBox>(deck, "chkPlayback").Enabled);
                // The transcript must report the cancellation before both controls come back.
                Assert.True(AddinHarness.Pump(() => Get<RichTextBox>(deck, "richTextTranscript").Text.Contains("Simulation Cancelled"), 30000));
                Assert.True(Get<Button>(deck, "cmdSimulate").Enabled && Get<CheckBox>(deck, "chkPlayback").Enabled);
                // Far fewer than 1000 frames shows that the run was cut short.
                Assert.True(h.Session.SimulationFrameClassList.Count < 1000);
            }
        }

        [Fact]
        public void PlaybackMovesTheOccurrencesToEachFramesPose()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                Form deck = OpenDeck(h);
                Simulate(deck, "0.1");
                ShowPlayback(deck);
                TrackBar slider = Get<TrackBar>(deck, "trackBar1");
                // The index of the first occurrence that is not grounded, which the tests treat as
                // the moving arm.
                int arm = h.Session.OccurrenceClassList.FindIndex(o => !o.Grounded);
                double[] start = Pose(h.Session, arm);

                // Play runs forward to the last frame; cmdPlayB is re-enabled when it stops.
                Click(deck, "cmdPlay");
                Assert.True(AddinHarness.Pump(() => Get<Button>(deck, "cmdPlayB").Enabled, 10000));
                Assert.NotEqual(start, Pose(h.Session, arm));
                // Frame 5 is the sixth and last frame of the 0.1 s run.
                AssertPose(FramePose(h.Session, 5, arm), Pose(h.Session, arm));
                Assert.Equal(slider.Maximum, slider.Value);
                // The status shows the position as "6/6", while the slider value is 5.
                Assert.Equal("6/6", Get<Label>(deck, "lblStatus").Text);

                // One step back goes to frame index 4, and the slider value equals the frame
                // index.
                Click(deck, "cmdStepB");
                AssertPose(FramePose(h.Session, 4, arm), Pose(h.Session, arm));
                Assert.Equal(4, slider.Value);

                // Playing backward ends at frame 0, with the slider at 0.
                Click(deck, "cmdPlayB");
                Assert.True(AddinHarness.Pump(() => Get<Button>(deck, "cmdPlay").Enabled, 10000));
                AssertPose(FramePose(h.Session, 0, arm), Pose(h.Session, arm));
                Assert.Equal(0, slider.Value);
            }
        }

        [Fact]
        public void OneDeckAtATimeWhichReopensOnThePlaybackDeck()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                Form deck = OpenDeck(h);
                // While the deck is open, the assembly's first constraint is suppressed.
                Assert.True(h.Document.ComponentDefinition.Constraints[1].Suppressed);
                Simulate(deck, "0.1");
                h.Execute(null, "ShowSimulationAndPlaybackDeckButton");
                Assert.Single(System.Windows.Forms.Application.OpenForms.OfType<ShowSimulationAndPlaybackDeckCmdDlg>());

                deck.Close();
                // Closing the deck must unsuppress the constraint again.
                Assert.False(h.Document.ComponentDefinition.Constraints[1].Suppressed);
                // Frames exist by now, so the reopened deck must open on the playback panel.
                Assert.True(Get<Panel>(OpenDeck(h), "panelPlayback").Visible);
            }
        }

        [Fact]
        public void LoopPlaysOnPastTheLastFrameUntilStopped()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                Form deck = OpenDeck(h);
                Simulate(deck, "0.1");
                ShowPlayback(deck);
                TrackBar slider = Get<TrackBar>(deck, "trackBar1");
                // Loop is switched on before play starts.
                Click(deck, "cmdLoop");
                Click(deck, "cmdPlay");
                // The slider must first reach its maximum and then wrap round to 1.
                Assert.True(AddinHarness.Pump(() => slider.Value == slider.Maximum, 10000));
                Assert.True(AddinHarness.Pump(() => slider.Value == 1, 10000));
                Click(deck, "cmdStop");
                // Stop must leave Play enabled again.
                Assert.True(Get<Button>(deck, "cmdPlay").Enabled);
            }
        }

        [Fact]
        public void SpeedSetsTheTimeBetweenFrames()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                Form deck = OpenDeck(h);
                Simulate(deck, "0.1");
                ShowPlayback(deck);
                TrackBar speed = Get<TrackBar>(deck, "trackBarPlaybackSpeed");
                // Times a play from the click until the given button is enabled again, in seconds.
                Func<string, string, double> play = (_button, _done) =>
                {
                    DateTime begin = DateTime.Now;
                    Click(deck, _button);
                    Assert.True(AddinHarness.Pump(() => Get<Button>(deck, _done).Enabled, 10000));
                    return (DateTime.Now - begin).TotalSeconds;
                };

                // Moves the speed slider as a drag does.
                Action<int> setSpeed = _value =>
                {
                    speed.Value = _value;
                    // Setting Value alone does not raise Scroll, so the protected OnScroll is
                    // invoked through reflection to run the deck's handler.
                    typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(speed, new object[] { EventArgs.Empty });
                };

                setSpeed(0);
                // The slider value is copied straight into the session's PlaybackSpeed.
                Assert.Equal(0, h.Session.PlaybackSpeed);
                double slow = play("cmdPlay", "cmdPlayB");
                // At speed 0 a playback of the six frames must take at least 2.5 s.
                Assert.True(slow >= 2.5, slow.ToString());

                setSpeed(4);
                // At speed 4 a backward playback must take less than half the slow time.
                Assert.True(play("cmdPlayB", "cmdPlay") < slow / 2);
            }
        }

        [Fact]
        public void PreviousAndNextPlaceTheInputConfigurationsOfEachRun()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                Form deck = OpenDeck(h);
                int arm = h.Session.OccurrenceClassList.FindIndex(o => !o.Grounded);
                // The arm's pose before any run: the input configuration of the first run.
                double[] first = Pose(h.Session, arm);
                Simulate(deck, "0.1");
                ShowPlayback(deck);
                // Fast forward moves the arm to the last frame, which becomes the starting pose of
                // the second run.
                Click(deck, "cmdPlayFF");
                double[] second = Pose(h.Session, arm);
                // Checking the simulation panel before the second run.
                Get<CheckBox>(deck, "chkSimulation").Checked = true;
                Simulate(deck, "0.1");
                // Just after the newest run there is no later configuration, so Next is disabled.
                Assert.False(Get<Button>(deck, "cmdNextInputState").Enabled);

                Click(deck, "cmdPreviousInputState");
                // Previous restores the pose before the first run, and as the oldest configuration
                // it disables itself.
                AssertPose(first, Pose(h.Session, arm));
                Assert.False(Get<Button>(deck, "cmdPreviousInputState").Enabled);

                Click(deck, "cmdNextInputState");
                // Next restores the pose the second run started from.
                AssertPose(second, Pose(h.Session, arm));
            }
        }

        [Fact]
        public void RecordWritesAnAviWithAFramePerRecordedFrame()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                Form deck = OpenDeck(h);
                Simulate(deck, "0.1");
                ShowPlayback(deck);
                // The AVI goes beside the sample file; the current folder is saved so it can be
                // restored afterwards.
                string folder = Path.GetDirectoryName(h.FileName), avi = Path.Combine(folder, "motion.avi"), current = System.Environment.CurrentDirectory;
                // The deck's private save dialog, whose own private controls are filled in below.
                SaveFileDialog dialog = (SaveFileDialog)typeof(ShowSimulationAndPlaybackDeckCmdDlg)
                    .GetField("saveFileDialog1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(deck);
                // The frames go to the AVI folder, a Windows path: here it lands in the current folder.
                System.Environment.CurrentDirectory = folder;
                // The finally block restores the current folder even when an assertion inside
                // fails.
                try
                {
                    AddinHarness.Answer(() =>
                    {
                        Click(deck, "cmdRecord");
                        // Record is disabled while frames are written, so the wait ends when
                        // recording ends.
                        Assert.True(AddinHarness.Pump(() => Get<Button>(deck, "cmdRecord").Enabled, 20000));
                    }, form =>
                    {
                        // Message boxes are recognised by their type being nested in MessageBox,
                        // and are closed.
                        if (form.GetType().DeclaringType == typeof(MessageBox))
                        {
                            form.Close();
                            return;
                        }
                        // Mono's file dialog: type the name and press Save.
                        Func<string, Control> field = _name => (Control)typeof(FileDialog).GetField(_name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                        // The full path is typed, so the file's place does not depend on the
                        // dialog's folder.
                        field("fileNameComboBox").Text = avi;
                        ((Button)field("openSaveButton")).PerformClick();
                    });
                }
                finally
                {
                    System.Environment.CurrentDirectory = current;
                }

                // Recording starts at the first frame and captures each frame it plays on to.
                byte[] data = System.IO.File.ReadAllBytes(avi);
                // ASCII maps each byte to one character, so IndexOf positions in the text are byte
                // offsets into data.
                string text = System.Text.Encoding.ASCII.GetString(data);
                Func<string, int> find = _code => text.IndexOf(_code, StringComparison.Ordinal);
                // A RIFF file starts with "RIFF" at byte 0 and its form type at byte 8.
                Assert.Equal("RIFFAVI ", System.Text.Encoding.ASCII.GetString(data, 0, 4) + System.Text.Encoding.ASCII.GetString(data, 8, 4));
                // The avih chunk has an 8-byte header, and its total frame count is the fifth
                // 4-byte field, so it sits 24 bytes past the id.
                int frames = BitConverter.ToInt32(data, find("avih") + 24);
                // LastIndexOf takes the last "idx1" in the file, the index chunk after the frame
                // data.
                int index = text.LastIndexOf("idx1", StringComparison.Ordinal);
                // Six frames give five recorded frames, one fewer than the frames stored.
                Assert.Equal(h.Session.SimulationFrameClassList.Count - 1, frames);
                // The index chunk's size sits 4 bytes past its id, and each entry is 16 bytes, so
                // size / 16 is the number of entries.
                Assert.Equal(frames, BitConverter.ToInt32(data, index + 4) / 16);
                // Entry k starts at index + 8 + 16k; its offset field (+8) is counted from the
                // "movi" id, and +8 skips the frame chunk's header; the size field follows at +12.
                Func<int, byte[]> frame = _k => data.Skip(find("movi") + BitConverter.ToInt32(data, index + 16 + 16 * _k) + 8)
                    .Take(BitConverter.ToInt32(data, index + 20 + 16 * _k)).ToArray();
                // The first and last frames must differ, so the recording did not capture one
                // still image.
                Assert.NotEqual(frame(0), frame(frames - 1));
            }
        }
    }
}
