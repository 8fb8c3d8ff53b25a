using System;
using System.Collections.Generic;

namespace INMotion2010
{
    /// <summary>
    /// A rigid part: its frame relative to the global frame (MFf), initial velocities, markers and
    /// mass marker.
    /// </summary>
    public class CSMPart : ICSMPartDisp
    {
        #region member variables
        private string m_name = "";
        private double[] m_frame = Algebra.Identity4();
        private double[] m_vOfO = new double[3];
        private double[] m_omeOfO = new double[3];
        private CSMAssembly m_assembly;
        private CSMMassMarker m_massMarker;
        private List<CSMMarker> m_markers = new List<CSMMarker>();
        /// <summary>Index of the part's body in the running solver (-1 before a run).</summary>
        internal int m_bodyIndex = -1;
        #endregion

        #region constructor
        internal CSMPart(CSMAssembly _assembly)
        {
            m_assembly = _assembly;
        }
        #endregion

        #region properties
        /// <summary>Part name.</summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value ?? ""; }
        }

        /// <summary>Initial pose: row-major 4x4 part frame in global axes (m); copied when set.</summary>
        public Array MFf
        {
            get { return (double[])m_frame.Clone(); }
            set { m_frame = Algebra.Orthonormalise(Algebra.ToDoubles(value, 16)); }
        }

        /// <summary>Initial velocity of the part frame origin in global axes (m/s); copied when set.</summary>
        public Array vOfO
        {
            get { return (double[])m_vOfO.Clone(); }
            set { m_vOfO = Algebra.ToDoubles(value, 3); }
        }

        /// <summary>Initial angular velocity in global axes (rad/s); copied when set.</summary>
        public Array OmeOfO
        {
            get { return (double[])m_omeOfO.Clone(); }
            set { m_omeOfO = Algebra.ToDoubles(value, 3); }
        }

        /// <summary>The initial frame.</summary>
        internal double[] Frame
        {
            get { return m_frame; }
        }

        /// <summary>The mass marker, null until added.</summary>
        internal CSMMassMarker MassMarker
        {
            get { return m_massMarker; }
        }
        #endregion

        #region methods
        /// <summary>Adds a marker fixed on the part.</summary>
        public CSMMarker AddMarker()
        {
            CSMMarker marker = new CSMMarker(m_assembly, this);
            m_markers.Add(marker);
            return marker;
        }

        /// <summary>Adds (or replaces) the part's mass marker.</summary>
        public CSMMassMarker AddMassMarker()
        {
            m_massMarker = new CSMMassMarker();
            return m_massMarker;
        }

        /// <summary>
        /// Pose (16), v, omega, a, alpha of the part frame in global axes at a frame (1-based); a
        /// fresh array of 28 values.
        /// </summary>
        public double[] Pos4by4VelAccData(short _frame)
        {
            return m_assembly.Engine.GetPartData(this, _frame);
        }
        #endregion
    }
}
