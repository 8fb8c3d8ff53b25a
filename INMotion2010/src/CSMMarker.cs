using System;

namespace INMotion2010
{
    /// <summary>
    /// A frame fixed on a part (MFf relative to the part frame) or on the assembly, i.e. ground
    /// (MFf relative to the global frame).
    /// </summary>
    public class CSMMarker
    {
        #region member variables
        private string m_name = "";
        private double[] m_frame = Algebra.Identity4();
        private CSMPart m_part;
        private CSMAssembly m_assembly;
        private string m_fullName;
        private string m_fullNameBase;
        #endregion

        #region constructor
        internal CSMMarker(CSMAssembly _assembly, CSMPart _part)
        {
            m_assembly = _assembly;
            m_part = _part;
        }
        #endregion

        #region properties
        /// <summary>Marker name (need not be unique; FullName is).</summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value ?? ""; }
        }

        /// <summary>
        /// Row-major 4x4 frame relative to the owner (translation at 3, 7, 11, in m); copied when set,
        /// its axes made orthonormal (z kept).
        /// </summary>
        public Array MFf
        {
            get { return (double[])m_frame.Clone(); }
            set { m_frame = Algebra.Orthonormalise(Algebra.ToDoubles(value, 16)); }
        }

        /// <summary>The part that carries the marker, null for a ground marker.</summary>
        internal CSMPart Part
        {
            get { return m_part; }
        }

        /// <summary>The orthonormal frame relative to the owner.</summary>
        internal double[] Frame
        {
            get { return m_frame; }
        }
        #endregion

        #region methods
        /// <summary>
        /// Unique name of the marker, "owner/name", with " #k" added when another marker already
        /// holds that name. Joints and loads refer to markers by it.
        /// </summary>
        public string FullName()
        {
            string baseName = (m_part == null ? "Assembly" : m_part.Name) + "/" + m_name;
            if (m_fullName == null || m_fullNameBase != baseName)
            {
                m_fullName = m_assembly.RegisterMarkerName(this, baseName);
                m_fullNameBase = baseName;
            }
            return m_fullName;
        }

        /// <summary>
        /// Pose (16), v, omega, a, alpha of the marker in global axes at a frame (1-based); a fresh
        /// array of 28 values. Ground markers keep their pose with zero rates.
        /// </summary>
        public double[] Pos4by4VelAccData(short _frame)
        {
            return m_assembly.Engine.GetMarkerData(this, _frame);
        }
        #endregion
    }
}
