using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace INMotion2010
{
    /// <summary>
    /// The simulation engine: holds the assembly (ground) with its model, the run settings and
    /// gravity, runs the dynamic analysis on its own thread and keeps the frames for reading.
    /// </summary>
    public class INMotion2010Class
    {
        #region member variables
        private CSMAssembly m_assembly;
        private double m_timeStart = 0.0;
        private double m_timeEnd = 1.0;
        private double m_frameInterval = 0.01;
        private double m_errorTolerance = 1.0e-6;
        private double[] m_gravity = new double[3];
        private readonly object m_lock = new object();
        private StringBuilder m_messages = new StringBuilder();
        private List<FrameRecord> m_frames = new List<FrameRecord>();
        private Thread m_thread;
        private bool m_running;
        private bool m_askedBeyondEnd = true;
        private bool m_stop;
        private int m_level;
        #endregion

        #region constructor
        /// <summary>Creates the engine with an empty ground assembly.</summary>
        public INMotion2010Class()
        {
            m_assembly = new CSMAssembly(this);
        }
        #endregion

        #region properties
        /// <summary>The ground assembly that holds the model.</summary>
        public CSMAssembly Assembly
        {
            get { return m_assembly; }
        }

        /// <summary>Start time (s); frame 1 is at TimeStart.</summary>
        public double TimeStart
        {
            get { return m_timeStart; }
            set { m_timeStart = value; }
        }

        /// <summary>End time (s); the last frame is at or before TimeEnd.</summary>
        public double TimeEnd
        {
            get { return m_timeEnd; }
            set { m_timeEnd = value; }
        }

        /// <summary>Time between frames (s).</summary>
        public double FrameInterval
        {
            get { return m_frameInterval; }
            set { m_frameInterval = value; }
        }

        /// <summary>Integration error tolerance (relative and absolute, dimensionless).</summary>
        public double ErrorTolerance
        {
            get { return m_errorTolerance; }
            set { m_errorTolerance = value; }
        }

        /// <summary>Gravity in global axes (m/s²).</summary>
        internal double[] Gravity
        {
            get { return (double[])m_gravity.Clone(); }
        }
        #endregion

        #region control
        /// <summary>Sets gravity (m/s², global axes); 0, 0, 0 until set.</summary>
        public void SetGravity(double _gx, double _gy, double _gz)
        {
            m_gravity = new double[] { _gx, _gy, _gz };
        }

        /// <summary>
        /// Starts a dynamic analysis of the current model on its own thread: earlier frames are
        /// dropped, the model is checked and assembled at TimeStart and integrated to TimeEnd.
        /// </summary>
        public void StartDynamic()
        {
            StopThread();
            lock (m_lock)
            {
                m_frames = new List<FrameRecord>();
                m_running = true;
                m_askedBeyondEnd = false;
                m_stop = false;
                m_level = 1;
            }
            m_thread = new Thread(RunSimulation);
            m_thread.IsBackground = true;
            m_thread.Start();
        }

        /// <summary>Transcript text written since the last call (with its line breaks), never null.</summary>
        public string Messages()
        {
            lock (m_lock)
            {
                string text = m_messages.ToString();
                m_messages.Length = 0;
                return text;
            }
        }

        /// <summary>True when frame _frame (1-based) is complete and can be read.</summary>
        public bool CheckFrame(short _frame)
        {
            lock (m_lock)
            {
                if (_frame >= 1 && _frame <= m_frames.Count)
                {
                    return true;
                }
                if (!m_running && _frame > m_frames.Count)
                {
                    m_askedBeyondEnd = true;
                }
                return false;
            }
        }

        /// <summary>
        /// True while a run is unfinished (paused included), and after it finished until a frame
        /// beyond the last was asked for, so that no frame is missed by a poller.
        /// </summary>
        public bool IsSimulating()
        {
            lock (m_lock)
            {
                return m_running || !m_askedBeyondEnd;
            }
        }

        /// <summary>Pauses an unfinished run (nesting level down by one); frames are kept.</summary>
        public void SuspendSimulation()
        {
            lock (m_lock)
            {
                m_level = Math.Max(0, m_level - 1);
                Monitor.PulseAll(m_lock);
            }
        }

        /// <summary>Lets a paused run go on (nesting level up by one); no effect on a finished run.</summary>
        public void ResumeSimulation()
        {
            lock (m_lock)
            {
                m_level++;
                Monitor.PulseAll(m_lock);
            }
        }

        /// <summary>Stops a running simulation thread and frees the model; safe to call twice.</summary>
        public void Quit()
        {
            StopThread();
            lock (m_lock)
            {
                m_frames = new List<FrameRecord>();
                m_running = false;
                m_askedBeyondEnd = true;
            }
            m_assembly = new CSMAssembly(this);
        }
        #endregion

        #region results
        /// <summary>28 values of a part frame at a frame.</summary>
        internal double[] GetPartData(CSMPart _part, short _frame)
        {
            return GetData(_part, Algebra.Identity4(), _frame);
        }

        /// <summary>28 values of a marker at a frame.</summary>
        internal double[] GetMarkerData(CSMMarker _marker, short _frame)
        {
            return GetData(_marker.Part, _marker.Frame, _frame);
        }

        /// <summary>6 force/torque values of an output slot at a frame (zeros when missing).</summary>
        internal double[] GetForceTorque(int _index, short _frame)
        {
            double[] result = new double[6];
            FrameRecord record = GetFrame(_frame);
            if (record != null && _index >= 0 && 6 * _index + 6 <= record.Forces.Length)
            {
                Array.Copy(record.Forces, 6 * _index, result, 0, 6);
            }
            return result;
        }

        /// <summary>
        /// Pose, v, omega, a, alpha of a frame fixed on a part (null = ground) at a frame; a part
        /// without results keeps its initial pose with zero rates.
        /// </summary>
        private double[] GetData(CSMPart _part, double[] _local, short _frame)
        {
            FrameRecord record = GetFrame(_frame);
            double[] result = new double[28];
            if (_part == null || record == null || _part.m_bodyIndex < 0 || _part.m_bodyIndex >= record.BodyCount)
            {
                double[] pose = _part == null ? _local : Algebra.Compose(_part.Frame, _local);
                Array.Copy(pose, result, 16);
                return result;
            }
            double[] body = record.Body(_part.m_bodyIndex);
            double[] partPose = Algebra.Pose(Algebra.Slice(body, 3, 9), Algebra.Slice(body, 0, 3));
            Array.Copy(Algebra.Compose(partPose, _local), result, 16);
            double[] rho = Algebra.MulVec(Algebra.Slice(body, 3, 9), new double[] { _local[3], _local[7], _local[11] });
            double[] omega = Algebra.Slice(body, 15, 3);
            double[] alpha = Algebra.Slice(body, 21, 3);
            double[] v = Algebra.Add(Algebra.Slice(body, 12, 3), Algebra.Cross(omega, rho));
            double[] a = Algebra.Add(Algebra.Add(Algebra.Slice(body, 18, 3), Algebra.Cross(alpha, rho)), Algebra.Cross(omega, Algebra.Cross(omega, rho)));
            Array.Copy(v, 0, result, 16, 3);
            Array.Copy(omega, 0, result, 19, 3);
            Array.Copy(a, 0, result, 22, 3);
            Array.Copy(alpha, 0, result, 25, 3);
            return result;
        }

        private FrameRecord GetFrame(short _frame)
        {
            lock (m_lock)
            {
                return _frame >= 1 && _frame <= m_frames.Count ? m_frames[_frame - 1] : null;
            }
        }
        #endregion

        #region run
        /// <summary>Stores a finished frame.</summary>
        internal void AddFrame(FrameRecord _record)
        {
            lock (m_lock)
            {
                m_frames.Add(_record);
            }
        }

        /// <summary>Adds a line to the transcript.</summary>
        internal void AddMessage(string _line)
        {
            lock (m_lock)
            {
                m_messages.Append(_line + Environment.NewLine);
            }
        }

        /// <summary>Blocks while the run is suspended; false when the run must stop.</summary>
        internal bool WaitWhileSuspended()
        {
            lock (m_lock)
            {
                while (m_level <= 0 && !m_stop)
                {
                    Monitor.Wait(m_lock);
                }
                return !m_stop;
            }
        }

        private void RunSimulation()
        {
            try
            {
                new DynamicSolver(this).Run();
            }
            catch (Exception ex)
            {
                AddMessage("Simulation error: " + ex.Message);
            }
            finally
            {
                lock (m_lock)
                {
                    m_running = false;
                }
            }
        }

        private void StopThread()
        {
            Thread thread = m_thread;
            if (thread == null)
            {
                return;
            }
            lock (m_lock)
            {
                m_stop = true;
                Monitor.PulseAll(m_lock);
            }
            thread.Join();
            m_thread = null;
        }
        #endregion
    }
}
