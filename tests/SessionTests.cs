/*
 * Drives the add-in through AddinHarness on sample assemblies. Each test enters IN-Motion inside
 * Quietly, which fails the test if any window other than the splash appeared. It then checks the
 * active browser pane, the browser node labels, the joint type chosen for each constraint, and the
 * data read back after a save and reopen. Each test disposes its harness at the end of a using
 * block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Inventor;
using INMotion2010Project;
using Xunit;

namespace INMotion2010.Tests
{
    /// <summary>
    /// The session core through the host stand-in and the add-in: the motion browser built on
    /// entering IN-Motion, the model pane on leaving, the constraint-to-joint mapping and the
    /// IN-Motion data saved with the file.
    /// </summary>
    public class SessionTests
    {
        private const string MotionPane = "INMotionBrowserPane";

        /// <summary>
        /// Casts the active document to AssemblyDocument, so it throws if any other kind of
        /// document is active. The returned internal name is compared with MotionPane after
        /// entering and with AmBrowserArrangement after leaving.
        /// </summary>
        private static string ActivePane(AddinHarness _harness)
        {
            return ((AssemblyDocument)_harness.Application.ActiveDocument).BrowserPanes.ActivePane.InternalName;
        }

        /// <summary>
        /// Runs a step that may enter the environment; every window it opens other than the
        /// splash (which closes itself) is closed and fails the test, as the add-in shows its
        /// errors in message boxes.
        /// </summary>
        private static void Quietly(Action _step)
        {
            List<string> windows = new List<string>();
            // The callback receives each window opened during the step. The splash is let through;
            // any other window is recorded by type name and closed.
            AddinHarness.Answer(_step, f =>
            {
                if (!(f is SplashScreenCmdDlg))
                {
                    windows.Add(f.GetType().Name);
                    f.Close();
                }
            });
            // The list is checked only after the splash wait. Assert.Empty lists the recorded type
            // names on failure, so a failing test names each message box that appeared.
            AddinHarness.WaitForSplash();
            Assert.Empty(windows);
        }

        private static AddinHarness Enter(string _sample)
        {
            AddinHarness h = null;
            // The harness is constructed inside the step, so windows opened by its construction
            // fall under the same check; the captured local carries it out of the lambda.
            Quietly(() => h = new AddinHarness(_sample));
            return h;
        }

        /// <summary>
        /// Expected labels follow the order Nodes() yields them: the root, then for each part its
        /// Markers folder with the origin and each constraint's MarkerJ or MarkerI, then the
        /// constraint nodes. In pendulum.iam, Base holds Pivot:MarkerJ and Arm holds Pivot:MarkerI.
        /// </summary>
        [Theory]
        [InlineData("pendulum.iam", "IN-Motion|Base|Markers|Base:Origin|Pivot:MarkerJ|Arm|Markers|Arm:Origin|Pivot:MarkerI|Pivot", "Pivot=Revolute")]
        [InlineData("slider.iam", "IN-Motion|Base|Markers|Base:Origin|Rod:MarkerJ|Guide:MarkerJ|Block|Markers|Block:Origin|Rod:MarkerI|Guide:MarkerI|Rod|Guide",
            "Rod=Cylindrical|Guide=Planar")]
        public void EnteringBuildsTheMotionBrowser(string _sample, string _labels, string _joints)
        {
            using (AddinHarness h = Enter(_sample))
            {
                Assert.Equal(MotionPane, ActivePane(h));
                // Joining with | makes one comparison fail on any missing, extra or reordered
                // node.
                Assert.Equal(_labels, string.Join("|", h.Nodes().Select(n => n.BrowserNodeDefinition.Label)));
                Assert.Equal(_joints, string.Join("|", h.Session.ConstraintClassList.Select(c => c.BrowserNode.BrowserNodeDefinition.Label + "=" + c.JointType)));
                // Every node tooltipped Marker must resolve back to a marker object through the
                // session's lookup.
                Assert.All(h.Nodes().Where(n => n.BrowserNodeDefinition.ToolTipText == "Marker"),
                    n => Assert.NotNull(h.Session.GetMarkerClassFromBrowserNodeDefinition(n.BrowserNodeDefinition)));
            }
        }

        [Fact]
        public void LeavingRestoresTheModelPaneAndEnteringAgainRefreshesTheSameSession()
        {
            using (AddinHarness h = Enter("pendulum.iam"))
            {
                MotionSessionClass session = h.Session;
                ConstraintClass pivot = session.ConstraintClassList[0];
                // A rotation is added before leaving, so the re-entry checks cover a node created
                // during the session and not only those built from constraints.
                pivot.RotationClass = new RotationClass(pivot);
                session.AddMotionBrowserNode(pivot, pivot.RotationClass);
                int nodeCount = h.Nodes().Count;

                // Switching to the assembly environment leaves IN-Motion, and the model pane must
                // be the active one again.
                h.Application.ActivateEnvironment("AMxAssemblyEnvironment");
                Assert.Equal("AmBrowserArrangement", ActivePane(h));

                Quietly(() => h.Application.ActivateEnvironment(AddinHarness.Environment));
                Assert.Equal(MotionPane, ActivePane(h));
                // These are reference checks: re-entering must reuse the same session object, and
                // h.Node must return the very node object made before leaving.
                Assert.Same(session, h.Session);
                Assert.Equal(nodeCount, h.Nodes().Count);
                Assert.Same(pivot.RotationClass.BrowserNode, h.Node("Rotation"));
            }
        }

        [Theory]
        [InlineData("Insert", "Revolute")]
        [InlineData("Angle", "Angle")]
        [InlineData("PlanePair", "Planar")]
        [InlineData("LinePair", "Cylindrical")]
        [InlineData("PointPair", "Spherical")]
        [InlineData("LinePoint", "PointInLine")]
        [InlineData("PlanePoint", "PointInPlane")]
        [InlineData("PlaneLine", "LineInPlane")]
        [InlineData("CirclePair", "Revolute")]
        [InlineData("CirclePlane", null)]
        public void ConstraintMapsToTheJointOfItsKindAndEntities(string _constraint, string _jointType)
        {
            using (AddinHarness h = Enter("joints.iam"))
            {
                // Find gives null when no constraint has that name, and ?. turns that into a null
                // joint type. So the CirclePlane row passes whether the constraint is missing from
                // the list or present without a joint.
                ConstraintClass constraintClass = h.Session.ConstraintClassList.Find(c => c.ConstraintName == _constraint);
                Assert.Equal(_jointType, constraintClass?.JointType);
                // A mapped constraint shows one node of its own and two markers, MarkerI and
                // MarkerJ, both matched by the prefix; an unmapped one shows none.
                Assert.Equal(_jointType == null ? 0 : 1, h.Nodes().Count(n => n.BrowserNodeDefinition.Label == _constraint));
                Assert.Equal(_jointType == null ? 0 : 2, h.Nodes().Count(n => n.BrowserNodeDefinition.Label.StartsWith(_constraint + ":Marker")));
            }
        }

        /// <summary>A marker on an axis that is not square to a world axis has unit axes at right angles.</summary>
        [Fact]
        public void MarkerOfASlantedAxisIsOrthonormal()
        {
            using (AddinHarness h = Enter("joints.iam"))
            {
                ConstraintClass constraintClass = h.Session.ConstraintClassList.Find(c => c.ConstraintName == "SlantedAxes");
                foreach (Matrix marker in new[] { constraintClass.Marker1Transformationf, constraintClass.Marker2Transformationf })
                {
                    // The sum over k of cell(k,i)·cell(k,j) is the dot product of columns i and j
                    // (cells are 1-based). It must be 1 on the diagonal and 0 off it, to 9 decimal
                    // places.
                    for (int i = 1; i <= 3; i++)
                        for (int j = 1; j <= 3; j++)
                            Assert.Equal(i == j ? 1.0 : 0.0, Enumerable.Range(1, 3).Sum(k => marker.get_Cell(k, i) * marker.get_Cell(k, j)), 9);
                }
            }
        }

        [Fact]
        public void SavedDataComesBackWhenTheFileIsReopenedAndEntered()
        {
            using (AddinHarness h = Enter("pendulum.iam"))
            {
                MotionSessionClass session = h.Session;
                // TimeStart and GravityZ are not set here and are expected back as 0.
                session.SimulationSettings.TimeEnd = 2.5;
                session.SimulationSettings.FrameInterval = 0.02;
                session.GravityX = 1.5;
                session.GravityY = -3.0;
                ConstraintClass pivot = session.ConstraintClassList[0];
                pivot.RotationClass = new RotationClass(pivot) { OscillationBool = true, Frequency = 2.0, Amplitude = 0.3 };
                session.AddMotionBrowserNode(pivot, pivot.RotationClass);
                pivot.TorquePropertyClass = new TorquePropertyClass(pivot) { Value = 4.5 };
                session.AddDynamicPropertyBrowserNode(pivot, pivot.TorquePropertyClass);

                // Save, close and reopen the same file, then enter again, so the session must be
                // rebuilt from what the document stored.
                h.Application.SaveDocument();
                h.Application.CloseDocument();
                h.Application.OpenAssembly(h.FileName);
                Quietly(() => h.Application.ActivateEnvironment(AddinHarness.Environment));

                MotionSessionClass reopened = h.Session;
                // A different session object shows that the values below came from the file, not
                // from the object still in memory.
                Assert.NotSame(session, reopened);
                Assert.Equal(new[] { 0.0, 2.5, 0.02, 1.5, -3.0, 0.0 }, new[] { reopened.SimulationSettings.TimeStart, reopened.SimulationSettings.TimeEnd,
                    reopened.SimulationSettings.FrameInterval, reopened.GravityX, reopened.GravityY, reopened.GravityZ });
                pivot = reopened.ConstraintClassList[0];
                Assert.Equal(new object[] { true, 2.0, 0.3, 4.5 }, new object[] { pivot.RotationClass.OscillationBool, pivot.RotationClass.Frequency,
                    pivot.RotationClass.Amplitude, pivot.TorquePropertyClass.Value });
                // The child node tooltips must come back in the order the rotation and torque were
                // added.
                Assert.Equal(new[] { "Rotation", "Torque" }, pivot.BrowserNode.BrowserNodes.Cast<BrowserNode>().Select(n => n.BrowserNodeDefinition.ToolTipText));
            }
        }
    }
}
