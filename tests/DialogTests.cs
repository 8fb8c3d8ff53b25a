/*
 * Tests that open each joint-load, trace, marker-size and gravity dialog with Drive. Drive
 * executes a button on a named browser node and hands the dialog to a callback, usually Fill,
 * which switches the dialog on, picks a unit, types fields and clicks OK. Simulate builds the
 * solver model from the session and collects 101 frames of one occurrence's pose and rates, so the
 * physics tests compare them with hand-worked values. The drawing tests count pixels of an exact
 * colour in a render of the view instead. The rule tests read OK's state, a field's colour or the
 * SI factor in a load's equation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using INMotion2010Project;
using Xunit;

namespace INMotion2010.Tests
{
    /// <summary>
    /// The joint-load, trace, marker-size and gravity dialogs, each opened from its button on a browser
    /// node behind the licence check; what they set is read back from the next simulation or the drawing.
    /// </summary>
    public class DialogTests
    {
        #region Jobs
        [Fact]
        public void TorqueTurnsAFreeJointWithItsAngularAcceleration()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                // Gravity is switched off so the torque is the only load on the arm.
                h.Session.GravityY = 0;
                // Unit index 0 is picked and 0.01 is typed as the torque.
                Drive(h, "Pivot", "AddJointTorqueButton", f => Fill(f, 0, "txtValue", "0.01"));
                // I about the pivot: 37.67 + 0.5 * 15^2 kg cm^2 = 0.015017 kg m^2.
                Assert.Equal(0.01 / 0.015017, Math.Abs(Simulate(h, "Arm").Last()[21]), 2);
            }
        }

        [Fact]
        public void ForceDrivesTheBlockAlongTheRod()
        {
            using (AddinHarness h = new AddinHarness("slider.iam"))
            {
                h.Session.GravityY = 0;
                Drive(h, "Rod", "AddJointForceButton", f => Fill(f, 0, "txtValue", "0.75"));
                // Speed is the magnitude of elements 16 to 18 of the last frame; 0.75 N on the
                // 0.75 kg block the damper test uses gives 1 m/s², so 1.0 m/s, to 2 places.
                Assert.Equal(1.0, Speed(Simulate(h, "Block").Last()), 2);
            }
        }

        [Fact]
        public void LinearSpringMakesTheBlockOscillate()
        {
            using (AddinHarness h = new AddinHarness("slider.iam"))
            {
                // A stiffness of 30 with a free length of 0; gravity stays on.
                Drive(h, "Rod", "AddJointLinearSpringButton", f => Fill(f, 0, "txtValue", "30", "txtFreeLength", "0"));
                // Projects elements 16 and 17 onto the rod's direction with cos 5° and sin 5°, and
                // the values must reach beyond ±0.3 on both sides.
                double[] along = Simulate(h, "Block").Select(p => p[16] * 0.996195 - p[17] * 0.087156).ToArray();
                Assert.True(along.Max() > 0.3 && along.Min() < -0.3, string.Join(" ", along));
            }
        }

        [Fact]
        public void LinearDamperHoldsTheBlockAtItsTerminalSpeed()
        {
            using (AddinHarness h = new AddinHarness("slider.iam"))
            {
                Drive(h, "Rod", "AddJointLinearDamperButton", f => Fill(f, 0, "txtValue", "5"));
                // m g sin(5 deg) / c
                Assert.Equal(0.75 * 9.81 * 0.0871557 / 5, Speed(Simulate(h, "Block").Last()), 3);
            }
        }

        [Fact]
        public void RotarySpringSwingsTheArmBackAndForth()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                h.Session.GravityY = 0;
                // With gravity off, the spring alone drives the arm from the typed initial angle
                // of 20.
                Drive(h, "Pivot", "AddJointRotarySpringButton", f => Fill(f, 0, "txtValue", "1", "txtInitialAngle", "20"));
                double[] omega = Simulate(h, "Arm").Select(p => p[21]).ToArray();
                // The value must pass 0.5 in both directions, so the arm swings back rather than
                // settling at once.
                Assert.True(omega.Max() > 0.5 && omega.Min() < -0.5, string.Join(" ", omega));
            }
        }

        [Fact]
        public void RotaryDamperSlowsTheSwingToGravityTorqueOverDamping()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                Drive(h, "Pivot", "AddJointRotaryDamperButton", f => Fill(f, 0, "txtValue", "1"));
                // Undamped the arm reaches 3.6 rad/s; damped it creeps at most m g d sin(30 deg) / c.
                double peak = Simulate(h, "Arm").Max(p => Math.Abs(p[21]));
                // The upper bound is 0.5 × 9.81 × 0.15 × 0.5 ≈ 0.368, so the peak must fall
                // between 0.3 and about 0.368.
                Assert.InRange(peak, 0.3, 0.5 * 9.81 * 0.15 * 0.5);
            }
        }

        [Fact]
        public void GravityFromTheDialogSwingsThePendulumTheOtherWay()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                // With the default gravity, element 21 at frame 10 is below −0.5.
                Assert.True(Simulate(h, "Arm")[10][21] < -0.5);
                // Unit −1 leaves the unit list alone; only the Y component is typed.
                Drive(h, null, "ShowGravitySettingsButton", f => Fill(f, -1, "txtGravityY", "9.81"));
                // After gravity Y is set to +9.81, the same value is above 0.5, so the swing has
                // reversed.
                Assert.True(Simulate(h, "Arm")[10][21] > 0.5);
            }
        }

        [Fact]
        public void TraceIsDrawnInTheChosenColour()
        {
            using (AddinHarness h = new AddinHarness("slider.iam"))
            {
                Color magenta = Color.FromArgb(255, 0, 255);
                Drive(h, "Block:Origin", "TraceSettingsButton", f =>
                {
                    // The colour is set on the button's BackColor, the same as a colour pick.
                    AddinHarness.Control<Button>(f, "cmdColor").BackColor = magenta;
                    // No unit and no fields: this only switches the dialog on and clicks OK.
                    Fill(f, -1);
                });
                MarkerClass marker = h.Session.GetMarkerClassFromBrowserNodeDefinition(h.Node("Block:Origin").BrowserNodeDefinition);
                Inventor.ComponentOccurrence block = h.Session.OccurrenceClassList.First(o => o.Occurrence.Name == "Block").Occurrence;
                // Moves the block's x translation to −15, −10 and −5 and updates the trace after
                // each move, so the trace has segments to draw.
                for (int i = 0; i < 3; i++)
                {
                    Inventor.Matrix m = block.Transformation;
                    m.set_Cell(1, 4, -15 + 5 * i);
                    block.Transformation = m;
                    marker.TraceObjectClass.UpdateLineStripGraphics(101);
                }
                // More than 50 exact magenta pixels means the trace was drawn in the chosen
                // colour.
                Assert.True(Pixels(h, magenta) > 50);
            }
        }

        [Fact]
        public void MarkerSizeLengthensTheShownMarkerLines()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                Color markerY = Color.FromArgb(0, 255, 0);
                // The marker is shown first so its lines are drawn before the size changes.
                h.Execute(h.Node("Base:Origin"), "ShowMarkerButton");
                int before = Pixels(h, markerY);
                Drive(h, null, "EditMarkerSizeButton", f => Fill(f, -1, "txtMarkerLength", "15"));
                // The line pixels must be more than 10 before the change and grow more than 2.5
                // times after it; the message shows both counts.
                Assert.True(before > 10 && Pixels(h, markerY) > 2.5 * before, before + " -> " + Pixels(h, markerY));
            }
        }
        #endregion

        #region Rules
        /// <summary>An empty, non-numeric or (where the value must be positive) non-positive field is red and disables OK.</summary>
        [Theory]
        [InlineData("pendulum.iam", "Pivot", "AddJointTorqueButton", "txtValue", "")]
        [InlineData("slider.iam", "Rod", "AddJointForceButton", "txtValue", "abc")]
        [InlineData("slider.iam", "Rod", "AddJointLinearSpringButton", "txtValue", "0")]
        [InlineData("slider.iam", "Rod", "AddJointLinearSpringButton", "txtFreeLength", "")]
        [InlineData("slider.iam", "Rod", "AddJointLinearDamperButton", "txtValue", "-1")]
        [InlineData("pendulum.iam", "Pivot", "AddJointRotarySpringButton", "txtInitialAngle", "x")]
        [InlineData("pendulum.iam", "Pivot", "AddJointRotaryDamperButton", "txtValue", "")]
        [InlineData("pendulum.iam", null, "EditMarkerSizeButton", "txtMarkerLength", "0")]
        [InlineData("pendulum.iam", null, "ShowGravitySettingsButton", "txtGravityZ", "g")]
        public void BadFieldIsRedAndDisablesOK(string _sample, string _node, string _button, string _field, string _text)
        {
            using (AddinHarness h = new AddinHarness(_sample))
            {
                // Defaults that fail both asserts if the callback never runs.
                bool okEnabled = true;
                Color colour = Color.Empty;
                Drive(h, _node, _button, f =>
                {
                    // Only some dialogs have an enable box; when there is one, it is checked so
                    // the fields are live.
                    CheckBox enable = f.Controls.Find("chkEnable", true).Cast<CheckBox>().FirstOrDefault();
                    if (enable != null) enable.Checked = true;
                    TextBox field = AddinHarness.Control<TextBox>(f, _field);
                    // Typing "1" first makes sure the bad text is a real change, even when it is
                    // "" and the box held "".
                    field.Text = "1";
                    field.Text = _text;
                    okEnabled = AddinHarness.Control<Button>(f, "cmdOK").Enabled;
                    colour = field.ForeColor;
                    // Cancel closes the dialog without applying anything.
                    AddinHarness.Control<Button>(f, "cmdCancel").PerformClick();
                });
                Assert.False(okEnabled);
                // Compared as ARGB because Color equality also compares names, and a named Red is
                // not equal to the same value built another way.
                Assert.Equal(Color.Red.ToArgb(), colour.ToArgb());
            }
        }

        /// <summary>Clicking the pressed mode button of a motion leaves no mode: OK is off until one is pressed again.</summary>
        [Theory]
        [InlineData("pendulum.iam", "Pivot", "SetRotationButton")]
        [InlineData("slider.iam", "Rod", "SetTranslationButton")]
        public void MotionWithNoModePressedCannotBeConfirmed(string _sample, string _node, string _button)
        {
            using (AddinHarness h = new AddinHarness(_sample))
            {
                // OK's state is recorded after each step; the expected sequence is on, off, on.
                List<bool> okEnabled = new List<bool>();
                Drive(h, _node, _button, f =>
                {
                    CheckBox constant = AddinHarness.Control<CheckBox>(f, "chkConstantMotion");
                    Func<bool> ok = () => AddinHarness.Control<Button>(f, "cmdOK").Enabled;
                    // The motion is enabled with a constant value, so OK's state depends only on
                    // the mode button.
                    AddinHarness.Control<CheckBox>(f, "chkEnableMotion").Checked = true;
                    AddinHarness.Control<TextBox>(f, "txtConstantValue").Text = "1";
                    okEnabled.Add(ok());
                    // Unchecking the pressed mode leaves no mode chosen.
                    constant.Checked = false;
                    okEnabled.Add(ok());
                    constant.Checked = true;
                    okEnabled.Add(ok());
                    AddinHarness.Control<Button>(f, "cmdCancel").PerformClick();
                });
                Assert.Equal(new[] { true, false, true }, okEnabled);
            }
        }

        /// <summary>The value typed in a unit reaches the solver's load expression in SI units.</summary>
        [Theory]
        [InlineData("slider.iam", "Rod", "AddJointForceButton", "ForcePropertyClass", 1, 4.448222)]
        [InlineData("slider.iam", "Rod", "AddJointForceButton", "ForcePropertyClass", 2, 1e-5)]
        [InlineData("pendulum.iam", "Pivot", "AddJointTorqueButton", "TorquePropertyClass", 1, 0.1129848)]
        [InlineData("pendulum.iam", "Pivot", "AddJointTorqueButton", "TorquePropertyClass", 2, 1e-7)]
        [InlineData("pendulum.iam", "Pivot", "AddJointRotarySpringButton", "RotarySpringPropertyClass", 1, 0.1129848)]
        [InlineData("pendulum.iam", "Pivot", "AddJointRotarySpringButton", "RotarySpringPropertyClass", 2, 1.355818)]
        [InlineData("pendulum.iam", "Pivot", "AddJointRotarySpringButton", "RotarySpringPropertyClass", 3, 0.01)]
        [InlineData("pendulum.iam", "Pivot", "AddJointRotaryDamperButton", "RotaryDamperPropertyClass", 1, 0.1129848)]
        [InlineData("pendulum.iam", "Pivot", "AddJointRotaryDamperButton", "RotaryDamperPropertyClass", 2, 1.355818)]
        [InlineData("pendulum.iam", "Pivot", "AddJointRotaryDamperButton", "RotaryDamperPropertyClass", 3, 0.01)]
        [InlineData("slider.iam", "Rod", "AddJointLinearSpringButton", "LinearSpringPropertyClass", 1, 175.1268)]
        [InlineData("slider.iam", "Rod", "AddJointLinearDamperButton", "LinearDamperPropertyClass", 2, 1000)]
        public void UnitIsConvertedToSI(string _sample, string _node, string _button, string _property, int _unit, double _si)
        {
            using (AddinHarness h = new AddinHarness(_sample))
            {
                // The unit index is picked and 1 is typed, so the expected coefficient is the
                // unit's SI factor, such as 4.448222 N per lbf or 0.1129848 N·m per lbf·in.
                Drive(h, _node, _button, f => Fill(f, _unit, "txtValue", "1"));
                ConstraintClass joint = h.Session.GetConstraintClassFromNodeDefinition(h.Node(_node).BrowserNodeDefinition);
                // The load property is read by name through reflection, so one theory covers all
                // five load classes.
                string equation = ((DynamicPropertyClass)typeof(ConstraintClass).GetProperty(_property).GetValue(joint)).GetForceTorqueGeneralEquation();
                // The coefficient is the text before the first '*', parsed with the invariant
                // culture; the tolerance is 1e-5 of the expected value.
                Assert.Equal(_si, double.Parse(equation.Split('*')[0], CultureInfo.InvariantCulture), _si * 1e-5);
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Executes a button on a node and answers the dialog it opens, modal or not; any other window
        /// (an exception's message box) is closed and fails the test.
        /// </summary>
        private static void Drive(AddinHarness _h, string _node, string _button, Action<Form> _answer)
        {
            // The windows open before the command, so the dialog can be told apart from them
            // afterwards.
            List<Form> before = System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList();
            List<string> others = new List<string>();
            bool answered = false;
            Action<Form> answer = f =>
            {
                // A window whose caption does not start with " IN-Motion :" is logged with its
                // caption and message text, read from a private field when one exists, then
                // closed, and counts as a failure.
                if (!f.Text.StartsWith(" IN-Motion :")) { others.Add(f.Text + ": " + f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(f)); f.Close(); return; }
                answered = true;
                _answer(f);
            };
            // A null node name executes the button with no node.
            AddinHarness.Answer(() => _h.Execute(_node == null ? null : _h.Node(_node), _button), answer);
            // A dialog shown without blocking never reaches the callback, so new visible windows
            // are answered here.
            if (!answered)
            {
                foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => !before.Contains(f) && f.Visible).ToList())
                {
                    answer(form);
                }
            }
            // Fails unless a dialog was answered and no other window appeared; the message lists
            // those windows.
            Assert.True(answered && others.Count == 0, string.Join("; ", others));
        }

        /// <summary>Switches the dialog on, picks the unit (unless negative), types the fields and clicks OK.</summary>
        private static void Fill(Form _form, int _unit, params string[] _fields)
        {
            // Dialogs with an enable box must be switched on before their fields count.
            CheckBox enable = _form.Controls.Find("chkEnable", true).Cast<CheckBox>().FirstOrDefault();
            if (enable != null) enable.Checked = true;
            if (_unit >= 0) AddinHarness.Control<ComboBox>(_form, "cmbValueUnit").SelectedIndex = _unit;
            // The fields come in name and value pairs, so an odd count would index past the end.
            for (int i = 0; i < _fields.Length; i += 2)
            {
                AddinHarness.Control<TextBox>(_form, _fields[i]).Text = _fields[i + 1];
            }
            // OK is clicked last, after every field has been typed.
            AddinHarness.Control<Button>(_form, "cmdOK").PerformClick();
        }

        /// <summary>
        /// Builds the solver model as the deck does and returns the occurrence's 28 values
        /// [pose(16), v, omega, a, alpha] of every frame.
        /// </summary>
        private static List<double[]> Simulate(AddinHarness _h, string _occurrence)
        {
            MotionSessionClass session = _h.Session;
            // The solver model is initialised before CADSMClass is used to start the dynamic run.
            session.InitializeCADSMClass();
            OccurrenceClass occurrence = session.OccurrenceClassList.First(o => o.Occurrence.Name == _occurrence);
            session.CADSMClass.StartDynamic();
            List<double[]> frames = new List<double[]>();
            DateTime end = DateTime.Now.AddSeconds(60);
            // k is the 1-based frame number and advances only when that frame is ready; the loop
            // sleeps 10 ms while the solver is still running and stops when it is not, or after 60
            // s.
            for (short k = 1; DateTime.Now < end;)
            {
                // Reads the 28 values of frame k for this occurrence's solver part.
                if (session.CADSMClass.CheckFrame(k)) frames.Add(((ICSMPartDisp)occurrence.CADSMPart).Pos4by4VelAccData(k++));
                else if (session.CADSMClass.IsSimulating()) Thread.Sleep(10);
                else break;
            }
            // Every physics test expects 101 frames, so a shorter or longer run fails here.
            Assert.Equal(101, frames.Count);
            return frames;
        }

        private static double Speed(double[] _frame)
        {
            // Magnitude of elements 16 to 18, for example (0.6, 0.8, 0) gives 1.0.
            return Math.Sqrt(_frame[16] * _frame[16] + _frame[17] * _frame[17] + _frame[18] * _frame[18]);
        }

        /// <summary>Pixels of exactly this colour in the host's drawing of the view.</summary>
        private static int Pixels(AddinHarness _h, Color _colour)
        {
            // The host draws the view into an 800×600 bitmap.
            using (Bitmap bitmap = new Bitmap(800, 600))
            {
                // The Graphics is disposed before the pixels are read.
                using (Graphics graphics = Graphics.FromImage(bitmap)) _h.Application.Render(graphics, bitmap.Size);
                int count = 0;
                // Counts every pixel whose ARGB value matches exactly; a shaded or blended pixel
                // does not count.
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).ToArgb() == _colour.ToArgb()) count++;
                return count;
            }
        }
        #endregion
    }
}
