/*
 * These tests drive the add-in through a harness. Each one opens an assembly, presses buttons by
 * name on browser nodes and answers the dialogs that open. It may run a simulation from the
 * playback deck, then reads back plot curves, trace coordinate sets or rendered bitmaps. It
 * compares them with the solver values stored in the session's frames, scaled by a unit factor, or
 * with statics worked out from the arm's mass, centre-of-mass distance and gravity. Order matters:
 * loads and motions must be set before Simulate, and plots or traces need frames, so Simulate or
 * TraceAndPlay must run first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Inventor;
using INMotion2010Project;
using Xunit;
using ZedGraph;

namespace INMotion2010.Tests
{
    /// <summary>
    /// Markers shown and hidden, traces, marker plots and force/torque graphs, through the buttons
    /// and dialogs behind the licence check, after a simulation run with the deck.
    /// </summary>
    public class PlotTraceTests
    {
        #region Helpers
        /// <summary>
        /// These constants give the expected statics of the arm held at 30 degrees. The pivot force
        /// is 0.5 × 9.81 = 4.905 N, and the holding torque is 4.905 × 0.15 × sin 30° = 0.367875
        /// N·m.
        /// </summary>
        private const double G = 9.81, ArmMass = 0.5, ArmCom = 0.15;   // m/s², kg, m (pendulum.iam)

        /// <summary>Opens the deck, simulates from 0 to _end s at 0.01 s and waits for the frames.</summary>
        private static Form Simulate(AddinHarness _h, string _end = "1")
        {
            // A null node runs a global button. Single() then demands exactly one open deck of
            // this type.
            _h.Execute(null, "ShowSimulationAndPlaybackDeckButton");
            Form deck = System.Windows.Forms.Application.OpenForms.OfType<ShowSimulationAndPlaybackDeckCmdDlg>().Single();
            AddinHarness.Control<TextBox>(deck, "txtSimulationEndTime").Text = _end;
            Button simulate = AddinHarness.Control<Button>(deck, "cmdSimulate");
            simulate.PerformClick();
            // The test fails unless the Simulate button becomes enabled again, which is taken as
            // the end of the run.
            Assert.True(AddinHarness.Pump(() => simulate.Enabled, 60000));
            // The expected frame count is end time × 100 frames at 0.01 s, truncated, plus one for
            // time 0. The 1e-9 keeps a product such as 28.9999… from truncating one short. For
            // example, "1" gives 100 + 1 = 101 and "0.255" gives 25 + 1 = 26.
            Assert.Equal((int)(double.Parse(_end, System.Globalization.CultureInfo.InvariantCulture) * 100 + 1e-9) + 1, _h.Session.SimulationFrameClassList.Count);
            return deck;
        }

        /// <summary>Executes a button on a node and answers the dialog it opens (modal or not).</summary>
        private static void Modal(AddinHarness _h, string _node, string _button, Action<Form> _answer)
        {
            // The dialog callback sets this flag. Execute's lambda pumps until the flag is set, so
            // the answer is given whether the dialog blocks Execute (modal) or returns at once
            // (modeless).
            bool answered = false;
            AddinHarness.Answer(() =>
            {
                _h.Execute(_h.Node(_node), _button);
                Assert.True(AddinHarness.Pump(() => answered, 5000));
            }, f =>
            {
                // A splash screen is left alone and does not count as the answer, so the pump
                // keeps waiting for the real dialog.
                if (!(f is SplashScreenCmdDlg))   // the environment's splash closes itself
                {
                    _answer(f);
                    answered = true;
                }
            });
        }

        private static void Click(Form _form, string _button)
        {
            AddinHarness.Control<Button>(_form, _button).PerformClick();
        }

        /// <summary>Opens a plot with a button.</summary>
        private static ShowPlotCmdDlg Plot(AddinHarness _h, string _node, string _button)
        {
            _h.Execute(_h.Node(_node), _button);
            // Last() takes the most recently opened plot when several are open, as
            // DeletePlotClosesTheMarkersPlot needs.
            return System.Windows.Forms.Application.OpenForms.OfType<ShowPlotCmdDlg>().Last();
        }

        /// <summary>Chooses measurement, component and unit in the plot's settings and presses Update.</summary>
        private static Form Update(Form _plot, int _measurement, int _component, int _unit)
        {
            // All three choices are set before cmdDone, which acts as the plot's Update. The plot
            // is returned so calls can be chained.
            AddinHarness.Control<ComboBox>(_plot, "drpMeasurement").SelectedIndex = _measurement;
            AddinHarness.Control<ComboBox>(_plot, "drpComponent").SelectedIndex = _component;
            AddinHarness.Control<ComboBox>(_plot, "drpUnit").SelectedIndex = _unit;
            Click(_plot, "cmdDone");
            return _plot;
        }

        /// <summary>Equal within the rounding of the add-in's unit factors (1e-5 relative).</summary>
        private static void Near(double _expected, double _actual)
        {
            // The tolerance is relative with a small absolute floor, so an expected zero still
            // passes. For example, 1000 allows ±0.010000001.
            Assert.Equal(_expected, _actual, Math.Abs(_expected) * 1e-5 + 1e-9);
        }

        private static IEnumerable<Control> All(Control _control)
        {
            // This flattens the control tree depth first, with each control followed by all its
            // descendants. It is used to find the Save button and file-name box inside a save
            // dialog whose layout is not known.
            return _control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        private static CurveItem Curve(Form _plot)
        {
            // Single() makes each test fail if the graph holds anything but one curve.
            return AddinHarness.Control<ZedGraphControl>(_plot, "zg1").GraphPane.CurveList.Single();
        }

        private static double[] Ys(Form _plot)
        {
            // The Y values are read in point order, so index i lines up with frame i.
            IPointList points = Curve(_plot).Points;
            return Enumerable.Range(0, points.Count).Select(i => points[i].Y).ToArray();
        }

        /// <summary>Value k of an occurrence's solver data (28 values) in frame _frame.</summary>
        private static double Frame(AddinHarness _h, int _frame, string _occurrence, int _k)
        {
            // The occurrence's position in the session list is used as its position in each
            // frame's occurrence list. The tests read k = 3, 7 and 11 as position x, y, z in
            // metres, 16 and 17 as velocity x and y, and 21 as angular velocity about Z in rad/s.
            int index = _h.Session.OccurrenceClassList.FindIndex(o => o.Occurrence.Name == _occurrence);
            return _h.Session.SimulationFrameClassList[_frame].SimulationOccurrenceClassList[index].GetMeasurementComponentValue(_k);
        }

        private static Bitmap Render(AddinHarness _h)
        {
            // Every render uses the same 200 × 150 size, so SamePicture can compare two renders
            // pixel by pixel.
            Bitmap bitmap = new Bitmap(200, 150);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                _h.Application.Render(graphics, bitmap.Size);
            }
            return bitmap;
        }

        private static bool SamePicture(Bitmap _a, Bitmap _b)
        {
            // Any single differing pixel makes the pictures count as different.
            for (int x = 0; x < _a.Width; x++)
                for (int y = 0; y < _a.Height; y++)
                    if (_a.GetPixel(x, y) != _b.GetPixel(x, y))
                        return false;
            return true;
        }

        /// <summary>The points (cm) of the one trace of the session, read from its coordinate set.</summary>
        private static List<double[]> TracePoints(AddinHarness _h)
        {
            // Single() requires the session to hold exactly one coordinate set among its trace
            // data sets.
            object set = _h.Session.GraphicsDataSetsTrace.Cast<object>().OfType<GraphicsCoordinateSet>().Single();
            // The points are read through reflection from a non-public Points property. They are
            // in centimetres, which is why the tests scale frame metres by 100.
            return (List<double[]>)set.GetType().GetProperty("Points", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(set);
        }

        /// <summary>Turns the trace of a marker on with a colour and trail length, simulates and plays all frames.</summary>
        private static void TraceAndPlay(AddinHarness _h, string _marker, Color _color, int _trail)
        {
            Modal(_h, _marker, "TraceSettingsButton", f =>
            {
                AddinHarness.Control<CheckBox>(f, "chkEnable").Checked = true;
                // The colour is passed by setting the button's back colour, and the trail length
                // by its drop-down index.
                AddinHarness.Control<Button>(f, "cmdColor").BackColor = _color;
                AddinHarness.Control<ComboBox>(f, "cmbTrailDuration").SelectedIndex = _trail;
                Click(f, "cmdOK");
            });
            // "0.2" gives 21 frames, at 0 to 0.2 s.
            Form deck = Simulate(_h, "0.2");
            AddinHarness.Control<CheckBox>(deck, "chkPlayback").Checked = true;
            Click(deck, "cmdPlay");
            // Playback counts as finished once the cmdPlayB button is enabled again.
            Assert.True(AddinHarness.Pump(() => AddinHarness.Control<Button>(deck, "cmdPlayB").Enabled, 30000));
        }

        /// <summary>Adds a constant load or motion to a joint through its dialog (value field, unit 0).</summary>
        private static void Constant(AddinHarness _h, string _joint, string _button, string _value)
        {
            Modal(_h, _joint, _button, f =>
            {
                // The rotation dialog has its own motion check boxes and value field. All other
                // load dialogs share chkEnable and txtValue.
                if (f is SetRotationCmdDlg)
                {
                    AddinHarness.Control<CheckBox>(f, "chkEnableMotion").Checked = true;
                    AddinHarness.Control<CheckBox>(f, "chkConstantMotion").Checked = true;
                    AddinHarness.Control<TextBox>(f, "txtConstantValue").Text = _value;
                }
                else
                {
                    AddinHarness.Control<CheckBox>(f, "chkEnable").Checked = true;
                    AddinHarness.Control<TextBox>(f, "txtValue").Text = _value;
                }
                Click(f, "cmdOK");
            });
        }
        #endregion

        #region Jobs
        [Fact]
        public void MarkerPlotFollowsTheSimulatedSwingInTheChosenUnitAndColour()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                Simulate(h);
                // The marker plot opens from the marker node's label, written as
                // "occurrence:marker".
                Form plot = Plot(h, "Arm:Origin", "ShowPlotButton");
                AddinHarness.Control<Button>(plot, "cmdColorButton").BackColor = Color.Red;
                // Unit index 0 on angular velocity gives deg/s, as the title check shows. Each Y
                // value is therefore the frame's rad/s value × 180/π.
                Update(plot, (int)Column1Index.AngularVelocity, (int)Column2Index.Z, 0);

                CurveItem curve = Curve(plot);
                Assert.Equal(Color.Red, curve.Color);
                Assert.Equal("Angular Velocity (Z) deg/s", AddinHarness.Control<ZedGraphControl>(plot, "zg1").GraphPane.YAxis.Title.Text);
                // The default end time of 1 s gives 101 frames, and each frame becomes one point
                // whose X is that frame's PresentTime.
                Assert.Equal(101, curve.Points.Count);
                for (int i = 0; i < 101; i++)
                {
                    Assert.Equal(h.Session.SimulationFrameClassList[i].PresentTime, curve.Points[i].X, 9);
                    Near(Frame(h, i, "Arm", 21) * 180 / Math.PI, curve.Points[i].Y);
                }
                // released at 30 degrees, it swings one way and back within the second
                Assert.True(Ys(plot).Min() < -50 && Ys(plot).Max() > 50);
            }
        }

        [Fact]
        public void CsvExportWritesThePlottedValues()
        {
            using (AddinHarness h = new AddinHarness("slider.iam"))
            {
                Simulate(h);
                Form plot = Update(Plot(h, "Block:Origin", "ShowPlotButton"), (int)Column1Index.Position, (int)Column2Index.X, 0);
                // The CSV file is written beside the opened assembly.
                string file = Path.Combine(Path.GetDirectoryName(h.FileName), "plot.csv");
                // the graph's context menu, as a right click opens it
                ContextMenuStrip menu = AddinHarness.Control<ZedGraphControl>(plot, "zg1").ContextMenuStrip;
                // The context menu is shown as a right click would show it, and then its export
                // item is clicked.
                menu.Show(plot, new System.Drawing.Point(100, 100));
                ToolStripItem export = menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Export Data as CSV");
                AddinHarness.Answer(() => export.PerformClick(), f =>
                {
                    // Mnemonic ampersands are stripped before the text is compared. A form with no
                    // Save button is not the save dialog and is simply closed.
                    Button save = All(f).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Save");
                    if (save != null)
                    {
                        // The file name goes into the dialog's editable drop-down box.
                        All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        save.PerformClick();
                    }
                    else
                    {
                        f.Close();
                    }
                });
                // The export must have written a header line and then one row per plotted point.
                // With 101 points that makes 102 lines.
                string[] lines = System.IO.File.ReadAllLines(file);
                Assert.Equal("Time (seconds),Position (X) mm", lines[0]);
                IPointList points = Curve(plot).Points;
                Assert.Equal(points.Count + 1, lines.Length);
                for (int i = 0; i < points.Count; i++)
                {
                    // The rows are parsed with the invariant culture, so the comma only ever
                    // separates the fields.
                    double[] row = lines[i + 1].Split(',').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                    Assert.Equal(points[i].X, row[0], 9);
                    Assert.Equal(points[i].Y, row[1], 9);
                }
            }
        }

        [Fact]
        public void ShowAndHideMarkerDrawAndRemoveItsAxes()
        {
            using (AddinHarness h = new AddinHarness("slider.iam"))
            {
                // The baseline is taken before any marker is shown. Hiding must restore exactly
                // these pixels, and showing again must change them again.
                Bitmap before = Render(h);
                h.Execute(h.Node("Rod:MarkerI"), "ShowMarkerButton");
                Assert.False(SamePicture(before, Render(h)));
                h.Execute(h.Node("Rod:MarkerI"), "HideMarkerButton");
                Assert.True(SamePicture(before, Render(h)));
                h.Execute(h.Node("Rod:MarkerI"), "ShowMarkerButton");
                Assert.False(SamePicture(before, Render(h)));
            }
        }

        [Fact]
        public void TraceFollowsTheMarkerInItsColourUntilDeleted()
        {
            using (AddinHarness h = new AddinHarness("slider.iam"))
            {
                // Trail index 0 keeps the whole trail. Of the 21 frames, the trace holds 20
                // points, taken from frames 1 to 20, hence the i + 1 below.
                TraceAndPlay(h, "Block:Origin", Color.Magenta, 0);
                Bitmap traced = Render(h);
                List<double[]> points = TracePoints(h);
                // playback starts at frame 1 and draws from frame 2 on
                Assert.Equal(20, points.Count);
                for (int i = 0; i < 20; i++)
                {
                    // Frame positions in metres are multiplied by 100 to compare them with the
                    // trace's centimetres.
                    Assert.Equal(Frame(h, i + 1, "Block", 3) * 100, points[i][0], 6);
                    Assert.Equal(Frame(h, i + 1, "Block", 7) * 100, points[i][1], 6);
                    Assert.Equal(Frame(h, i + 1, "Block", 11) * 100, points[i][2], 6);
                }
                // it slides down the rod
                Assert.True(points[19][0] > points[0][0] + 1);
                // The scan covers all 30000 pixels, with k % 200 as x and k / 200 as y, and
                // expects the trace colour somewhere.
                Assert.Contains(Color.Magenta.ToArgb(), Enumerable.Range(0, 200 * 150).Select(k => traced.GetPixel(k % 200, k / 200).ToArgb()));

                h.Execute(null, "DeleteTracesButton");
                // After the delete, the marker, found by its browser label, has no trace object
                // left and the session has no trace data sets.
                Assert.Null(h.Session.OccurrenceClassList.SelectMany(o => o.MarkerClassList).Single(m => m.BrowserNode.BrowserNodeDefinition.Label == "Block:Origin").TraceObjectClass);
                Assert.Empty(h.Session.GraphicsDataSetsTrace.Cast<object>());
                Assert.DoesNotContain(Color.Magenta.ToArgb(), Enumerable.Range(0, 200 * 150).Select(k => Render(h).GetPixel(k % 200, k / 200).ToArgb()));
            }
        }

        [Fact]
        public void DeletePlotClosesTheMarkersPlot()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                Simulate(h);
                Form plot = Plot(h, "Arm:Origin", "ShowPlotButton");
                Form other = Plot(h, "Pivot:MarkerI", "ShowPlotButton");
                // Deleting a plot on one node closes that node's plot only. The plot of another
                // marker stays open.
                h.Execute(h.Node("Arm:Origin"), "DeletePlotButton");
                Assert.True(plot.IsDisposed);
                Assert.False(other.IsDisposed);
            }
        }

        [Fact]
        public void JointAndMotionGraphsShowTheForcesHoldingThePendulumAtRest()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                // a constant rotation of 0 deg/s holds the arm where it was assembled, 30 degrees out
                Constant(h, "Pivot", "SetRotationButton", "0");
                Simulate(h);
                Form joint = Update(Plot(h, "Pivot", "ShowForceTorqueGraphButton"), (int)Column1Index.Position, (int)Column2Index.Magnitude, 0);
                // The joint force magnitude must be the arm's weight, 4.905 N, in every frame.
                Assert.All(Ys(joint), f => Assert.Equal(ArmMass * G, f, 6));
                // The motion's node is found by its "Rotation" tool tip, and its label is then
                // used as the node name.
                Form motion = Plot(h, h.Nodes().Single(n => n.BrowserNodeDefinition.ToolTipText == "Rotation").BrowserNodeDefinition.Label, "ShowForceTorqueGraphButton");
                Update(motion, (int)Column1Index.Velocity, (int)Column2Index.Z, 0);
                // The torque is compared in absolute value, 0.367875 N·m, because its sign depends
                // on the direction of the axis.
                Assert.All(Ys(motion), t => Assert.Equal(ArmMass * G * ArmCom * Math.Sin(Math.PI / 6), Math.Abs(t), 6));
            }
        }

        [Fact]
        public void LoadGraphShowsTheForceAlongTheRod()
        {
            using (AddinHarness h = new AddinHarness("slider.iam"))
            {
                // A constant 10 N is applied along the rod's joint.
                Constant(h, "Rod", "AddJointForceButton", "10");
                Simulate(h);
                Form load = Update(Plot(h, "Force", "ShowForceTorqueGraphButton"), (int)Column1Index.Position, (int)Column2Index.X, 0);
                // The plotted X component is 10 N × 0.996195, the x part of the rod's direction
                // (0.996195, -0.087156, 0), compared in absolute value.
                Assert.All(Ys(load), f => Assert.Equal(10 * 0.996195, Math.Abs(f), 5));
            }
        }
        #endregion

        #region Rules
        /// <summary>
        /// The length unit indices are 0 for mm (1000 per metre), 1 for inches (39.37008) and 2 for
        /// metres (1).
        /// </summary>
        [Theory]
        [InlineData(0, 1000.0)]
        [InlineData(1, 39.37008)]
        [InlineData(2, 1.0)]
        public void PositionPlotsInTheChosenLengthUnit(int _unit, double _perMetre)
        {
            using (AddinHarness h = new AddinHarness("slider.iam"))
            {
                Simulate(h);
                double[] ys = Ys(Update(Plot(h, "Block:Origin", "ShowPlotButton"), (int)Column1Index.Position, (int)Column2Index.Y, _unit));
                for (int i = 0; i < 101; i++)
                {
                    Near(Frame(h, i, "Block", 7) * _perMetre, ys[i]);
                }
            }
        }

        /// <summary>
        /// For force (measurement 0) the units are N, lbf (0.224809) and dyn (1e5). For torque
        /// (measurement 1), unit 1 is lbf·in (8.850746) and unit 2 is dyn·cm (1e7).
        /// </summary>
        [Theory]
        [InlineData(0, 0, 1.0)]
        [InlineData(0, 1, 0.224809)]
        [InlineData(0, 2, 1e5)]
        [InlineData(1, 1, 8.850746)]
        [InlineData(1, 2, 1e7)]
        public void ForceAndTorquePlotInTheChosenUnit(int _measurement, int _unit, double _perSI)
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                Constant(h, "Pivot", "SetRotationButton", "0");
                Simulate(h);
                // The SI value is 4.905 N for force and 0.367875 N·m for torque. It is scaled by
                // the unit factor and checked to a relative 1e-5.
                double si = _measurement == 0 ? ArmMass * G : ArmMass * G * ArmCom * Math.Sin(Math.PI / 6);
                string node = _measurement == 0 ? "Pivot" : h.Nodes().Single(n => n.BrowserNodeDefinition.ToolTipText == "Rotation").BrowserNodeDefinition.Label;
                double[] ys = Ys(Update(Plot(h, node, "ShowForceTorqueGraphButton"), _measurement, (int)Column2Index.Magnitude, _unit));
                Assert.All(ys, y => Assert.Equal(si * _perSI, y, si * _perSI * 1e-5));
            }
        }

        [Fact]
        public void ComponentsAndMagnitudeOfTheVelocityAlongTheRod()
        {
            using (AddinHarness h = new AddinHarness("slider.iam"))
            {
                Simulate(h);
                Form plot = Plot(h, "Block:Origin", "ShowPlotButton");
                // The same plot is updated four times with components 0 to 3, that is X, Y, Z and
                // magnitude, at unit index 2. The values are therefore compared directly with the
                // SI frame values.
                double[][] c = Enumerable.Range(0, 4).Select(k => Ys(Update(plot, (int)Column1Index.Velocity, k, 2))).ToArray();
                for (int i = 0; i < 101; i++)
                {
                    Near(Frame(h, i, "Block", 16), c[0][i]);
                    Near(Frame(h, i, "Block", 17), c[1][i]);
                    // Z velocity stays zero because the motion lies in the XY plane.
                    Assert.Equal(0, c[2][i], 9);
                    Near(Math.Sqrt(c[0][i] * c[0][i] + c[1][i] * c[1][i]), c[3][i]);
                    // down the rod: the velocity lies along (0.996195, -0.087156, 0), pointing down
                    Assert.Equal(-0.087156 * c[3][i], c[1][i], 1e-6);
                }
            }
        }

        [Fact]
        public void PlotTimesAreTheFrameTimesWhenTheRangeIsNoWholeNumberOfIntervals()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                // 0.255 × 100 = 25.5 truncates to 25, giving 26 frames. The X values must be the
                // frames' own times, not a spread of the 0.255 s range.
                Simulate(h, "0.255");   // 26 frames, the last at 0.25 s
                IPointList points = Curve(Plot(h, "Arm:Origin", "ShowPlotButton")).Points;
                Assert.Equal(0.25, points[25].X, 9);
                Assert.Equal(0.12, points[12].X, 9);
            }
        }

        [Fact]
        public void PlotAgainstFrameNumber()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                Simulate(h);
                Form plot = Plot(h, "Arm:Origin", "ShowPlotButton");
                AddinHarness.Control<RadioButton>(plot, "radXAxisFrameNumber").Checked = true;
                Click(plot, "cmdDone");
                IPointList points = Curve(plot).Points;
                // In frame-number mode the X values count from 1, so 101 frames give X = 1 to 101.
                Assert.Equal(Enumerable.Range(1, 101).Select(i => (double)i), Enumerable.Range(0, points.Count).Select(i => points[i].X));
                Assert.Equal("Frame Number", AddinHarness.Control<ZedGraphControl>(plot, "zg1").GraphPane.XAxis.Title.Text);

                // Reopened, the plot shows its saved choice, and Update keeps it.
                plot.Close();
                // The plot is reopened and Update is pressed without touching the radio button.
                // The frame-number axis must survive both.
                plot = Plot(h, "Arm:Origin", "ShowPlotButton");
                Click(plot, "cmdDone");
                Assert.Equal("Frame Number", AddinHarness.Control<ZedGraphControl>(plot, "zg1").GraphPane.XAxis.Title.Text);
            }
        }

        [Fact]
        public void PlotWithoutFramesSaysSo()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                string text = null;
                // With no frames, a message titled "IN-Motion" appears instead of a plot. The
                // callback records its title and closes it.
                AddinHarness.Answer(() => h.Execute(h.Node("Arm:Origin"), "ShowPlotButton"), f => { text = f.Text; f.Close(); });
                Assert.Equal("IN-Motion", text);
                Assert.Empty(System.Windows.Forms.Application.OpenForms.OfType<ShowPlotCmdDlg>());
            }
        }

        [Fact]
        public void TraceKeepsOnlyTheChosenTrail()
        {
            using (AddinHarness h = new AddinHarness("slider.iam"))
            {
                // Trail index 3 is tested here to check that only a short strip of recent points
                // is kept.
                TraceAndPlay(h, "Block:Origin", Color.Magenta, 3);
                List<double[]> points = TracePoints(h);
                // 25 % of 21 frames, rounded up: the strip keeps the last 6 points drawn
                Assert.Equal(6, points.Count);
                Assert.Equal(Frame(h, 20, "Block", 3) * 100, points[5][0], 6);
                Assert.Equal(Frame(h, 15, "Block", 3) * 100, points[0][0], 6);
            }
        }
        #endregion
    }
}
