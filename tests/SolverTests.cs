/*
 * Checks the solver engine against closed-form mechanics. Each test builds a model with the
 * SolverModelBuilder helpers, runs it with Run, then compares each frame's pose, velocity and load
 * arrays with analytic values. Frame k is taken to be at time 0.01·(k−1) s. A TimeEnd of 2 yields
 * 201 frames, and tests that leave TimeEnd unset expect 101. Angles are read with AngleZ from the
 * x axis of the pose.
 */
using System;
using System.Globalization;
using System.Threading;
using INMotion2010;
using Xunit;
using static INMotion2010Tests.SolverModelBuilder;

namespace INMotion2010Tests
{
    /// <summary>
    /// The solver engine against closed forms, with models built the add-in's way.
    /// </summary>
    public class SolverTests
    {
        private const double G = 9.81;
        /// <summary>
        /// AddPart takes cm and kg·cm², so Pendulum passes ArmLength·100 as the centre of mass
        /// offset and ArmInertia·1e4 as Izz.
        /// </summary>
        private const double ArmMass = 1.0, ArmLength = 0.5, ArmInertia = 0.01;   // kg, m (pivot to centre of mass), kg·m² about the centre of mass

        /// <summary>
        /// A grounded base and an arm hanging from a revolute joint about global z at the origin
        /// (one joint per bearing offset along z, cm), swung out by _angle; gravity along -Y.
        /// </summary>
        private static INMotion2010Class Pendulum(double _angle, double[] _bearingsCm, out CSMPart _arm, out CSMRevoluteJoint _joint)
        {
            INMotion2010Class engine = new INMotion2010Class();
            engine.SetGravity(0, -G, 0);
            CSMAssembly assembly = engine.Assembly;
            CSMMarker origin;
            CSMFixedJoint fixedJoint;
            // An x axis of (1,0,0) and a z axis of (0,0,1) give y = z×x = (0,1,0), an identity
            // pose. armPose turns that frame by _angle about z, so the arm's centre of mass at (0,
            // −50, 0) cm swings _angle away from straight down.
            double[] identity = Frame(new double[3], new double[] { 1, 0, 0 }, new double[] { 0, 0, 1 });
            double[] armPose = Frame(new double[3], new double[] { Math.Cos(_angle), Math.Sin(_angle), 0 }, new double[] { 0, 0, 1 });
            AddPart(assembly, "Base:1", 0, identity, true, 5, new double[3], new double[] { 1000, 1000, 1000, 0, 0, 0 }, out origin, out fixedJoint);
            _arm = AddPart(assembly, "Arm:1", 1, armPose, false, ArmMass, new double[] { 0, -ArmLength * 100, 0 }, new double[] { 100, 100, ArmInertia * 1e4, 0, 0, 0 }, out origin, out fixedJoint);
            _joint = null;
            for (int i = 0; i < _bearingsCm.Length; i++)
            {
                double[] centre = { 0, 0, _bearingsCm[i] };
                _joint = (CSMRevoluteJoint)assembly.AddRevoluteJoint();
                _joint.Name = "Insert:" + (i + 1);
                _joint.MarkerI = AddMarker(assembly, null, identity, Frame(centre, new double[] { 1, 0, 0 }, new double[] { 0, 0, 1 }), _joint.Name + ":MarkerI").FullName();
                _joint.MarkerJ = AddMarker(assembly, _arm, armPose, Frame(centre, new double[] { Math.Cos(_angle), Math.Sin(_angle), 0 }, new double[] { 0, 0, 1 }), _joint.Name + ":MarkerJ").FullName();
            }
            return engine;
        }

        private static double PivotInertia
        {
            // Parallel-axis sum: 0.01 + 1·0.5² = 0.26 kg·m².
            get { return ArmInertia + ArmMass * ArmLength * ArmLength; }
        }

        [Fact]
        public void PendulumSwingsWithTheSmallSwingPeriodAndKeepsItsEnergy()
        {
            CSMPart arm;
            CSMRevoluteJoint joint;
            const double amplitude = 0.1;
            INMotion2010Class engine = Pendulum(amplitude, new double[] { 0 }, out arm, out joint);
            engine.TimeEnd = 2;
            string transcript;
            int frames = Run(engine, out transcript);
            // 201 frames cover times 0 to 2 s in 0.01 s steps, with both ends included.
            Assert.Equal(201, frames);
            // Each call must return a new array, not a shared buffer.
            Assert.NotSame(arm.Pos4by4VelAccData(1), arm.Pos4by4VelAccData(1));

            // Small-swing period with the first amplitude term: 2π·√(0.26/(1·9.81·0.5)) ≈ 1.4466
            // s, times 1 + 0.1²/16 = 1.000625, gives about 1.4475 s.
            double period = 2 * Math.PI * Math.Sqrt(PivotInertia / (ArmMass * G * ArmLength)) * (1 + amplitude * amplitude / 16);
            // The arm is released at rest, so the starting energy is only potential, taking the
            // pivot height as zero.
            double energy0 = -ArmMass * G * ArmLength * Math.Cos(amplitude);
            double previous = amplitude, firstCrossing = double.NaN, secondCrossing = double.NaN;
            for (short k = 1; k <= frames; k++)
            {
                double[] data = arm.Pos4by4VelAccData(k);
                double angle = AngleZ(data);
                // data[21] is used as the angular speed about z. Kinetic plus potential energy
                // must stay within 1e-6 J of the start in every frame.
                double energy = 0.5 * PivotInertia * data[21] * data[21] - ArmMass * G * ArmLength * Math.Cos(angle);
                Assert.InRange(energy - energy0, -1e-6, 1e-6);
                if (k > 1 && Math.Sign(angle) != Math.Sign(previous))
                {
                    // Linear interpolation between frame k−1, at 0.01·(k−2) s, and frame k. With
                    // previous = 0.02 and angle = −0.01, the zero lies 2/3 of a step past frame
                    // k−1.
                    double crossing = 0.01 * (k - 2) + 0.01 * previous / (previous - angle);
                    if (double.IsNaN(firstCrossing)) firstCrossing = crossing; else if (double.IsNaN(secondCrossing)) secondCrossing = crossing;
                }
                previous = angle;
            }
            // Successive zero crossings are half a period apart, so twice their gap must match the
            // period to within 2e-4 relative.
            Assert.InRange(2 * (secondCrossing - firstCrossing) / period, 1 - 2e-4, 1 + 2e-4);
        }

        [Fact]
        public void DrivenJointFollowsTheExpressionAndItsTorqueBalancesGravityAndInertia()
        {
            CSMPart arm;
            CSMRevoluteJoint joint;
            INMotion2010Class engine = Pendulum(0.3, new double[] { 0 }, out arm, out joint);
            // Invariant-culture formatting keeps decimal points in the expression under any thread
            // culture. It reads 0.2*sin(2*pi*1*time-0) +0.3, which starts at 0.3, the angle
            // Pendulum was built with.
            CSMRotationalMotion motion = (CSMRotationalMotion)joint.AddRotation();
            // ConstraintClass.AddRotationToJoint, oscillatory: amplitude, frequency, phase, start angle.
            motion.Rotation = 0.2.ToString(CultureInfo.InvariantCulture) + "*sin(2*pi*" + 1.ToString(CultureInfo.InvariantCulture) + "*time-" + 0.ToString(CultureInfo.InvariantCulture) + ") +" + 0.3.ToString(CultureInfo.InvariantCulture);
            string transcript;
            int frames = Run(engine, out transcript);
            Assert.Equal(101, frames);
            for (short k = 1; k <= frames; k++)
            {
                double t = 0.01 * (k - 1);
                // The angle comes from the same expression, and α is its second time derivative,
                // −0.2·(2π)²·sin(2πt).
                double angle = 0.2 * Math.Sin(2 * Math.PI * t) + 0.3;
                double angularAcceleration = -0.2 * 4 * Math.PI * Math.PI * Math.Sin(2 * Math.PI * t);
                Assert.InRange(AngleZ(arm.Pos4by4VelAccData(k)) - angle, -1e-8, 1e-8);
                // Only load[5], the torque about z, is checked against the balance, and the first
                // three components must vanish. At t = 0, α = 0 and the expected torque is
                // −9.81·0.5·sin 0.3 ≈ −1.450 N·m.
                double[] load = motion.ForceTorqueData(k);
                // On the ground (marker I's part): the gravity moment on the arm less the arm's I·α.
                double expected = -ArmMass * G * ArmLength * Math.Sin(angle) - PivotInertia * angularAcceleration;
                Assert.InRange(load[5] - expected, -1e-6, 1e-6);
                Assert.InRange(Math.Abs(load[0]) + Math.Abs(load[1]) + Math.Abs(load[2]), 0, 1e-6);
            }
        }

        [Fact]
        public void BlockOnACylindricalJointOscillatesWithTheDampedFrequencyOfItsSpringAndDamper()
        {
            // Decay = 2/(2·2) = 0.5 1/s, and the damped frequency is √(50/2 − 0.25) ≈ 4.975 rad/s.
            // The block starts 5 cm beyond the free length, at rest.
            const double mass = 2, stiffness = 50, damping = 2, freeLength = 0.1, start = 0.15;
            INMotion2010Class engine = new INMotion2010Class();
            engine.TimeEnd = 2;
            CSMAssembly assembly = engine.Assembly;
            CSMMarker origin;
            CSMFixedJoint fixedJoint;
            double[] basePose = Frame(new double[3], new double[] { 1, 0, 0 }, new double[] { 0, 0, 1 });
            double[] blockPose = Frame(new double[] { start * 100, 0, 0 }, new double[] { 1, 0, 0 }, new double[] { 0, 0, 1 });
            AddPart(assembly, "Base:1", 0, basePose, true, 5, new double[3], new double[] { 1000, 1000, 1000, 0, 0, 0 }, out origin, out fixedJoint);
            CSMPart block = AddPart(assembly, "Block:1", 1, blockPose, false, mass, new double[3], new double[] { 100, 100, 100, 0, 0, 0 }, out origin, out fixedJoint);
            // Marker z lies along global x, the slide axis, and marker x points toward global y,
            // so y = z×x = (0,0,1). The block's markers repeat this frame at the block's start
            // point, which is 15 cm.
            double[] axisOnBase = Frame(new double[3], new double[] { 0, 1, 0 }, new double[] { 1, 0, 0 });
            double[] axisOnBlock = Frame(new double[] { start * 100, 0, 0 }, new double[] { 0, 1, 0 }, new double[] { 1, 0, 0 });
            CSMCylindricalJoint joint = (CSMCylindricalJoint)assembly.AddCylindricalJoint();
            joint.Name = "Mate:1";
            joint.MarkerI = AddMarker(assembly, null, basePose, axisOnBase, "Mate:1:MarkerI").FullName();
            joint.MarkerJ = AddMarker(assembly, block, blockPose, axisOnBlock, "Mate:1:MarkerJ").FullName();
            CSMForceTorqueGeneral spring = (CSMForceTorqueGeneral)assembly.AddForceTorqueGeneral();
            spring.MarkerI = AddMarker(assembly, null, basePose, axisOnBase, "Mate:1:LinearSpringI").FullName();
            spring.MarkerJ = AddMarker(assembly, block, blockPose, axisOnBlock, "Mate:1:LinearSpringJ").FullName();
            spring.Name = "Mate:1 (LinearSpring)";
            // The literals repeat the stiffness of 50 and the freeLength of 0.1, so the constants
            // above and these strings must change together.
            spring.ForcezOnI = "50*(rIJKi(self, I, 3) - 0.1)";
            CSMForceTorqueGeneral damper = (CSMForceTorqueGeneral)assembly.AddForceTorqueGeneral();
            damper.MarkerI = AddMarker(assembly, null, basePose, axisOnBase, "Mate:1:LinearDamperI").FullName();
            damper.MarkerJ = AddMarker(assembly, block, blockPose, axisOnBlock, "Mate:1:LinearDamperJ").FullName();
            damper.Name = "Mate:1 (LinearDamper)";
            damper.ForcezOnI = "2*vIJKi(self, I, 3)";
            string transcript;
            int frames = Run(engine, out transcript);
            Assert.Equal(201, frames);

            double decay = damping / (2 * mass), frequency = Math.Sqrt(stiffness / mass - decay * decay);
            for (short k = 1; k <= frames; k++)
            {
                double t = 0.01 * (k - 1);
                // This solution has x(0) = start and zero initial velocity, because the sin term
                // cancels the slope of the decay at t = 0.
                double x = freeLength + (start - freeLength) * Math.Exp(-decay * t) * (Math.Cos(frequency * t) + decay / frequency * Math.Sin(frequency * t));
                double[] data = block.Pos4by4VelAccData(k);
                Assert.InRange(data[3] - x, -1e-6, 1e-6);
                // data[3] is the x translation of the row-major pose. The spring's first load
                // component must equal k·(x − L), for example 50·0.05 = 2.5 N in frame 1.
                Assert.InRange(spring.ForceTorqueData(k)[0] - stiffness * (data[3] - freeLength), -1e-9, 1e-9);
            }
        }

        [Fact]
        public void RedundantPairOfRevoluteJointsStillSimulates()
        {
            CSMPart arm;
            CSMRevoluteJoint joint;
            const double amplitude = 0.05;
            // Two bearings 20 cm apart on one axis: the second revolute repeats all five
            // constraint equations of the first.
            INMotion2010Class engine = Pendulum(amplitude, new double[] { -10, 10 }, out arm, out joint);
            string transcript;
            int frames = Run(engine, out transcript);
            Assert.Equal(101, frames);
            Assert.Contains("5 redundant constraint equations dropped", transcript);
            // Small-swing angular frequency with the same amplitude correction. θ0·cos ωt is only
            // an approximation, hence the 1e-4 tolerance.
            double omega = Math.Sqrt(ArmMass * G * ArmLength / PivotInertia) / (1 + amplitude * amplitude / 16);
            for (short k = 1; k <= frames; k++)
            {
                Assert.InRange(AngleZ(arm.Pos4by4VelAccData(k)) - amplitude * Math.Cos(omega * 0.01 * (k - 1)), -1e-4, 1e-4);
            }
        }

        [Fact]
        public void GroundedPartStaysAndItsFixedJointCarriesItsWeight()
        {
            INMotion2010Class engine = new INMotion2010Class();
            engine.SetGravity(0, -G, 0);
            engine.TimeEnd = 0.05;
            CSMMarker origin;
            CSMFixedJoint fixedJoint;
            // The origin is (1, 2, 3) m after AddPart's cm conversion, and the x axis lies along
            // global y: a quarter turn about z.
            double[] pose = Frame(new double[] { 100, 200, 300 }, new double[] { 0, 1, 0 }, new double[] { 0, 0, 1 });
            CSMPart bracket = AddPart(engine.Assembly, "Bracket:1", 0, pose, true, 3, new double[] { 20, 10, 0 }, new double[] { 500, 500, 500, 0, 0, 0 }, out origin, out fixedJoint);
            string transcript;
            int frames = Run(engine, out transcript);
            // TimeEnd = 0.05 gives frames at 0, 0.01 … 0.05, six in all.
            Assert.Equal(6, frames);
            double[] data = bracket.Pos4by4VelAccData(6);
            Assert.InRange(Math.Abs(data[3] - 1) + Math.Abs(data[7] - 2) + Math.Abs(data[11] - 3) + Math.Abs(data[0]) + Math.Abs(data[4] - 1), 0, 1e-9);
            // On the ground marker (I): the weight, and its moment about the part origin; the centre
            // of mass (0.2, 0.1, 0) in the part turned 90° about z lies at (-0.1, 0.2, 0) from it.
            double[] load = fixedJoint.ForceTorqueData(6);
            // Weight 3·9.81 = 29.43 N downward, with a moment of 0.1·29.43 ≈ 2.943 N·m about z.
            double[] expected = { 0, -3 * G, 0, 0, 0, 0.1 * 3 * G };
            for (int i = 0; i < 6; i++) Assert.InRange(load[i] - expected[i], -1e-9, 1e-9);
        }

        [Fact]
        public void UnresolvedMarkerNameIsReportedAndGivesNoFrames()
        {
            CSMPart arm;
            CSMRevoluteJoint joint;
            INMotion2010Class engine = Pendulum(0.1, new double[] { 0 }, out arm, out joint);
            // The marker name is changed after the model was built, so it names no marker when the
            // run starts.
            joint.MarkerJ = "Arm:1/NoSuchMarker";
            string transcript;
            Assert.Equal(0, Run(engine, out transcript));
            Assert.Contains("Model error: RevoluteJoint 'Insert:1': marker J 'Arm:1/NoSuchMarker' not found", transcript);
        }

        [Fact]
        public void SuspendPausesARunWithoutLosingFramesAndResumeFinishesIt()
        {
            CSMPart arm;
            CSMRevoluteJoint joint;
            INMotion2010Class engine = Pendulum(0.1, new double[] { 0 }, out arm, out joint);
            // There are 2001 frames in all; suspending right after the start must leave the run
            // short of that.
            engine.TimeEnd = 20;
            engine.StartDynamic();
            engine.SuspendSimulation();
            Thread.Sleep(300);
            // Two counts taken 300 ms apart must agree: no frames are produced while suspended,
            // yet IsSimulating must still return true.
            int paused = CountFrames(engine);
            Thread.Sleep(300);
            Assert.Equal(paused, CountFrames(engine));
            Assert.True(paused < 2001 && engine.IsSimulating());
            // The loop waits until the engine stops. Frame 2002 lies past the last frame, so it
            // can end the loop only if an extra frame appears.
            engine.ResumeSimulation();
            while (engine.IsSimulating() && !engine.CheckFrame(2002)) Thread.Sleep(10);
            Assert.Equal(2001, CountFrames(engine));
            Assert.False(engine.IsSimulating());
            engine.Quit();
        }

        /// <summary>
        /// Counts ready frames from 1 until the first frame CheckFrame reports as missing.
        /// </summary>
        private static int CountFrames(INMotion2010Class _engine)
        {
            short k = 1;
            while (_engine.CheckFrame(k)) k++;
            return k - 1;
        }
    }
}
