/*
 * Runs the time simulation of rigid parts joined by element equations and sends frames and
 * messages back to the engine. Run calls Build for the initial state, then ProjectPositions and
 * ProjectVelocities to assemble it. It then alternates Step with projection until each frame time,
 * and Record stores a frame there. Step reaches the dynamics through Derivative and Accelerations.
 * SetState is the shared hub: each call rebuilds rotations, inertias and the whole equation list
 * from a state vector, while elements call back into Point, Axis, AddEquation, ApplyLoad and
 * ElementMeasure. The fields set by SetState and Accelerations describe the last state passed in,
 * so Record and Reaction must follow an Accelerations call.
 */
using System;
using System.Collections.Generic;

namespace INMotion2010
{
    /// <summary>
    /// One dynamic analysis of the engine's model. Each part is a rigid body (state: centre of
    /// mass, orientation quaternion, velocity, angular velocity, global axes). Newton-Euler
    /// equations with Lagrange multipliers for the joint and driver equations give the
    /// accelerations; redundant equations are dropped by a rank-revealing choice of rows. The model
    /// is assembled at TimeStart, integrated by an error-controlled Dormand-Prince 5(4) method and
    /// projected back onto the position and velocity constraints after every step; frames are
    /// stored at TimeStart + (k-1)·FrameInterval.
    /// </summary>
    internal class DynamicSolver
    {
        #region member variables
        /// <summary>
        /// Per-body state layout in global axes: 0-2 centre of mass, 3-6 unit quaternion, 7-9
        /// centre-of-mass velocity, 10-12 angular velocity.
        /// </summary>
        private const int StateSize = 13;
        private INMotion2010Class m_engine;
        private CSMAssembly m_assembly;
        /// <summary>
        /// Body b is m_parts[b]; Build writes b into each part's m_bodyIndex so markers can find
        /// their body's slots.
        /// </summary>
        private List<CSMPart> m_parts;
        private List<CSMElement> m_elements;
        private int m_n;
        private double m_tolerance;
        private double[] m_gravity;
        /// <summary>
        /// m_mass, m_inertiaBody (row-major 3x3 in part axes) and m_com (centre of mass in part
        /// axes) are fixed after Build; the fields from m_rotation to m_inertiaInverse are rebuilt
        /// by every SetState.
        /// </summary>
        private double[] m_mass;
        private double[][] m_inertiaBody;
        private double[][] m_com;
        private double m_time;
        private double[][] m_rotation;
        private double[][] m_centre;
        private double[][] m_velocity;
        private double[][] m_omega;
        private double[][] m_inertiaInverse;
        /// <summary>
        /// Parallel lists: entry i of m_owners owns entry i of m_equations, and Reaction relies on
        /// that pairing.
        /// </summary>
        private List<KinScalar> m_equations = new List<KinScalar>();
        private List<CSMElement> m_owners = new List<CSMElement>();
        /// <summary>
        /// Indices into m_equations of rows whose Jacobians are linearly independent; only these
        /// rows enter the solves.
        /// </summary>
        private List<int> m_independent;
        /// <summary>
        /// m_load and m_acceleration hold 6 values per body, force or linear acceleration first,
        /// then torque about the centre of mass or angular acceleration; m_lambda is indexed like
        /// m_equations and stays 0 on dropped rows.
        /// </summary>
        private double[] m_load;
        private double[] m_lambda;
        private double[] m_acceleration;
        #endregion

        #region constructor
        internal DynamicSolver(INMotion2010Class _engine)
        {
            m_engine = _engine;
            m_assembly = _engine.Assembly;
            // The part and element lists are copied into new lists, so a run works on the parts
            // and elements present when the solver was made.
            m_parts = new List<CSMPart>(m_assembly.Parts);
            m_elements = new List<CSMElement>(m_assembly.Elements);
            m_n = m_parts.Count;
            m_tolerance = _engine.ErrorTolerance;
            m_gravity = _engine.Gravity;
        }
        #endregion

        #region run
        /// <summary>Checks and assembles the model, then integrates it frame by frame.</summary>
        internal void Run()
        {
            double t0 = m_engine.TimeStart, interval = m_engine.FrameInterval;
            // The comparisons are negated so that NaN settings fail too, e.g. a NaN FrameInterval
            // makes interval > 0 false.
            if (!(interval > 0) || !(m_engine.TimeEnd > t0) || !(m_tolerance > 0))
            {
                m_engine.AddMessage("Model error: TimeEnd must exceed TimeStart, and FrameInterval and ErrorTolerance must be positive.");
                return;
            }
            // The 1e-9 absorbs rounding: TimeStart 0, TimeEnd 1 and FrameInterval 0.1 give
            // floor(10) + 1 = 11 frames, where a quotient of 9.9999999 would otherwise give 10.
            // The count is capped at short.MaxValue because frames are addressed with a short.
            int count = (int)Math.Min(short.MaxValue, Math.Floor((m_engine.TimeEnd - t0) / interval + 1e-9) + 1);
            m_engine.AddMessage("Dynamic analysis: " + m_n + " parts, " + m_elements.Count + " elements, " + count
                + " frames from t = " + t0 + " s to " + (t0 + (count - 1) * interval) + " s.");
            double[] y;
            if (!Build(out y))
            {
                return;
            }
            m_time = t0;
            // Up to 50 Newton iterations pull the initial poses onto the constraints; velocities
            // are projected only after the positions are assembled.
            if (!ProjectPositions(y, 50))
            {
                m_engine.AddMessage("Model error: the assembly cannot be assembled at t = " + t0 + " s (constraints cannot all be met).");
                return;
            }
            ProjectVelocities(y);
            // SetState, last called by ProjectVelocities, has already chosen the independent rows,
            // so the difference counts the dropped equations.
            if (m_equations.Count > m_independent.Count)
            {
                m_engine.AddMessage((m_equations.Count - m_independent.Count) + " redundant constraint equations dropped.");
            }
            m_engine.AddMessage("Assembled at t = " + t0 + " s.");
            // The first trial step is a tenth of the smaller of FrameInterval and 0.01 s, e.g.
            // 0.001 s for an interval of 0.05 s; it then adapts and carries over from frame to
            // frame.
            double h = Math.Min(interval, 0.01) * 0.1;
            for (int k = 1; k <= count; k++)
            {
                double tk = t0 + (k - 1) * interval;
                while (m_time < tk)
                {
                    // Checked before each step so a suspended run pauses here; a false return ends
                    // the run without a final message.
                    if (!m_engine.WaitWhileSuspended())
                    {
                        return;
                    }
                    // The step floor is relative to the frame time, e.g. 1e-11 s near t = 10 s.
                    if (h < 1e-12 * Math.Max(1.0, Math.Abs(tk)))
                    {
                        m_engine.AddMessage("Simulation error: step size too small at t = " + m_time + " s.");
                        return;
                    }
                    // Steps are clipped so they never pass the frame time; last is true only when
                    // the clipped length is used, and m_time is then set to tk exactly so rounding
                    // cannot leave it just short of tk.
                    double step = Math.Min(h, tk - m_time);
                    bool last = step == tk - m_time;
                    double t = m_time;
                    double error = Step(y, t, step);
                    // Step-size rule for a 5th-order error estimate: factor 0.9·error^(-1/5), held
                    // between 0.2 and 5. Error 0.5 gives about 1.03·step, error 32 gives
                    // 0.45·step, and error 0 is floored at 1e-10 and hits the cap of 5.
                    h = step * Math.Min(5.0, Math.Max(0.2, 0.9 * Math.Pow(Math.Max(error, 1e-10), -0.2)));
                    // Derivative has moved m_time to the last stage time, so it is reset here:
                    // advanced on acceptance, back to t on rejection, where Step has left y
                    // untouched and the loop retries with the smaller h.
                    m_time = error <= 1.0 ? (last ? tk : t + step) : t;
                    if (error <= 1.0)
                    {
                        // Three Newton iterations pull the accepted state back onto the position
                        // constraints before the velocities are corrected on the new positions.
                        ProjectPositions(y, 3);
                        ProjectVelocities(y);
                    }
                }
                // Recomputes equations, multipliers and accelerations at the frame time, which
                // Record and the elements' Output read.
                Accelerations(y);
                m_engine.AddFrame(Record());
                if (!m_engine.WaitWhileSuspended())
                {
                    return;
                }
            }
            m_engine.AddMessage("Simulation finished: " + count + " frames.");
        }

        /// <summary>
        /// Numbers the bodies, checks mass data, resolves markers and compiles expressions; reports
        /// every model error and returns false when there is one. _y gets the initial state.
        /// </summary>
        private bool Build(out double[] _y)
        {
            List<string> errors = new List<string>();
            // All arrays are filled even for parts with errors, so every part is checked and every
            // problem reported in one pass.
            _y = new double[StateSize * m_n];
            m_mass = new double[m_n];
            m_inertiaBody = new double[m_n][];
            m_com = new double[m_n][];
            for (int b = 0; b < m_n; b++)
            {
                CSMPart part = m_parts[b];
                part.m_bodyIndex = b;
                CSMMassMarker mass = part.MassMarker;
                double[] inertia = mass == null ? new double[9] : mass.InertiaTensor;
                // The inertia test requires the three leading principal minors to be positive,
                // which for a symmetric tensor means positive definite; e.g. diag(1, 2, 3) passes
                // with minors 1, 2 and 6.
                if (mass == null || !(mass.Mass > 0))
                {
                    errors.Add("part '" + part.Name + "' has no mass");
                }
                else if (!(inertia[0] > 0 && inertia[0] * inertia[4] - inertia[1] * inertia[3] > 0 && Determinant(inertia) > 0))
                {
                    errors.Add("part '" + part.Name + "' has no valid inertia");
                }
                m_mass[b] = mass == null ? 0 : mass.Mass;
                m_inertiaBody[b] = inertia;
                m_com[b] = mass == null ? new double[3] : (double[])mass.CentreOfMass.Clone();
                double[] rotation = Algebra.Rotation(part.Frame);
                // lever is the centre-of-mass offset in global axes; the body state is kept at the
                // centre of mass, so position = frame origin + lever and velocity = vOfO + ω ×
                // lever.
                double[] lever = Algebra.MulVec(rotation, m_com[b]);
                double[] omega = (double[])part.OmeOfO;
                Array.Copy(Algebra.Add(Algebra.Translation(part.Frame), lever), 0, _y, StateSize * b, 3);
                Array.Copy(Algebra.MatrixToQuaternion(rotation), 0, _y, StateSize * b + 3, 4);
                Array.Copy(Algebra.Add((double[])part.vOfO, Algebra.Cross(omega, lever)), 0, _y, StateSize * b + 7, 3);
                Array.Copy(omega, 0, _y, StateSize * b + 10, 3);
            }
            for (int e = 0; e < m_elements.Count; e++)
            {
                CSMElement element = m_elements[e];
                element.m_outputIndex = e;
                // NaN marks that angleIJz has no previous value, so angle unwrapping restarts in
                // each run.
                element.m_lastAngle = double.NaN;
                string error = element.Prepare(m_assembly);
                if (error != null)
                {
                    errors.Add(element.Kind + " '" + element.Name + "': " + error);
                }
                else if (element is CSMAllowZRotation)
                {
                    // An AllowZRotation prepares without error but adds no equation, which this
                    // message reports.
                    m_engine.AddMessage("AllowZRotation '" + element.Name + "': the joint already turns about z; no equation added.");
                }
            }
            foreach (string error in errors)
            {
                m_engine.AddMessage("Model error: " + error + ".");
            }
            // The run goes on only when no part and no element reported an error.
            return errors.Count == 0;
        }
        #endregion

        #region state and equations
        /// <summary>Current simulation time (s).</summary>
        internal double Time
        {
            get { return m_time; }
        }

        /// <summary>Sets the body kinematics from a state vector and builds all equations.</summary>
        private void SetState(double[] _y)
        {
            m_rotation = new double[m_n][];
            m_centre = new double[m_n][];
            m_velocity = new double[m_n][];
            m_omega = new double[m_n][];
            m_inertiaInverse = new double[m_n][];
            for (int b = 0; b < m_n; b++)
            {
                int o = StateSize * b;
                // The quaternion is renormalised in place in the caller's array, removing the
                // drift left by integration and projection steps.
                double norm = Math.Sqrt(_y[o + 3] * _y[o + 3] + _y[o + 4] * _y[o + 4] + _y[o + 5] * _y[o + 5] + _y[o + 6] * _y[o + 6]);
                for (int k = 3; k < 7; k++) _y[o + k] /= norm;
                m_rotation[b] = Algebra.QuaternionToMatrix(_y, o + 3);
                m_centre[b] = Algebra.Slice(_y, o, 3);
                m_velocity[b] = Algebra.Slice(_y, o + 7, 3);
                m_omega[b] = Algebra.Slice(_y, o + 10, 3);
                if (m_mass[b] > 0)
                {
                    // Inertia tensor in global axes, built the same way as in Accelerations; its
                    // inverse is built column by column by solving against the unit vectors. Only
                    // bodies with positive mass get one.
                    double[] global = Algebra.Mul3(Algebra.Mul3(m_rotation[b], m_inertiaBody[b], false), m_rotation[b], true);
                    m_inertiaInverse[b] = new double[9];
                    for (int k = 0; k < 3; k++)
                    {
                        double[] unit = new double[3];
                        unit[k] = 1;
                        double[] column = Algebra.Solve(global, unit, 3);
                        for (int r = 0; r < 3; r++) m_inertiaInverse[b][3 * r + k] = column[r];
                    }
                }
            }
            // Every element re-adds its equations for the new state, since values, rates, biases
            // and Jacobians all depend on it.
            m_equations = new List<KinScalar>();
            m_owners = new List<CSMElement>();
            foreach (CSMElement element in m_elements)
            {
                element.AddEquations(this);
            }
            List<double[]> rows = new List<double[]>();
            foreach (KinScalar equation in m_equations)
            {
                // A null Jacobian marks an equation that does not depend on the motion; it becomes
                // a zero row, which IndependentRows can leave out.
                rows.Add(equation.J ?? new double[6 * m_n]);
            }
            m_independent = Algebra.IndependentRows(rows);
        }

        /// <summary>Origin of a marker in global axes as a function of the motion.</summary>
        internal KinVector Point(CSMMarker _marker)
        {
            // local is the marker origin in its part's axes, or in global axes for a ground marker
            // (Part null), which then yields a constant.
            double[] local = Algebra.Translation(_marker.Frame);
            if (_marker.Part == null)
            {
                return Constant(local);
            }
            int b = _marker.Part.m_bodyIndex;
            // rho runs from the centre of mass to the marker origin, in global axes.
            double[] rho = Algebra.MulVec(m_rotation[b], Algebra.Sub(local, m_com[b]));
            return Attached(b, Algebra.Add(m_centre[b], rho), rho, true);
        }

        /// <summary>Axis _k (0 = x, 1 = y, 2 = z) of a marker in global axes as a function of the motion.</summary>
        internal KinVector Axis(CSMMarker _marker, int _k)
        {
            // Column _k of the marker's rotation is that axis in part axes; a direction does not
            // translate, so Attached gets _point false.
            double[] local = Algebra.Column(Algebra.Rotation(_marker.Frame), _k);
            if (_marker.Part == null)
            {
                return Constant(local);
            }
            int b = _marker.Part.m_bodyIndex;
            double[] axis = Algebra.MulVec(m_rotation[b], local);
            return Attached(b, axis, axis, false);
        }

        /// <summary>
        /// A vector carried by body _b: value _value, lever (or direction) _rho turning with the
        /// body; a point also moves with the centre of mass.
        /// </summary>
        private KinVector Attached(int _b, double[] _value, double[] _rho, bool _point)
        {
            // rate is the time derivative and bias the part of the acceleration not proportional
            // to the body accelerations: a point moves with v + ω×ρ and accelerates with a + α×ρ +
            // ω×(ω×ρ), so bias = ω×(ω×ρ).
            double[] omega = m_omega[_b];
            double[] rate = Algebra.Cross(omega, _rho);
            double[] bias = Algebra.Cross(omega, rate);
            if (_point) rate = Algebra.Add(rate, m_velocity[_b]);
            // Rows of -[rho]x: d(omega x rho)/d omega.
            double[][] skew = { new double[] { 0, _rho[2], -_rho[1] }, new double[] { -_rho[2], 0, _rho[0] }, new double[] { _rho[1], -_rho[0], 0 } };
            KinScalar[] c = new KinScalar[3];
            for (int k = 0; k < 3; k++)
            {
                // The Jacobian has 6 columns per body, linear then angular acceleration; only body
                // _b's columns are set, e.g. for _b = 1 columns 6-8 (points only) and 9-11.
                double[] j = new double[6 * m_n];
                if (_point) j[6 * _b + k] = 1;
                for (int m = 0; m < 3; m++) j[6 * _b + 3 + m] = skew[k][m];
                c[k] = new KinScalar(_value[k], rate[k], bias[k], j);
            }
            return new KinVector(c[0], c[1], c[2]);
        }

        private static KinVector Constant(double[] _v)
        {
            return new KinVector(Constant(_v[0]), Constant(_v[1]), Constant(_v[2]));
        }

        /// <summary>A constant as a KinScalar.</summary>
        internal static KinScalar Constant(double _value)
        {
            // Value, rate and bias are zero and the Jacobian is null, so a constant adds nothing
            // to the solves.
            return new KinScalar(_value, 0, 0, null);
        }

        /// <summary>Adds the equation _f = 0 owned by _owner.</summary>
        internal void AddEquation(CSMElement _owner, KinScalar _f)
        {
            m_equations.Add(_f);
            m_owners.Add(_owner);
        }

        /// <summary>J's origin on I's origin (3 equations, global axes).</summary>
        internal void AddCoincident(CSMElement _e)
        {
            // One equation per global component of d; rows that repeat other elements' rows are
            // later dropped by the rank selection.
            KinVector d = Point(_e.m_resolvedJ) - Point(_e.m_resolvedI);
            for (int k = 0; k < 3; k++) AddEquation(_e, d.C[k]);
        }

        /// <summary>z_J parallel to z_I, either sense (z_I·x_J = 0, z_I·y_J = 0).</summary>
        internal void AddParallel(CSMElement _e)
        {
            KinVector z = Axis(_e.m_resolvedI, 2);
            // Both dot products also vanish when z_J equals -z_I, which is why either sense meets
            // the equations.
            AddEquation(_e, z.Dot(Axis(_e.m_resolvedJ, 0)));
            AddEquation(_e, z.Dot(Axis(_e.m_resolvedJ, 1)));
        }

        /// <summary>J's origin on I's z axis (x_I·d = 0, y_I·d = 0).</summary>
        internal void AddOnAxis(CSMElement _e)
        {
            KinVector d = Point(_e.m_resolvedJ) - Point(_e.m_resolvedI);
            AddEquation(_e, Axis(_e.m_resolvedI, 0).Dot(d));
            AddEquation(_e, Axis(_e.m_resolvedI, 1).Dot(d));
        }

        /// <summary>z of J's origin in I's axes.</summary>
        internal KinScalar Height(CSMElement _e)
        {
            return Axis(_e.m_resolvedI, 2).Dot(Point(_e.m_resolvedJ) - Point(_e.m_resolvedI));
        }
        #endregion

        #region loads and measures
        /// <summary>Applies force _f at point _p and torque _t (global) to a part's body; ground takes nothing.</summary>
        internal void ApplyLoad(CSMPart _part, double[] _f, double[] _t, double[] _p)
        {
            // Loads on ground are ignored since ground has no body slot.
            if (_part == null) return;
            int b = _part.m_bodyIndex;
            // The force at _p is moved to the centre of mass by adding (_p - c) × _f to the
            // torque. m_load exists only once Accelerations has allocated it, so this is called
            // from AddLoads.
            double[] torque = Algebra.Add(_t, Algebra.Cross(Algebra.Sub(_p, m_centre[b]), _f));
            for (int k = 0; k < 3; k++)
            {
                m_load[6 * b + k] += _f[k];
                m_load[6 * b + 3 + k] += torque[k];
            }
        }

        /// <summary>
        /// Element functions of the expressions for _self's markers: angleIJz (angle of x_J from
        /// x_I about z_I, continuous over turns), and component _k (1-3) in the axes of I (or J when
        /// _inJ) of J's origin (rIJKi), its velocity (vIJKi) or angular velocity (omeIJKi) relative to I.
        /// </summary>
        internal double ElementMeasure(string _name, CSMElement _self, bool _inJ, int _k)
        {
            CSMMarker i = _self.m_resolvedI, j = _self.m_resolvedJ;
            if (_name == "angleIJz")
            {
                double[] xJ = Axis(j, 0).Value;
                // atan2 of x_J's components along y_I and x_I gives the angle in (-π, π].
                double angle = Math.Atan2(Algebra.Dot(xJ, Axis(i, 1).Value), Algebra.Dot(xJ, Axis(i, 0).Value));
                if (!double.IsNaN(_self.m_lastAngle))
                {
                    // Adds the multiple of 2π that brings the angle nearest the last one: last 3.1
                    // and new -3.1 give round(6.2/2π) = 1 and 3.183. m_lastAngle updates at every
                    // evaluation, including the trial stages of a step.
                    angle += 2 * Math.PI * Math.Round((_self.m_lastAngle - angle) / (2 * Math.PI));
                }
                _self.m_lastAngle = angle;
                return angle;
            }
            // _k is 1-based and clamped to 1-3, e.g. 0 gives the x axis and 5 the z axis.
            double[] axis = Axis(_inJ ? j : i, Math.Max(0, Math.Min(2, _k - 1))).Value;
            double[] relative;
            if (_name == "omeIJKi")
            {
                relative = Algebra.Sub(Omega(j), Omega(i));
            }
            else
            {
                KinVector d = Point(j) - Point(i);
                // d.Rate is the difference of the two origins' global velocities, projected below
                // onto the chosen axis.
                relative = _name == "rIJKi" ? d.Value : d.Rate;
            }
            return Algebra.Dot(relative, axis);
        }

        private double[] Omega(CSMMarker _marker)
        {
            // A ground marker's angular velocity is zero.
            return _marker.Part == null ? new double[3] : m_omega[_marker.Part.m_bodyIndex];
        }
        #endregion

        #region dynamics
        /// <summary>
        /// Accelerations of all bodies at state _y (time m_time) from Newton-Euler with Lagrange
        /// multipliers on the independent equations; fills m_acceleration and m_lambda.
        /// </summary>
        private void Accelerations(double[] _y)
        {
            // SetState runs first so the equations and inverse inertias match _y and m_time.
            SetState(_y);
            int size = 6 * m_n;
            m_load = new double[size];
            for (int b = 0; b < m_n; b++)
            {
                double[] inertiaGlobal = Algebra.Mul3(Algebra.Mul3(m_rotation[b], m_inertiaBody[b], false), m_rotation[b], true);
                // The gyroscopic term ω × (Iω) goes into the load with a minus sign, as in Euler's
                // equations.
                double[] gyro = Algebra.Cross(m_omega[b], Algebra.MulVec(inertiaGlobal, m_omega[b]));
                for (int k = 0; k < 3; k++)
                {
                    m_load[6 * b + k] = m_mass[b] * m_gravity[k];
                    m_load[6 * b + 3 + k] = -gyro[k];
                }
            }
            foreach (CSMElement element in m_elements)
            {
                // Elements add their forces to m_load here through ApplyLoad.
                element.AddLoads(this);
            }
            int r = m_independent.Count;
            double[][] weighted = new double[r][];
            double[] matrix = new double[r * r];
            double[] rhs = new double[r];
            double[] free = InverseMass(m_load);
            for (int i = 0; i < r; i++)
            {
                KinScalar equation = m_equations[m_independent[i]];
                weighted[i] = InverseMass(equation.J);
                // Each row reads J·a + B = 0 with a = M⁻¹(load + Jᵀλ); the free acceleration
                // M⁻¹·load moves to the right side.
                rhs[i] = -equation.B - Algebra.DotN(equation.J, free);
            }
            for (int i = 0; i < r; i++)
                for (int j = 0; j < r; j++)
                    matrix[i * r + j] = Algebra.DotN(m_equations[m_independent[i]].J, weighted[j]);
            // With no independent equations the bodies move freely under their loads.
            double[] lambda = r > 0 ? Algebra.Solve(matrix, rhs, r) : new double[0];
            m_lambda = new double[m_equations.Count];
            // free becomes the result, with λ_i·M⁻¹J_i added for each independent row.
            m_acceleration = free;
            for (int i = 0; i < r; i++)
            {
                m_lambda[m_independent[i]] = lambda[i];
                for (int k = 0; k < size; k++) m_acceleration[k] += lambda[i] * weighted[i][k];
            }
        }

        /// <summary>M⁻¹ _x for generalised forces _x (per body: force, torque about the centre of mass).</summary>
        private double[] InverseMass(double[] _x)
        {
            double[] result = new double[6 * m_n];
            for (int b = 0; b < m_n; b++)
            {
                double[] angular = Algebra.MulVec(m_inertiaInverse[b], Algebra.Slice(_x, 6 * b + 3, 3));
                for (int k = 0; k < 3; k++)
                {
                    // Force over mass per body; the torque part uses the global inverse inertia
                    // from SetState.
                    result[6 * b + k] = _x[6 * b + k] / m_mass[b];
                    result[6 * b + 3 + k] = angular[k];
                }
            }
            return result;
        }

        /// <summary>Time derivative of the state at time _t.</summary>
        private double[] Derivative(double[] _y, double _t)
        {
            // m_time is set to the stage time so expressions evaluated during SetState see it; Run
            // resets it after the step.
            m_time = _t;
            // The clone keeps SetState's quaternion normalisation out of the caller's stage
            // vector.
            double[] y = (double[])_y.Clone();
            Accelerations(y);
            double[] dy = new double[y.Length];
            for (int b = 0; b < m_n; b++)
            {
                int o = StateSize * b;
                double[] w = m_omega[b];
                // Quaternion rate q̇ = ½ (0, ω) ⊗ q, with ω in global axes, hence ω multiplies on
                // the left.
                double[] dq = Algebra.QuaternionProduct(new double[] { 0, w[0], w[1], w[2] }, Algebra.Slice(y, o + 3, 4));
                for (int k = 0; k < 3; k++)
                {
                    dy[o + k] = y[o + 7 + k];
                    dy[o + 7 + k] = m_acceleration[6 * b + k];
                    dy[o + 10 + k] = m_acceleration[6 * b + 3 + k];
                }
                for (int k = 0; k < 4; k++) dy[o + 3 + k] = 0.5 * dq[k];
            }
            return dy;
        }

        /// <summary>
        /// Dormand-Prince nodes and coefficients; row 6 of s_a equals the 5th-order weights, so the
        /// last stage's state is the 5th-order solution itself.
        /// </summary>
        private static readonly double[] s_c = { 0, 1.0 / 5, 3.0 / 10, 4.0 / 5, 8.0 / 9, 1, 1 };
        private static readonly double[][] s_a = {
            new double[0],
            new double[] { 1.0 / 5 },
            new double[] { 3.0 / 40, 9.0 / 40 },
            new double[] { 44.0 / 45, -56.0 / 15, 32.0 / 9 },
            new double[] { 19372.0 / 6561, -25360.0 / 2187, 64448.0 / 6561, -212.0 / 729 },
            new double[] { 9017.0 / 3168, -355.0 / 33, 46732.0 / 5247, 49.0 / 176, -5103.0 / 18656 },
            new double[] { 35.0 / 384, 0, 500.0 / 1113, 125.0 / 192, -2187.0 / 6784, 11.0 / 84 } };
        /// <summary>
        /// Differences between the 5th- and 4th-order weights, so their sum over the stages
        /// estimates the local error.
        /// </summary>
        private static readonly double[] s_e = { 35.0 / 384 - 5179.0 / 57600, 0, 500.0 / 1113 - 7571.0 / 16695,
            125.0 / 192 - 393.0 / 640, -2187.0 / 6784 + 92097.0 / 339200, 11.0 / 84 - 187.0 / 2100, -1.0 / 40 };

        /// <summary>
        /// One Dormand-Prince 5(4) step of size _h from (_t, _y); _y is replaced by the 5th-order
        /// result when the scaled error (returned) is at most 1.
        /// </summary>
        private double Step(double[] _y, double _t, double _h)
        {
            int size = _y.Length;
            double[][] k = new double[7][];
            double[] y = _y;
            // Each stage starts from _y and adds the weighted earlier stage derivatives; after the
            // loop y holds stage 6's state, the 5th-order result.
            for (int s = 0; s < 7; s++)
            {
                y = (double[])_y.Clone();
                for (int j = 0; j < s; j++)
                    for (int i = 0; i < size; i++) y[i] += _h * s_a[s][j] * k[j][i];
                k[s] = Derivative(y, _t + s_c[s] * _h);
            }
            double error = 0;
            for (int i = 0; i < size; i++)
            {
                double e = 0;
                for (int s = 0; s < 7; s++) e += _h * s_e[s] * k[s][i];
                // A NaN (singular system) counts as a failed step, so the step shrinks.
                e = Math.Abs(e) / (m_tolerance * (1 + Math.Abs(_y[i])));
                error = double.IsNaN(e) ? double.MaxValue : Math.Max(error, e);
            }
            if (error <= 1.0)
            {
                // Copies the accepted result into the caller's array; a rejected step leaves _y as
                // it was.
                Array.Copy(y, _y, size);
            }
            return error;
        }
        #endregion

        #region projection
        /// <summary>
        /// Newton iterations (minimum-norm steps on the independent equations) that bring the
        /// positions onto the constraints at m_time; true when the residual is small.
        /// </summary>
        private bool ProjectPositions(double[] _y, int _iterations)
        {
            for (int iteration = 0; ; iteration++)
            {
                // Each iteration rebuilds the equations at the current poses; the loop stops early
                // below 1e-11 and otherwise after _iterations corrections, reporting success when
                // the largest residual is below 1e-6.
                SetState(_y);
                double residual = 0;
                foreach (KinScalar equation in m_equations) residual = Math.Max(residual, Math.Abs(equation.V));
                if (residual < 1e-11 || iteration == _iterations)
                {
                    return residual < 1e-6;
                }
                // Newton step: the smallest change of the 6 coordinates per body with J·delta =
                // -V.
                double[] delta = MinimumNorm(i => -m_equations[i].V);
                for (int b = 0; b < m_n; b++)
                {
                    int o = StateSize * b;
                    for (int k = 0; k < 3; k++) _y[o + k] += delta[6 * b + k];
                    // The rotation part of delta is a rotation vector in global axes, applied by
                    // multiplying the quaternion on the left; the next SetState renormalises it.
                    double[] q = Algebra.QuaternionProduct(Algebra.RotationVectorToQuaternion(Algebra.Slice(delta, 6 * b + 3, 3)), Algebra.Slice(_y, o + 3, 4));
                    Array.Copy(q, 0, _y, o + 3, 4);
                }
            }
        }

        /// <summary>Removes the velocity components that break the velocity constraints at m_time.</summary>
        private void ProjectVelocities(double[] _y)
        {
            SetState(_y);
            // One solve drives the rates of the independent rows to zero, with the minimum-norm
            // change added to velocity slots 7-12.
            double[] delta = MinimumNorm(i => -m_equations[i].D);
            for (int b = 0; b < m_n; b++)
                for (int k = 0; k < 6; k++) _y[StateSize * b + 7 + k] += delta[6 * b + k];
        }

        /// <summary>The smallest change x of the body velocities with J_i·x = _target(i) on the independent rows.</summary>
        private double[] MinimumNorm(Func<int, double> _target)
        {
            int r = m_independent.Count;
            double[] matrix = new double[r * r];
            double[] rhs = new double[r];
            for (int i = 0; i < r; i++)
            {
                rhs[i] = _target(m_independent[i]);
                // x = Jᵀμ with (J Jᵀ)μ = target is the smallest unweighted x meeting the rows;
                // independent rows keep J Jᵀ invertible.
                for (int j = 0; j < r; j++) matrix[i * r + j] = Algebra.DotN(m_equations[m_independent[i]].J, m_equations[m_independent[j]].J);
            }
            double[] mu = r > 0 ? Algebra.Solve(matrix, rhs, r) : new double[0];
            double[] result = new double[6 * m_n];
            for (int i = 0; i < r; i++)
                for (int k = 0; k < result.Length; k++) result[k] += mu[i] * m_equations[m_independent[i]].J[k];
            return result;
        }
        #endregion

        #region results
        /// <summary>The frame record of the current state (after Accelerations).</summary>
        private FrameRecord Record()
        {
            double[] bodies = new double[FrameRecord.BodySize * m_n];
            for (int b = 0; b < m_n; b++)
            {
                // rho runs from the centre of mass to the part frame origin, which is what a frame
                // reports.
                double[] rho = Algebra.Scale(Algebra.MulVec(m_rotation[b], m_com[b]), -1);
                double[] omega = m_omega[b];
                double[] alpha = Algebra.Slice(m_acceleration, 6 * b + 3, 3);
                // Origin acceleration a + α×ρ + ω×(ω×ρ) from the centre-of-mass acceleration.
                double[] a = Algebra.Add(Algebra.Add(Algebra.Slice(m_acceleration, 6 * b, 3), Algebra.Cross(alpha, rho)), Algebra.Cross(omega, Algebra.Cross(omega, rho)));
                int o = FrameRecord.BodySize * b;
                // Per body: origin 0-2, rotation 3-11, velocity 12-14, angular velocity 15-17,
                // acceleration 18-20, angular acceleration 21-23.
                Array.Copy(Algebra.Add(m_centre[b], rho), 0, bodies, o, 3);
                Array.Copy(m_rotation[b], 0, bodies, o + 3, 9);
                Array.Copy(Algebra.Add(m_velocity[b], Algebra.Cross(omega, rho)), 0, bodies, o + 12, 3);
                Array.Copy(omega, 0, bodies, o + 15, 3);
                Array.Copy(a, 0, bodies, o + 18, 3);
                Array.Copy(alpha, 0, bodies, o + 21, 3);
            }
            double[] forces = new double[6 * m_elements.Count];
            for (int e = 0; e < m_elements.Count; e++)
            {
                // Each element writes 6 values at offset 6·e, matching the m_outputIndex set in
                // Build.
                Array.Copy(m_elements[e].Output(this), 0, forces, 6 * e, 6);
            }
            return new FrameRecord(bodies, forces);
        }

        /// <summary>
        /// Force and torque that the equations of _element apply to marker I's part, at I's origin,
        /// global axes (from J's part with the opposite sign when I is on ground).
        /// </summary>
        internal double[] Reaction(CSMElement _element)
        {
            double[] q = new double[6 * m_n];
            for (int i = 0; i < m_equations.Count; i++)
            {
                // Jᵀλ over the element's own rows is the generalised constraint force on each
                // body; rows with zero multipliers, dropped rows among them, are skipped.
                if (m_owners[i] != _element || m_lambda[i] == 0) continue;
                for (int k = 0; k < q.Length; k++) q[k] += m_lambda[i] * m_equations[i].J[k];
            }
            CSMPart part = _element.m_resolvedI.Part ?? _element.m_resolvedJ.Part;
            double[] result = new double[6];
            if (part == null) return result;
            int b = part.m_bodyIndex;
            double sign = _element.m_resolvedI.Part != null ? 1 : -1;
            double[] force = Algebra.Slice(q, 6 * b, 3);
            // Torque about I's origin = torque about the centre of mass + (c - p_I) × force.
            double[] torque = Algebra.Add(Algebra.Slice(q, 6 * b + 3, 3), Algebra.Cross(Algebra.Sub(m_centre[b], Point(_element.m_resolvedI).Value), force));
            for (int k = 0; k < 3; k++)
            {
                result[k] = sign * force[k];
                result[3 + k] = sign * torque[k];
            }
            return result;
        }

        private static double Determinant(double[] _m)
        {
            // Cofactor expansion along the first row of a row-major 3x3 matrix.
            return _m[0] * (_m[4] * _m[8] - _m[5] * _m[7]) - _m[1] * (_m[3] * _m[8] - _m[5] * _m[6]) + _m[2] * (_m[3] * _m[7] - _m[4] * _m[6]);
        }
        #endregion
    }
}
