/*
 * Tests that load, drive and unload the add-in inside a host application object, then check the
 * forms it opens, its session objects and the environments, control definitions and buttons the
 * host reports. Windows opened during an action are answered by a callback passed to
 * AddinHarness.Answer. The local Click helper answers a window by pressing a button by its
 * caption, or closes it when there is none. Most tests open a sample assembly in a using block for
 * the harness. Tests that need Rotation, Translation or Torque nodes first create them with
 * AddMotionOrLoad, as the dialogs' OK would.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Inventor;
using INMotion2010Addin;
using INMotion2010Project;
using Xunit;

namespace INMotion2010.Tests
{
    /// <summary>
    /// Issue #5: the add-in's load behind the licence check, its environment and buttons, the
    /// commands of the twelve new buttons, unload, and the context menu's choice by node.
    /// </summary>
    public class AddinLoadTests
    {
        /// <summary>The seven buttons of the IN-Motion ribbon panel and command bar, in order.</summary>
        private static readonly string[] FormButtons = { "ShowSimulationAndPlaybackDeckButton", "ShowGravitySettingsButton",
            "EditMarkerSizeButton", "MotionBrowserShowButton", "DeleteTracesButton", "ShowINMotionHelpButton", "ShowAboutINMotionButton" };

        #region Helpers
        /// <summary>Clicks the form's button with this text (dialogs and message boxes), else closes the form.</summary>
        private static void Click(Form _form, string _text)
        {
            // AllControls walks nested containers, so a button inside a panel is still found; the
            // caption must match exactly, and the first match wins.
            Button button = AllControls(_form).OfType<Button>().FirstOrDefault(b => b.Text == _text);
            // Closing the form when no button matches keeps an unexpected window from staying
            // open.
            if (button != null) button.PerformClick(); else _form.Close();
        }
        private static IEnumerable<Control> AllControls(Control _control)
        {
            // Yields each child and then its descendants, depth first, by recursing into every
            // child; a control with no children contributes nothing, so the form itself is never
            // in the result.
            return _control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
        }
        /// <summary>Short internal names of buttons.</summary>
        private static string Names(IEnumerable<ButtonDefinition> _buttons)
        {
            // Replace removes the prefix wherever it occurs, not only at the start; the names are
            // joined with single spaces, so an empty sequence gives "", which the Arm context-menu
            // case expects.
            return string.Join(" ", _buttons.Select(b => b.InternalName.Replace(AddinHarness.Command, "")));
        }
        /// <summary>The open form of this type, if any.</summary>
        private static T Open<T>() where T : Form
        {
            // Hidden forms are skipped and null is returned when no visible one exists, which the
            // Assert.Null checks rely on.
            return System.Windows.Forms.Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
        }
        #endregion

        #region Load and unload
        [Fact]
        public void Activate_LicenceRefused_LoadsNoCommands()
        {
            // Built by hand instead of through AddinHarness so the test controls the Activate call
            // and sees the licence prompt it raises.
            HostApplication host = new HostApplication();
            host.OpenAssembly(System.IO.Path.Combine(AddinHarness.SampleFolder, "pendulum.iam"));
            StandardAddInServer server = new StandardAddInServer();
            List<string> seen = new List<string>();

            // Expired trial: Activate asks for a key, the prompt is cancelled, a message says so.
            AddinHarness.Answer(() => server.Activate(new InventorHost.AddInSite(host), true), form =>
            {
                // Captions are recorded in the order the windows appear, because the assertion
                // below compares the whole sequence.
                seen.Add(form.Text);
                // The activation dialog is answered with its Activate button and any other window
                // with OK.
                Click(form, form is VeldatixActivationCmdDlg ? "Activate" : "OK");
            });
            // Deactivate still runs after the refused activation, and must not throw when nothing
            // was registered.
            server.Deactivate();

            // Exactly two windows, in this order; the leading space in the first caption is part
            // of the dialog's title.
            Assert.Equal(new[] { " IN-Motion : Activation", "Activation Cancelled" }, seen);
            // A refused licence must leave no environment, no control definition with the command
            // prefix and no visible button behind.
            Assert.DoesNotContain(host.UserInterfaceManager.Environments.Cast<Inventor.Environment>(), e => e.InternalName == AddinHarness.Environment);
            Assert.DoesNotContain(host.CommandManager.ControlDefinitions.Cast<ControlDefinition>(), d => d.InternalName.StartsWith(AddinHarness.Command));
            Assert.Empty(host.GetVisibleButtons());
        }

        [Theory]
        [InlineData(UserInterfaceStyleEnum.kRibbonInterface)]
        [InlineData(UserInterfaceStyleEnum.kClassicInterface)]
        public void EnterEnvironment_ShowsTheSevenButtonsAndTheMotionBrowser(UserInterfaceStyleEnum _style)
        {
            // Each interface style is run separately; the buttons must be the same seven in the
            // same order in both.
            using (AddinHarness h = new AddinHarness("pendulum.iam", false, _style))
            {
                // Before the environment is entered, none of the add-in's buttons is visible.
                Assert.Empty(h.Application.GetVisibleButtons());
                h.Application.ActivateEnvironment(AddinHarness.Environment);
                // Waits on the harness after entering the environment, before the buttons, browser
                // pane and nodes are read.
                AddinHarness.WaitForSplash();

                // Compares the joined short names, so a missing, extra or reordered button fails
                // with a readable string.
                Assert.Equal(string.Join(" ", FormButtons), Names(h.Application.GetVisibleButtons()));
                Assert.Equal("INMotionBrowserPane", h.Document.BrowserPanes.ActivePane.InternalName);
                // The pendulum's joint node must appear in the motion browser under its label.
                Assert.Equal("Pivot", h.Node("Pivot").BrowserNodeDefinition.Label);
            }
        }

        [Fact]
        public void RegisterAndUnregister_WriteAndClearTheAddinKeys()
        {
            // The class key of the add-in under HKEY_CLASSES_ROOT; Register and Unregister are
            // static and write the real registry.
            string clsid = "CLSID\\{8f61d1ef-edfe-4ddd-904e-1c3f1ac12261}";
            StandardAddInServer.Register(typeof(StandardAddInServer));
            using (Microsoft.Win32.RegistryKey settings = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(clsid + "\\Settings"))
            {
                // Register must write both Settings values; LoadOnStartUp is stored as the string
                // "1", not as a number.
                Assert.Equal("Standard", settings.GetValue("AddInType"));
                Assert.Equal("1", settings.GetValue("LoadOnStartUp"));
            }
            StandardAddInServer.Unregister(typeof(StandardAddInServer));
            // OpenSubKey returns null for a missing key, so this proves that Unregister removed
            // the Settings key.
            Assert.Null(Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(clsid + "\\Settings"));
        }

        [Fact]
        public void Deactivate_AfterClose_UnloadsTheAddin()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                // The document is closed first, so Deactivate runs with no open assembly.
                h.Application.CloseDocument();
                List<string> messages = new List<string>();
                // Marshal.ReleaseComObject refuses the managed stand-in: Deactivate shows its message.
                AddinHarness.Answer(h.Server.Deactivate, form => { messages.Add(form.Text); Click(form, "OK"); });

                // Deactivate must show exactly one message.
                Assert.Single(messages);
                // The static fields shared through InventorButton must be cleared, so a later load
                // does not see the old session list or application.
                Assert.Null(InventorButton.MotionSessionClassList);
                Assert.Null(InventorButton.InventorApplication);
                Assert.DoesNotContain(h.Application.UserInterfaceManager.ParallelEnvironments.Cast<Inventor.Environment>(),
                    e => e.InternalName == AddinHarness.Environment);
            }
        }
        #endregion

        #region Buttons
        [Theory]
        [InlineData("pendulum.iam", "Pivot", "SetRotationButton", typeof(SetRotationCmdDlg))]
        [InlineData("slider.iam", "Rod", "SetTranslationButton", typeof(SetTranslationCmdDlg))]
        [InlineData("slider.iam", "Rod", "AddJointForceButton", typeof(ForcePropertyCmdDlg))]
        [InlineData("pendulum.iam", "Pivot", "AddJointRotarySpringButton", typeof(RotarySpringCmdDlg))]
        [InlineData("pendulum.iam", "Pivot", "AddJointRotaryDamperButton", typeof(RotaryDamperCmdDlg))]
        [InlineData("slider.iam", "Rotation", "SetRotationButton", typeof(SetRotationCmdDlg))]
        [InlineData("slider.iam", "Translation", "SetTranslationButton", typeof(SetTranslationCmdDlg))]
        public void Button_OpensItsDialog(string _sample, string _node, string _button, Type _dialog)
        {
            using (AddinHarness h = new AddinHarness(_sample))
            {
                // Rotation and Translation nodes exist only once a motion has been added to the
                // Rod joint.
                if (_node == "Rotation" || _node == "Translation")
                {
                    AddMotionOrLoad(h, "Rod", _node);
                }
                // Every window handed to the callback is closed, so the dialog checked below must
                // stay open after the command returns.
                AddinHarness.Answer(() => h.Execute(h.Node(_node), _button), f => f.Close());

                // Single fails when there is no visible form or more than one, so a stray window
                // fails the test as well as a missing dialog.
                Form form = System.Windows.Forms.Application.OpenForms.Cast<Form>().Single(f => f.Visible);
                Assert.IsType(_dialog, form);
                form.Close();
            }
        }

        [Fact]
        public void SimulationDeckButton_OpensOneDeckAtATime()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                // The second click must not open a second deck; the first one is still open.
                h.Execute(null, "ShowSimulationAndPlaybackDeckButton");
                h.Execute(null, "ShowSimulationAndPlaybackDeckButton");
                Assert.Single(System.Windows.Forms.Application.OpenForms.OfType<ShowSimulationAndPlaybackDeckCmdDlg>());

                // Once the open deck is closed, the button must open a fresh one.
                Open<ShowSimulationAndPlaybackDeckCmdDlg>().Close();
                h.Execute(null, "ShowSimulationAndPlaybackDeckButton");
                Assert.NotNull(Open<ShowSimulationAndPlaybackDeckCmdDlg>());
            }
        }

        [Fact]
        public void AboutButton_ShowsTheVersion()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                string version = null;
                AddinHarness.Answer(() => h.Execute(null, "ShowAboutINMotionButton"), form =>
                {
                    // All label texts are joined with "|" so a single Contains check finds the
                    // version line, whichever label holds it.
                    version = string.Join("|", AllControls(form).OfType<Label>().Select(l => l.Text));
                    Click(form, "OK");
                });
                Assert.Contains("Version " + InventorButton.GetINMotionVersion(), version);
            }
        }

        [Fact]
        public void HelpButton_OpensTheHelpFileBesideTheAddin()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                string title = null, text = null;
                AddinHarness.Answer(() => h.Execute(null, "ShowINMotionHelpButton"), form =>
                {
                    title = form.Text;
                    // The help text is read from every text box on the form, joined with "|",
                    // before the form is closed.
                    text = string.Join("|", AllControls(form).OfType<TextBox>().Select(t => t.Text));
                    form.Close();
                });
                // The leading space in the caption is part of the expected title.
                Assert.Equal(" IN-Motion : Help", title);
                Assert.Contains("Commands on the IN-Motion tab", text);
            }
        }

        [Fact]
        public void ForceTorqueGraphButton_WithoutFrames_SaysSo()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                List<string> captions = new List<string>();
                // With no simulation run, the command must show only a message box captioned
                // "IN-Motion" and no plot window.
                AddinHarness.Answer(() => h.Execute(h.Node("Pivot"), "ShowForceTorqueGraphButton"), form => { captions.Add(form.Text); Click(form, "OK"); });

                Assert.Equal(new[] { "IN-Motion" }, captions);
                Assert.Null(Open<ShowPlotCmdDlg>());
            }
        }

        [Fact]
        public void ForceTorqueGraphButton_AfterASimulation_PlotsTheJoint()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                h.Execute(null, "ShowSimulationAndPlaybackDeckButton");
                // The simulate button is looked up by name on the open deck.
                Button simulate = AddinHarness.Control<Button>(Open<ShowSimulationAndPlaybackDeckCmdDlg>(), "cmdSimulate");
                simulate.PerformClick();
                // The simulate button is disabled during a run, so waiting up to 60000 ms for it
                // to come back waits for the run to end.
                Assert.True(AddinHarness.Pump(() => simulate.Enabled, 60000));
                Assert.NotEmpty(h.Session.SimulationFrameClassList);

                // Other windows are closed by the callback; the plot form must still be open
                // afterwards.
                AddinHarness.Answer(() => h.Execute(h.Node("Pivot"), "ShowForceTorqueGraphButton"), form => form.Close());
                Assert.NotNull(Open<ShowPlotCmdDlg>());
            }
        }

        [Fact]
        public void AllowZRotationButton_TogglesTheJointsElement()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                // Single also checks that the pendulum has exactly one joint.
                ConstraintClass pivot = h.Session.ConstraintClassList.Single();
                // Each execution flips the flag: false to true here, then back to false below.
                h.Execute(h.Node("Pivot"), "AllowZRotationButton");
                Assert.True(pivot.AllowZRotation);
                h.Execute(h.Node("Pivot"), "AllowZRotationButton");
                Assert.False(pivot.AllowZRotation);
            }
        }

        [Theory]
        [InlineData("Rotation")]
        [InlineData("Translation")]
        public void DeleteMotionButton_RemovesTheMotionAndItsNode(string _motion)
        {
            using (AddinHarness h = new AddinHarness("slider.iam"))
            {
                // The motion must exist, with its node, before its node can be executed on.
                ConstraintClass rod = AddMotionOrLoad(h, "Rod", _motion);
                h.Execute(h.Node(_motion), "DeleteMotionButton");

                // The cast to object gives the conditional a common type for the two motion
                // classes.
                Assert.Null(_motion == "Rotation" ? (object)rod.RotationClass : rod.TranslationClass);
                // The node must be gone from the browser as well as from the joint.
                Assert.DoesNotContain(h.Nodes(), n => n.BrowserNodeDefinition.Label == _motion);
            }
        }

        [Fact]
        public void DeleteTracesButton_DeletesEveryTrace()
        {
            using (AddinHarness h = new AddinHarness("pendulum.iam"))
            {
                // The trace is attached by hand so there is one to delete without running a
                // simulation.
                MarkerClass marker = h.Session.GetMarkerClassFromBrowserNodeDefinition(h.Node("Pivot:MarkerI").BrowserNodeDefinition);
                marker.TraceObjectClass = new TraceObjectClass(marker);
                // Executed with no node, since the button acts on the whole session.
                h.Execute(null, "DeleteTracesButton");

                Assert.Null(marker.TraceObjectClass);
                // Both the marker's trace and the session's trace graphics data sets must be empty
                // afterwards.
                Assert.Empty(h.Session.GraphicsDataSetsTrace.Cast<object>());
            }
        }
        #endregion

        #region Context menu
        /// <summary>
        /// Expected names in menu order; a "+shown" suffix means the marker is shown before the
        /// menu opens, and "" means the node offers no commands.
        /// </summary>
        [Theory]
        [InlineData("pendulum.iam", "Pivot", "SetRotationButton AddJointTorqueButton AddJointRotarySpringButton AddJointRotaryDamperButton AllowZRotationButton ShowForceTorqueGraphButton")]
        [InlineData("slider.iam", "Rod", "SetRotationButton SetTranslationButton AddJointTorqueButton AddJointRotarySpringButton AddJointRotaryDamperButton AddJointForceButton AddJointLinearSpringButton AddJointLinearDamperButton AllowZRotationButton ShowForceTorqueGraphButton")]
        [InlineData("slider.iam", "Guide", "ShowForceTorqueGraphButton")]
        [InlineData("pendulum.iam", "Pivot:MarkerI", "ShowMarkerButton ShowPlotButton DeletePlotButton TraceSettingsButton")]
        [InlineData("pendulum.iam", "Pivot:MarkerI+shown", "HideMarkerButton ShowPlotButton DeletePlotButton TraceSettingsButton")]
        [InlineData("pendulum.iam", "Rotation", "SetRotationButton DeleteMotionButton ShowForceTorqueGraphButton")]
        [InlineData("pendulum.iam", "Torque", "AddJointTorqueButton DeleteDynamicPropertyButton ShowForceTorqueGraphButton")]
        [InlineData("pendulum.iam", "Arm", "")]
        public void ContextMenu_OffersTheNodesCommands(string _sample, string _node, string _expected)
        {
            using (AddinHarness h = new AddinHarness(_sample))
            {
                // "Pivot:MarkerI+shown" gives the label "Pivot:MarkerI"; a label without "+" is
                // returned unchanged.
                string label = _node.Split('+')[0];
                if (_node.EndsWith("+shown"))
                {
                    // Showing the marker first must swap ShowMarkerButton for HideMarkerButton in
                    // the menu.
                    h.Execute(h.Node(label), "ShowMarkerButton");
                }
                else if (label == "Rotation" || label == "Torque")
                {
                    // Rotation and Torque nodes are created on the pendulum's joint so the menus
                    // for those nodes can be checked.
                    AddMotionOrLoad(h, "Pivot", label);
                }
                Assert.Equal(_expected, Names(h.Application.ShowContextMenu(h.Node(label))));
            }
        }

        /// <summary>Gives the joint a motion or a torque with its node, as the dialogs' OK does.</summary>
        private static ConstraintClass AddMotionOrLoad(AddinHarness _h, string _joint, string _kind)
        {
            // The joint is found from its browser node's definition.
            ConstraintClass joint = _h.Session.GetConstraintClassFromNodeDefinition(_h.Node(_joint).BrowserNodeDefinition);
            switch (_kind)
            {
                // The motion is set on the joint before its node is added, and
                // AddMotionBrowserNode receives both.
                case "Rotation": joint.RotationClass = new RotationClass(joint); _h.Session.AddMotionBrowserNode(joint, joint.RotationClass); break;
                case "Translation": joint.TranslationClass = new TranslationClass(joint); _h.Session.AddMotionBrowserNode(joint, joint.TranslationClass); break;
                // Any kind other than Rotation or Translation gets a torque; for example "Torque"
                // ends up here.
                default: joint.TorquePropertyClass = new TorquePropertyClass(joint); _h.Session.AddDynamicPropertyBrowserNode(joint, joint.TorquePropertyClass); break;
            }
            return joint;
        }
        #endregion
    }
}
